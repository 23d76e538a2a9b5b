using System;

[Serializable]
public class TriggerScript : UnityEngine.MonoBehaviour
{
    public virtual void OnTriggerEnter(UnityEngine.Collider col)
    {
        UnityEngine.Transform transform = (UnityEngine.GameObject.Find("SpawnPos")).transform;
        ((UnityEngine.Component)col).transform.root.position = transform.position;
        ((UnityEngine.Component)col).transform.root.rotation = transform.rotation;
        this.StartCoroutine(((PlayerScript)(((UnityEngine.Component)((UnityEngine.Component)col).transform.root).GetComponent(typeof(PlayerScript)))).Fall(false));
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
