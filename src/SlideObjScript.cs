/*
 * Lets the player slide along this rail: entering the trigger starts a slide using this transform,
 * its width and its side setting, and leaving ends it.
 */
using System;

[Serializable]
public class SlideObjScript : UnityEngine.MonoBehaviour
{
    public float RailWidth = 0.2F;

    public bool RightSideOnly;

    /// <summary>
    /// The entering collider's root object must carry a PlayerScript.
    /// </summary>
    public virtual void OnTriggerEnter(UnityEngine.Collider col)
    {
        ((PlayerScript)col.transform.root.GetComponent(typeof(PlayerScript))).Slide(this.transform, this.RailWidth, this.RightSideOnly);
    }

    public virtual void OnTriggerExit(UnityEngine.Collider col)
    {
        ((PlayerScript)col.transform.root.GetComponent(typeof(PlayerScript))).StopSlide(this.transform);
    }

    public virtual void Main()
    {
    }
}
