using System;

[Serializable]
[UnityEngine.AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform target;

    public float distance = 10F;

    public float height = 5F;

    public float heightDamping = 2F;

    public float rotationDamping = 3F;

    public virtual void LateUpdate()
    {
        if (!((UnityEngine.Object)this.target))
            return;

        float target = this.target.eulerAngles.y;
        float target1 = this.target.position.y + this.height;
        float y = ((UnityEngine.Component)this).transform.eulerAngles.y;
        float y1 = ((UnityEngine.Component)this).transform.position.y;
        y = UnityEngine.Mathf.LerpAngle(y,target,this.rotationDamping * UnityEngine.Time.deltaTime);
        y1 = UnityEngine.Mathf.Lerp(y1,target1,this.heightDamping * UnityEngine.Time.deltaTime);
        UnityEngine.Quaternion quaternion = UnityEngine.Quaternion.Euler(0F,y,0F);
        ((UnityEngine.Component)this).transform.position = this.target.position;
        ((UnityEngine.Component)this).transform.position = ((UnityEngine.Component)this).transform.position - quaternion * UnityEngine.Vector3.forward * this.distance;
        float y2 = y1;
        UnityEngine.Vector3 position = ((UnityEngine.Component)this).transform.position;
        position.y = y2;
        ((UnityEngine.Component)this).transform.position = position;
        ((UnityEngine.Component)this).transform.LookAt(this.target);
    }

    public virtual void Main()
    {
    }
}
