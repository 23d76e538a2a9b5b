/*
 * Sends a Player-tagged root entering this trigger, and the main camera, back to the spawn pose
 * recorded at start, then shows a respawn notice for two seconds. Start captures the "SpawnPos"
 * pose after two frames, and OnGUI reads the expiry time set by the trigger.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class FinishLineScript : MonoBehaviour
{
    private Vector3 InitialSpawnPos;
    private Vector3 InitialSpawnRot;
    private float ShowUntill;
    public FinishLineScript()
    {
    }

    public virtual IEnumerator Start()
    {
        // In scene index 0 no pose is recorded, so a respawn there goes to the origin with zero
        // rotation.
        if (Application.loadedLevel == 0)
            yield break;
        yield return null;
        yield return null; // Wait for a while for everyting to finish
        Transform tmp = GameObject.Find("SpawnPos").transform;
        InitialSpawnPos = tmp.position;
        InitialSpawnRot = tmp.eulerAngles;
    }

    public virtual void OnTriggerEnter(Collider col)
    {
        Transform ob = col.transform.root;
        if (ob.tag == "Player")
        {
            ob.position = InitialSpawnPos;
            ob.eulerAngles = InitialSpawnRot;
            ob = GameObject.FindGameObjectWithTag("MainCamera").transform;
            ob.position = InitialSpawnPos;
            ob.eulerAngles = InitialSpawnRot;
            ShowUntill = Time.time + 2.0f;
        }
    }

    public virtual void OnGUI()
    {
        if (ShowUntill > Time.time)
        {
            // The box spans the middle 40% of the width across the bottom tenth of the screen.
            GUI.Box(new Rect(Screen.width * 0.3f, Screen.height * 0.9f, Screen.width * 0.4f, Screen.height * 0.1f), string.Empty);
            GUI.Label(new Rect(Screen.width * 0.3f, Screen.height * 0.91f, Screen.width * 0.4f, Screen.height * 0.1f), "Respawned on top");
        }
    }

    public virtual void Main()
    {
    }
}
