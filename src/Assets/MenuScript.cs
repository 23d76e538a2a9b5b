using UnityEngine;
using System.Collections;

// The main menu, on the menu's "Main Camera" beside CreateCostumMapScript.
public class MenuScript : MonoBehaviour {

	// The follow camera's settings, SmoothFollow's own starting values, until some are stored.
	public virtual void Start () {
		if (PlayerPrefs.HasKey("CamDistance")) return;
		PlayerPrefs.SetFloat("CamDistance", 10);
		PlayerPrefs.SetFloat("CamHeight", 5);
		PlayerPrefs.SetFloat("CamDamping", 2);
	}

	public virtual void LoadMap (int level) {
		Application.LoadLevel(level);
	}

	public virtual void OnGUI () {
		if (GUI.Button(new Rect(Screen.width*0.4f, Screen.height*0.4f, Screen.width*0.2f, Screen.height*0.1f), "Play")) LoadMap(1);
		if (GUI.Button(new Rect(Screen.width*0.4f, Screen.height*0.55f, Screen.width*0.2f, Screen.height*0.1f), "Custom Maps")) {
			Vector3 speedmenu = GameObject.Find("NewSkateboard3").transform.position;
			speedmenu.y -= 50;
			GameObject.Find("NewSkateboard3").transform.position = speedmenu;
			GetComponent<CreateCostumMapScript>().enabled = true;
			enabled = false;
		}
	}
}
