/*
 * Drives a skateboarder in Unity by moving its transform directly by Speed each frame and
 * switching between riding, airborne spins, rail and ledge slides (Slide, VertSlide), vert arcs
 * (VertAir, MoveOnVert), transitions and manuals. Update reads keyboard or touch input and picks
 * the branch. Landing, slide entry and balance loss go through Land, FallOffSlide and the Fall
 * coroutine, which reset shared state such as Manual, CurrentTrick, Balance and the animator
 * parameters. Points build up in TrickPointsThisFly from animator trick states and counted spins,
 * show on spawned ptsPrefab labels, and go to MenuToMap through EndTrickLine. Start must finish
 * first, because it resolves the Animator, sound, camera and balance meter references the other
 * methods use.
 */
using UnityEngine;
using System.Collections;

public class PlayerScript : MonoBehaviour {
	
	//settings
	public bool OnPC = true;
	/// <summary>
	/// Rates applied per second in the movement math: Acceleration and Break change Speed, Handling
	/// is degrees of yaw at full turn input. GetExtraSkills overwrites JumpPower, SpinSpeed and
	/// TopSpeed from saved skill levels.
	/// </summary>
	private float Acceleration = 15;
	private float Handling = 100;
	private float Break = 50;
	private float JumpPower = 270;
	private float TopSpeed = 20;
	private float SpinSpeed = 340;
	/// <summary>
	/// Base half-width, in degrees, of the windows around forward and backward in which a spun
	/// board lands. Land widens it for one landing and then restores it.
	/// </summary>
	private float AcceptAngle = 60;
	/// <summary>
	/// Lerp rate RetOp uses to level the body while airborne.
	/// </summary>
	private float RetOpILuftFart = 2;
	
	//animator states
	private static int FlyState = Animator.StringToHash("Base Layer.Fly");
	private static int RegularState = Animator.StringToHash("Base Layer.SitIdle");
	private static int Regular2State = Animator.StringToHash("Base Layer.KickOff");
	private static int JumpState = Animator.StringToHash("Base Layer.Jump");
	private static int FakieState = Animator.StringToHash("Base Layer.Regular");
	private static int Fakie2State = Animator.StringToHash("Base Layer.RegKick");
	private static int LandState = Animator.StringToHash("Base Layer.Land");
	private static int LandFakieState = Animator.StringToHash("Base Layer.LandFakie");
	private static int StateDropLeft = Animator.StringToHash("Base Layer.DropDownLeft");
	private static int StateDropRight = Animator.StringToHash("Base Layer.DropDownRight");
	
	/// <summary>
	/// Forward distance per second passed to Translate. GetOrLooseSpeed floors it at 0.01, and
	/// OnGUI shows it truncated to an int.
	/// </summary>
	private float Speed = 1;
	/// <summary>
	/// HorInp runs from -1 to 1 and drives both steering and spin. VerInp is floored at -0.2 on PC
	/// and set to 1, -0.2 or 0 by the touch buttons.
	/// </summary>
	private float HorInp = 0;
	private float VerInp = 0;
	public LayerMask GroundMask;
	public bool Grounded;
	/// <summary>
	/// Compared with Grounded in Update to find the take-off frame and the landing frame.
	/// </summary>
	private bool GroundLastFrame = true;
	
	//ref-objs
	public Transform Model;
	public Transform SaltoModel;
	private Animator Anim;
	public Transform SlopeObj;
	/// <summary>
	/// Flipped between 0.2 and -0.2 on every IsSlope call, so the forward wall probe alternates
	/// sides of SlopeObj.
	/// </summary>
	private float SlopeOffset = 0.2f;
	
	//trick
	private bool PressTrick = false;								//grounded, holding
	private int PressingTrick = 0;
	private bool PressingSpecial = false;
	/// <summary>
	/// CurrentTrick is the index plus one of the TrickStates entry now playing, or 0 for none.
	/// CurrentTrickHeld counts seconds in that state and ramps grab points.
	/// </summary>
	private int CurrentTrick = 0;
	private float CurrentTrickHeld = 0;
	
	public string[] TrickStateNames = new string[16];
	/// <summary>
	/// Filled in Start from TrickStateNames, one hash per name.
	/// </summary>
	private int[] TrickStates = new int[32];						//hashes
	/// <summary>
	/// Points of the current trick line. Reset on a take-off that is not from a manual, and in
	/// ReleasePoints.
	/// </summary>
	private int TrickPointsThisFly = 0;
	
	public string[] TrickNames = new string[16];					//points and grab stuff
	public int[] TrickPoints = new int[16];							//points per sec if grab
	public bool[] IsGrab = new bool[16];
	
	public Texture2D[] TrickTextures = new Texture2D[8];			//graphics
	public Texture2D SelectText;
	
	/// <summary>
	/// Ring buffer of the five most recent CurrentTrick values, used for the Variety bonus.
	/// DoneTricksCount is the next slot to write.
	/// </summary>
	private int[] LastDoneTricks = new int[5];
	private int DoneTricksCount = 0;
	private Transform MenToMap;
	
	/// <summary>
	/// Live score label for the current line. NewPoints creates it once the line reaches 50 points,
	/// and ReleasePoints detaches it.
	/// </summary>
	[HideInInspector] public Transform PointsLabel;					//points releasing
	public GameObject ptsPrefab;
	/// <summary>
	/// Live trick-name label; null while no name is showing.
	/// </summary>
	private Transform CurrentPtsPrefab;
	
	/// <summary>
	/// Take-off time. Land uses it for air time and for the mid-trick landing check.
	/// </summary>
	private float InAirSince = 0;										//flips
	/// <summary>
	/// FlippedThisJump sums signed degrees of Model yaw spin, and FlippedTmp counts how many
	/// 180-degree steps have scored. The Saltoed pair does the same for SaltoModel pitch in
	/// 360-degree steps.
	/// </summary>
	private float FlippedThisJump = 0;
	private float FlippedTmp = 0;
	private float SaltoedThisJump = 0;
	private float SaltoedTmp = 0;
	private string CurTrickName = "";
	
	public Texture2D JumpTexture;										//graphics
	public Texture2D SpecialTexture;
	public Texture2D SpecialSelect;
	public Texture2D ForwText;
	public Texture2D BackText;
	public Texture2D LeftText;
	public Texture2D RightText;
	public Texture2D SaltForwText;
	public Texture2D SaltBackText;
	public Texture2D Man1Text;
	public Texture2D Man2Text;
	
	/// <summary>
	/// FingerOnSpeed is 0 for none, 1 for forward, 2 for brake. FingerOnTurn is 0, 1 for left, 2
	/// for right. FingerOnSalto ramps between -1 and 1 while a flip input is held. OnGUI highlights
	/// buttons from these values.
	/// </summary>
	private int FingerOnSpeed = 0;
	private int FingerOnTurn = 0;
	private float FingerOnSalto = 0;
	
	public Texture2D DropDownText;
	
	/// <summary>
	/// VertPoint is the apex target of a vert arc, and Vector3.zero means no arc is running; many
	/// methods test it as that flag. LandPoint is the arc end, and HitVertPoint records that the
	/// apex has been passed.
	/// </summary>
	private Vector3 VertPoint = Vector3.zero;							//vert
	private Vector3 LandPoint = Vector3.zero;
	private bool HitVertPoint = false;
	private int VertTurnTowards = 0;
	
	/// <summary>
	/// Rail or ledge transform being slid, null otherwise.
	/// </summary>
	private Transform Sliding;											//rail
	private float LastY;
	/// <summary>
	/// Balance stays in -1..1, and reaching either end ends a slide or manual. BalanceDir is its
	/// drift direction. BalanceSpeed grows from 0.4 up to SkillsBalance.
	/// </summary>
	private float Balance = 0;
	private int BalanceDir = 1;
	private float BalanceSpeed = 0.4f;
	private bool BoardSliding;
	private int Doubler = 0;
	/// <summary>
	/// Time the last vert arc ended. It blocks new vert entries for 0.4 or 0.5 s and changes the
	/// speed and angle rules in Land.
	/// </summary>
	private float LastVertTime = 0;
	private Transform BalanceMeter;
	private Transform BalanceFront;
	
	/// <summary>
	/// True while Model is turned 180 degrees, riding switch.
	/// </summary>
	private bool RunningFakie = false;
	private bool Falling = false;										//man
	/// <summary>
	/// 0 means no manual; 1 and 2 are the manual variants. In Update, Manual 1 reaching Balance -1,
	/// or Manual 2 reaching +1, ends cleanly; the other end falls.
	/// </summary>
	private int Manual = 0;
	public Vector3[] BalanceMeterPos = new Vector3[2];
	public Vector3[] BalanceMeterEul = new Vector3[2];
	private bool StopManual = false;
	
	/// <summary>
	/// LastLandSpeedAdd limits the nose-down landing speed bonus to once per second.
	/// </summary>
	private SoundScript Sounds;											//sound
	private float LastLandSpeedAdd = 0;
	
	private int ControlWith = 0;// 0 = tilt, 1 = touch
	
	/// <summary>
	/// Named tricks spawned since the last EndTrickLine. Passed to MenuToMap.AddPoints and shown as
	/// the trick line count.
	/// </summary>
	private int TricksInLine = 0;
	private float SlideTime = 0;
	/// <summary>
	/// 0 means free movement, 1 means easing into a slide pose, 2 means easing down after DropDown
	/// and then restoring physics. LockWantedRot is the target Model local yaw: 0, 180, 360 or the
	/// current yaw.
	/// </summary>
	private int LockForMove = 0;										//lock for different reasons
	private int LockWantedRot = 0;
	private Vector3 LockWantedPos;

	//skills
	private float SkillsVertAir = 3;
	private float SkillsBalance;
	
	private Transform _transform;
	private Rigidbody _rigidbody;
	
	public IEnumerator Start () {
		// The Animator sits on the NewSkateboard3 child of Model, not on this object.
		Anim = (Animator) Model.FindChild("NewSkateboard3").GetComponent(typeof(Animator));
		
		_transform = transform;
		_rigidbody = rigidbody;
		// Only the first TrickStateNames.Length slots of TrickStates are filled here.
		for (int i = 0; i < TrickStateNames.Length; i++) TrickStates[i] = Animator.StringToHash("Base Layer."+TrickStateNames[i]);
		
		//center of mass setup
		_rigidbody.centerOfMass = new Vector3(0, -1, 0);
		
		// Resolves the sound player, the score receiver and the saved control scheme that the
		// other methods use.
		Sounds = (SoundScript)_transform.FindChild("Sounds").GetComponent(typeof(SoundScript));
		MenToMap = GameObject.Find("MenuToMapPfb(Clone)").transform;
		ControlWith = PlayerPrefs.GetInt("ControlWith");
		
		// Stores the trail's local pose and parent so DoTrailRend can reattach it after leaving it
		// in the world.
		TrailRendStartPos = TrailRend.localPosition;
		TrailRendStartRot = TrailRend.localEulerAngles;
		TrailRendParent = TrailRend.parent;
		
		// The camera and balance meter lookups below run one frame later, after the first yield.
		yield return null;
		
		Transform cam = GameObject.FindGameObjectWithTag("MainCamera").transform;
		BalanceMeter = cam.FindChild("BalanceMeter");
		BalanceFront = BalanceMeter.FindChild("BalanceFront");
		// The meter starts hidden and is shown only while sliding or in a manual.
		BalanceMeter.active = false;
		
		// Builds an empty child as the camera follow target, shifted sideways by the saved
		// CamTargetX so the camera can sit off-centre.
		GameObject go = new GameObject();
		go.transform.parent = _transform;
		go.transform.position = _transform.position;
		go.transform.rotation = _transform.rotation;
		float tmpfloat = PlayerPrefs.GetFloat("CamTargetX");
			go.transform.position += _transform.right * tmpfloat;
		((SmoothFollow)cam.GetComponent(typeof(SmoothFollow))).target = go.transform;
		tmpfloat = PlayerPrefs.GetFloat("CamDistance");
		((SmoothFollow)cam.GetComponent(typeof(SmoothFollow))).distance = tmpfloat;
		tmpfloat = PlayerPrefs.GetFloat("CamHeight");
		((SmoothFollow)cam.GetComponent(typeof(SmoothFollow))).height = tmpfloat;
		// One saved CamDamping value feeds both height and rotation damping.
		tmpfloat = PlayerPrefs.GetFloat("CamDamping");
		((SmoothFollow)cam.GetComponent(typeof(SmoothFollow))).heightDamping = tmpfloat;
		((SmoothFollow)cam.GetComponent(typeof(SmoothFollow))).rotationDamping = tmpfloat;
		
		// Applies saved skill levels on top of the field defaults.
		GetExtraSkills();
		// A saved Mute of 1 silences all audio; any other value plays at full volume.
		int Muted = PlayerPrefs.GetInt("Mute");
		if (Muted == 1) AudioListener.volume = 0;
		else AudioListener.volume = 1;
		
	}
	
	
	/// <summary>
	/// Turns saved skill levels 0 to 4 into tuning values; a missing key reads as 0 and gives the
	/// base value. Example: Skills0 = 3 gives JumpPower 300, Skills1 = 4 gives SkillsVertAir 2.4 so
	/// the vert apex is 25% farther, Skills3 = 4 caps BalanceSpeed at 1.9, and Skills4 = 5 gives
	/// TopSpeed 25.
	/// </summary>
	public void GetExtraSkills () {
		int skill = PlayerPrefs.GetInt("Skills0");
		JumpPower = 270 + skill*10f;
		skill = PlayerPrefs.GetInt("Skills1");
		SkillsVertAir = 3f-skill*0.15f;
		skill = PlayerPrefs.GetInt("Skills2");
		SpinSpeed = 320+skill*12.5f;
		skill = PlayerPrefs.GetInt("Skills3");
		SkillsBalance = 2.5f-skill*0.15f;
		skill = PlayerPrefs.GetInt("Skills4");
		TopSpeed = 20 + skill*1;
	}
	
	

	/// <summary>
	/// Sets an animator bool after 0.1 s. CheckForJump uses it to clear Jump after playing the jump
	/// state directly.
	/// </summary>
	public IEnumerator AnimBool (string str, bool val) {
		yield return new WaitForSeconds(0.1f);
		Anim.SetBool(str, val);
	}
	
	
	/// <summary>
	/// Spawns RagDollPfb at the Model pose and turns on the same named non-rig children that are
	/// active on the live model. It then hides Model and copies every bone pose across, pushing the
	/// bones that have a rigidbody forward in proportion to Speed.
	/// </summary>
	public void DoRagDoll () {
		Transform otmodel = Model.FindChild("NewSkateboard3");
		Transform otrig = Model.FindChild("NewSkateboard3/rig/root");
		Component[] otrigchild = otrig.GetComponentsInChildren(typeof(Transform));
		Transform ragdoll = ((GameObject)Instantiate(RagDollPfb, Model.position, Model.rotation)).transform;
		for (int i = 0; i < otmodel.childCount; i++) {
			if (otmodel.GetChild(i).active && !otmodel.GetChild(i).name.Equals("rig")) ragdoll.FindChild(otmodel.GetChild(i).name).active = true;
		}
		Model.active = false;
		
		Component[] rigchild = ragdoll.FindChild("rig/root").GetComponentsInChildren(typeof(Transform));
			
		// Bones are paired by enumeration index, so the ragdoll rig must list at least as many
		// transforms in the same order as the live rig.
		for (int i = 0; i < otrigchild.Length; i++) {
			rigchild[i].transform.position = otrigchild[i].transform.position;
			rigchild[i].transform.rotation = otrigchild[i].transform.rotation;
			if (rigchild[i].rigidbody) rigchild[i].rigidbody.AddForce(_transform.forward*200*Speed);
		}
		
		// The board is placed at the live board's pose, then parented to the left foot so it
		// tumbles with the body.
		ragdoll.FindChild("rig/Board").position = Model.FindChild("NewSkateboard3/rig/Board").position;
		ragdoll.FindChild("rig/Board").rotation = Model.FindChild("NewSkateboard3/rig/Board").rotation;
		// The helper bones are moved under thigh and upper-arm bones so they follow the ragdoll
		// limbs.
		ragdoll.FindChild("rig/Board").parent = ragdoll.FindChild("rig/root/ORG-hips/ORG-thigh_L/ORG-shin_L/ORG-foot_L");
		ragdoll.FindChild("rig/root/MCH-hips_rh_ns_ch").parent = ragdoll.FindChild("rig/root/ORG-hips/ORG-thigh_L");
		ragdoll.FindChild("rig/root/MCH-hips_rh_ns_ch_001").parent = ragdoll.FindChild("rig/root/ORG-hips/ORG-thigh_R");
		ragdoll.FindChild("rig/root/MCH-shoulder_rh_ns_ch_L").parent = ragdoll.FindChild("rig/root/ORG-hips/ORG-spine/ORG-chest/ORG-shoulder_L/ORG-upper_arm_L");
		ragdoll.FindChild("rig/root/MCH-shoulder_rh_ns_ch_R").parent = ragdoll.FindChild("rig/root/ORG-hips/ORG-spine/ORG-chest/ORG-shoulder_R/ORG-upper_arm_R");
		ragdoll.FindChild("rig/root/DEF-hips").parent = ragdoll.FindChild("rig/root/ORG-hips");
	}
	
	
	
	/// <summary>
	/// A call while already falling is ignored, so several fall triggers in one frame give only one
	/// fall. With rag it spawns the ragdoll, reports the fall to MenuToMap and removes the ragdoll
	/// after 1.5 s. Without it, Model blinks five times at 0.1 s. Either way Model is shown again
	/// at the end.
	/// </summary>
	public IEnumerator Fall (bool rag) {
		if (Falling) yield break;
		if (rag) DoRagDoll();
		
		Debug.Log("Fall");
		
		Falling = true;
		CurrentTrick = 0;
		BalanceMeter.active = false;
		RunningFakie = false;
		Anim.SetBool("Switch", false);
		ReleaseTrickName();
		ResetVariety();
		// A failed landing releases any pending score label in red without adding points.
		EndTrickLine(false, false);
		
		Balance = 0;
		BalanceSpeed = 0.4f;
		VertPoint = Vector3.zero;
		
		Anim.SetFloat("Turn", 0);
		Anim.SetFloat("Speed", 0);
		Anim.SetBool("Fly", false);
		Anim.SetInteger("Trick", 0);
		Anim.SetInteger("Slide", 0);
		Anim.SetInteger("Manual", 0);
		Manual = 0;
		FlipDir = 1;
		Anim.Play("SitIdle");
		Model.localEulerAngles = Vector3.zero;
		SaltoModel.localEulerAngles = Vector3.zero;
		// Speed restarts at 1, and stance, spin models and animator parameters return to regular
		// riding.
		Speed = 1;
		
		if (rag) {
			((MenuToMap)MenToMap.GetComponent(typeof(MenuToMap))).Fallen();
			yield return new WaitForSeconds(1.5f);
			Destroy(GameObject.Find("RagDollPfb(Clone)"));
		}
		else {
			for (int i = 0; i < 5; i++) {
				Model.active = !Model.active;
				yield return new WaitForSeconds(0.1f);
			}
		}
		
		Model.active = true;
		Falling = false;
	}
	
	public void VertSlide (Transform from, bool fromramp, float angle) {
		// Rejected while a locked move or vert arc runs, while falling, within 0.4 s of a vert
		// arc, or when grounded unless fromramp is set.
		if (LockForMove > 0) return;
		if (VertPoint != Vector3.zero) {Debug.Log("return cuz vertpoint"); return;}
		if (Falling) return;
		if (!fromramp && Grounded) return;
		if (Time.time < LastVertTime+0.4f) return;
		
		// A landing with too much flip left on SaltoModel falls instead of sliding, and the rider
		// is shifted one unit sideways first.
		if (!SaltoFlipCheck()) {
			StartCoroutine(Fall(true));
			_transform.position += _transform.right;
			Debug.Log("Salto Land fail");
			return;
		}
		
		// Yaw relative to the coping, wrapped into -180..180.
		float anglecheck = _transform.eulerAngles.y -from.eulerAngles.y;
		if (anglecheck > 180) anglecheck -= 360;
		if (anglecheck < -180) anglecheck += 360;
		Vector3 eul = from.eulerAngles;
		eul = new Vector3(eul.x, eul.y+90, eul.z);
		float a = _transform.eulerAngles.y - eul.y;
		if (a > 180) a -= 360;
		if (a < -180) a += 360;
		// a is measured against the coping's yaw plus 90, so these ranges reject approaches within
		// 25 degrees of the coping's forward axis either way. Example: a relative yaw of 10 gives
		// a = -80, which is rejected.
		if (a > 65 && a < 115 || a > -115 && a < -65) return;
		
		// Touching the coping mid-trick throws the rider off.
		if (DoingTrick() || Anim.GetInteger("Trick") != 0) {FallOffSlide(1);return;}
		if (Sliding) StopSlide(Sliding);
		if (!IsState(FlyState)) {
			Anim.SetBool("Fly", true);
			Anim.Play("Fly");
		}
		// The target snaps onto the coping's line only when from.forward is exactly a world axis;
		// otherwise only the height is taken from it.
		Vector3 wantedpos = _transform.position;
		if (from.forward == new Vector3(0, 0, 1)) wantedpos.z = from.position.z;
		if (from.forward == new Vector3(0, 0, -1)) wantedpos.z = from.position.z;
		if (from.forward == new Vector3(1, 0, 0)) wantedpos.x = from.position.x;
		if (from.forward == new Vector3(-1, 0, 0)) wantedpos.x = from.position.x;
		wantedpos.y = from.position.y;
		if (!fromramp && anglecheck < 15 && anglecheck > -15) {
			Debug.Log("for lige på");
			_transform.Translate(Vector3.fwd*1);
			_transform.Rotate(Vector3.right*60);
			Speed += 3;
		}
		else {
			// Sets up a coping slide: meter shown, physics off, Speed set to 5, target raised 0.9,
			// body facing along from.right on the side anglecheck picks, and Model snapped to 0 or
			// 180, whichever is nearer. LockForMove 1 then lets MoveTowards ease the rider in.
			Sounds.SlideLoop(true);
			BalanceMeter.active = true;
			BalanceMeter.localPosition = BalanceMeterPos[0];
			BalanceMeter.localEulerAngles = BalanceMeterEul[0];
			ReleaseTrickName();
			FlippedThisJump = 0;
			SaltoedThisJump = 0;
			Balance = 0;
			BalanceSpeed = 0.4f;
			BoardSliding = false;
			Sliding = from;
			_rigidbody.isKinematic = true;
			Speed = 5;
			wantedpos.y += 0.9f;
			int dir = 1;
			if (anglecheck < 0) dir = -1;
			_transform.LookAt(_transform.position + (from.right * dir), Vector3.up);
			if (Model.localEulerAngles.y > 90 && Model.localEulerAngles.y < 270 || Model.localEulerAngles.y < -90 && Model.localEulerAngles.y > -270) Model.localEulerAngles = new Vector3(0, 180, 0);
			else Model.localEulerAngles = Vector3.zero;
			Grounded = false;
			GroundLastFrame = false;
			Balance = 0;
			// Slide animation 1 is the regular stance and 2 the switch stance, paired with the
			// target Model yaw.
			if (Model.localEulerAngles == Vector3.zero) {
				Anim.SetInteger("Slide", 1);
				LockWantedRot = 0;
			}
			else {
				Anim.SetInteger("Slide", 2);
				LockWantedRot = 180;
			}
			LockWantedPos = wantedpos;
			LockForMove = 1;
		}
	}
	
	public void VertAir (Transform from) {
		// The brake input (VerInp at -0.2 or lower) cancels the air so the rider stays on the
		// ramp. Also rejected during a locked move, an arc, or within 0.5 s of the last one.
		if (LockForMove > 0) return;
		if (VerInp <= -0.2f) {Debug.Log("you wanna fly");return;}
		if (VertPoint != Vector3.zero) return;
		if (Time.time < LastVertTime+0.5f) return;
		// A manual running into the ramp ends and its line is banked before the arc starts.
		if (Manual != 0) {
			Manual = 0;
			Anim.SetInteger("Manual", 0);
			EndTrickLine(true, false);
		}
		
		HitVertPoint = false;
		BalanceMeter.active = false;
		Manual = 0;
		Anim.SetInteger("Manual", 0);
		
		// MoveAngle is the approach yaw off straight-up-the-ramp, from the arcsine of the cross
		// product's component along the ramp's axis. It is computed only when from.forward is
		// exactly a world axis and stays 0 otherwise.
		float MoveAngle = 0;
		if (from.forward == new Vector3(1, 0, 0)) MoveAngle = Mathf.Asin(Vector3.Cross(_transform.forward, from.up).x)*Mathf.Rad2Deg;
		if (from.forward == new Vector3(-1, 0, 0)) MoveAngle = Mathf.Asin(Vector3.Cross(_transform.forward, from.up).x)*Mathf.Rad2Deg*-1;
		if (from.forward == new Vector3(0, 0, 1)) MoveAngle = Mathf.Asin(Vector3.Cross(_transform.forward, from.up).z)*Mathf.Rad2Deg;
		if (from.forward == new Vector3(0, 0, -1)) MoveAngle = Mathf.Asin(Vector3.Cross(_transform.forward, from.up).z)*Mathf.Rad2Deg*-1;
		
		
		// Steps 0.3 off the ramp, points the body along from.up with from.forward as up, then yaws
		// back by MoveAngle so the arc keeps the approach angle.
		_transform.position += from.forward*0.3f;
		_transform.LookAt(_transform.position+from.up, from.forward);
		_transform.Rotate(Vector3.up*-1*MoveAngle);
		
		Vector3 VertPointTmp = _transform.position;
		// Apex distance ahead. Example: Speed 12 with SkillsVertAir 3 puts the apex 4 units ahead.
		VertPointTmp += _transform.forward*Speed/SkillsVertAir; //dist forward
		
		
		VertPoint = VertPointTmp;
		
		Vector3 LandTarget = VertPoint;
		LandTarget.y = _transform.position.y;
		float dist = Vector3.Distance(_transform.position, LandTarget);
		
		// LandPoint lies along the ramp's right axis at twice the horizontal apex distance, on the
		// side the sign of MoveAngle selects.
		if (MoveAngle >= 0) LandPoint = _transform.position + (from.right*dist*2);
		else LandPoint = _transform.position + (from.right*-1*dist*2);
		
		// Physics is off so MoveOnVert drives the whole arc.
		_rigidbody.isKinematic = true;
		Anim.SetBool("Fly", true);
	}
	
	/// <summary>
	/// Returns the sign of the component of fwd × targetDir along up: 1, -1, or 0 when the vectors
	/// are parallel or in a plane with up. Example: fwd (0,0,1), targetDir (1,0,0) and up (0,1,0)
	/// give (0,1,0)·up = 1.
	/// </summary>
	public static float AngleDir (Vector3 fwd, Vector3 targetDir, Vector3 up) {
	    Vector3 perp = Vector3.Cross(fwd, targetDir);
	    float dir = Vector3.Dot(perp, up);
	    if (dir > 0f)       { return 1;}
	    else if (dir < 0f)  { return -1;}
	    else                { return 0;}
	}
	
	public void GetHorAndVerInp () {
		if (Falling) return;
		
		bool foundsalto = false;
		// Flip input ramps at 4 per second, so a full ±1 takes a quarter second.
		float mySaltoSpeed = Time.deltaTime*4;
		if (OnPC) {
			HorInp = Input.GetAxis("Horizontal");
			VerInp = Input.GetAxis("Vertical");
			// Reverse input is limited to a -0.2 brake.
			if (VerInp < -0.2f) VerInp = -0.2f;
			if (VerInp == 0) FingerOnSpeed = 0;
			if (VerInp > 0) FingerOnSpeed = 1;
			if (VerInp < 0) FingerOnSpeed = 2;
			if (HorInp == 0) FingerOnTurn = 0;
			if (HorInp > 0) FingerOnTurn = 2;
			if (HorInp < 0) FingerOnTurn = 1;
			
			if (!Grounded) {
				// E and Q only count in the air. Pressing the opposite key first zeroes
				// FingerOnSalto, so a change of direction starts at once.
				if (Input.GetKey(KeyCode.E)) {
					foundsalto = true;
					if (FingerOnSalto < 0) FingerOnSalto = 0;
					FingerOnSalto += mySaltoSpeed;
					if (FingerOnSalto > 1) FingerOnSalto = 1;
				}
				if (Input.GetKey(KeyCode.Q)) {
					foundsalto = true;
					if (FingerOnSalto > 0) FingerOnSalto = 0;
					FingerOnSalto -= mySaltoSpeed;
					if (FingerOnSalto < -1) FingerOnSalto = -1;
				}
			}
			
		}
		else {
			if (ControlWith == 0) {
				// Tilt steering triples device tilt and clamps it; a tilt of 0.2 gives a turn of
				// 0.6.
				HorInp = Input.acceleration.x;
				HorInp = Mathf.Clamp(HorInp * 3, -1f, 1f);
			}
			FingerOnSpeed = 0;
			FingerOnTurn = 0;
			bool foundspeed = false; bool foundhorizontal = false;
			// b4y is the lower button row in touch coordinates, which start at the bottom of the
			// screen. Touch scheme 1 moves it lower down the screen.
			float b4y = Screen.height*0.7f-Screen.width*0.1f;
			if (ControlWith == 1) b4y = Screen.height*0.45f-Screen.width*0.1f;
			if (Input.touchCount > 0) {
				for (int i = 0; i < Input.touchCount; i++) {
					if (!Grounded) {
						// Salto buttons work only in the air. Each touch is tested against every
						// button, so two fingers can press two at once.
						if (new Rect(Screen.width*0.75f, b4y, Screen.width*0.1f, Screen.width*0.1f).Contains(Input.touches[i].position)) {
							foundsalto = true;
							if (FingerOnSalto < 0) FingerOnSalto = 0;
							FingerOnSalto += mySaltoSpeed;
							if (FingerOnSalto > 1) FingerOnSalto = 1;
						}
						if (new Rect(Screen.width*0.75f, b4y-Screen.height*0.2f, Screen.width*0.1f, Screen.width*0.1f).Contains(Input.touches[i].position)) {
							foundsalto = true;
							if (FingerOnSalto > 0) FingerOnSalto = 0;
							FingerOnSalto -= mySaltoSpeed;
							if (FingerOnSalto < -1) FingerOnSalto = -1;
						}
					}
					if (new Rect(Screen.width*0.85f, b4y, Screen.width*0.1f, Screen.width*0.1f).Contains(Input.touches[i].position)) {
						FingerOnSpeed = 1;
						VerInp = 1;
						foundspeed = true;
					}
					if (new Rect(Screen.width*0.85f, b4y-Screen.height*0.2f, Screen.width*0.1f, Screen.width*0.1f).Contains(Input.touches[i].position)) {
						FingerOnSpeed = 2;
						VerInp = -0.2f;
						foundspeed = true;
					}
					if (ControlWith == 1) {
						// Touch turn buttons ramp HorInp at 3 per second, zeroing it first when
						// the direction changes.
						if (new Rect(Screen.width*0.05f, Screen.height*0.6f-Screen.width*0.1f, Screen.width*0.1f, Screen.width*0.1f).Contains(Input.touches[i].position)) {
							FingerOnTurn = 1;
							if (HorInp > 0) HorInp = 0;
							HorInp -= Time.deltaTime*3;
							if (HorInp < -1) HorInp = -1;
							foundhorizontal = true;
						}
						if (new Rect(Screen.width*0.2f, Screen.height*0.6f-Screen.width*0.1f, Screen.width*0.1f, Screen.width*0.1f).Contains(Input.touches[i].position)) {
							FingerOnTurn = 2;
							if (HorInp < 0) HorInp = 0;
							HorInp += Time.deltaTime*3;
							if (HorInp > 1) HorInp = 1;
							foundhorizontal = true;
						}
					}
				}
			}
			// Without a matching touch, button-driven turn input and speed input drop to 0 every
			// frame.
			if (ControlWith == 1 && !foundhorizontal) HorInp = 0;
			if (!foundspeed) VerInp = 0;
		}
		
		// With no flip input, FingerOnSalto decays toward 0 by the same step and snaps to 0 within
		// one step. Example: 0.5 at 60 fps decays in about eight frames.
		if (!foundsalto && FingerOnSalto != 0) {
			if (FingerOnSalto > mySaltoSpeed) FingerOnSalto -= mySaltoSpeed;
			else if (FingerOnSalto < -mySaltoSpeed) FingerOnSalto += mySaltoSpeed;
			else FingerOnSalto = 0;
		}
	}
	
	public void CheckForJump () {
		if (Falling) return;
		
		if (OnPC) {
			// The PC jump fires on Space release, not on press.
			if (Input.GetKeyUp(KeyCode.Space)) {
				// JumpFrom records where the jump began: 0 ground, 2 manual, 1 slide.
				// PointsForTrick withholds some trick points when it is 1 or 2.
				JumpFrom = 0;
				if (Manual != 0) JumpFrom = 2;
				if (Sliding) {
					// A jump off a slide lifts the rider 0.2 and leaves the rail with at least 3
					// speed (Speed 1.5 becomes 3). Steering input of more than 0.2 turns the exit
					// by up to 20 degrees.
					JumpFrom = 1;
					float y = _transform.position.y+0.2f;
					Vector3 pos = _transform.position;
					pos.y = y;
					_transform.position = pos;
					StopSlide(Sliding);
					if (Speed < 2) Speed = 2;
					Speed += 1;
					if (HorInp > 0.2f || HorInp < -0.2f) _transform.Rotate(Vector3.up * HorInp * 20);
				}
				// The force scales with mass, so JumpPower alone sets the jump strength.
				_rigidbody.AddForce(_transform.up * _rigidbody.mass * JumpPower);
				_transform.position += _transform.up*0.2f;
				InAirSince = Time.time;
				// JumpTime lets the rising-glitch check in Update ignore upward velocity for 0.5 s
				// after a jump.
				JumpTime = Time.time;
				Sounds.OneSound(0);
				
				Anim.Play("Jump");
				StartCoroutine(AnimBool("Jump", false));
			}
		}
		else {
			if (Input.touchCount > 0) {
				for (int i = 0; i < Input.touchCount; i++) {
					// On touch only the first touch inside the jump button is examined. It jumps
					// only on the frame that touch began.
					Rect r = new Rect(Screen.width*0.05f, Screen.height*0.35f-Screen.width*0.15f, Screen.width*0.15f, Screen.width*0.15f);
					if (r.Contains(Input.GetTouch(i).position)) {
						if (Input.GetTouch(i).phase == TouchPhase.Began) {
							JumpFrom = 0;
							if (Manual != 0) JumpFrom = 2;
							if (Sliding) {
								JumpFrom = 1;
								float y = _transform.position.y+0.2f;
								Vector3 pos = _transform.position;
								pos.y = y;
								_transform.position = pos;
								StopSlide(Sliding);
								if (Speed < 2) Speed = 2;
								Speed += 1;
								if (HorInp > 0.2f || HorInp < -0.2f) _transform.Rotate(Vector3.up * HorInp * 20);
							}
							
							_rigidbody.AddForce(_transform.up * _rigidbody.mass * JumpPower);
							_transform.position += _transform.up*0.2f;
							InAirSince = Time.time;
							JumpTime = Time.time;
							Sounds.OneSound(0);
							Anim.Play("Jump");
							StartCoroutine(AnimBool("Jump", false));
						}
						break;
					}
				}
			}
		}
	}
		
	
	
	public void FlipHorAndFlipVer () {
		if (Falling) return;
		
		// Model yaw spins at SpinSpeed degrees per second at full turn input.
		float speed = Time.deltaTime*HorInp*SpinSpeed;
		Model.Rotate(Vector3.up * speed);
		FlippedThisJump += speed;
		
		// With no turn input and no vert arc, Model turns at 30% speed toward the nearer of
		// SaltoModel's forward or backward, between 5 and 175 degrees apart. That auto-spin also
		// counts toward FlippedThisJump.
		if (VertPoint == Vector3.zero && HorInp < 0.15f && HorInp > -0.15f) {
			float a = Vector3.Angle(SaltoModel.forward, Model.forward);
			if (a > 5 && a < 175) {
				float dir = AngleDir(SaltoModel.forward, Model.forward, _transform.up);
				if (a > 90) dir *= -1;
				dir *= -1;
				speed = Time.deltaTime*SpinSpeed*0.3f*dir;
				Model.Rotate(Model.up * speed);
				FlippedThisJump += speed;
			}
		}
		
		
		
		float Count = FlippedThisJump;
		if (Count < 0) Count *= -1;
		int Flips = 0;
		// Counts 180-degree turns with 90 degrees of leeway. Example: |FlippedThisJump| = 280
		// counts at 180 and again at 360, since 280 >= 270, giving 2.
		for (int i = 0; i <= Count;) {
			i += 180;
			if (Count >= i-90) Flips++;
		}
		// Each newly counted half-turn scores 100 once, as FlippedTmp steps up to match.
		if (Flips > FlippedTmp) {
			FlippedTmp++;
			TrickPointsThisFly += 100;
			PointsLabelUpdate();
			ShowTrickName("");
		}
		
		
		
		
		// Flip pitch runs at 1.1 times SpinSpeed. FlipDir reverses the sense after a vert apex.
		speed = Time.deltaTime*FingerOnSalto*SpinSpeed*1.1f;
		SaltoModel.Rotate(Vector3.right * speed * FlipDir);
		SaltoedThisJump += speed;
		
		// Below 0.3 flip input and outside vert arcs, SaltoModel pitches back toward the body's
		// forward at 40% speed.
		if (VertPoint == Vector3.zero && FingerOnSalto < 0.3f && FingerOnSalto > -0.3f) {
			float a = Vector3.Angle(_transform.forward, SaltoModel.forward);
			if (a > 5) {
				float dir = AngleDir(_transform.forward, SaltoModel.forward, _transform.right);
				speed = Time.deltaTime*SpinSpeed*0.4f*dir;
				SaltoModel.Rotate(Vector3.right * -speed);
				SaltoedThisJump += speed*-1;
			}
		}
		
		
		
		Count = SaltoedThisJump;
		if (Count < 0) Count *= -1;
		Flips = 0;
		// Same counting in 360-degree steps: 275 degrees counts as one flip, and each new one
		// scores 200.
		for (int i = 0; i <= Count;) {
			i += 360;
			if (Count >= i-90) Flips++;
		}
		if (Flips > SaltoedTmp) {
			SaltoedTmp++;
			TrickPointsThisFly += 200;
			PointsLabelUpdate();
			ShowTrickName("");
		}
		
	}
	
	
	
	
	public void GetOrLooseSpeed () {
		// Gain shrinks as Speed nears TopSpeed. Example: Speed 10 and TopSpeed 20 give a factor of
		// 0.4, so full throttle adds 15 × 0.4 = 6 per second.
		float MyAcceleration = (TopSpeed-Speed)*0.04f;
		if (MyAcceleration < 0) MyAcceleration = 0;
		bool Forch = false;
		if (VerInp > 0 && Speed >= 0) Speed += VerInp*Time.deltaTime*Acceleration*MyAcceleration;
		// Coasting loses 1.5 per second. Braking at -0.2 loses 0.2 × 50 = 10 per second.
		if (VerInp == 0) {if (Speed >= 0) Speed -= Time.deltaTime*Acceleration*0.1f;else Speed += Time.deltaTime*Acceleration*0.1f;}
		if (VerInp < 0) {
			Forch = true;
			if (Speed >= 0) Speed -= -VerInp*Time.deltaTime*Break;
		}
		// Speed is floored at 0.01, so riding never stops completely here.
		if (Speed < 0.1f) Speed = 0.01f;
		
		// While braking, the slope and over-speed terms are skipped.
		if (Forch) return;
		
		SpeedFromAngle();
		
		// Over-speed decays in tiers: more than 15 above TopSpeed loses 0.7 + 2 + 6 = 8.7 per
		// second.
		if (Speed > TopSpeed) Speed -= Time.deltaTime*0.7f;
		if (Speed > TopSpeed+10) Speed -= Time.deltaTime*2;
		if (Speed > TopSpeed+15) Speed -= Time.deltaTime*6;
	}
	
	
	public void SpeedFromAngle () {
		// Pitch is wrapped into -180..180; positive means nose down in Unity.
		float angle = _transform.localEulerAngles.x;
		
		if (angle > 180) angle -= 360;
		// Rails drain 2 per second whatever their slope.
		if (Sliding) Speed -= Time.deltaTime*2;
		bool Horizontal = true;
		// Slopes beyond 6 degrees change Speed, up to 30 degrees. Example: 30 degrees downhill
		// adds 6 per second riding, or 7.8 on a rail.
		if (angle > 6) {
			Horizontal = false;
			angle = Mathf.Clamp(angle, 0, 30);
			if (Sliding) Speed += angle*Time.deltaTime*0.26f;
			else Speed += angle*Time.deltaTime*0.2f;
		}
		else if (angle < -6) {
			Horizontal = false;
			angle = Mathf.Clamp(angle, -30, 0);
			if (Sliding) Speed += angle*Time.deltaTime*0.26f;
			else Speed += angle*Time.deltaTime*0.2f;
		}
		
		// Rolling backwards is turned into riding the other way at speed 1: stance switches on the
		// ground, and a tilted rail reverses the slide. A flat rail leaves the rider stopped at 0.
		if (Speed < 0) {
			Speed = 1;
			if (!Sliding) SwitchDir(true);
			else {
				if (Sliding && Horizontal) Speed = 0;
			}
			if (Sliding && !Horizontal) SwitchDir(false);
		}
		
		
		
	}
	
	
	
	public void SwitchDir (bool ground) {
		// While falling, only the stance resets and the body keeps its heading.
		if (Falling) {
			Model.localEulerAngles = Vector3.zero;
			RunningFakie = false;
			Anim.SetBool("Switch", false);
			return;
		}
		
		// The body heading always reverses here; the branches below choose how the Model and
		// animation follow.
		_transform.forward = _transform.forward*-1;
		if (ground) {
			// Reversing on the ground ends a manual and banks its line.
			if (Manual != 0) {
				Debug.Log("Switchdir man not 0");
				Manual = 0;
				Anim.SetInteger("Manual", 0);
				EndTrickLine(true, false);
				CurrentTrick = 0;
				ReleaseTrickName();
				BalanceMeter.active = false;
				if (RunningFakie) Anim.Play("Regular");
				else Anim.Play("SitIdle");
			}
			
			Debug.Log("B 1");
			// Toggles switch stance by turning Model between 0 and 180.
			if (RunningFakie) {
				Debug.Log("B 2");
				Model.localEulerAngles = Vector3.zero;
				Anim.SetBool("Switch", false);
				RunningFakie = false;
			}
			else {
				Debug.Log("B 3");
				Model.localEulerAngles = new Vector3(0, 180, 0);
				Anim.SetBool("Switch", true);
				RunningFakie = true;
			}
		}
		else {
			Model.Rotate(Vector3.up*180); //have to do = 180 on switch if switching while sliding
			// On a rail the slide animation swaps to its opposite stance: 1 with 2, 3 with 4.
			if (Anim.GetInteger("Slide") == 1) Anim.SetInteger("Slide", 2);
			else if (Anim.GetInteger("Slide") == 2) Anim.SetInteger("Slide", 1);
			else if (Anim.GetInteger("Slide") == 3) Anim.SetInteger("Slide", 4);
			else if (Anim.GetInteger("Slide") == 4) Anim.SetInteger("Slide", 3);
		}
	}
	
	
	public void MoveOnVert () {
		// Before the apex the rider moves toward VertPoint at three times the remaining distance
		// per second, so it slows as it nears. Example: 4 units away gives 12 units per second.
		if (!HitVertPoint) {
			float dist = Vector3.Distance(_transform.position, VertPoint);
			float Speed = Time.deltaTime*dist*3;
			_transform.Translate(Vector3.forward*Speed);
			
			// Within 1 unit the apex counts as reached. The body turns toward LandPoint while
			// Model keeps its world rotation, and FlipDir inverts because the body has turned
			// over.
			if (dist < 1f) {
				HitVertPoint = true;
				// A Model yaw of exactly 0 is nudged to 1 before the turn.
				if (Model.localEulerAngles.y == 0) {
					float y = Model.localEulerAngles.y+1;
					Vector3 eul = Model.localEulerAngles;
					eul.y = y;
					Model.localEulerAngles = eul;
				}
				Quaternion rot = Model.rotation;
				_transform.LookAt(LandPoint, _transform.up);
				Model.rotation = rot;
				FlipDir *= -1;
			}
		} else {
			// After the apex, speed grows with distance from VertPoint, so the descent speeds up.
			float LandDist = Vector3.Distance(_transform.position, LandPoint);
			float VertDist = Vector3.Distance(_transform.position, VertPoint);
			float Speed = Time.deltaTime*VertDist*3;
			_transform.Translate(Vector3.forward*Speed);
			
			// Within 2.5 units of LandPoint the arc ends, physics returns and the body is aligned
			// to the ground.
			if (LandDist < 2.5f) {
				HitVertPoint = false;
				VertPoint = Vector3.zero;
				LandPoint = Vector3.zero;
				_rigidbody.isKinematic = false;
				LastVertTime = Time.time;
				AllignWithGround();
			}
		}
	}

	
	public void BalanceCalc () {
		// Runs only while the meter is shown, during slides and manuals.
		if (!BalanceMeter.active) return;
		
		// Difficulty rises 0.2 per second up to the SkillsBalance cap.
		BalanceSpeed += Time.deltaTime/5;
		BalanceSpeed = Mathf.Clamp(BalanceSpeed, 0.4f, SkillsBalance);
		
		float hor;
		if (Sliding) hor = HorInp;
		else {
			hor = VerInp;
			// On touch the brake value -0.2 is multiplied up to -1, so the single brake button can
			// reach full back lean in a manual.
			if (!OnPC && hor < 0) hor *= 5;
		}
		float distance = hor - Balance;
		if (distance < 0) distance *= -1;
		// Balance moves faster the farther the input is from it, with a floor of 0.4. Example:
		// BalanceSpeed 0.4 and distance 0.4 move it about 0.0027 per frame at 60 fps.
		if (distance < 0.4f) distance = 0.4f;
		Balance += BalanceDir * Time.deltaTime * BalanceSpeed *distance;
		Balance = Mathf.Clamp(Balance, -1, 1);
		Anim.SetFloat("Balance", Balance);
		
		// The meter needle turns up to 90 degrees either way.
		float Angle = 90*Balance;
		BalanceFront.localEulerAngles = new Vector3(0, Angle, 0);
		
		if (!OnPC && Sliding) {
			// On touch slides the input is negated before the direction rule below, which reverses
			// the steering sense.
			hor *= -1;
			// On layer 12 objects, a touch that begins on the drop button leaves by DropDown.
			if (Sliding.gameObject.layer == 12) {
				for (int i = 0; i < Input.touchCount; i++) {
					if (Input.GetTouch(i).phase == TouchPhase.Began) {
						Rect r = new Rect(Screen.width*0.75f, Screen.height*0.6f-Screen.width*0.15f, Screen.width*0.15f, Screen.width*0.15f);
						if (r.Contains(Input.GetTouch(i).position)) {
							DropDown();
							break;
						}
					}
				}
			}
		}
		
		// Balance drifts away from the input value: input above Balance sends it down and input
		// below sends it up. Holding toward the side it leans on brings it back, and with no input
		// it creeps outward from 0.
		if (Balance >= 0) {
			if (BalanceDir == 1) {
				if (hor >= Balance) BalanceDir = -1;
			}
			else if (hor <= Balance) BalanceDir = 1;
		}
		else {
			if (BalanceDir == -1) {
				if (hor <= Balance) BalanceDir = 1;
			}
			else if (hor >= Balance) BalanceDir = -1;
		}
		
		
	}
	
	
	/// <summary>
	/// Holds the StopManual flag and animator bool for 0.8 s after a clean manual exit.
	/// </summary>
	public IEnumerator StopMan () {
		Anim.SetBool("StopManual", true);
		StopManual = true;
		yield return new WaitForSeconds(0.8f);
		Anim.SetBool("StopManual", false);
		StopManual = false;
	}
	
	
	public bool MoveTowards () {
		// Called every frame from Update while LockForMove is non-zero; Update skips the rest of
		// its frame until this returns true.
		if (!_rigidbody.isKinematic) _rigidbody.isKinematic = true;
		
		bool MovePosDone = false;
		if (_transform.position != LockWantedPos) {
			float MySpeed = Speed;
			if (Speed < 4) MySpeed = 4;
			// The approach rate is twice Speed, with a floor of 4 (Speed 3 gives 8 units per
			// second).
			MySpeed *= 2;
			// On a rail the target keeps moving along the rail at half the approach rate, so the
			// rider catches up while already travelling.
			if (Sliding) {
				LockWantedPos += _transform.forward * Time.deltaTime * MySpeed*0.5f;
			}
			_transform.position = Vector3.MoveTowards(_transform.position, LockWantedPos, Time.deltaTime*MySpeed);
		}
		else MovePosDone = true;
		
		bool MoveRotDone = false;
		
		// The yaw is compared as a truncated int, and 360 counts as 0.
		int MyRot = (int)Model.localEulerAngles.y;
		int WantedRot = LockWantedRot;
		if (WantedRot == 360) WantedRot = 0;
		// Model yaw turns at 300 degrees per second, or 600 when more than 30 degrees off, and
		// never overshoots the remaining angle. LockForMove 2 skips rotation.
		if (LockForMove != 2 && MyRot != WantedRot) {
			float dist = Model.localEulerAngles.y-LockWantedRot;
			if (dist < 0) dist *= -1;
			float Speed = Time.deltaTime*300;
			if (dist > 30) Speed *= 2;
			float WantedSpeed = Mathf.Clamp(Speed, 0, dist);
			float dir = 1;
			// A target of 0 or 360 turns down from yaws below 180, and a target of 180 turns down
			// from yaws above 180, so each takes the shorter way.
			if (LockWantedRot == 0 || LockWantedRot == 360) if (Model.localEulerAngles.y < 180) dir = -1;
			if (LockWantedRot == 180) if (Model.localEulerAngles.y > 180) dir = -1;
			WantedSpeed *= dir;
			
			float RotToRot = Model.localEulerAngles.y+WantedSpeed;
			Model.localEulerAngles = new Vector3(0, RotToRot, 0);
		}
		else MoveRotDone = true;
		
		if (MoveRotDone) {
			if (MovePosDone) {
				// After DropDown the rider gets physics back and is treated as grounded on its new
				// surface.
				if (LockForMove == 2) {
					_rigidbody.isKinematic = false;
					AllignWithGround();
					Grounded = true;
					Balance = 0;
				}
				// LockForMove is cleared before the check below, because StopSlide ignores calls
				// while it is non-zero.
				LockForMove = 0;
				LockWantedPos = Vector3.zero;
				Model.localEulerAngles = new Vector3(0, Model.localEulerAngles.y, 0);
				
				
				// A rider more than half a unit beyond both the rail's box size.z and size.x from
				// its centre is taken off the rail.
				if (Sliding) {
					float dist = Vector3.Distance(_transform.position, Sliding.position);
					if (dist > ((BoxCollider)Sliding.GetComponent(typeof(BoxCollider))).size.z+0.5f) {
						if (dist > ((BoxCollider)Sliding.GetComponent(typeof(BoxCollider))).size.x+0.5f) {
							Debug.Log("Stopped slide bug");
							StopSlide(Sliding);
						}
					}
				}
			}
		}
			
		
	
		// Returns true once the position is reached, even while rotation still runs; LockForMove
		// stays set until both are done.
		return MovePosDone;
	}
	
	public void StartTranny (Transform tranny) {
		// Ignored while a transition runs, while sliding, or during drop-down animations.
		if (Trannying) return;
		if (Sliding) return;
		if (IsState(StateDropLeft) || IsState(StateDropRight)) return;
		
		Trannying = tranny;
		LastTranny = Time.time;
		
		_rigidbody.isKinematic = true;
		TrannyTurn = 90;
		// TrannyTurn is 90 plus the body's pitch off horizontal. Example: a 20-degree pitch gives
		// 110, and Update then pitches at 220 degrees per second for the 0.5 s the transition
		// lasts.
		Vector3 flatforward = _transform.forward*5;
		flatforward.y = 0;
		float tmp = Vector3.Angle(flatforward, transform.forward);
		TrannyTurn += tmp;
		
		Vector3 vec = new Vector3(0.6f, 0.4f, 0);
		// Spawns a moving "Transition" label at a fixed screen spot.
		Transform label = ((GameObject)Instantiate(ptsPrefab, vec, Quaternion.identity)).transform;
		label.guiText.text = "Transition";
		((GuiTextScript)label.GetComponent(typeof(GuiTextScript))).StartMoving();
	}
	
	
	public void Update () {
		// For the first 30 s, the AdPfb object's DestroySmartBanner is called every frame; after
		// 25 s the object itself is destroyed.
		if (Time.time < 30) {
			GameObject AdPfb = GameObject.Find("AdPfb");
			if (AdPfb) ((NJAdScript)AdPfb.GetComponent(typeof(NJAdScript))).DestroySmartBanner();
			if (Time.time > 25 && AdPfb) Destroy(AdPfb);
		}
		// A paused game does nothing here.
		if (Time.timeScale == 0) return;
		// A locked move replaces normal movement until its position is reached.
		if (LockForMove > 0 && MoveTowards() == false) return;
		PointsForTrick();
		
		
		if (Grounded) {
			// Drive volume is Speed over TopSpeed and can go above 1 when over speed.
			float volume = Speed/TopSpeed;
			Sounds.DriveSoundVol(volume);
		}
		else Sounds.DriveSoundVol(0);
		
		// Slides and manuals run their own branch, reading input and balance before the general
		// input read below.
		if (Sliding != null || Manual != 0) {
			GetHorAndVerInp();
			SpeedFromAngle();
			BalanceCalc();
			
			if (Sliding) {
				float volume = Speed/TopSpeed;
				Sounds.SlideSoundVol(volume);
				
				CheckForJump();
				// On a rail the rider moves along its own forward, which Slide has aligned with
				// the rail.
				_transform.Translate(Vector3.forward*Time.deltaTime*Speed);
				
				// A balance hitting either end throws the rider off to that side, then the rest of
				// the frame is skipped.
				if (Balance == 1 || Balance == -1) FallOffSlide((int)Balance);
				return;
			}
			// A manual reaching the end that matches its variant ends cleanly and banks the line;
			// the other end falls.
			if (Balance == 1 || Balance == -1) {
				if ((Manual == 1 && Balance == -1) || (Manual == 2 && Balance == 1))  {
					StartCoroutine(StopMan());
					Manual = 0;
					Anim.SetInteger("Manual", 0);
					Balance = 0;
					BalanceSpeed = 0.4f;
					BalanceMeter.active = false;
					ReleaseTrickName();
					EndTrickLine(true, false);
				}
				else StartCoroutine(Fall(true));
			}
		}
		else {
		if (BalanceMeter) if (BalanceMeter.active) BalanceMeter.active = false;
		}
		
		GetHorAndVerInp();
		// Falling zeroes input so the animator shows no steering.
		if (Falling) {
			HorInp = 0; VerInp = 0;
		}
		Anim.SetFloat("Turn", HorInp);
		Anim.SetFloat("Speed", VerInp);
		
		Grounded = IsGrounded();
		
		// A transition is a scripted 0.5 s rise, moving 8 units per second forward and 4 up while
		// pitching, with physics off and tricks still counted.
		if (Trannying) {
			CheckForTricks();
			FlipHorAndFlipVer();
			
			_transform.Translate(Vector3.forward*8*Time.deltaTime);
			_transform.Translate(Vector3.up*4*Time.deltaTime, Space.World);
			_transform.Rotate(Vector3.right*Time.deltaTime*TrannyTurn*2);
			
			
			if (LastTranny+0.5f < Time.time) {
				_rigidbody.isKinematic = false;
				Trannying = null;
			}
		}
	 	else {
			if (VertPoint == Vector3.zero) {
				// IsSlope returns false only for a wall almost head-on. The rider is then set to
				// speed 3, reversed, and pushed back at 20 units per second.
				if (IsSlope()) {
					_transform.Translate(Vector3.forward * Speed * Time.deltaTime);
				}
				else {
					Debug.Log("Slope not okay");
					Speed = 3;
					SwitchDir(true);
					VerInp = 0;
					_transform.Translate(Vector3.forward * -1 * Time.deltaTime * 20);
				}
			}
			
			//---Vert---
			if (VertPoint != Vector3.zero) {
				MoveOnVert();
				Grounded = false;
			}
			
			//---Grounded---
			if (Grounded && VertPoint == Vector3.zero) {
				// Landing frame: the trail returns, physics velocities are zeroed, and Land
				// decides between riding away and falling.
				if (!GroundLastFrame) {	//LANDED HERE!!!!!! LANDED TRICK HERE!!!!
					DoTrailRend(true);
					_rigidbody.angularVelocity = Vector3.zero;
					_rigidbody.velocity = Vector3.zero;
					Land();
				}
				// A score label still open on the ground outside a manual makes the rider fall.
				if (PointsLabel && Manual == 0) {
					Debug.Log("Fixed man error");
					StartCoroutine(Fall(true));
					return;
				}
				
				if (Speed >= 0) CheckForJump();
				
				// Speed is managed here only outside manuals; manuals use SpeedFromAngle in their
				// own branch.
				if (Manual == 0) GetOrLooseSpeed();
				if (Speed >= 0) _transform.Rotate(Vector3.up*HorInp*Time.deltaTime*Handling);
				else _transform.Rotate(Vector3.up*HorInp*Time.deltaTime*Handling*-1);
			}
			
			//---Not grounded---
			if (!Grounded) {
				// Take-off frame: spin counters reset and a manual ends. Points carry over only
				// from a manual, where the trick name is released instead.
				if (GroundLastFrame) {
					DoTrailRend(false);
					if (BalanceMeter) BalanceMeter.active = false;
					Anim.SetBool("Fly", true);
					if (Manual == 0) TrickPointsThisFly = 0;
					else ReleaseTrickName();
					InAirSince = Time.time;
					FlippedThisJump = 0;
					SaltoedThisJump = 0;
					FlippedTmp = 0;
					SaltoedTmp = 0;
					Anim.SetInteger("Manual", 0);
					Manual = 0;
					
					if (!_rigidbody.isKinematic) _rigidbody.angularVelocity = Vector3.zero;
				}
				
				// More than 20 frames hanging almost still while slightly sinking counts as stuck:
				// the rider is pushed one unit right and falls.
				if (_rigidbody.velocity.y < 0 && _rigidbody.velocity.y > -0.2f && _rigidbody.velocity.magnitude < 0.1f) {
					GlitchCount2++;
					if (GlitchCount2 > 20) {
						Debug.Log("Fall becouse of glitch 130");
						GlitchCount2 = 0;
						_transform.Translate(Vector3.right);
						StartCoroutine(Fall(true));
						return;
					}
				}
				else GlitchCount2 = 0;
				// More than 10 frames rising above 0.1, once 0.5 s have passed since the jump and
				// the game has run over 1 s, also ends in a fall.
				if (_rigidbody.velocity.y > 0.1f && Time.time > 1 && Time.time - JumpTime > 0.5f) {
					GlitchCount++;
					if (GlitchCount > 10) {
						Debug.Log("Fall becouse of glitch");
						GlitchCount = 0;
						StartCoroutine(Fall(true));
						return;
					}
				}
				else GlitchCount = 0;
				
				
				// The body levels out only in free air, not along a vert arc.
				if (VertPoint == Vector3.zero) RetOp();
				FlipHorAndFlipVer();
			}
			
			CheckForTricks();
			GroundLastFrame = Grounded;
			
			// Touching ground during any trick except slots 17 and 18 is a fall; Land accepts
			// those same two states.
			if (Grounded && CurrentTrick != 0 && CurrentTrick != 17 && CurrentTrick != 18) {
				Debug.Log("CurTrickNot 0 fall - "+CurrentTrick);
				StartCoroutine(Fall(true));
			}
		}
		
	}
	
	
	public Transform TrailRend;
	private Vector3 TrailRendStartPos;
	private Vector3 TrailRendStartRot;
	private Transform TrailRendParent;
	public void DoTrailRend (bool val) {
		// true reattaches the trail to its stored parent and pose with a 1.5 s trail. false
		// empties it and unparents it, so it stays in the world.
		if (val) {
			((TrailRenderer)TrailRend.GetComponent(typeof(TrailRenderer))).time = 1.5f;
			TrailRend.parent = TrailRendParent;
			TrailRend.localPosition = TrailRendStartPos;
			TrailRend.localEulerAngles = TrailRendStartRot;
		}
		else {
			((TrailRenderer)TrailRend.GetComponent(typeof(TrailRenderer))).time = 0;
			TrailRend.parent = null;
		}
	}
	
	
	
	
	public void RetOp () {
		// Levels pitch and roll by lerping toward the flattened forward heading. A rate of 2
		// closes about 3.3% of the gap per frame at 60 fps.
		Vector3 tar = _transform.forward;
		tar.y = 0;
		tar = tar.normalized;
		Quaternion targetRotation = Quaternion.LookRotation(tar);
		
		_transform.rotation = Quaternion.Lerp(_transform.rotation, targetRotation, Time.deltaTime*RetOpILuftFart);
	}
	public bool SaltoFlipCheck () {
		// Passes when SaltoModel is within 35 degrees of the body's forward, and then zeroes
		// SaltoModel. FlipDir is reset whatever the result, but a failure leaves SaltoModel
		// rotated.
		bool success = false;
		
		float a = Vector3.Angle(_transform.forward, SaltoModel.forward);
		if (a < 35) {
			SaltoModel.localEulerAngles = Vector3.zero;
			success = true;
		}
		FlipDir = 1;
		
		return success;
	}
	
	
	
	public void Land () {
		if (Falling) {
			Model.localEulerAngles = Vector3.zero;
		}
		else {
			//check for land
			if (PressTrick || PressingTrick > 0) {
				StartCoroutine(Fall(true));
				return;
			}
			
			AllignWithGround();
			ReleaseTrickName();
			Sounds.OneSound(1);
			
			// Outside Fly and trick slots 16 and 17, landing counts as mid-animation unless the
			// state is a riding, jump or drop state or the air time was under 0.5 s. That case
			// falls.
			if (!IsState(FlyState) && !IsState(TrickStates[16]) && !IsState(TrickStates[17])) {
				if (!IsState(RegularState) && !IsState(JumpState) && !IsState(StateDropLeft) && !IsState(StateDropRight) && !IsState(Regular2State) && (InAirSince <= 0 || Time.time - InAirSince >= 0.5f)) {
					StartCoroutine(Fall(true));
					Debug.Log("fall in land");
					return;
				}
			}
			Anim.SetBool("Fly", false);
			Anim.SetInteger("Slide", 0);
			
			
			
			float ang = Model.localEulerAngles.y;
			
			//more acceptangle if rotated forward
			bool WrongWay = true;
			// Body pitch at touchdown, wrapped; positive means nose down.
			float salto = _transform.localEulerAngles.x;
			if (salto > 180) salto -= 360;
			float myac = AcceptAngle;
			// Pitch beyond 10 degrees either way, outside 0.8 s after a vert arc, widens the
			// window by 20 to 30. Example: -15 adds 20 and 25 adds 25.
			if ((salto > 10 || salto < -10) && ((Time.time > LastVertTime+0.8f))) {
				float maxangle = Mathf.Clamp(salto, 20f, 30f);
				AcceptAngle += maxangle;
			}
			
			
			
			//falls if too much salto
			if (!SaltoFlipCheck()) {
				AcceptAngle = myac;
				StartCoroutine(Fall(true));
				Debug.Log("Salto Land fail");
				return;
			}
			
			
			
			
			//more speed if forward
			float airtime = Time.time - InAirSince;
			airtime -= 0.5f;
			if (airtime < 0.1f) airtime = 0.1f;
			airtime *= 2;
			
			// A nose-down landing adds clamp(pitch, 10, 20) × 0.1 × air time at most once a
			// second, cut to 30% unless it follows a vert arc within 0.8 s. Example: pitch 15 and
			// air time 1.4 give 2.1, or 0.63 after the cut.
			if (salto > 10 && Time.time > LastLandSpeedAdd+1) {
				float SaltoSpeed = Mathf.Clamp(salto, 10f, 20f);
				float SpeedAdd = SaltoSpeed*0.1f*airtime;
				if ((Time.time > LastVertTime+0.8f)) SpeedAdd *= 0.3f;
				if (SpeedAdd > 10) SpeedAdd = 10;
				Speed += SpeedAdd;
				LastLandSpeedAdd = Time.time;
			}
			
			
			
			//speed lose if too much back
			if (salto < -10) {
				float SaltoSpeed = Mathf.Clamp(-salto, 10f, 40f);
				float SpeedAdd = SaltoSpeed*0.3f*airtime*1.5f;
				SpeedAdd *= 2f;
				Speed -= SpeedAdd;
				if (Speed < 1) Speed = 1;
			}
			
			
			
			
			//more taccep angle if slowness, also falls more if slowness cuz the angledif isnt as big
			float accmax = (TopSpeed-Speed)*1.8f;
			AcceptAngle += accmax;
			AcceptAngle = Mathf.Clamp(AcceptAngle, 45f, 89.5f);
			
			
			// myang folds the board yaw into its 0..90 deviation from either board axis: 200 folds
			// to 20. Speed then loses half that many percent, 10% here.
			float myang = ang;
			if (myang < 0) myang *= -1;
			if (myang >= 180) myang = 360-myang;
			if (myang >= 90) myang = 180-myang;
			
			Speed = Speed/100*(100-(myang*0.5f));
			
			
			
			
			float anglediff = AcceptAngle - myang;
			
			// Board near forward: the body turns to where the board points and Model resets to
			// regular. The exception is a slow (6 or less) nose-up landing, which reverses the
			// body and rides switch.
			if (ang < AcceptAngle || ang > 360-AcceptAngle) {
				WrongWay = false;
				Vector3 eul = _transform.eulerAngles;
				eul.y = eul.y+ang;
				_transform.eulerAngles = eul;
				
				if (Speed <= 6 && salto < -10) {
					_transform.forward = _transform.forward*-1;
					Model.localEulerAngles = new Vector3(0, 180, 0);
					RunningFakie = true;
					Anim.SetBool("Switch", true);
				}
				else {
					Model.localEulerAngles = Vector3.zero;
					RunningFakie = false;
					Anim.SetBool("Switch", false);
				}
				
				// A landing within 20 degrees of the window edge plays a sketchy animation and
				// banks the line immediately.
				if (anglediff < 20) {
					if (ang > 180) Anim.Play("SketchyRight");
					else Anim.Play("SketchyLeft");
					Balance = 0;
					BalanceSpeed = 0.4f;
					EndTrickLine(true, false);
				}
			}
			// Board near backward: the body turns by the yaw plus 180 and the rider goes switch,
			// with the same slow nose-up inversion.
			if (ang < 180+AcceptAngle && ang > 180-AcceptAngle) {
				WrongWay = false;
				Vector3 eul = _transform.eulerAngles;
				eul.y = eul.y+ang+180;
				_transform.eulerAngles = eul;
				
				if (Speed <= 6 && salto < -10) {
					_transform.forward = _transform.forward*-1;
					Model.localEulerAngles = Vector3.zero;
					RunningFakie = false;
					Anim.SetBool("Switch", false);
				}
				else {
					Model.localEulerAngles = new Vector3(0, 180, 0);
					RunningFakie = true;
					Anim.SetBool("Switch", true);
				}
				
				if (anglediff < 20) {
					if (ang > 180) Anim.Play("SketchyFakieLeft");
					else Anim.Play("SketchyFakieRight");
					Balance = 0;
					BalanceSpeed = 0.4f;
					EndTrickLine(true, false);
				}
			}
			// The window widening applied only to this landing.
			AcceptAngle = myac;
			
			// A board yaw in neither window is a fall.
			if (WrongWay) {
				StartCoroutine(Fall(true));
				Debug.Log("fallonspin");
			}
			else {
				FlippedThisJump = 0;
				FlippedTmp = 0;
				SaltoedThisJump = 0;
				SaltoedTmp = 0;
				// Outside manuals a good landing resets balance and banks the line.
				if (Manual == 0) {
					Balance = 0;
					BalanceSpeed = 0.4f;
					EndTrickLine(true, false);
				}
				
			}
		}
	}
	
	
	
	
	public void AllignWithGround () {
		// Casts from one unit above, two units down, and tilts the body's up onto the surface
		// normal. With no hit the rotation is unchanged.
		RaycastHit hit = new RaycastHit();
		Vector3 RayOrigin = _transform.position + Vector3.up;
		Ray ray = new Ray (RayOrigin, Vector3.down);
		if (Physics.Raycast(ray, out hit, 2f, GroundMask.value)) {
	  		_transform.rotation = Quaternion.FromToRotation(_transform.up, hit.normal)*_transform.rotation;
		}
	}
	
	/// <summary>
	/// Touch path: marks a trick button as held and starts its animation.
	/// </summary>
	public void SetTrickVar (int val) {
		PressTrick = true;
		PressingTrick = val;
		Anim.SetInteger("Trick", val);
	}
	
	public void EndTrickLine (bool landed, bool perfect) {
		// Lines with no points are ignored and TricksInLine is not reset. Landed lines go to
		// MenuToMap and release green; failed ones release red.
		if (TrickPointsThisFly < 1) return;
		if (landed) {
			((MenuToMap)MenToMap.GetComponent(typeof(MenuToMap))).AddPoints(TrickPointsThisFly, TricksInLine);
			ReleasePoints(Color.green);
		}
		else ReleasePoints(Color.red);
		TricksInLine = 0;
	}
	public void PointsLabelUpdate () {
		// The score label appears only once the line reaches 50 points.
		if (TrickPointsThisFly < 50) return;
		if (PointsLabel) PointsLabel.guiText.text = TrickPointsThisFly.ToString();
		else NewPoints();
	}
	public void NewPoints () {
		PointsLabel = ((GameObject)Instantiate(ptsPrefab, new Vector3(0.45f,0.85f,0), Quaternion.identity)).transform;
		PointsLabel.guiText.text = TrickPointsThisFly.ToString();
		PointsLabel.guiText.color = Color.green;
	}
	public void ReleasePoints (Color col) {
		// With no label (under 50 points) it returns before TrickPointsThisFly is zeroed.
		if (!PointsLabel) return;
		PointsLabel.guiText.color = col;
		((GuiTextScript)PointsLabel.GetComponent(typeof(GuiTextScript))).StartMoving();
		PointsLabel = null;
		TrickPointsThisFly = 0;
	}
	
	
	
	public void CheckForTricks () {
		
		// Touch: the held trick is rebuilt from scratch every frame, so releasing the button
		// clears it.
		if (!OnPC) {
			PressTrick = false;
			PressingTrick = 0;
			PressingSpecial = false;
			int PressTarget = 0;
			for (int i = 0; i < Input.touchCount; i++) {
				float x1 = Screen.width*0.025f;
				float x2 = Screen.width*0.15f;
				float x3 = Screen.width*0.275f;
				// y values are in touch coordinates from the bottom. y2 = 0.6h - 0.1w is the
				// bottom edge of the buttons OnGUI draws at top 0.4h, and y1 likewise matches its
				// row at 0.2h. Scheme 1 mirrors the columns to the right side.
				float y1 = Screen.height*0.8f-Screen.width*0.1f;
				float y2 = Screen.height*0.6f-Screen.width*0.1f;
				
				if (ControlWith == 1) {
					x1 = Screen.width*0.625f;
					x2 = Screen.width*0.75f;
					x3 = Screen.width*0.875f;
				}
				
				// Buttons 1-3 are the lower row and 4-6 the upper row. The first touch on a button
				// wins and later touches cannot replace it.
				if (PressTarget == 0) {
					Rect rleft = new Rect(x1, y2, Screen.width*0.1f, Screen.width*0.1f);
					if (rleft.Contains(Input.GetTouch(i).position)) PressTarget = 1;
				}
				if (PressTarget == 0) {
					Rect rleft = new Rect(x2, y2, Screen.width*0.1f, Screen.width*0.1f);
					if (rleft.Contains(Input.GetTouch(i).position)) PressTarget = 2;
				}
				if (PressTarget == 0) {
					Rect rleft = new Rect(x3, y2, Screen.width*0.1f, Screen.width*0.1f);
					if (rleft.Contains(Input.GetTouch(i).position)) PressTarget = 3;
				}
				if (PressTarget == 0) {
					Rect rleft = new Rect(x1, y1, Screen.width*0.1f, Screen.width*0.1f);
					if (rleft.Contains(Input.GetTouch(i).position)) PressTarget = 4;
				}
				if (PressTarget == 0) {
					Rect rleft = new Rect(x2, y1, Screen.width*0.1f, Screen.width*0.1f);
					if (rleft.Contains(Input.GetTouch(i).position)) PressTarget = 5;
				}
				if (PressTarget == 0) {
					Rect rleft = new Rect(x3, y1, Screen.width*0.1f, Screen.width*0.1f);
					if (rleft.Contains(Input.GetTouch(i).position)) PressTarget = 6;
				}
			}
			
			if (PressTarget != 0) {
				if (PressingSpecial) {
					if (PressTarget == 9 || PressTarget == 10) PressTarget += 2;
					else PressTarget += 4;
				}
				SetTrickVar(PressTarget);
			}
			if (!PressTrick) Anim.SetInteger("Trick", 0);
		}
		else { //pc
			// PC: digit keys 1-6 hold a trick while pressed. When several are held, the highest
			// digit is set last and wins.
			if (Input.GetKey(KeyCode.Alpha1)) {
				Anim.SetInteger("Trick", 1);
				PressingTrick = 1;
			}
			if (PressingTrick == 1) if (!Input.GetKey(KeyCode.Alpha1)) {
				Anim.SetInteger("Trick", 0);
				PressingTrick = 0;
			}
			if (Input.GetKey(KeyCode.Alpha2)) {
				Anim.SetInteger("Trick", 2);
				PressingTrick = 2;
			}
			if (Input.GetKeyUp(KeyCode.Alpha2)) {
				Anim.SetInteger("Trick", 0);
				PressingTrick = 0;
			}
			if (Input.GetKey(KeyCode.Alpha3)) {
				Anim.SetInteger("Trick", 3);
				PressingTrick = 3;
			}
			if (Input.GetKeyUp(KeyCode.Alpha3)) {
				Anim.SetInteger("Trick", 0);
				PressingTrick = 0;
			}
			if (Input.GetKey(KeyCode.Alpha4)) {
				Anim.SetInteger("Trick", 4);
				PressingTrick = 4;
			}
			if (Input.GetKeyUp(KeyCode.Alpha4)) {
				Anim.SetInteger("Trick", 0);
				PressingTrick = 0;
			}
			if (Input.GetKey(KeyCode.Alpha5)) {
				Anim.SetInteger("Trick", 5);
				PressingTrick = 5;
			}
			if (Input.GetKeyUp(KeyCode.Alpha5)) {
				Anim.SetInteger("Trick", 0);
				PressingTrick = 0;
			}
			if (Input.GetKey(KeyCode.Alpha6)) {
				Anim.SetInteger("Trick", 6);
				PressingTrick = 6;
			}
			if (Input.GetKeyUp(KeyCode.Alpha6)) {
				Anim.SetInteger("Trick", 0);
				PressingTrick = 0;
			}
			
		}
		
	}
	
	public void NewLastDoneTrick (int trick) {
		// Records the trick in the ring slot, then grants Variety only if all five slots are
		// non-zero and distinct. Example: 1,2,3,4,5 earns it, and any repeat or empty slot does
		// not.
		LastDoneTricks[DoneTricksCount] = trick;
		
		bool empty = true;
		for (int i = 0; i < LastDoneTricks.Length; i++) {
			if (LastDoneTricks[i] == 0) {
				empty = false;
				break;
			}
			if (i == LastDoneTricks.Length-1) {
				break;
			}
			for (int j = i+1; j < LastDoneTricks.Length; j++) {
				if (LastDoneTricks[i] == LastDoneTricks[j]) {
					empty = false;
					break;
				}
			}
		}
		
		
		DoneTricksCount++;
		if (DoneTricksCount >= LastDoneTricks.Length) DoneTricksCount = 0;
		
		// The bonus adds 200 and clears the buffer, so a new set of five is needed.
		if (empty) {
			ResetVariety();
			SpawnTrickName("Variety!");
			TrickPointsThisFly += 200;
		}
	}
	
	public bool IsGrounded () {
		// The probe starts 0.2 ahead along the body's forward and reaches 0.8 along -up; any hit
		// within that counts as grounded.
		Vector3 ori = _transform.position+(_transform.forward*0.2f);
		RaycastHit hit = new RaycastHit();
   	 	if (Physics.Raycast (ori, -_transform.up, out hit, 0.8f, GroundMask.value)) {
			// A hit closer than 0.64 lifts the body along world y to keep a 0.64 ride height.
			// Example: a hit at 0.5 raises it 0.14.
			if (hit.distance < 0.64f) {//litt mindre end 0.64 ish er ok.. over = way off
				float diff = _transform.position.y + (0.64f-hit.distance);
				Vector3 pos = _transform.position;
				pos.y = diff;
				_transform.position = pos;
				Debug.Log("Moved up");
			}
			return true;
    	}
		return false;
	}
	
	
	public bool IsSlope () {
		RaycastHit hit = new RaycastHit();
		// Probes one unit ahead from SlopeObj, alternating 0.2 either side.
		Vector3 ori = SlopeObj.position+(SlopeObj.right*SlopeOffset);
		if (SlopeOffset == 0.2f) SlopeOffset = -0.2f;
		else SlopeOffset = 0.2f;
   	 	if (Physics.Raycast(ori, _transform.forward, out hit, 1f, GroundMask.value)) {
			// A head-on wall makes a 180-degree angle with forward. At 145 degrees or more the
			// wall counts as blocking and false is returned.
			float a = Vector3.Angle(hit.normal, _transform.forward);
			if (a < 145) {
				// A glancing hit yaws the body away by the angle minus 90, signed by the cross
				// product, and costs 20% speed. Example: 120 degrees turns it 30 degrees.
				a -= 90;
				if (Vector3.Cross(hit.normal, _transform.forward).y < 0) a = -a;
				_transform.Rotate(Vector3.up*-a);
				Speed *= 0.8f;
				
			}
			else return false;
			
    	}
		return true;
	}
	
	
	public bool IsState (int state) {
		// Compares the current layer 0 state's full-path hash.
		return (Anim.GetCurrentAnimatorStateInfo (0).nameHash == state);
	}
	public bool DoingTrick () {
		// Tricks are recognised by the animator tag "Trick", not by name.
		return (Anim.GetCurrentAnimatorStateInfo(0).tagHash == Animator.StringToHash("Trick"));
	}
	
	
	
	public void DropDown () {
		// Leaves a ledge downward. The left or right animation is chosen from which way the body
		// faces relative to Sliding.right and the stance, and Model returns to regular.
		if (!Sliding) return;
		CurrentTrick = 0;
		if (_transform.forward == Sliding.right) {
			if (Model.localEulerAngles == Vector3.zero) Anim.Play("DropDownLeft"); 
			else {
				Model.localEulerAngles = Vector3.zero;
				Anim.Play("DropDownRight");
			}
		}
		else {
			if (Model.localEulerAngles == Vector3.zero) Anim.Play("DropDownRight");
			else {
				Model.localEulerAngles = Vector3.zero;
				Anim.Play("DropDownLeft");
			}
		}
		// The body takes the ledge rotation pitched 80 degrees forward before physics returns.
		_transform.rotation = Sliding.rotation;
		_transform.Rotate(Vector3.right*80);
		
		_rigidbody.isKinematic = false;
		// Target is 1.2 along the ledge's forward and 0.6 down.
		Vector3 LandPoint = _transform.position;
		LandPoint += Sliding.forward*1.2f;
		LandPoint.y -= 0.6f;
		BalanceMeter.active = false;
		// StopSlide runs before LockForMove is set, because it ignores calls while a lock is
		// active.
		StopSlide(Sliding);
		LockWantedPos = LandPoint;
		LockWantedRot = (int)Model.eulerAngles.y;
		LockForMove = 2;
	}
	
	public void FallOffSlide (int dir) {
		// Losing balance toward the forward side of a layer 12 ledge drops down instead of
		// falling. Anything else stops the slide, shifts the rider one unit that way and falls.
		// The side test needs exact vector equality.
		if (Sliding != null && Sliding.gameObject.layer == 12 && _transform.right*dir == Sliding.forward) {
			DropDown();
		}
		else {
			BalanceMeter.active = false;
			StopSlide(Sliding);
			_transform.position += _transform.right*dir;
			StartCoroutine(Fall(true));
		}
	}
	
	
	
	public void Slide (Transform trans, float railwidth, bool rightonly) {
		// The trail is hidden even when the slide is then rejected.
		DoTrailRend(false);
		if (LockForMove > 0) return;
		if (VertPoint != Vector3.zero) return;
		if (Falling) return;
		// rightonly contacts are rejected on the ground.
		if (rightonly && Grounded) return;
		
		float anglecheck = _transform.eulerAngles.y -trans.eulerAngles.y;
		if (anglecheck > 180) anglecheck -= 360;
		if (anglecheck < -180) anglecheck += 360;
		// Crossings within 25 degrees of perpendicular to the rail are rejected.
		if (anglecheck > 65 && anglecheck < 115 || anglecheck > -115 && anglecheck < -65) return;
		
		// Moving straight from one rail to another keeps the current animation and pose.
		bool AlreadyInSlide = false;
		if (Sliding != null) AlreadyInSlide = true;
		if (!AlreadyInSlide && !IsState(FlyState)) {
			Anim.SetBool("Fly", true);
			Anim.Play("Fly");
		}
		
		if (DoingTrick() || Anim.GetInteger("Trick") != 0) {FallOffSlide(1);return;}
		// As in Land, too much unfinished flip is a fall, and the rider is shifted one unit right
		// first.
		if (!SaltoFlipCheck()) {
			StartCoroutine(Fall(true));
			_transform.position += _transform.right;
			Debug.Log("Salto Land fail");
			return;
		}
		
		if (!AlreadyInSlide) {
			ReleaseTrickName();
			FlippedThisJump = 0;
			SaltoedThisJump = 0;
			BoardSliding = false;
			SlideTime = Time.time;
		}
		Sounds.SlideLoop(true);
		
		BalanceMeter.active = true;
		BalanceMeter.localPosition = BalanceMeterPos[0];
		BalanceMeter.localEulerAngles = BalanceMeterEul[0];
		
 		Grounded = false;
		GroundLastFrame = false;
		
		Sliding = trans;
		_rigidbody.isKinematic = true;
		
		//line of rail
		float a = Model.eulerAngles.y - trans.eulerAngles.y;
		Quaternion RailModVert = Model.rotation;
		_transform.rotation = trans.rotation;
		float dist = Vector3.Distance(_transform.position, trans.position);
		int Dir = 1;
		if (anglecheck > 90 || anglecheck < -90) {
			Dir = -1;
			_transform.Rotate(Vector3.up*180);
		}
		Model.rotation = RailModVert;
		
		//direction
		Vector3 MoveTarget = trans.position + (_transform.forward*-10);
		Vector3 WantedMove = _transform.position - MoveTarget;
		int dir = (int)AngleDir(trans.forward, WantedMove, Vector3.up);
		if (dir == 0) dir = 1;
		if (rightonly) dir = 1;
		
		int anim = 0;
		// ModDif is the board yaw relative to the travel direction, 0..360. Near 0 gives grind 1
		// and near 180 gives 2; crosswise 30-150 or 210-330 gives board slides 3 or 4. Manual or
		// rightonly entries map crosswise yaws to 7-10.
		float ModDif = a;
		if (ModDif < 0) ModDif += 360;
		int LockWantedSide = 0;
		if (Dir == -1) ModDif -= 180;
		if (ModDif < 0) ModDif += 360;
		
		if (ModDif > 330 || ModDif < 30) {
			anim = 1;
			if (Manual == 1) anim = 5;
			if (Manual == 2) anim = 6;
		}
		
		if (ModDif > 150 && ModDif < 210) {
			anim = 2;
			if (Manual == 1) anim = 5;
			if (Manual == 2) anim = 6;
			LockWantedSide = 1;
		}
		
		// Example: ModDif 100 outside a manual gives anim 3, BoardSliding set, and the current yaw
		// kept as the lock target.
		if (ModDif < 150 && ModDif > 30) {
			anim = 3;
			LockWantedSide = 2;
			if (Manual == 1 || rightonly) {
				if (ModDif < 90) {
					Debug.Log("inslide 1 ");
					anim = 7;
					LockWantedSide = 0;
					if (Dir != dir) LockWantedSide = 1;
				}
				else {
					Debug.Log("inslide 2 ");
					anim = 8;
					if (Dir == -1 && dir == 1) LockWantedSide = 0;
					else LockWantedSide = 1;
				}	
			}
			if (Manual == 2) {
				if (ModDif < 90) {
					Debug.Log("inslide 3 ");
					anim = 10;
					LockWantedSide = 1;
					if (Dir != dir) LockWantedSide = 0;
				}
				else {
					Debug.Log("inslide 4 ");
					anim = 9;
					if (Dir == -1 && dir == 1) LockWantedSide = 1;
					else LockWantedSide = 0;
				}	
			}
		}
		
		if (ModDif > 210 && ModDif < 330) {
			anim = 4;
			LockWantedSide = 2;
			if (Manual == 1 || rightonly) {
				if (ModDif <270) {
					Debug.Log("inslide 5 ");
					anim = 8;
					if (Dir == -1 && dir == 1) LockWantedSide = 0;
					else LockWantedSide = 1;
					if (dir == -1) LockWantedSide = 0;
				}
				else {
					Debug.Log("inslide 6 ");
					anim = 7;
					LockWantedSide = 1;
					if (Dir == dir) LockWantedSide = 0;
				}
			}
			if (Manual == 2) {
				if (ModDif <270) {
					Debug.Log("inslide 7 ");
					anim = 10;
					LockWantedSide = 0;
					if (Dir == dir) LockWantedSide = 1;
				}
				else {
					Debug.Log("inslide 8 ");
					anim = 9;
					LockWantedSide = 0;
					if (Dir != dir) LockWantedSide = 1;
				}
			}
		}
		
		if (AlreadyInSlide) {
			anim = Anim.GetInteger("Slide");
			LockWantedSide = 3;
		}
		
		// Side 0 locks Model to 0, or to 360 when the yaw is past 180 so MoveTowards turns the
		// short way. Side 1 locks to 180, and side 2 keeps the present yaw.
		if (LockWantedSide != 3) {
			if (LockWantedSide == 0) {
				LockWantedRot = 0;
				if (Model.localEulerAngles.y > 180) LockWantedRot = 360;
			}
			if (LockWantedSide == 1) LockWantedRot = 180;
			if (LockWantedSide == 2) {
				BoardSliding = true;
				LockWantedRot = (int)Model.localEulerAngles.y;
			}
		}
		Anim.SetInteger("Slide", anim);
		
		
		//LockInPlace.. eg. startpos etc.
		Vector3 LockTarget = trans.position + (trans.forward*dist);
		LockTarget.y += 0.6f;
		switch (anim) {
			case 3:
				LockTarget += trans.right*0.02f*dir;
				break;
			case 4:
				LockTarget += trans.right*0.02f*dir;
				break;
			default:
				LockTarget += trans.right*railwidth*dir;
				break;
		}
		LockWantedPos = LockTarget;
		LockForMove = 1;
		
		//speed
		if (anglecheck < 0) anglecheck *= -1;
		if (anglecheck >= 180) anglecheck -= 180;
		float tmpspeed = Speed;
		float over = 100-anglecheck;
		Speed = Speed/100*over;
		if (Speed < 0) Speed *= -1;
		Speed = Mathf.Clamp(Speed, 0, tmpspeed);
		Speed = Mathf.Clamp(Speed, 1, TopSpeed);
	}
	
	
	public void StopSlide (Transform trans) {
		// Ignored while a locked move runs. Manual is cleared even when not sliding, and only the
		// current rail ends the slide.
		if (LockForMove > 0) return;
		Manual = 0;
		Anim.SetInteger("Manual", 0);
		if (!Sliding) return;
		if (trans == Sliding) {
			//man stuff
			int anim = Anim.GetInteger("Slide");
			// Crosswise manual slides 7-10 turn Model back by 90 degrees so the board leaves
			// aligned.
			if (anim >= 7) {
				Vector3 r = Model.localEulerAngles;
				if (anim == 7 || anim == 10) Model.localEulerAngles = new Vector3(r.x, r.y+90f, r.z);
				else Model.localEulerAngles = new Vector3(r.x, r.y-90f, r.z);
			}
			
			
			ReleaseTrickName();
			Sounds.SlideLoop(false);
			BalanceMeter.active = false;
			Anim.SetInteger("Slide", 0);
			Sliding = null;
			_rigidbody.isKinematic = false;
		}
		else Debug.Log("Nevermind");
	}
	
	
	public void ResetVariety () {
		// Clears the Variety buffer so counting starts over.
		DoneTricksCount = 0;
		for (int i = 0; i < LastDoneTricks.Length; i++) LastDoneTricks[i] = 0;
	}
	
	
	public void PointsForTrick () {
		// Riding, jump and fly states clear the trick tracking, so the next trick state counts as
		// new.
		if (IsState(FlyState) || IsState(RegularState) || IsState(Regular2State) || IsState(JumpState)) {
			Doubler = 0;
			CurrentTrick = 0;
			CurrentTrickHeld = 0;
			return;
		}
		// Scans for the first TrickStates slot whose hash matches the current state.
		for (int i = 0; i < TrickStates.Length; i++) {
			if (IsState(TrickStates[i])) {
				if (CurrentTrick != i+1) {
					bool ManOut = false;
					// Slots 8-11 and 16-23 give no entry points when the jump started from a slide
					// or manual, though name and variety still count.
					if (i > 7 && i < 12 || i > 15 && i < 24) {
						if (JumpFrom == 1) ManOut = true;
						if (JumpFrom == 2) ManOut = true;
					}
					CurrentTrick = i+1;
					CurrentTrickHeld = 0;
					if (!ManOut) TrickPointsThisFly += TrickPoints[i];
					ShowTrickName(TrickNames[i]);
					NewLastDoneTrick(CurrentTrick);
				}
				else {
					// Grab tricks score per second while held. Tricks 9-12 and 19-24 use a flat
					// rate; others ramp by held seconds plus one, so 100 points held 2 s scores
					// 300 per second. Each frame's points are truncated to int, so a flat 100 at
					// 60 fps adds 1 a frame, 60 a second.
					if (IsGrab[CurrentTrick-1]) {
						CurrentTrickHeld += Time.deltaTime;
						
						if ((CurrentTrick >= 9 && CurrentTrick <= 12) || (CurrentTrick >= 19 && CurrentTrick <= 24)) TrickPointsThisFly += (int)(TrickPoints[i]*Time.deltaTime);
						else TrickPointsThisFly += (int)(TrickPoints[i]*Time.deltaTime*(CurrentTrickHeld+1));	
					}
				}
				PointsLabelUpdate();
				break;
			}
		}
	}
	
	
	public void ShowTrickName (string name) {
		// Reuses the open name label, or spawns one.
		if (CurrentPtsPrefab) ChangeTrickName(0, name);
		else SpawnTrickName(name);
	}
	
	public void SpawnTrickName (string trickname) {
		Vector3 vec = new Vector3(0.25f, 0.2f, 0);
		// "Variety!" gets its own label at a different spot that moves away at once and does not
		// join the trick line.
		if (trickname.Equals("Variety!")) {
			vec = new Vector3(0.6f, 0.4f, 0);
			Transform label = ((GameObject)Instantiate(ptsPrefab, vec, Quaternion.identity)).transform;
			label.guiText.text = trickname;
			((GuiTextScript)label.GetComponent(typeof(GuiTextScript))).StartMoving();
		}
		else {
			// A new name label starts a fresh chain and counts one more trick in the line.
			TricksInLine++;
			CurTrickName = "";
			CurrentPtsPrefab = ((GameObject)Instantiate(ptsPrefab, vec, Quaternion.identity)).transform;
			ChangeTrickName(0, trickname);
		}
	}
	
	public void ChangeTrickName (int doubler, string trickname) {
		string StringForDouble = "";
		// Names chain with " to ". Repeating the trick already at the end replaces that tail with
		// the prefixed form instead of appending. Example: "Kickflip" then "Heelflip" reads
		// "Kickflip to Heelflip". An empty name refreshes only the spin prefixes.
		if (trickname != "") {
			StringForDouble = GetStringForDouble(doubler);
			StringForDouble = StringForDouble+trickname;
			if (CurTrickName != "") {
				if (CurTrickName.EndsWith(trickname)) {
					if (CurTrickName.Contains(" to ")) CurTrickName = CurTrickName.Substring(0, CurTrickName.Length-trickname.Length)+StringForDouble;
					else CurTrickName = StringForDouble;
				}
				else CurTrickName = CurTrickName+" to "+StringForDouble;
			}
			else CurTrickName = StringForDouble;
		}
		
		
		// The prefix shows counted half-turns as degrees and flips as a multiplier. Example:
		// FlippedTmp 2 and SaltoedTmp 2 with backward pitch give "Double Backflip 360 ".
		float flips = FlippedTmp*180;
		string flipstring = "";
		if (flips > 0) flipstring = flips + " ";
		
		string salto = "";
		if (SaltoedTmp > 0) {
			salto = GetStringForDouble((int)SaltoedTmp-1);
			if (SaltoedThisJump > 0) salto = salto +"Frontflip ";
			else salto = salto+"Backflip ";
		}
		
		CurrentPtsPrefab.guiText.text = salto+flipstring+CurTrickName;
	}
	
	public void ReleaseTrickName () {
		// Hands the name label to GuiTextScript to animate away and resets the scored spin counts,
		// so the next label starts from zero.
		if (CurrentPtsPrefab == null) return;
		
		
		((GuiTextScript)CurrentPtsPrefab.GetComponent(typeof(GuiTextScript))).StartMoving();
		CurrentPtsPrefab = null;
		FlippedTmp = 0;
		SaltoedTmp = 0;
	}
	
	public string GetStringForDouble (int val) {
		// 0 and values above 8 give no prefix.
		switch (val) {
			case 0: return "";
			case 1: return "Double ";
			case 2: return "Triple ";
			case 3: return "Quadruple ";
			case 4: return "Quintuple ";
			case 5: return "Sextuple ";
			case 6: return "Septuple ";
			case 7: return "Octuple ";
			case 8: return "Nonuple ";
		}
		return "";
	}
	
	public void OnGUI () {
		//speed
		GUI.skin.label.fontSize = 30;
		Color tmpcol = GUI.color;
		GUI.color = Color.gray;
		int thespeed = (int)Speed;
		GUI.Label(new Rect(Screen.width*0.83f, Screen.height*0.05f, Screen.width*0.15f, Screen.height*0.1f), thespeed.ToString()+" Mph");
		GUI.color = tmpcol;
		
		if (TricksInLine > 1) GUI.Label(new Rect(Screen.width*0.4f, Screen.height*0.9f, Screen.width*0.3f, Screen.height*0.1f), "Trick Line: "+TricksInLine+"x");
		
		
		
		GUI.skin.label.fontSize = 20;
		
		
		// Touch scheme 1 draws its turn buttons, highlighting the held one.
		if (ControlWith == 1) {
			if (FingerOnTurn == 1) GUI.DrawTexture(new Rect(Screen.width*0.05f, Screen.height*0.4f, Screen.width*0.1f, Screen.width*0.1f), SelectText);
			if (FingerOnTurn == 2) GUI.DrawTexture(new Rect(Screen.width*0.2f, Screen.height*0.4f, Screen.width*0.1f, Screen.width*0.1f), SelectText);
			GUI.DrawTexture(new Rect(Screen.width*0.05f, Screen.height*0.4f, Screen.width*0.1f, Screen.width*0.1f), LeftText);
			GUI.DrawTexture(new Rect(Screen.width*0.2f, Screen.height*0.4f, Screen.width*0.1f, Screen.width*0.1f), RightText);
			
		}
		
		
		//salto
		float x, y;
		// In the air: flip buttons, highlighted only at exactly ±1, and the six trick buttons in
		// the same grid CheckForTricks tests.
		if (!Grounded && !Sliding) {
			x = Screen.width*0.7f;
			y = Screen.height*0.3f;
			if (ControlWith == 1) y = Screen.height*0.55f;
			if (FingerOnSalto == 1) GUI.DrawTexture(new Rect(Screen.width*0.75f, y, Screen.width*0.1f, Screen.width*0.1f), SelectText);
			if (FingerOnSalto == -1) GUI.DrawTexture(new Rect(Screen.width*0.75f, y+Screen.height*0.2f, Screen.width*0.1f, Screen.width*0.1f), SelectText);
			GUI.DrawTexture(new Rect(Screen.width*0.75f, y, Screen.width*0.1f, Screen.width*0.1f), SaltForwText);
			GUI.DrawTexture(new Rect(Screen.width*0.75f, y+Screen.height*0.2f, Screen.width*0.1f, Screen.width*0.1f), SaltBackText);
			
			x = Screen.width*0.025f;
			float x1 = Screen.width*0.15f;
			float x2 = Screen.width*0.275f;
			y = Screen.height*0.2f;
			float y2 = Screen.height*0.4f;
			if (ControlWith == 1) {
				x = Screen.width*0.625f;
				x1 = Screen.width*0.75f;
				x2 = Screen.width*0.875f;
			}
			
			GUI.DrawTexture(new Rect(x, y2, Screen.width*0.1f, Screen.width*0.1f), TrickTextures[0]);
			GUI.DrawTexture(new Rect(x1, y2, Screen.width*0.1f, Screen.width*0.1f), TrickTextures[1]);
			GUI.DrawTexture(new Rect(x2, y2, Screen.width*0.1f, Screen.width*0.1f), TrickTextures[2]);
			GUI.DrawTexture(new Rect(x, y, Screen.width*0.1f, Screen.width*0.1f), TrickTextures[3]);
			GUI.DrawTexture(new Rect(x1, y, Screen.width*0.1f, Screen.width*0.1f), TrickTextures[4]);
			GUI.DrawTexture(new Rect(x2, y, Screen.width*0.1f, Screen.width*0.1f), TrickTextures[5]);
			
			
			
			
			if (PressingTrick != 0) {
				float GuiX = 0;
				float GuiY = 0;
				// Held trick 1-3 is on the lower row (y2) and 4-6 on the upper row (y); the column
				// comes from the same position.
				if (PressingTrick == 1 || PressingTrick == 2 || PressingTrick == 3) GuiY = y2;
				else GuiY = y;
				if (PressingTrick == 1 || PressingTrick == 4) GuiX = x;
				if (PressingTrick == 2 || PressingTrick == 5) GuiX = x1;
				if (PressingTrick == 3 || PressingTrick == 6) GuiX = x2;
				GUI.DrawTexture(new Rect(GuiX, GuiY, Screen.width*0.1f, Screen.width*0.1f), SelectText);
			}
		}
		else {
			// On the ground or a rail: the jump button, plus the switch label and speed buttons
			// while riding, or the drop button on a layer 12 rail.
			GUI.DrawTexture(new Rect(Screen.width*0.05f, Screen.height*0.65f, Screen.width*0.15f, Screen.width*0.15f), JumpTexture);
			if (!Sliding) {
				if (RunningFakie) {
					GUI.skin.label.fontSize = 30;
					GUI.Label(new Rect(Screen.width*0.1f, Screen.height*0.23f, Screen.width*0.2f, Screen.height*0.1f), "Switch");
					GUI.skin.label.fontSize = 20;
				}
				y = Screen.height*0.3f;
				if (ControlWith == 1) y = Screen.height*0.55f;
				if (FingerOnSpeed == 1) GUI.DrawTexture(new Rect(Screen.width*0.85f, y, Screen.width*0.1f, Screen.width*0.1f), SelectText);
				if (FingerOnSpeed == 2) GUI.DrawTexture(new Rect(Screen.width*0.85f, y+Screen.height*0.2f, Screen.width*0.1f, Screen.width*0.1f), SelectText);
				GUI.DrawTexture(new Rect(Screen.width*0.85f, y, Screen.width*0.1f, Screen.width*0.1f), ForwText);
				GUI.DrawTexture(new Rect(Screen.width*0.85f, y+Screen.height*0.2f, Screen.width*0.1f, Screen.width*0.1f), BackText);
			}
			else {
				if (Sliding.gameObject.layer == 12) GUI.DrawTexture(new Rect(Screen.width*0.75f, Screen.height*0.4f, Screen.width*0.15f, Screen.width*0.15f), DropDownText);
			}
		}
	}
	
	
	/// <summary>
	/// Trannying is non-null for the 0.5 s after StartTranny while the transition runs; LastTranny
	/// is its start time.
	/// </summary>
	[HideInInspector] public float LastTranny;
	[HideInInspector] public Transform Trannying;
	private float TrannyTurn = 0;
	
	public GameObject RagDollPfb;
	
	/// <summary>
	/// 0 ground, 1 slide, 2 manual; set at each jump.
	/// </summary>
	private int JumpFrom = 0;
	/// <summary>
	/// Consecutive-frame counters for the two stuck-in-air checks in Update.
	/// </summary>
	private int GlitchCount = 0;
	private int GlitchCount2 = 0;
	private float JumpTime = 0;
	
	
	/// <summary>
	/// ±1 multiplier on flip input. Inverted at a vert apex, reset to 1 by SaltoFlipCheck and Fall.
	/// </summary>
	private float FlipDir = 1;
}
