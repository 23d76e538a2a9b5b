// What Unity's scenes and prefabs do for the game: blank placeholders that carry the names, tags,
// layers and components the scripts look up, and the builders of levels 0 (menu), 1 (a small park)
// and 6 (custom parks) that Application.LoadLevel runs.
using System;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Layer numbers used as bit positions: the skater's GroundMask is 1 &lt;&lt; 8 | 1 &lt;&lt; 11
    /// = 2304, and the editor's Raycastmask adds 1 &lt;&lt; 9 for 2816.
    /// </summary>
    public const int Ground = 8;
    public const int RampLayer = 9;
    public const int PlayerLayer = 10;
    public const int TerrainLayer = 11;

    /// <summary>
    /// Filled once by BuildPrefabs, then taken out of the scene list by Engine.Prefab, so their
    /// scripts get no Start or Update until copied by Instantiate.
    /// </summary>
    public static GameObject PlayerPfb, RagDollPfb, MainCamPfb, PtsPrefab, AdPfb, MenuToMapPfb, Rail, Tranny, Block;
    static GameObject Terrain1, Terrain2;

    /// <summary>
    /// Paths that Rig makes under a model. Child reuses parts already made, so a shared prefix such
    /// as rig/root/ORG-hips is made once; Cap must stay listed because Rig hides it right after.
    /// </summary>
    static readonly string[] Bones = {
        "rig/root/ORG-hips/ORG-thigh_L/ORG-shin_L/ORG-foot_L", "rig/root/ORG-hips/ORG-thigh_R",
        "rig/root/ORG-hips/ORG-spine/ORG-chest/ORG-shoulder_L/ORG-upper_arm_L",
        "rig/root/ORG-hips/ORG-spine/ORG-chest/ORG-shoulder_R/ORG-upper_arm_R",
        "rig/root/MCH-hips_rh_ns_ch", "rig/root/MCH-hips_rh_ns_ch_001", "rig/root/MCH-shoulder_rh_ns_ch_L",
        "rig/root/MCH-shoulder_rh_ns_ch_R", "rig/root/DEF-hips", "rig/Board", "Cap" };

    /// <summary>
    /// Sixteen names, one per PlayerScript trick slot; Controller gives animator states only to
    /// indices 0 to 5 (Trick 1 to 6) and 8 to 11 (Slide 1 to 4).
    /// </summary>
    static readonly string[] TrickStateNames = {
        "Indy", "Melon", "Nosegrab", "Tailgrab", "Stalefish", "Japan", "Kickflip", "Heelflip",
        "FiftyFifty", "Boardslide", "Noseslide", "Tailslide", "Manual", "NoseManual", "Crooked", "Smith" };

    /// <summary>
    /// Prefabs come first because Menu, Park and CustomPark read Terrain1, Rail, Tranny, Block and
    /// MenuToMapPfb. Engine.LoadLevel looks the number up in Levels, so a number other than 0, 1 or
    /// 6 throws KeyNotFoundException.
    /// </summary>
    public static void Register()
    {
        BuildPrefabs();
        Engine.Levels[0] = Menu;
        Engine.Levels[1] = Park;
        Engine.Levels[6] = CustomPark;
    }

    /// <summary>
    /// With a null parent the position is in world space; Child passes the parent's layer, so the
    /// player's nested children are on PlayerLayer too.
    /// </summary>
    static GameObject Make(string name, Transform parent, Vector3 position, int layer)
    {
        GameObject go = new GameObject(name);
        go.layer = layer;
        go.transform.parent = parent;
        go.transform.localPosition = position;
        return go;
    }

    // Children by path, made where missing.
    static Transform Child(Transform t, string path)
    {
        // Find comes first, so a second call returns the same objects. Example: Child(PlayerPfb,
        // "SaltoObj/TurnObj/NewSkateboard3") makes three nested objects on layer 10 at local zero
        // and returns the deepest.
        foreach (string part in path.Split('/'))
            t = t.Find(part) ?? Make(part, t, Vector3.zero, t.gameObject.layer).transform;
        return t;
    }

    static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    static Texture2D Tex(string name)
    {
        Texture2D t = new Texture2D();
        t.name = name;
        return t;
    }

    static void Rig(Transform model)
    {
        foreach (string bone in Bones) Child(model, bone);
        model.Find("Cap").gameObject.active = false;
    }

    // A ramp the editor places: a lifted trigger for its script and for TriggerColRamp, on a kinematic body.
    static GameObject Ramp(string name, Vector3 center, Vector3 size, Type script)
    {
        // The kinematic body keeps physics from moving the ramp. Its box is only a trigger, so
        // anything to stand on needs its own solid collider, as Block's Top has.
        GameObject ramp = Make(name, null, Vector3.zero, RampLayer);
        ramp.tag = "Ramps";
        ramp.AddComponent<Rigidbody>().isKinematic = true;
        Box(ramp, center, size, true);
        if (script != null) ramp.AddComponent(script);
        return ramp;
    }

    static void BuildPrefabs()
    {
        RagDollPfb = Make("RagDollPfb", null, Vector3.zero, 0);
        Rig(RagDollPfb.transform);

        PtsPrefab = Make("ptsPrefab", null, Vector3.zero, 0);
        PtsPrefab.tag = "Label";
        PtsPrefab.AddComponent<GUIText>();
        PtsPrefab.AddComponent<GuiTextScript>();

        MainCamPfb = Make("MainCamPfb", null, Vector3.zero, 0);
        MainCamPfb.tag = "MainCamera";
        MainCamPfb.AddComponent<Camera>();
        MainCamPfb.AddComponent<SmoothFollow>();
        Child(MainCamPfb.transform, "BalanceMeter/BalanceFront");

        AdPfb = Make("AdPfb", null, Vector3.zero, 0);
        AdPfb.AddComponent<NJAdScript>();

        PlayerPfb = Make("PlayerPfb", null, Vector3.zero, PlayerLayer);
        PlayerPfb.tag = "Player";
        PlayerPfb.AddComponent<Rigidbody>();
        // Solid box from y -0.645 to 0.355 around the player origin; spawned at SpawnPos y 0.64 in
        // Park, its bottom is at -0.005, just into the Ground top at 0.
        Box(PlayerPfb, new Vector3(0, -0.145f, 0), new Vector3(0.5f, 1, 1), false);
        Transform t = PlayerPfb.transform;
        Transform model = Child(t, "SaltoObj/TurnObj/NewSkateboard3");
        Rig(model);
        Animator anim = model.gameObject.AddComponent<Animator>();
        Controller(anim);
        GameObject sounds = Child(t, "Sounds").gameObject;
        SoundScript sound = sounds.AddComponent<SoundScript>();
        sound.DriveSound = sounds.AddComponent<AudioSource>();
        sound.SlideSound = sounds.AddComponent<AudioSource>();
        sound.JumpSound = sounds.AddComponent<AudioSource>();
        sound.LandSound = sounds.AddComponent<AudioSource>();
        sound.SkidSound = sounds.AddComponent<AudioSource>();
        Child(t, "Trail").gameObject.AddComponent<TrailRenderer>();
        Child(t, "SlopeObj").localPosition = new Vector3(0, -0.4f, 0.3f);

        PlayerScript player = PlayerPfb.AddComponent<PlayerScript>();
        player.Model = t.Find("SaltoObj/TurnObj");
        player.SaltoModel = t.Find("SaltoObj");
        player.SlopeObj = t.Find("SlopeObj");
        player.TrailRend = t.Find("Trail");
        // 2304: Ground and terrain only. Ramps on layer 9 are left out, but Block's solid Top is
        // on Ground, so it counts.
        player.GroundMask = 1 << Ground | 1 << TerrainLayer;
        player.ptsPrefab = PtsPrefab;
        player.RagDollPfb = RagDollPfb;
        player.TrickStateNames = TrickStateNames;
        // TrickNames, TrickPoints and IsGrab must hold at least 16 entries. Every trick scores
        // 100; IsGrab is true for i 0 to 5 and 8 to 11, e.g. i 6 (Kickflip) false, i 9
        // (Boardslide) true, i 12 (Manual) false.
        for (int i = 0; i < 16; i++)
        {
            player.TrickNames[i] = TrickStateNames[i];
            player.TrickPoints[i] = 100;
            player.IsGrab[i] = i < 6 || (i >= 8 && i < 12);
        }
        for (int i = 0; i < 8; i++) player.TrickTextures[i] = Tex("Trick" + (i + 1));
        player.SelectText = Tex("Select");
        player.JumpTexture = Tex("Jump");
        player.ForwText = Tex("Forward");
        player.BackText = Tex("Back");
        player.LeftText = Tex("Left");
        player.RightText = Tex("Right");
        player.SaltForwText = Tex("Frontflip");
        player.SaltBackText = Tex("Backflip");
        player.DropDownText = Tex("DropDown");

        MenuToMapPfb = Make("MenuToMapPfb", null, Vector3.zero, 0);
        MenuToMap menuToMap = MenuToMapPfb.AddComponent<MenuToMap>();
        menuToMap.PlayerPfb = PlayerPfb;
        menuToMap.MainCamPfb = MainCamPfb;
        menuToMap.AdPfb = AdPfb;
        menuToMap.greytext = Tex("Grey");
        menuToMap.yeltext = Tex("Yellow");
        menuToMap.blacktext = Tex("Black");
        for (int i = 0; i < menuToMap.ItemNamesEnabled.Length; i++) menuToMap.ItemNamesEnabled[i] = string.Empty;

        // Local trigger boxes with their bottom at y 0.1: Rail is 0.6 wide over z 0 to 5; Tranny
        // is 4 wide, reaching y 3.0 over z 0 to 1; Block has no script.
        Rail = Ramp("Rail", new Vector3(0, 0.6f, 2.5f), new Vector3(0.6f, 1, 5), typeof(SlideObjScript));
        Tranny = Ramp("Tranny", new Vector3(0, 1.55f, 0.5f), new Vector3(4, 2.9f, 1), typeof(TrannyScript));
        Block = Ramp("Block", new Vector3(0, 0.6f, 0), new Vector3(2, 1, 2), null);
        // Block's solid top spans y 0 to 1 on Ground, while its ramp trigger spans 0.1 to 1.1.
        Box(Make("Top", Block.transform, Vector3.zero, Ground), new Vector3(0, 0.5f, 0), new Vector3(2, 1, 2), false);

        // Terrains lie rotated (270, 270, 0): their local z is up.
        Terrain1 = Make("Terrain1", null, Vector3.zero, TerrainLayer);
        // 2000 by 2000 and 1 thick, from local z -1 to 0, so the face at z 0, the terrain surface,
        // lies at the object's origin.
        Box(Terrain1, new Vector3(0, 0, -0.5f), new Vector3(2000, 2000, 1), false);
        Terrain2 = Make("Terrain2", null, Vector3.zero, TerrainLayer);
        Box(Terrain2, new Vector3(0, 0, -0.5f), new Vector3(2000, 2000, 1), false);

        // Must come last: Prefab walks only the children that exist when it is called, so anything
        // added to these objects later would stay in the scene list.
        foreach (GameObject prefab in new GameObject[] { RagDollPfb, PtsPrefab, MainCamPfb, AdPfb, PlayerPfb, MenuToMapPfb, Rail, Tranny, Block, Terrain1, Terrain2 })
            Engine.Prefab(prefab);
    }

    // The skater's controller: a parameter set to a value moves to a state (from the state or tag named last).
    static void Controller(Animator anim)
    {
        // Animator.Set takes the first matching transition in this order; Fly 1 and Fly 0 apply
        // from any state.
        To(anim, "Fly", 1, "Fly", null, null);
        To(anim, "Fly", 0, "SitIdle", null, null);
        // Trick 0 and Slide 0 fire only from the tag the transitions below set: e.g. Trick 3 in
        // Fly goes to Nosegrab tagged Trick, then Trick 0 returns to Fly with no tag.
        To(anim, "Trick", 0, "Fly", null, "Trick");
        To(anim, "Slide", 0, "Fly", null, "Grind");
        for (int n = 1; n <= 6; n++) To(anim, "Trick", n, TrickStateNames[n - 1], "Trick", "Fly");
        // Slide 1 to 4 give FiftyFifty, Boardslide, Noseslide and Tailslide from any state, tagged
        // Grind; Trick 1 to 6 start only from Fly, so in SitIdle they do nothing.
        for (int n = 1; n <= 4; n++) To(anim, "Slide", n, TrickStateNames[7 + n], "Grind", null);
        anim.Play("SitIdle");
    }

    static void To(Animator anim, string parameter, float value, string state, string tag, string from)
    {
        Animator.Transition t = new Animator.Transition();
        t.parameter = parameter;
        t.value = value;
        t.state = state;
        t.tag = tag;
        t.from = from;
        anim.controller.Add(t);
    }

    static void Light()
    {
        Make("Directional light", null, new Vector3(0, 50, 0), 0).AddComponent<Light>();
    }

    /// <summary>
    /// MenuScript's Custom Maps button drops NewSkateboard3 by 50, enables the editor set up below
    /// and disables itself.
    /// </summary>
    static void Menu()
    {
        Light();
        Make("NewSkateboard3", null, new Vector3(0, 2, 0), 0);
        GameObject cam = Make("Main Camera", null, new Vector3(0, 5, -10), 0);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<MenuScript>();
        CreateCostumMapScript editor = cam.AddComponent<CreateCostumMapScript>();
        // Engine runs only enabled behaviours, so the editor gets no Start or Update until
        // MenuScript enables it.
        editor.enabled = false;
        editor.MenuSkybox = new Material();
        editor.MenuSkybox.name = "MenuSkybox";
        editor.ZoomInTexture = Tex("ZoomIn");
        editor.ZoomOutTexture = Tex("ZoomOut");
        editor.LightColors = new Color[] { Color.white, new Color(1, 0.8f, 0.6f) };
        editor.SkyboxMaterials = new Material[] { new Material(), new Material() };
        editor.SkyboxMaterials[0].name = "Skybox1";
        editor.SkyboxMaterials[1].name = "Skybox2";
        editor.Terrains = new GameObject[] { Terrain1, Terrain2 };
        editor.Ramps = new GameObject[] { Block, Rail, Tranny };
        // 40 up, 40 back, pitched 45 degrees down, so its view line passes through the origin.
        editor.ShowParkTrans = Make("ShowParkTrans", null, new Vector3(0, 40, -40), 0).transform;
        editor.ShowParkTrans.eulerAngles = new Vector3(45, 0, 0);
        editor.ShowSurroundTrans = Make("ShowSurroundTrans", null, new Vector3(0, 60, -120), 0).transform;
        editor.ShowSurroundTrans.eulerAngles = new Vector3(20, 0, 0);
        // 2816: ground, ramps and terrain; the editor's GroundMask is terrain only (2048).
        editor.Raycastmask = 1 << Ground | 1 << RampLayer | 1 << TerrainLayer;
        editor.GroundMask = 1 << TerrainLayer;
        editor.ParkLimitsX = new int[] { 50, 50 };
        editor.ParkLimitsZ = new int[] { 50, 50 };
    }

    // Level 1 along +z from SpawnPos: a rail, a transition (jump into it), a drop-in and the finish
    // line; the out-of-bounds wall runs along the right side.
    static void Park()
    {
        // 200 wide and 400 long, from z -200 to 200, with its top face at y 0.
        Light();
        Box(Make("Ground", null, Vector3.zero, Ground), new Vector3(0, -0.5f, 0), new Vector3(200, 1, 400), false);
        Make("SpawnPos", null, new Vector3(0, 0.64f, 0), 0);
        // The rail trigger runs z 20 to 25, the tranny trigger z 40 to 41 up to y 3.0; the drop-in
        // trigger below spans z 54.5 to 55.5 and the finish z 69.5 to 70.5.
        UnityEngine.Object.Instantiate(Rail, new Vector3(0, 0, 20), Quaternion.identity);
        UnityEngine.Object.Instantiate(Tranny, new Vector3(0, 0, 40), Quaternion.identity);
        GameObject dropIn = Make("DropIn", null, new Vector3(0, 0, 55), 0);
        Box(dropIn, new Vector3(0, 1, 0), new Vector3(6, 2, 1), true);
        dropIn.AddComponent<DropInScript>();
        GameObject finish = Make("FinishLine", null, new Vector3(0, 0, 70), 0);
        Box(finish, new Vector3(0, 2, 0), new Vector3(30, 4, 1), true);
        finish.AddComponent<FinishLineScript>();
        GameObject outside = Make("OutOfBounds", null, new Vector3(12, 0, 30), 0);
        // A trigger wall 1 wide and 6 high, from x 11.5 to 12.5 and z -70 to 130.
        Box(outside, new Vector3(0, 3, 0), new Vector3(1, 6, 200), true);
        outside.AddComponent<TriggerScript>();
        UnityEngine.Object.Instantiate(MenuToMapPfb, Vector3.zero, Quaternion.identity);
    }

    // Level 6: the park comes from the CustomMap object; the skater starts facing down the tilted park.
    static void CustomPark()
    {
        Light();
        GameObject spawn = Make("SpawnPos", null, Vector3.zero, 0);
        // Yaw 90 turns forward (+z) to +x.
        spawn.transform.eulerAngles = new Vector3(0, 90, 0);
        UnityEngine.Object.Instantiate(MenuToMapPfb, Vector3.zero, Quaternion.identity);
    }
}
