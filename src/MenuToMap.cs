/*
 * Runs a timed skate session: once a spawn point is found, it spawns the player, counts down from
 * TimeLeft while collecting points from AddPoints and Fallen, and then shows end-of-run screens.
 * At time-up, Update saves the accumulated total and the per-map high score to PlayerPrefs and
 * works out skill-point progress. OnGUI then walks through the score screen, the skill-point
 * progress screen and a reload or retry. The flags TimeUp, ShowAd and Exitting are checked in that
 * order of priority inside OnGUI. QuitTo drives a yes/no confirm dialog over the Escape pause
 * menu.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class MenuToMap : MonoBehaviour {
	
	public GameObject TrannyPfb;
	public Texture2D greytext;
	public Texture2D yeltext;
	public Texture2D blacktext;
	public string[] ItemNamesEnabled = new string[10];
	public GameObject PlayerPfb;
	public GameObject MainCamPfb;

	/// <summary>
	/// Set only when a "SpawnPos" object exists; Update and OnGUI do nothing until then.
	/// </summary>
	bool RightPlace;
	bool ShowQuit;
	public float TimeLeft = 180;
	string TimeString;
	int PointsEarned;
	bool TimeUp;
	Transform player;
	bool BeatRecord;
	string EndString;
	SoundScript Sounds;
	/// <summary>
	/// Pending confirm action: 0 none, 1 quit to menu, 2 set respawn here, 3 go to respawn.
	/// </summary>
	int QuitTo;
	/// <summary>
	/// Buttons on the skill-point screen stay disabled until Time.time passes this value.
	/// </summary>
	float EnableAtTime;
	int HighestTrick;
	int FallenDownTimes;
	int BestTrickLine;
	public GameObject AdPfb;
	Transform Commercial;
	bool TriedToLoadAd;
	bool ShowAd;
	bool Exitting;
	bool EarnedSkillPoint;
	int HaveSkillPoints;
	int AcumTotal;

	public virtual IEnumerator Start () {

		// Waits one frame before searching the scene for the custom map and the spawn point.
		yield return null;
		// Level 6 is the custom-map scene, which is also the one excluded from high-score saving.
		if (Application.loadedLevel == 6) {
			GameObject cm = GameObject.Find ("CustomMap");
			if (cm) StartCoroutine(((CreateCostumMapScript)cm.GetComponent(typeof(CreateCostumMapScript))).Playable());

		}

		GameObject spawn = GameObject.Find("SpawnPos");
		Transform SpawnObj = spawn ? spawn.transform : null;
		if (SpawnObj) {
			RightPlace = true;
			player = ((GameObject)Object.Instantiate(PlayerPfb, SpawnObj.position, SpawnObj.rotation)).transform;
			GameObject iscam = GameObject.FindWithTag("MainCamera");
			Transform cam = null;
			// Reuses a camera tagged MainCamera if one exists, so a retry does not create a second
			// camera.
			if (!iscam) cam = ((GameObject)Object.Instantiate(MainCamPfb, SpawnObj.position, SpawnObj.rotation)).transform;
			else cam = iscam.transform;
			((SmoothFollow)cam.GetComponent(typeof(SmoothFollow))).target = player;
			Sounds = (SoundScript)player.FindChild("Sounds").GetComponent(typeof(SoundScript));
			Transform Model = player.FindChild("SaltoObj/TurnObj/NewSkateboard3");
			// The loop body breaks on the first empty name before the increment activates that
			// child, so each named item up to the first empty entry is switched on.
			for (int i = 0; i < ItemNamesEnabled.Length; Model.FindChild(ItemNamesEnabled[i]).active = true, i++)
				if (ItemNamesEnabled[i] == string.Empty) break;
		}
	}

	public virtual void InitializeThis () {
		TimeUp = false;
		RightPlace = false;
		ShowQuit = false;
		// Resets to 180 whatever value the inspector gave TimeLeft.
		TimeLeft = 180;
		PointsEarned = 0;
		BeatRecord = false;
		QuitTo = 0;
		HighestTrick = 0;
		FallenDownTimes = 0;
		BestTrickLine = 0;
		TriedToLoadAd = false;
		ShowAd = false;
		Exitting = false;

	}

	public virtual void Fallen () {
		FallenDownTimes++;
	}

	/// <summary>
	/// Ignored after time is up, so tricks landing during the end screens add nothing. The best
	/// single trick and the best line are tracked separately.
	/// </summary>
	public virtual void AddPoints (int val, int trickline) {
		if (TimeUp) return;
		PointsEarned += val;
		if (val > HighestTrick) HighestTrick = val;
		if (trickline > BestTrickLine) BestTrickLine = trickline;
	}

	public virtual void Update () {

		if (!RightPlace) return;
		if (TimeUp) return;
		// Escape first dismisses an open confirm dialog; only otherwise does it toggle the pause
		// menu and freeze or restore timeScale.
		if (!TimeUp && Input.GetKeyDown(KeyCode.Escape)) {
			if (QuitTo != 0) {
				QuitTo = 0;
				return;
			}
			ShowQuit = !ShowQuit;
			Sounds.GamePaused(ShowQuit);
			if (ShowQuit) Time.timeScale = 0;
			else Time.timeScale = 1;			
		}

		// Under 15 seconds left, an ad object is created once and asked to preload an
		// interstitial, ready for the Continue button.
		if (TimeLeft < 15 && !TriedToLoadAd) {
			if (!Commercial) Commercial = ((GameObject)Object.Instantiate(AdPfb, base.transform.position, base.transform.rotation)).transform;
			((NJAdScript)Commercial.GetComponent(typeof(NJAdScript))).RequestInterstitialLoad();
			TriedToLoadAd = true;
		}

		if (TimeLeft <= 0) {
			// While the player's PointsLabel is set, the clock holds at "0:00" and the end of the
			// run is deferred until it clears.
			if (((PlayerScript)player.GetComponent(typeof(PlayerScript))).PointsLabel)
			{
				TimeLeft = 0;
				TimeString = "0:00";
			}
			else
			{
				TimeUp = true;
				Sounds.GamePaused(true);
				((PlayerScript)player.GetComponent(typeof(PlayerScript))).enabled = false;
				player.rigidbody.isKinematic = true;
				EarnedSkillPoint = false;
				AcumTotal = PlayerPrefs.GetInt("AccPoints");
				int CurrentLevel;
				// Finds the first threshold the stored total has not reached. If this run's points
				// cross it, one skill point is earned; at most one can be earned per run.
				// Thresholds are 14,000, 36,000 and 66,000 for levels 0 to 2. For example, a
				// stored 30,000 plus 8,000 earned crosses 36,000, so CurrentLevel ends at 2. If
				// every threshold is already met, the loop ends at 25.
				for (CurrentLevel = 0; CurrentLevel < 25; CurrentLevel++) {
					int TotalNeeded = (CurrentLevel + 1) * 10000 + 4000 * (CurrentLevel + 1) * (CurrentLevel + 1);
					if (AcumTotal < TotalNeeded) {
						if (AcumTotal + PointsEarned >= TotalNeeded) {
							EarnedSkillPoint = true;
							CurrentLevel++;
						}
						break;
					}
				}
				HaveSkillPoints = CurrentLevel;
				AcumTotal = AcumTotal + PointsEarned;
				PlayerPrefs.SetInt("AccPoints", AcumTotal);
				if (Application.loadedLevel != 6) {
					// Records are keyed per scene index; a missing key reads as 0, so any positive
					// score on a new map beats it.
					int record = PlayerPrefs.GetInt("HighScoreMap" + Application.loadedLevel.ToString());
					if (PointsEarned > record) 
					{
						BeatRecord = true;
						PlayerPrefs.SetInt("HighScoreMap" + Application.loadedLevel.ToString(), PointsEarned);
					}
					EndString = "You scored " + PointsEarned.ToString("n0") + " points!";
					if (BeatRecord) EndString = EndString + "\r\n" + "\r\n" + "Thats a new record!";
					else EndString = EndString + "\r\n" + "\r\n" + "Your record is " + record.ToString("n0");
				} else {
					EndString = "You scored " + PointsEarned + " points!" + "\r\n" + "\r\n" + "Highscores in Custom maps are not saved.";
				}
			}
		} else {
			TimeLeft -= Time.deltaTime;
			// Example: 75.4 seconds gives minutes 1 and seconds 15, shown as "01:15".
			int minutes = (int) Mathf.Abs(TimeLeft / 60);
			int seconds = (int) (TimeLeft % 60);
			TimeString = minutes.ToString("00") + ":" + seconds.ToString("00");	
		}
	}

	public virtual void OnGUI () {
		
		if (!RightPlace) return;
		// Font size is set here and put back to 26 at the end, because the HUD temporarily uses
		// 30.
		GUI.skin.label.fontSize = 26;
		if (Exitting) {
			GUI.Box(new Rect(0,0,Screen.width,Screen.height), string.Empty);
			GUI.Label(new Rect(Screen.width*0.3f,Screen.height*0.4f, Screen.width*0.4f,Screen.height*0.2f),"Loading main menu...");
			return;
		}
		if (ShowAd) {
			GUI.Box(new Rect(0,0,Screen.width,Screen.height), string.Empty);
			GUI.DrawTexture(new Rect(Screen.width*0.25f - Screen.height*0.01f, Screen.height*0.49f, Screen.width*0.5f + Screen.height*0.02f, Screen.height*0.1f), blacktext);
			GUI.DrawTexture(new Rect(Screen.width*0.25f, Screen.height*0.5f, Screen.width*0.5f, Screen.height*0.08f), greytext);
			// Lower bound of the current band, from the same formula with HaveSkillPoints in place
			// of level+1. With HaveSkillPoints 2 this is 36,000, and the next threshold is 66,000.
			int reference = HaveSkillPoints * 10000 + 4000 * HaveSkillPoints * HaveSkillPoints;  
			GUI.Label(new Rect(Screen.width*0.05f,Screen.height*0.5f, Screen.width*0.2f,Screen.height*0.1f), reference.ToString("n0"));
			int totalneeded = (HaveSkillPoints + 1) * 10000 + 4000 * (HaveSkillPoints + 1) * (HaveSkillPoints + 1);
			GUI.Label(new Rect(Screen.width*0.75f,Screen.height*0.5f, Screen.width*0.2f,Screen.height*0.1f), totalneeded.ToString("n0"));
			
			// The yellow bar fills in proportion to progress within the band. For example, 38,000
			// gives 2,000 of 30,000, about 6.7% of the half-screen width. At 25 skill points the
			// bar is drawn full.
			float percent = Screen.width*0.5f/(totalneeded - reference) * (AcumTotal - reference);
			if (HaveSkillPoints == 25) percent = Screen.width*0.5f;
			GUI.DrawTexture(new Rect(Screen.width*0.25f, Screen.height*0.5f, percent, Screen.height*0.08f), yeltext);
			
			GUI.Label(new Rect(Screen.width*0.3f,Screen.height*0.5f, Screen.width*0.4f,Screen.height*0.1f), AcumTotal.ToString("n0"));
			string skillmessage = "Get another " + (totalneeded-AcumTotal).ToString("n0") + " accumulated points to earn a new skill point!";
			if (HaveSkillPoints == 25) skillmessage = "You have already earned all the skill points.";
			if (EarnedSkillPoint) skillmessage = "You earned a new skill point!";
			GUI.Label(new Rect(Screen.width*0.2f,Screen.height*0.3f, Screen.width*0.6f,Screen.height*0.2f), skillmessage);
			

			if (Time.time < EnableAtTime) GUI.enabled = false;
			if (GUI.Button(new Rect(Screen.width*0.15f, Screen.height*0.85f, Screen.width*0.3f, Screen.height*0.1f), "Back to menu")) 
			{
				Exitting = true;
				Time.timeScale = 1;
				Application.LoadLevel(0);
			}
			if (GUI.Button(new Rect(Screen.width*0.55f, Screen.height*0.85f, Screen.width*0.3f, Screen.height*0.1f), "Retry Map")) 
			{
				// Retry tears down the player, the score labels and the ad object, resets the run
				// state and reruns Start. Start then spawns a new player and retargets the
				// existing camera.
				Object.Destroy(player.gameObject);
				GameObject[] labels = GameObject.FindGameObjectsWithTag("Label"); 
				for (int i = 0; i < labels.Length; i++) Object.Destroy(labels[i]);
				if (Commercial) Object.Destroy(Commercial.gameObject);
				InitializeThis();
				StartCoroutine(this.Start());
			}
			GUI.enabled = true;
			return;
		}
		if (TimeUp) {
			GUI.Box(new Rect(0,0,Screen.width,Screen.height), string.Empty);
			GUI.Label(new Rect(Screen.width*0.2f,Screen.height*0.1f, Screen.width*0.6f,Screen.height*0.4f), EndString);
			GUI.skin.label.alignment = TextAnchor.UpperLeft;
			GUI.Label(new Rect(Screen.width*0.2f,Screen.height*0.45f, Screen.width*0.4f,Screen.height*0.4f), "Best trick landed: " + "\r\n" + "\r\n" + "Best trick line: " + "\r\n" + "\r\n" + "Times fallen down: ");
			GUI.skin.label.alignment = TextAnchor.UpperRight;
			GUI.Label(new Rect(Screen.width*0.6f,Screen.height*0.45f, Screen.width*0.3f,Screen.height*0.4f), HighestTrick.ToString("n0") + "\r\n" + "\r\n" + BestTrickLine + "\r\n" + "\r\n" + FallenDownTimes);
			GUI.skin.label.alignment = TextAnchor.UpperCenter;
			if (GUI.Button(new Rect(Screen.width*0.35f,Screen.height*0.85f, Screen.width*0.3f,Screen.height*0.1f), "Continue")) 
			{
				// The interstitial is shown only if it finished loading; the progress screen
				// appears either way.
				if (Commercial) if (((NJAdScript)Commercial.GetComponent(typeof(NJAdScript))).InterstitialReady())
					((NJAdScript)Commercial.GetComponent(typeof(NJAdScript))).RequestInterstitialShow(); 
				ShowAd = true;
				EnableAtTime = Time.time + 0.5f;
				
			}
			return;
		}
		
		// Confirm dialog for the action chosen from the pause menu; Yes runs it and clears QuitTo,
		// and No just clears it.
		if (QuitTo != 0) {
			GUI.Box(new Rect(Screen.width*0.3f,Screen.height*0.3f,Screen.width*0.4f,Screen.height*0.4f), string.Empty);
			string message = "exit the game?";
			if (QuitTo == 2) message = "set the Respawn position to here?"; 	
			if (QuitTo == 3) message = "go to the Respawn position?";
 			GUI.Label(new Rect(Screen.width*0.3f,Screen.height*0.33f,Screen.width*0.38f,Screen.height*0.2f), "Are you sure you want to " + message);
			if (GUI.Button(new Rect(Screen.width*0.31f,Screen.height*0.55f,Screen.width*0.18f,Screen.height*0.1f), "Yes")) {
				if (QuitTo == 1) {
					Exitting = true;
					QuitTo = 0;
					ShowQuit = false;
					Time.timeScale = 1;
					// Looks the ad object up by name, and removes its banner before loading the
					// menu scene.
					GameObject ad = GameObject.Find("AdPfb");
					if (ad) {
						((NJAdScript)ad.GetComponent(typeof(NJAdScript))).DestroySmartBanner();
						Object.Destroy(ad);
					}
					Application.LoadLevel(0);
				}
				if (QuitTo == 2) {
					QuitTo = 0;
					Transform sp = GameObject.Find("SpawnPos").transform;
					// Moves the shared SpawnPos object itself, so a later retry also spawns the
					// player here.
					sp.position = player.position;
					sp.rotation = player.rotation;
					ShowQuit = false;
					Time.timeScale = 1;
					Sounds.GamePaused(false);
				}
				if (QuitTo == 3) {
					QuitTo = 0;
					Transform sp = GameObject.Find("SpawnPos").transform;
					GameObject mc = GameObject.FindGameObjectWithTag("MainCamera");
					mc.transform.position = sp.position;
					mc.transform.rotation = sp.rotation;
					// Starts the player's Fall coroutine before teleporting; the camera is snapped
					// to the spawn point too.
					StartCoroutine(((PlayerScript)player.GetComponent(typeof(PlayerScript))).Fall(false));
					player.position = sp.position;
					player.rotation = sp.rotation;
					ShowQuit = false;
					Time.timeScale = 1;
					Sounds.GamePaused(false);
				}
			}
			if (GUI.Button(new Rect(Screen.width*0.51f,Screen.height*0.55f,Screen.width*0.18f,Screen.height*0.1f), "No")) {
				QuitTo = 0;
			}
		}
			
		if (ShowQuit && QuitTo == 0) {
			GUI.Box(new Rect(Screen.width*0.3f,Screen.height*0.2f,Screen.width*0.4f,Screen.height*0.55f), string.Empty);
			GUI.Label(new Rect(Screen.width*0.31f,Screen.height*0.23f,Screen.width*0.38f,Screen.height*0.1f), "Respawn Position (RP)");
			// Setting the respawn point is allowed only while the player is grounded.
			if (!((PlayerScript)player.GetComponent(typeof(PlayerScript))).Grounded) GUI.enabled = false; 	
			if (GUI.Button(new Rect(Screen.width*0.31f,Screen.height*0.33f,Screen.width*0.19f,Screen.height*0.1f), "Set RP")) {
				QuitTo = 2;
			}
			GUI.enabled = true;
			if (GUI.Button(new Rect(Screen.width*0.5f,Screen.height*0.33f,Screen.width*0.19f,Screen.height*0.1f), "Go to RP")) {
				QuitTo = 3;
			}
			
			GUI.Label(new Rect(Screen.width*0.31f,Screen.height*0.5f,Screen.width*0.38f,Screen.height*0.1f), "Quit to menu");
			if (GUI.Button(new Rect(Screen.width*0.31f,Screen.height*0.6f,Screen.width*0.19f,Screen.height*0.1f), "Quit")) {
				QuitTo = 1;
			}
			if (GUI.Button(new Rect(Screen.width*0.5f,Screen.height*0.6f,Screen.width*0.19f,Screen.height*0.1f), "Cancel")) {
				ShowQuit = false;
				Time.timeScale = 1;
				Sounds.GamePaused(false);
			}
		}
		GUI.skin.label.fontSize = 30;
		Color prev = GUI.color;
		GUI.color = Color.gray;
		// Gray timer turns red in the last ten seconds.
		if (TimeLeft <= 10) GUI.color = Color.red;
		GUI.Label(new Rect(Screen.width*0.025f, Screen.height*0.05f, Screen.width*0.15f, Screen.height*0.1f), TimeString);
		GUI.color = Color.gray;
		GUI.Label(new Rect(Screen.width*0.4f, Screen.height*0.05f, Screen.width*0.2f, Screen.height*0.1f), PointsEarned.ToString());
		GUI.color = prev;
		GUI.skin.label.fontSize = 26;
	}
	public virtual void Main () {
	}
}
