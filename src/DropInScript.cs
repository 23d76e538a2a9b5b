/*
 * Points the root of anything entering this trigger straight down.
 */
using System;
using UnityEngine;

[Serializable]
public class DropInScript : MonoBehaviour
{
    public DropInScript()
    {
    }

    public virtual void OnTriggerEnter(Collider col)
    {
        Debug.Log("Collided");
        Transform root = col.transform.root;
        // Aiming 10 units below, with world forward as the up hint, turns the root to face world
        // down.
        root.LookAt(root.position + Vector3.up * -10, root.position + Vector3.forward * 10);
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
