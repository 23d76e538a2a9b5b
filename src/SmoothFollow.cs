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
        if (!this.target)
            return;

        float target = this.target.eulerAngles.y;
        float target1 = this.target.position.y + this.height;
        float y = this.transform.eulerAngles.y;
        float y1 = this.transform.position.y;
        y = UnityEngine.Mathf.LerpAngle(y,target,this.rotationDamping * UnityEngine.Time.deltaTime);
        y1 = UnityEngine.Mathf.Lerp(y1,target1,this.heightDamping * UnityEngine.Time.deltaTime);
        UnityEngine.Quaternion quaternion = UnityEngine.Quaternion.Euler(0F,y,0F);
        this.transform.position = this.target.position;
        this.transform.position = this.transform.position - quaternion * UnityEngine.Vector3.forward * this.distance;
        float y2 = y1;
        UnityEngine.Vector3 position = this.transform.position;
        position.y = y2;
        this.transform.position = position;
        this.transform.LookAt(this.target);
    }

    public virtual void Main()
    {
    }
}
