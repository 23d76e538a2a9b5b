/*
 * Sends the entering collider's root object to the position and rotation of the SpawnPos object,
 * then starts the player's Fall coroutine with false.
 */
using System;

[Serializable]
public class TriggerScript : UnityEngine.MonoBehaviour
{
    public virtual void OnTriggerEnter(UnityEngine.Collider col)
    {
        UnityEngine.Transform spawn = UnityEngine.GameObject.Find("SpawnPos").transform;
        col.transform.root.position = spawn.position;
        col.transform.root.rotation = spawn.rotation;
        // The coroutine runs on this trigger's object, not on the player.
        this.StartCoroutine(((PlayerScript)col.transform.root.GetComponent(typeof(PlayerScript))).Fall(false));
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
