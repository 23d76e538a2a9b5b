/*
 * Starts a tranny move on the player when three conditions hold: the player enters while airborne,
 * at least half a second has passed since the last start, and its heading is within 35 degrees of
 * this object's forward.
 */
using System;
using UnityEngine;

[Serializable]
public class TrannyScript : UnityEngine.MonoBehaviour
{
    private float LastHit;

    public virtual void OnTriggerEnter(UnityEngine.Collider col)
    {
        if (!(UnityEngine.Time.time >= this.LastHit + 0.5F))
        {
            Debug.Log("Time reject");
        }
        else if (((PlayerScript)col.transform.root.GetComponent(typeof(PlayerScript))).Grounded)
        {
            Debug.Log("Ground reject");
        }
        else
        {
            UnityEngine.Vector3 forward = col.transform.root.forward;
            forward.y = 0F;
            // Zeroing y ignores vertical tilt. Vector3.Angle returns 0 to 180, so a heading 40
            // degrees off is rejected and one 20 degrees off is accepted.
            float angle = UnityEngine.Vector3.Angle(this.transform.forward, forward);
            if (angle <= -35F || angle >= 35F)
            {
                Debug.Log("angle reject");
            }
            else
            {
                ((PlayerScript)col.transform.root.GetComponent(typeof(PlayerScript))).StartTranny(this.transform);
                // Only an accepted start resets the 0.5 second cooldown.
                this.LastHit = UnityEngine.Time.time;
            }
        }
    }

    public virtual void Main()
    {
    }
}
