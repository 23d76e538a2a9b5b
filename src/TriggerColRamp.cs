/*
 * Tells the map builder whether the ramp may be placed by counting the colliders inside its
 * trigger. The first entry forbids placement and the last exit allows it again.
 */
using System;

[Serializable]
public class TriggerColRamp : UnityEngine.MonoBehaviour
{
    private int InMe;

    private CreateCostumMapScript Boss;

    public virtual void Start()
    {
        // An object named "Main Camera" carrying CreateCostumMapScript must exist when Start runs.
        this.Boss = (CreateCostumMapScript)UnityEngine.GameObject.Find("Main Camera").GetComponent(typeof(CreateCostumMapScript));
        this.InMe = 0;
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider col)
    {
        if (this.InMe == 0)
        {
            UnityEngine.Debug.Log("Cant place it");
            this.Boss.RampSet(false);
        }

        // A counter keeps one leaving collider from re-enabling placement while others still
        // overlap.
        this.InMe++;
    }

    public virtual void OnTriggerExit(UnityEngine.Collider col)
    {
        this.InMe--;
        if (this.InMe == 0)
        {
            UnityEngine.Debug.Log("can place it again");
            this.Boss.RampSet(true);
        }
    }

    public virtual void Main()
    {
    }
}
