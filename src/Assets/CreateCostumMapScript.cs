/*
 * Runs an in-game editor and loader for up to ten custom skate parks stored in PlayerPrefs under
 * keys "Park{n}Park", "Park{n}Sur", "Park{n}Kinds", "Park{n}Positions" and "Park{n}EulerAngles".
 * Update and OnGUI act as a two-stage state machine: Stage 4 is the park picker and Stage 2 is the
 * editor, with Change and ChangeRamp choosing the editing sub-mode. A terrain, skybox and light
 * colour are picked by one surroundings index, and ramps are prefab instances found again later by
 * their "Ramps" tag. The park and surroundings indices are saved plus one, so a stored 0 marks an
 * empty slot and saved parks must fill slots 0 upwards with no gaps.
 */
using UnityEngine;
using System.Collections;

public partial class CreateCostumMapScript : MonoBehaviour
{
    public Material MenuSkybox;
    public Texture2D ZoomInTexture;
    public Texture2D ZoomOutTexture;

    /// <summary>
    /// Camera zoom level, kept between 5 and 140 by the zoom buttons; it also scales how far a
    /// mouse drag pans the camera.
    /// </summary>
    private float ZoomVal = 60f;

    /// <summary>
    /// LightColors, SkyboxMaterials and Terrains are all indexed by the same surroundings number,
    /// CurrentSur.
    /// </summary>
    public Color[] LightColors = new Color[2];
    public Material[] SkyboxMaterials = new Material[2];
    public GameObject[] Terrains = new GameObject[2];
    /// <summary>
    /// Ramp prefabs; a ramp's array index is the "kind" number written to and read from
    /// PlayerPrefs.
    /// </summary>
    public GameObject[] Ramps = new GameObject[2];

    /// <summary>
    /// CurrentSur selects the surroundings; CurrentPark selects the entries in ParkLimitsX and
    /// ParkLimitsZ used to clamp panning.
    /// </summary>
    private int CurrentSur;
    private int CurrentPark;
    private GameObject InstTerrain;
    /// <summary>
    /// Ramp currently being placed or moved; while set it is parented to this transform so it
    /// follows the camera.
    /// </summary>
    private GameObject InstRamp;
    public Transform ShowSurroundTrans;
    public Transform ShowParkTrans;
    private Vector3 StartPos;
    private Vector3 StartEul;

    private int CamPosition;

    /// <summary>
    /// 4 shows the park picker, 2 shows the editor; Update and OnGUI check only these two values.
    /// </summary>
    private int Stage = 4;
    /// <summary>
    /// Index into Ramps of the prefab previewed while adding a ramp (Change == 1).
    /// </summary>
    private int ShownRamp;
    /// <summary>
    /// Disables the Accept button when false; it is set from outside through RampSet.
    /// </summary>
    private bool AcceptedPlace = true;

    public LayerMask Raycastmask;
    public LayerMask GroundMask;

    /// <summary>
    /// Number of saved parks as counted by MapCount, refreshed after every save, delete or exit.
    /// </summary>
    private int SavedCustoms;
    /// <summary>
    /// Slot number that SavePark writes to and that the "Saved as park" message shows.
    /// </summary>
    private int IDPark;
    /// <summary>
    /// Time.time until which the "Saved as park" box stays on screen.
    /// </summary>
    private float ShowSaved;

    public bool SpawnPlayableOnStart;
    public int LoadForPlay;
    /// <summary>
    /// When false, both Update and OnGUI return at once, so this instance stops taking input and
    /// drawing.
    /// </summary>
    private bool rightplace = true;

    /// <summary>
    /// Slot chosen in the picker for Play, Edit or Delete.
    /// </summary>
    private int PickedLoad;

    /// <summary>
    /// Half-widths of the pan area per park layout: X is clamped around 0, Z around ShowParkTrans.z
    /// + 40.
    /// </summary>
    public int[] ParkLimitsX = new int[2] { 0, 0 };
    public int[] ParkLimitsZ = new int[2] { 0, 0 };
    /// <summary>
    /// Editor sub-mode: 0 is idle, 1 browses ramp prefabs to add, 2 browses surroundings; values 3
    /// and 4 only change where the arrow buttons are drawn.
    /// </summary>
    private int Change;
    /// <summary>
    /// Toggled by Escape in the editor; while true OnGUI shows only the save-on-exit dialog.
    /// </summary>
    private bool TriedToBackOut;
    /// <summary>
    /// True while picking an existing ramp to edit or delete by clicking it.
    /// </summary>
    private bool ChangeRamp;

    /// <summary>
    /// Previous mouse sample for drag panning; (0,0) means there is no previous sample, so the
    /// first frame of a drag moves nothing.
    /// </summary>
    private Vector2 LastMousePos;
    private bool ShowYesNoBox;
    /// <summary>
    /// The Yes handler chooses its action by whether this text contains "delete" or "create", so
    /// those words must stay in the prompts.
    /// </summary>
    private string YesNoSubject = string.Empty;


    // Use this for initialization
    void Start()
    {
        Debug.Log("CCMS Start");
        // The starting pose is recorded so every return to the menu can put the camera back
        // exactly.
        StartPos = transform.position;
        StartEul = transform.eulerAngles;

        // Counts the parks already saved so the picker can list them from the first frame.
        SavedCustoms = MapCount();
    }


    /// <summary>
    /// Rewrites every saved park's ramp kinds through a fixed old-to-new index table. Each element
    /// goes through the else-if chain once, so one call remaps a value at most one step, but a
    /// second call applies the table again (1 becomes 3, then 5). Values not in the table, such as
    /// 0 and 10, are left as they are.
    /// </summary>
    public void ChangeCustoms()
    {
        for (int i = 0; i < SavedCustoms; i++)
        {
            string thiscustom = i.ToString();
            string PlayCustom = "Park" + thiscustom;

            int[] kindarray = PlayerPrefsX.GetIntArray(PlayCustom + "Kinds");

            for (int j = 0; j < kindarray.Length; j++)
            {

                if (kindarray[j] == 1) kindarray[j] = 3;
                else if (kindarray[j] == 2) kindarray[j] = 4;
                else if (kindarray[j] == 3) kindarray[j] = 5;
                else if (kindarray[j] == 4) kindarray[j] = 7;
                else if (kindarray[j] == 5) kindarray[j] = 8;
                else if (kindarray[j] == 6) kindarray[j] = 9;
                else if (kindarray[j] == 7) kindarray[j] = 11;
                else if (kindarray[j] == 8) kindarray[j] = 12;
                else if (kindarray[j] == 9) kindarray[j] = 6;
                else if (kindarray[j] == 11) kindarray[j] = 14;
                else if (kindarray[j] == 12) kindarray[j] = 16;
                else if (kindarray[j] == 13) kindarray[j] = 22;
                else if (kindarray[j] == 14) kindarray[j] = 21;
                else if (kindarray[j] == 15) kindarray[j] = 19;


            }

            // The remapped array replaces the stored one under the same key.
            PlayerPrefsX.SetIntArray(PlayCustom + "Kinds", kindarray);


        }
    }

    /// <summary>
    /// Coroutine that turns this instance into a play-only loader: input and GUI are switched off
    /// first, the park is spawned, and one frame later this object is destroyed. The spawned
    /// terrain is not parented to this object, so the park remains after the destroy.
    /// </summary>
    public IEnumerator Playable() 
    {
        rightplace = false;
        LoadParkForPlay(LoadForPlay);
        yield return null;
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        // Set false by Playable and by "Play Map", so a loader or a handed-off menu instance does
        // nothing here.
        if (!rightplace) return;
        if (Stage == 4)
        { //picking map
            // Escape in the picker does the same as its Back button: restore the camera, raise
            // NewSkateboard3 by 50 units, and hand control back to MenuScript.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                transform.position = StartPos;
                transform.eulerAngles = StartEul;

                float speedmenuFinalpos = GameObject.Find("NewSkateboard3").transform.position.y + 50;
                Vector3 speedmenu2 = GameObject.Find("NewSkateboard3").transform.position;
                speedmenu2.y = speedmenuFinalpos;
                GameObject.Find("NewSkateboard3").transform.position = speedmenu2;


                GetComponent<MenuScript>().enabled = true;
                GetComponent<CreateCostumMapScript>().enabled = false;
                ChangeLightColor(0);
            }
        }

        if (Stage == 2)
        {
            // Escape only toggles the dialog; OnGUI then shows the save-on-exit choice instead of
            // the editor.
            if (Input.GetKeyDown(KeyCode.Escape)) TriedToBackOut = !TriedToBackOut;      

            float SlideX = 0;
            float SlideY = 0;

            if (Input.GetMouseButton(0) )
            {
                // Only the middle 60% of the screen pans, so clicks on the side button columns
                // don't move the camera.
                if (Input.mousePosition.x > Screen.width * 0.2f && Input.mousePosition.x < Screen.width * 0.8f)
                {
                    if (LastMousePos == new Vector2(0, 0)) LastMousePos = Input.mousePosition;

                    // A drag leaves the surroundings mode (Change 2 and above) but keeps Change 1,
                    // so a ramp being added stays selected.
                    if (Change > 1) Change = 0;

                    Vector3 changerMouse = Input.mousePosition - (Vector3)LastMousePos;
                    LastMousePos = Input.mousePosition;

                    // The mouse delta is divided by 10 and negated so the view moves against the
                    // drag; e.g. a drag 20 pixels right gives SlideX = -2, and at ZoomVal 60 the
                    // camera moves -2 * 60 / 10 = -12 units in x.
                    SlideX = (changerMouse.x / 10);
                    SlideY = (changerMouse.y / 10);

                    SlideX *= -1;
                    SlideY *= -1;
                }
                else LastMousePos = new Vector2(0, 0);
            }
            // Resetting on release stops the next press from jumping by the distance between the
            // two drags.
            if (Input.GetMouseButtonUp(0)) LastMousePos = Vector2.zero;

            if (SlideX != 0)
            {
                float posx = transform.position.x;

                // The limit is tested before the step is added, so the camera can end up one step
                // past ParkLimitsX; it is kept from moving further outward, but moving back is
                // always allowed.
                if (SlideX > 0 && posx < ParkLimitsX[CurrentPark]) transform.position = new Vector3(transform.position.x + SlideX * ZoomVal / 10, transform.position.y, transform.position.z);
                if (SlideX < 0 && posx > -ParkLimitsX[CurrentPark]) transform.position = new Vector3(transform.position.x + SlideX * ZoomVal / 10, transform.position.y, transform.position.z);
            }

            if (SlideY != 0) 
            {
                float posy = transform.position.z;

                // Vertical drag pans along world z, bounded around ShowParkTrans.z + 40 by
                // ParkLimitsZ of the current layout.
                if (SlideY > 0 && posy < ShowParkTrans.position.z + 40 + ParkLimitsZ[CurrentPark])  transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + SlideY * ZoomVal / 10);
                if (SlideY < 0 && posy > ShowParkTrans.position.z + 40 - ParkLimitsZ[CurrentPark]) transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + SlideY * ZoomVal / 10);
            }
        }

    if (ChangeRamp)
        {
            // A new ramp can be picked only while none is held; AcceptRampSpot or DeleteRamp must
            // clear InstRamp first.
            if(InstRamp == null && Input.GetMouseButtonDown(0))
            {
                // Clicks on the side button columns are ignored here, matching the pan area.
                if (Input.mousePosition.x < Screen.width * 0.2f || !(Input.mousePosition.x <= Screen.width * 0.8f)) return;

                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit = new RaycastHit();

                // Raycast up to 200 units against Raycastmask under the cursor.
                if (Physics.Raycast(ray, out hit, 200, Raycastmask))
                {
                    Debug.Log("hit " + hit.transform.name);

                    // Hits on the park or terrain objects are skipped so only ramps can be
                    // selected.
                    if (hit.transform.name.Contains("Park") || hit.transform.name.Contains("Terrain")) return;

                    // The root object is taken so clicking any child collider selects the whole
                    // ramp.
                    ReselectRamp(hit.transform.root.gameObject);
                }
            }
        }
    }

public void RampSet(bool val)
    {
        AcceptedPlace = val;
    }

    /// <summary>
    /// Writes every object tagged "Ramps" into slot IDPark, with their kind, position and euler
    /// angles at matching indices. If no tagged object exists nothing is written, so a park with no
    /// ramps is never saved or counted.
    /// </summary>
    public void SavePark()
    {
        string park = "Park" + IDPark.ToString();

        int SurtoSave = CurrentSur;
        int ParktoSave = CurrentPark;


        GameObject[] ramps = GameObject.FindGameObjectsWithTag("Ramps");
        if (ramps.Length == 0) return;

        int[] kinds = new int[ramps.Length];
        Vector3[] ramppos = new Vector3[ramps.Length];
        Vector3[] rampeulers = new Vector3[ramps.Length];


        for (int i = 0; i < ramps.Length; i++)
        {
            // Kind is found by matching the instance name against prefab names; a name that
            // matches none is saved as kind 0.
            kinds[i] = NameToKind(ramps[i].name);
            ramppos[i] = ramps[i].transform.position;
            rampeulers[i] = ramps[i].transform.eulerAngles;
        }

        // Layout and surroundings are stored plus one because MapCount and DeletePark treat a
        // stored 0 as an empty slot; LoadParkForPlay subtracts the one again.
        PlayerPrefs.SetInt(park + "Park", ParktoSave+1);
        PlayerPrefs.SetInt(park + "Sur", SurtoSave+1);

        Debug.Log("Saved: "+park+"Sur"+" as "+SurtoSave);

        PlayerPrefsX.SetIntArray(park+"Kinds",kinds);
        PlayerPrefsX.SetVector3Array(park + "Positions", ramppos);
        PlayerPrefsX.SetVector3Array(park + "EulerAngles", rampeulers);



    }

    /// <summary>
    /// Deletes slot val by moving every later park down one slot and clearing the first slot that
    /// has no successor. Example with parks 0, 1, 2 and val 1: slot 2 is copied into 1, then slot 3
    /// is empty so slot 2 is cleared and the loop stops, leaving two parks.
    /// </summary>
    public void DeletePark(int val)
    {
        for (int i = val; i < SavedCustoms; i++)
        {
            string checksur = "Park" + (i+1).ToString()+"Sur";
            int checksurrounds = PlayerPrefs.GetInt(checksur);
            // A nonzero "Sur" in the next slot means that slot holds a park that has to move down.
            if(checksurrounds != 0)
            {

                    string nextpark = "Park" + (i + 1).ToString();
                    int layout = PlayerPrefs.GetInt(nextpark + "Park");
                    int sur = PlayerPrefs.GetInt(nextpark + "Sur");
                    int[] kinds = PlayerPrefsX.GetIntArray(nextpark + "Kinds");
                    Vector3[] pos = PlayerPrefsX.GetVector3Array(nextpark + "Positions");
                    Vector3[] eulers = PlayerPrefsX.GetVector3Array(nextpark + "EulerAngles");

                    string thispark = "Park" + i.ToString();
                    PlayerPrefs.SetInt(thispark + "Park", layout);
                    PlayerPrefs.SetInt(thispark + "Sur", sur);
                    PlayerPrefsX.SetIntArray(thispark + "Kinds", kinds);
                    PlayerPrefsX.SetVector3Array(thispark + "Positions", pos);
                    PlayerPrefsX.SetVector3Array(thispark + "EulerAngles", eulers);
      
               
            }
            else
            {
                //overwrite

                string overpark = "Park" + i.ToString();
                // Zeros mark the slot empty; the arrays are overwritten with single zero entries.
                PlayerPrefs.SetInt(overpark + "Park", 0);
                PlayerPrefs.SetInt(overpark + "Sur", 0);

                int[] empty = new int[1] { 0 };
                PlayerPrefsX.SetIntArray(overpark + "Kinds", empty);

                Vector3[] emptyv3 = new Vector3[1] { Vector3.zero};
                PlayerPrefsX.SetVector3Array(overpark + "Positions", emptyv3);
                PlayerPrefsX.SetVector3Array(overpark + "EulerAngles", emptyv3);



                // Everything after the first empty slot is unused, so nothing further is moved.
                break;
            }


           
            
        }

        SavedCustoms = MapCount();

        // Moves the selection back by one, clamped at 0, so after a delete the picked slot still
        // holds a park when any remain.
        PickedLoad--;
        if (PickedLoad < 0) PickedLoad = 0;
    }

    /// <summary>
    /// Spawns the park in slot val for play: terrain, skybox and light from the surroundings index,
    /// ramps from the kinds. It relies on the Kinds, Positions and EulerAngles arrays having the
    /// same length, and on objects named "SpawnPos" and "Directional light" existing in the scene.
    /// </summary>
    public void LoadParkForPlay(int val)
    {
        IDPark = val;
        string park = "Park" + val.ToString();



        // Undo the plus-one offset written by SavePark; an empty slot gives -1 here.
        int sur = PlayerPrefs.GetInt(park + "Sur")-1;
        int layout = PlayerPrefs.GetInt(park + "Park")-1;

        int[] kinds = PlayerPrefsX.GetIntArray(park + "Kinds");
        Vector3[] pos = PlayerPrefsX.GetVector3Array(park + "Positions");
        Vector3[] eulers = PlayerPrefsX.GetVector3Array(park + "EulerAngles");

        CurrentPark = layout;
        // The terrain must exist before the ramps are spawned, because each ramp is parented to
        // InstTerrain.
        DeleteAndSpawnTerrain(sur);
        ChangeSkybox(sur);
        ChangeLightColor(sur);
        CurrentSur = sur;

        for (int i = 0; i < kinds.Length; i++)
        {

            // The kind number picks the prefab directly, so it must be a valid index into Ramps.
            GameObject ramp = (GameObject)Instantiate(Ramps[kinds[i]], pos[i], Quaternion.identity);
            ramp.transform.eulerAngles = eulers[i];
            ramp.transform.parent = InstTerrain.transform;
      
        }

        // SpawnPos is placed at a fixed point and parented to the terrain before the terrain is
        // tilted 10 degrees, so it and the ramps turn with the terrain; it is then unparented so
        // it keeps its tilted world position.
        Transform spawn = GameObject.Find("SpawnPos").transform;
        spawn.position = new Vector3(-950,1,-4);
        spawn.parent = InstTerrain.transform;
        InstTerrain.transform.Rotate(Vector3.right * -10);
        spawn.parent = null;
    }

    /// <summary>
    /// Counts slots 0 to 9 upwards until the first one whose stored "Sur" is 0, so the count
    /// assumes saved parks have no gaps. The result is between 0 and 10.
    /// </summary>
    public int MapCount()
    {
        int howmany = 0;
        for (int i = 0; i < 10; i++)
        {
            string checksur = "Park" + i.ToString()+"Sur";
            int checksurrounds = PlayerPrefs.GetInt(checksur);
            if(checksurrounds != 0) howmany++;
            else
            {
                break;
            }
        }
        Debug.Log("howmany = " + howmany);
        return howmany;
    }

 

   /// <summary>
   /// Returns the Ramps index whose prefab name plus "(Clone)" equals name exactly, or 0 when none
   /// matches.
   /// </summary>
   public int NameToKind(string name)
    {
        for (int i = 0; i < Ramps.Length; i++)
        {
            // Names of Unity instances end in "(Clone)", so a renamed instance won't match.
            if (name.Equals(Ramps[i].name + "(Clone)"))
            {
                return i;
            }

        }
        return 0;
    }

    /// <summary>
    /// Starts a new park with the first surroundings; the light colour is not changed here.
    /// </summary>
    public void SpawnFirst()
    {
        ChangeSkybox(0);
        DeleteAndSpawnTerrain(0);
    }

    /// <summary>
    /// Removes the terrain and every tagged ramp and resets the editor indices. The skybox is
    /// cleared, so callers set MenuSkybox afterwards.
    /// </summary>
    public void DestroyAll()
    {
        if (InstTerrain) Destroy(InstTerrain);
        GameObject[] ramps = GameObject.FindGameObjectsWithTag("Ramps");
        // Ramps parented to the terrain are destroyed with it as well; the search also catches
        // ramps that are not parented to it.
        for (int i = 0; i < ramps.Length; i++) Destroy(ramps[i]);

        InstTerrain = null;
        InstRamp = null;
        CurrentPark = 0; 
        CurrentSur = 0;
        RenderSettings.skybox = null;

        SavedCustoms = MapCount();
    }

    public void DeleteAndSpawnTerrain(int val)
    {

        // Only one terrain instance is kept; the previous one and all ramps parented to it are
        // destroyed.
        if (InstTerrain != null) Destroy(InstTerrain);

        // The terrain sits just under y = 0 and is rotated to (270, 270, 0) when spawned.
        Vector3 pos = new Vector3(0,-0.01f,0);
        InstTerrain = (GameObject)Instantiate(Terrains[val], pos, Quaternion.identity);
        InstTerrain.transform.eulerAngles = new Vector3(270, 270, 0);
    }

    public void ChangeSkybox(int val)
    {
        // val must be a valid index into SkyboxMaterials.
        RenderSettings.skybox = SkyboxMaterials[val];
    }

    public void ChangeLightColor(int val)
    {
        // Looks up the scene light by its exact name "Directional light" each call.
        GameObject.Find("Directional light").GetComponent<Light>().color = LightColors[val];
    }

    public void DeleteRamp()
    {
        // Clearing InstRamp and resetting AcceptedPlace re-enables the Accept button for the next
        // ramp.
        if(InstRamp != null)
        {
            Destroy(InstRamp);
            InstRamp = null;
            AcceptedPlace = true;
        }
    }

    /// <summary>
    /// Takes an existing ramp into edit: the TriggerColRamp component is added, and parenting it to
    /// this transform makes it move with the camera while panning.
    /// </summary>
    public void ReselectRamp(GameObject ramp)
    {
        InstRamp = ramp;
        InstRamp.AddComponent(typeof(TriggerColRamp));
        InstRamp.transform.parent = transform;
    }

    public void RotRamp()
    {
        if (InstRamp == null) return;

        Vector3 ramprot = InstRamp.transform.eulerAngles;

        // Each press turns the ramp 90 degrees about world y, so four presses bring it back.
        Vector3 newramprot = new Vector3(ramprot.x, ramprot.y + 90, ramprot.z);

        InstRamp.transform.eulerAngles = newramprot;
    }

    /// <summary>
    /// Drops the held ramp where it is. InstRamp must be set; every call in this class comes from a
    /// branch that has checked it. The component added in ReselectRamp is removed, and the editor
    /// goes back to idle.
    /// </summary>
    public void AcceptRampSpot()
    {
        InstRamp.transform.parent = null;
        Destroy(InstRamp.GetComponent(typeof(TriggerColRamp)));
        InstRamp = null;
        ShownRamp = 0;
        Change = 0;
        ChangeRamp = false;

    }

    public void OnGUI()
    {

        if (!rightplace) return;

        // While the exit dialog is open, none of the picker or editor GUI is drawn.
        if (TriedToBackOut) //Saving ask
        {
            GUI.Box(new Rect(Screen.width * 0.3f, Screen.height * 0.3f, Screen.width * 0.4f, Screen.height * 0.4f), string.Empty);
            GUI.Label(new Rect(Screen.width * 0.31f, Screen.height * 0.32f, Screen.width * 0.38f, Screen.height * 0.2f), "Save map on exit?");

            if (GUI.Button(new Rect(Screen.width * 0.31f, Screen.height * 0.5f, Screen.width * 0.18f, Screen.height * 0.1f), "Save"))
            {
                // The held ramp is deleted before saving so a ramp that was never accepted isn't
                // stored.
                DeleteRamp();
                TriedToBackOut = false;
                transform.position = StartPos;
                transform.eulerAngles = StartEul;
                SavePark();
                DestroyAll();
                RenderSettings.skybox = MenuSkybox;

                SavedCustoms = MapCount();
                Stage = 4;
                Change = 0;

                // Shows the "Saved as park" message for 3 seconds.
                ShowSaved = Time.time + 3;
            }
            if (GUI.Button(new Rect(Screen.width * 0.51f, Screen.height * 0.5f, Screen.width * 0.18f, Screen.height * 0.1f), "Dont Save"))
            {
                DeleteRamp();
                TriedToBackOut = false;
                transform.position = StartPos;
                transform.eulerAngles = StartEul;
                DestroyAll();
                RenderSettings.skybox = MenuSkybox;


                Stage = 4;
                Change = 0;

            }


        }
        else
        {
            if (Stage == 4) // picking map
            {
                // While the yes/no box is open, all picker buttons are drawn disabled; each later
                // re-enable is guarded by the same flag.
                if (ShowYesNoBox) GUI.enabled = false;

                float buttonposx = Screen.width*0.4f;
                float buttonposy = Screen.height *0.2f;

                for (int i = 0; i < SavedCustoms; i++)
                {
                    if (i >= 10) break;
                    // The selected park's button is drawn disabled to mark it.
                    if (i == PickedLoad) GUI.enabled = false;

                    if (GUI.Button(new Rect(buttonposx, buttonposy, Screen.width * 0.2f, Screen.height * 0.1f), "Park " + i.ToString())) PickedLoad = i;

                    if(!ShowYesNoBox) GUI.enabled = true;

                    // Buttons are laid out in columns of five: after the fifth and tenth the x
                    // position moves right and y goes back to the top.
                    if(i == 4)
                    {
                        buttonposx += Screen.width * 0.3f;
                        buttonposy = Screen.height * 0.2f;
                    }
                    else if(i == 9)
                    {
                        buttonposx += Screen.width * 0.3f;
                        buttonposy = Screen.height * 0.2f;
                    }
               
                    else buttonposy += Screen.height * 0.15f;
                }

                // Play, Edit and Delete need at least one saved park; Create New is blocked once
                // all 10 slots are used.
                if (SavedCustoms == 0) GUI.enabled = false;
                if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.2f, Screen.width * 0.2f, Screen.height * 0.1f), "Play Map"))
                {
                    // Hands off to a fresh object kept across the scene load, with the picked slot
                    // and the shared prefab arrays copied in, then has MenuScript load scene 6;
                    // this instance stops drawing.
                    rightplace = false;
                    GameObject play = new GameObject();
                    play.name = "CustomMap";
                    play.AddComponent(typeof(CreateCostumMapScript));
                    ((CreateCostumMapScript)play.GetComponent(typeof(CreateCostumMapScript))).SpawnPlayableOnStart = true;
                    ((CreateCostumMapScript)play.GetComponent(typeof(CreateCostumMapScript))).LoadForPlay = PickedLoad;

                    ((CreateCostumMapScript)play.GetComponent(typeof(CreateCostumMapScript))).LightColors = this.LightColors;
                    ((CreateCostumMapScript)play.GetComponent(typeof(CreateCostumMapScript))).SkyboxMaterials = this.SkyboxMaterials;
                    ((CreateCostumMapScript)play.GetComponent(typeof(CreateCostumMapScript))).Terrains = this.Terrains;
                    ((CreateCostumMapScript)play.GetComponent(typeof(CreateCostumMapScript))).Ramps = this.Ramps;

                    DontDestroyOnLoad(play);
                    GetComponent<MenuScript>().enabled = true;
                    GetComponent<MenuScript>().LoadMap(6);
                }

                if (!ShowYesNoBox) GUI.enabled = true;
                if (SavedCustoms >= 10) GUI.enabled = false;
                if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.35f, Screen.width * 0.2f, Screen.height * 0.1f), "Create New"))
                {
                    YesNoSubject = "Are you sure you want to create a new map?";
                    ShowYesNoBox = true;
                }
                if (!ShowYesNoBox) GUI.enabled = true;
                if (SavedCustoms == 0) GUI.enabled = false;
                if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.5f, Screen.width * 0.2f, Screen.height * 0.1f), "Edit Map"))
                {
                    // The camera moves to the park view before the picked park is loaded for
                    // editing.
                    transform.position = ShowParkTrans.position;
                    transform.rotation = ShowParkTrans.rotation;
                    Debug.Log("picked = " + PickedLoad);
                    LoadParkForEdit(PickedLoad);
                    Stage = 2;
                    ChangeRamp = false;
                }
                if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.65f, Screen.width * 0.2f, Screen.height * 0.1f), "Delete Map"))
                {
                    YesNoSubject = "Are you sure you want to delete Park " + PickedLoad + "?";
                    ShowYesNoBox = true;
                }
                if (!ShowYesNoBox) GUI.enabled = true;

                if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.8f, Screen.width * 0.2f, Screen.height * 0.1f), "Back"))
                {
                    transform.position = StartPos;
                    transform.eulerAngles = StartEul;
                  
                    // Raises NewSkateboard3 by 50 units, as the Escape key does in Update.
                    float speedmenuFinalpos = GameObject.Find("NewSkateboard3").transform.position.y + 50;
                    Vector3 speedmenu2 = GameObject.Find("NewSkateboard3").transform.position;
                    speedmenu2.y = speedmenuFinalpos;
                    GameObject.Find("NewSkateboard3").transform.position = speedmenu2;

                    GetComponent<MenuScript>().enabled = true;
                    GetComponent<CreateCostumMapScript>().enabled = false;
                    ChangeLightColor(0);
                }
            }
            // Resets GUI.enabled so no disabled state carries over into the editor GUI.
            GUI.enabled = true;
         
            if (Stage == 2) 
            {
                if (InstRamp)
                {
                    // When the spot is not accepted, a warning is shown and the Accept button is
                    // drawn disabled; Rotate is always enabled again.
                    if (!AcceptedPlace)
                    {
                        GUI.Box(new Rect(Screen.width * 0.4f, Screen.height * 0.4f, Screen.width * 0.2f, Screen.height * 0.2f), string.Empty);
                        GUI.Label(new Rect(Screen.width * 0.41f, Screen.height * 0.425f, Screen.width * 0.18f, Screen.height * 0.15f), "Cant place ramp here");
                        GUI.enabled = false;
                    }

                    if (GUI.Button(new Rect(Screen.width * 0.5f, Screen.height * 0.8f, Screen.width * 0.2f, Screen.height * 0.1f), "Accept")) AcceptRampSpot();

                    GUI.enabled = true;
                    if (GUI.Button(new Rect(Screen.width * 0.3f, Screen.height * 0.8f, Screen.width * 0.2f, Screen.height * 0.1f), "Rotate")) RotRamp();
                                
                }

                // The arrow pair moves to the height of the mode it belongs to; Change 1 keeps the
                // default at 0.3 of the screen.
                float textypos = Screen.height * 0.3f;
                if (Change == 2) textypos = Screen.height * 0.6f;
                if (Change == 3) textypos = Screen.height * 0.7f;
                if (Change == 4) textypos = Screen.height * 0.8f;
                if (Change > 0 )
                {
                    if (GUI.Button(new Rect(0, textypos, Screen.width * 0.1f, Screen.height * 0.1f), "<"))
                    {
                        // The else belongs to the inner if: at the first prefab, "<" deletes the
                        // preview and leaves adding mode instead of stepping further back.
                        if(Change == 1)
                        if (ShownRamp > 0) { ShownRamp--; DeleteAndSpawnRamp(ShownRamp); }
                        else { DeleteRamp(); Change = 0; }
                        // In surroundings mode the skybox, terrain and light change together;
                        // rebuilding the terrain also destroys ramps parented to it.
                        if (Change == 2 && CurrentSur > 0)
                        { CurrentSur--; ChangeSkybox(CurrentSur); DeleteAndSpawnTerrain(CurrentSur); ChangeLightColor(CurrentSur);}
                    }

                    if (GUI.Button(new Rect(Screen.width * 0.1f, textypos, Screen.width * 0.1f, Screen.height * 0.1f), ">"))
                    {
                        // ">" stops at the last prefab or terrain; surroundings are bounded by
                        // Terrains.Length, so the skybox and light arrays need at least as many
                        // entries.
                        if (Change == 1 && ShownRamp < Ramps.Length-1)
                            { ShownRamp++; DeleteAndSpawnRamp(ShownRamp); }
                        if (Change == 2 && CurrentSur < Terrains.Length-1)
                        { CurrentSur++; ChangeSkybox(CurrentSur); DeleteAndSpawnTerrain(CurrentSur); ChangeLightColor(CurrentSur);}
                    }



                }

                if (ChangeRamp) //selecting ramp
                {
                    if(InstRamp)
                    {
                        if (GUI.Button(new Rect(0, Screen.height * 0.3f, Screen.width * 0.2f, Screen.height * 0.1f), "Delete Ramp"))
                        {
                            DeleteRamp();
                        }
                    }
                    else GUI.Label(new Rect(Screen.width * 0.4f, Screen.height * 0.6f, Screen.width * 0.2f, Screen.height * 0.1f), "Select Ramp");

                    if (GUI.Button(new Rect(0, Screen.height * 0.4f, Screen.width * 0.2f, Screen.height * 0.1f), "Back"))
                    {
                        // Back keeps a held ramp only when its spot is accepted; otherwise the
                        // ramp is deleted.
                        if (InstRamp)
                        {
                            if (AcceptedPlace) AcceptRampSpot();
                            else DeleteRamp();
                        }
                        ChangeRamp = false;
                    }
               

                } else if(Change != 1)
                {
                    if (GUI.Button(new Rect(0, Screen.height * 0.3f, Screen.width * 0.2f, Screen.height * 0.1f), "Add Ramp"))
                    {
                        // If the camera is at the surroundings view, it returns to the park view
                        // before a ramp is added.
                        if (transform.position == ShowSurroundTrans.position)
                        {
                            transform.position = ShowParkTrans.position;
                            transform.rotation = ShowParkTrans.rotation;
                        }
                        // Starts adding mode with the first prefab previewed.
                        Change = 1; ShownRamp = 0; DeleteAndSpawnRamp(0);
                    }
                    if (GUI.Button(new Rect(0, Screen.height * 0.4f, Screen.width * 0.2f, Screen.height * 0.1f), "Edit/Delete Ramp"))
                    {
                        if (transform.position == ShowSurroundTrans.position)
                        {
                            transform.position = ShowParkTrans.position;
                            transform.rotation = ShowParkTrans.rotation;
                        }
                        // Enters selection mode; Update then takes the next valid click on a ramp.
                        ChangeRamp = true; Change = 0;
                    }
                    if (GUI.Button(new Rect(0, Screen.height * 0.5f, Screen.width * 0.2f, Screen.height * 0.1f), "Surroundings"))
                    {
                        transform.position = ShowSurroundTrans.position;
                        transform.rotation = ShowSurroundTrans.rotation;
                        // Surroundings mode moves the camera to the surroundings view and shows
                        // the arrows at 0.6 of the screen.
                        Change = 2;
                    }


                }
                else // cancel when editing ramp
                {
                    // Shown only in adding mode; it removes the preview and goes back to idle.
                    if (GUI.Button(new Rect(0, Screen.height * 0.4f, Screen.width * 0.2f, Screen.height * 0.1f), "Cancel "))
                    {
                        DeleteRamp();
                        Change = 0;
                    }
                }

             


                // RepeatButton fires every frame it is held, so zooming moves one unit per GUI
                // event until ZoomVal reaches its limit.
                if (GUI.RepeatButton(new Rect(Screen.width * 0.85f, Screen.height * 0.15f, Screen.width * 0.1f, Screen.width * 0.1f), ZoomInTexture))
                {
                    if (!(ZoomVal <= 5))
                    {
                        ZoomVal--;
                        transform.position = transform.position + transform.forward * 1;
                        // The held ramp is a child of the camera, so it is moved back by the same
                        // step to keep its world position while the camera moves.
                        if (InstRamp) InstRamp.transform.position = InstRamp.transform.position + transform.forward * -1;
                    }
                }

                if (GUI.RepeatButton(new Rect(Screen.width * 0.85f, Screen.height * 0.35f, Screen.width * 0.1f, Screen.width * 0.1f), ZoomOutTexture))
                {
                    if (!(ZoomVal >= 140))
                    {
                        ZoomVal++;
                        transform.position = transform.position + transform.forward * -1;
                        if (InstRamp) InstRamp.transform.position = InstRamp.transform.position + transform.forward * 1;
                    }

                }


                // Saves in place without leaving the editor; the held ramp is not removed first.
                if (GUI.Button(new Rect(Screen.width * 0.8f, Screen.height * 0.6f, Screen.width * 0.2f, Screen.height * 0.1f), "Save Map"))
                {
                    SavePark();
                    SavedCustoms = MapCount();

                    // The in-editor save message lasts 2 seconds.
                    ShowSaved = Time.time + 2;
                }

                if (GUI.Button(new Rect(Screen.width * 0.8f, Screen.height * 0.7f, Screen.width * 0.2f, Screen.height * 0.1f), "Exit"))
                {
                    transform.position = StartPos;
                    transform.eulerAngles = StartEul;
                    // Exit discards unsaved changes and returns to the picker with the menu skybox
                    // and the first light colour.
                    DestroyAll();
                    RenderSettings.skybox = MenuSkybox;
                    

                    Stage = 4;
                    Change = 0;
                    ChangeRamp = false;

                    SavedCustoms = MapCount();
                    ChangeLightColor(0);
                }

                

            

            }


            if (ShowYesNoBox)
            {
                
                // The yes/no dialog draws on top of the picker.
                GUI.Box(new Rect(Screen.width * 0.3f, Screen.height * 0.3f, Screen.width * 0.4f, Screen.height * 0.33f), string.Empty);
                GUI.Box(new Rect(Screen.width * 0.3f, Screen.height * 0.3f, Screen.width * 0.4f, Screen.height * 0.33f), string.Empty);
                GUI.Label(new Rect(Screen.width * 0.31f, Screen.height * 0.33f, Screen.width * 0.38f, Screen.height * 0.2f), YesNoSubject);
                if (GUI.Button(new Rect(Screen.width * 0.31f, Screen.height * 0.5f, Screen.width * 0.18f, Screen.height * 0.1f), "Yes"))
                {
                    ShowYesNoBox = false;
                    // The action is chosen by the prompt text, so "delete" and "create" must stay
                    // in the prompts.
                    if (YesNoSubject.Contains("delete")) DeletePark(PickedLoad);
                    if (YesNoSubject.Contains("create"))
                    {
                        SpawnFirst();
                        // Because saved parks fill slots from 0 with no gaps, the current count is
                        // the first free slot.
                        IDPark = SavedCustoms;
                        Stage = 2;
                        transform.position = ShowParkTrans.position;
                        transform.rotation = ShowParkTrans.rotation;
                        ChangeRamp = false;
                    }


                }

                if (GUI.Button(new Rect(Screen.width * 0.51f, Screen.height * 0.5f, Screen.width * 0.18f, Screen.height * 0.1f), "No"))
                {
                    ShowYesNoBox = false;
                }
            }
            // Shown for as long as Time.time is before the deadline set by the last save.
            if (Time.time < ShowSaved )
            GUI.Box(new Rect(Screen.width * 0.3f, Screen.height * 0.9f, Screen.width * 0.4f, Screen.height * 0.2f), "Saved as park " + IDPark);
        }

    }

}
