/*
 * Keeps the camera trailing a target after each frame's movement. Yaw and height ease toward the
 * target's values, then the camera sits distance units behind the target along the eased yaw, at
 * the eased height, and looks at it.
 */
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

        float wantedRotationAngle = this.target.eulerAngles.y;
        float wantedHeight = this.target.position.y + this.height;
        float currentRotationAngle = this.transform.eulerAngles.y;
        float currentHeight = this.transform.position.y;
        // Damping times deltaTime is the lerp fraction, so rotationDamping 3 at 60 fps closes 5%
        // of the yaw gap each frame. LerpAngle wraps across 360 degrees.
        currentRotationAngle = UnityEngine.Mathf.LerpAngle(currentRotationAngle,wantedRotationAngle,this.rotationDamping * UnityEngine.Time.deltaTime);
        currentHeight = UnityEngine.Mathf.Lerp(currentHeight,wantedHeight,this.heightDamping * UnityEngine.Time.deltaTime);
        UnityEngine.Quaternion currentRotation = UnityEngine.Quaternion.Euler(0F,currentRotationAngle,0F);
        this.transform.position = this.target.position;
        // This gives only the horizontal offset, because the next lines overwrite y with the eased
        // height.
        this.transform.position = this.transform.position - currentRotation * UnityEngine.Vector3.forward * this.distance;
        UnityEngine.Vector3 position = this.transform.position;
        position.y = currentHeight;
        this.transform.position = position;
        this.transform.LookAt(this.target);
    }

    public virtual void Main()
    {
    }
}
