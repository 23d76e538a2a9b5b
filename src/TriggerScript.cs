using System;

[Serializable]
public class TriggerScript : UnityEngine.MonoBehaviour
{
    public virtual void OnTriggerEnter(UnityEngine.Collider col)
    {
        UnityEngine.Transform transform = UnityEngine.GameObject.Find("SpawnPos").transform;
        col.transform.root.position = transform.position;
        col.transform.root.rotation = transform.rotation;
        this.StartCoroutine(((PlayerScript)col.transform.root.GetComponent(typeof(PlayerScript))).Fall(false));
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
