/*
 * Rebuilds a stored park for editing from PlayerPrefs keys named "Park" plus its number, and swaps
 * the current ramp for a new one where this object's forward ray meets the ground.
 */
using UnityEngine;
using System.Collections;

public partial class CreateCostumMapScript
{
    public void LoadParkForEdit(int val)
    {
        IDPark = val;
        string park = "Park" + val.ToString();

        // Both values are stored one higher than the index used here.
        int sur = PlayerPrefs.GetInt(park + "Sur") - 1;
        int layout = PlayerPrefs.GetInt(park + "Park") - 1;

        int[] kinds = PlayerPrefsX.GetIntArray(park + "Kinds");
        Vector3[] pos = PlayerPrefsX.GetVector3Array(park + "Positions");
        Vector3[] eulers = PlayerPrefsX.GetVector3Array(park + "EulerAngles");

        CurrentPark = layout;
        DeleteAndSpawnTerrain(sur);
        ChangeSkybox(sur);
        ChangeLightColor(sur);
        CurrentSur = sur;

        // left at the root, so that SavePark finds them and a click selects them
        for (int i = 0; i < kinds.Length; i++)
        {
            // The three stored arrays are matched by the same index i.
            GameObject ramp = (GameObject)Instantiate(Ramps[kinds[i]], pos[i], Quaternion.identity);
            ramp.transform.eulerAngles = eulers[i];
        }
    }

    public void DeleteAndSpawnRamp(int val)
    {
        DeleteRamp();

        RaycastHit hit = new RaycastHit();
        // With no ground within 500 units ahead, the old ramp is already gone and nothing replaces
        // it.
        if (!Physics.Raycast(new Ray(transform.position, transform.forward), out hit, 500, GroundMask)) return;

        ReselectRamp((GameObject)Instantiate(Ramps[val], hit.point, Quaternion.identity));
    }
}
