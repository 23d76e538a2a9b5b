/*
 * Drives the custom-park editor through Play and checks the screen and scene after each step. The
 * steps cover choosing, creating, placing, rotating, selecting and deleting ramps, and changing
 * surroundings. They also cover panning, zooming, saving and deleting parks, and carrying a park
 * into level 6. Each test begins with Game.Start. Most build parks with Play.NewPark, which saves
 * through the editor itself, so the keys checked come from the editor's own save.
 */
using UnityEngine;
using Xunit;

// The custom-park editor on the menu's camera.
public class EditorTests
{
    [Fact]
    public void PickingAParkSelectsItAndBackOrEscapeReturnsToTheMenu()
    {
        Game.Start();
        // After two saves, park 0 is the selected park, marked by its disabled button; clicking
        // Park 1 moves the mark.
        Play.NewPark(0);
        string screen = Play.NewPark(1);
        Assert.Contains("Button: Park 0 (disabled)", screen);
        screen = Play.Run("click Park 1");
        Assert.Contains("Button: Park 0\n", screen);
        Assert.Contains("Button: Park 1 (disabled)", screen);

        float board = Play.Find("NewSkateboard3").transform.position.y;
        screen = Play.Run("click Back");
        Assert.Contains("Button: Custom Maps", screen);
        // Back puts the board 50 units up again, undoing Custom Maps, and turns the editor off.
        Assert.Equal(board + 50, Play.Find("NewSkateboard3").transform.position.y, 3);
        Assert.False(Play.Editor.enabled);

        // Escape from the park list also returns to the menu.
        Play.Run("click Custom Maps", "press Escape");
        Assert.Contains("Button: Custom Maps", Play.Run("wait 1"));
    }

    [Fact]
    public void CreateNewAsksFirstThenOpensAnEmptyParkAtTheParkView()
    {
        Game.Start();
        Play.Run("click Custom Maps", "click Create New");
        // No keeps the list and spawns no terrain; Yes spawns Terrain1 and moves the camera to
        // ShowParkTrans.
        Assert.Contains("Button: Create New\n", Play.Run("click No"));
        Assert.Null(Play.Find("Terrain1(Clone)"));

        string screen = Play.Run("click Create New", "click Yes");
        Assert.Contains("Button: Add Ramp", screen);
        Assert.NotNull(Play.Find("Terrain1(Clone)"));
        Assert.Equal(Play.Find("ShowParkTrans").transform.position, Play.Find("Main Camera").transform.position);
    }

    [Fact]
    public void AddRampShowsTheKindsRotatesAndAccepts()
    {
        Game.Start();
        Play.Run("click Custom Maps", "click Create New", "click Yes", "click Add Ramp");
        Transform camera = Play.Find("Main Camera").transform;
        // The first kind offered is the block, held as a child of the camera until it is accepted.
        Assert.Equal(camera, Play.Find("Block(Clone)").transform.parent);

        // > replaces the block with the next kind, a rail at ground height. Rotate turns it 90°
        // about y, and Accept unparents it. The rail has SlideObjScript but no TriggerColRamp.
        Play.Run("click >");
        Assert.Null(Play.Find("Block(Clone)"));
        Transform rail = Play.Find("Rail(Clone)").transform;
        Assert.Equal(0, rail.position.y, 1);
        Play.Run("click Rotate", "click Accept");
        Assert.Null(rail.parent);
        Assert.Equal(90, rail.eulerAngles.y, 3);
        Assert.NotNull(rail.GetComponent<SlideObjScript>());
        Assert.Null(rail.GetComponent<TriggerColRamp>());

        // At the first kind, < removes the ramp and returns to the view with Add Ramp.
        Play.Run("click Add Ramp", "click <");
        Assert.Null(Play.Find("Block(Clone)"));
        Assert.Contains("Button: Add Ramp", Play.Run("wait 1"));
    }

    [Fact]
    public void APlacedRampIsPickedOnScreenToRotateOrDelete()
    {
        Game.Start();
        Play.Run("click Custom Maps", "click Create New", "click Yes", "click Add Ramp", "click Accept");
        Assert.Contains("Label: Select Ramp", Play.Run("click Edit/Delete Ramp"));

        // A drag that starts and ends at one point selects the ramp under it and parents it to the
        // camera, as while placing.
        string screen = Play.Run("drag 512 384 512 384");
        Transform block = Play.Find("Block(Clone)").transform;
        Assert.Equal(Play.Find("Main Camera").transform, block.parent);
        Assert.Contains("Button: Delete Ramp", screen);
        Play.Run("click Rotate", "click Accept");
        Assert.Equal(90, block.eulerAngles.y, 3);
        Assert.Null(block.parent);

        Play.Run("click Edit/Delete Ramp", "drag 512 384 512 384", "click Delete Ramp");
        Assert.Null(Play.Find("Block(Clone)"));
        Assert.Contains("Button: Edit/Delete Ramp", Play.Run("click Back"));
    }

    [Fact]
    public void SurroundingsTakeTheNextTerrainSkyboxAndLightAndAreKept()
    {
        Game.Start();
        Play.Run("click Custom Maps", "click Create New", "click Yes", "click Surroundings");
        Assert.Equal(Play.Find("ShowSurroundTrans").transform.position, Play.Find("Main Camera").transform.position);
        // > then < comes back to the first surroundings, with Terrain1 and LightColors[0].
        Play.Run("click >", "click <");
        Assert.NotNull(Play.Find("Terrain1(Clone)"));
        Assert.Equal(Play.Editor.LightColors[0], Play.Find("Directional light").GetComponent<Light>().color);
        // Index 1 is kept and saved, and Exit restores the menu skybox. Edit Map then brings back
        // Terrain2, Skybox2 and LightColors[1].
        Play.Run("click >", "click Add Ramp", "click Accept", "click Save Map", "click Exit");
        Assert.Equal("MenuSkybox", RenderSettings.skybox.name);

        Play.Run("click Edit Map");
        Assert.NotNull(Play.Find("Terrain2(Clone)"));
        Assert.Equal("Skybox2", RenderSettings.skybox.name);
        Assert.Equal(Play.Editor.LightColors[1], Play.Find("Directional light").GetComponent<Light>().color);
    }

    [Fact]
    public void DragPansWithinTheParkLimitsAndZoomStopsAtItsEnds()
    {
        Game.Start();
        Play.Run("click Custom Maps", "click Create New", "click Yes");
        Transform camera = Play.Find("Main Camera").transform;
        // A 100-pixel drag left in 4 steps puts the camera at x 60. The same drag again leaves it
        // there, so 60 is the limit.
        Play.Run("drag 600 300 500 300 4");
        Assert.Equal(60, camera.position.x, 3);
        Play.Run("drag 600 300 500 300 4");
        Assert.Equal(60, camera.position.x, 3);

        Vector3 at = camera.position;
        Play.Run("click ZoomIn");
        // Each ZoomIn moves the camera 1 unit, and ZoomVal stops at 5 and at 140 however many more
        // clicks follow.
        Assert.Equal(1, Vector3.Distance(at, camera.position), 3);
        for (int i = 0; i < 60; i++) Play.Run("click ZoomIn");
        Assert.Equal(5, Play.Get<float>(Play.Editor, "ZoomVal"));
        for (int i = 0; i < 140; i++) Play.Run("click ZoomOut");
        Assert.Equal(140, Play.Get<float>(Play.Editor, "ZoomVal"));
    }

    [Fact]
    public void SaveMapKeepsTheParkInPlayerPrefs()
    {
        Game.Start();
        Play.Run("click Custom Maps", "click Create New", "click Yes", "click Add Ramp", "click >", "click Rotate", "click Accept");
        Assert.Contains("Box: Saved as park 0", Play.Run("click Save Map"));
        // Surroundings index 0 is stored as 1, the value LoadParkForEdit subtracts 1 from.
        Assert.Equal(1, PlayerPrefs.GetInt("Park0Sur"));
        Assert.Equal(new int[] { 1 }, PlayerPrefsX.GetIntArray("Park0Kinds"));
        Assert.Equal(90, PlayerPrefsX.GetVector3Array("Park0EulerAngles")[0].y, 3);
        Assert.Equal(Play.Find("Rail(Clone)").transform.position, PlayerPrefsX.GetVector3Array("Park0Positions")[0]);
    }

    [Fact]
    public void EscapeAsksToSaveOnExit()
    {
        Game.Start();
        Play.Run("click Custom Maps", "click Create New", "click Yes", "click Add Ramp", "click Accept");
        // Escape asks first. Dont Save leaves the list without Park 0 and removes the ramp; Save
        // stores park 0 and removes the terrain.
        Assert.Contains("Label: Save map on exit?", Play.Run("press Escape"));
        string screen = Play.Run("click Dont Save");
        Assert.Contains("Button: Create New", screen);
        Assert.DoesNotContain("Park 0", screen);
        Assert.Null(Play.Find("Block(Clone)"));

        Play.Run("click Create New", "click Yes", "click Add Ramp", "click Accept", "press Escape");
        screen = Play.Run("click Save");
        Assert.Contains("Button: Park 0", screen);
        Assert.Contains("Box: Saved as park 0", screen);
        Assert.Null(Play.Find("Terrain1(Clone)"));

        Play.Run("click Edit Map");
        Assert.Contains("Button: Park 0", Play.Run("click Exit"));
    }

    [Fact]
    public void EditMapLoadsTheParkWithItsRampsAtTheRoot()
    {
        Game.Start();
        // The park holds a rail then a block. Loaded ramps come back unparented and tagged Ramps,
        // so adding one more and saving stores three kinds.
        Play.NewPark(1, 0);
        Play.Run("click Edit Map");
        Assert.Equal(Play.Find("ShowParkTrans").transform.position, Play.Find("Main Camera").transform.position);
        Assert.Null(Play.Find("Rail(Clone)").transform.parent);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Ramps").Length);

        Play.Run("click Add Ramp", "click Accept", "click Save Map");
        Assert.Equal(new int[] { 1, 0, 0 }, PlayerPrefsX.GetIntArray("Park0Kinds"));
    }

    [Fact]
    public void DeleteMapAsksThenRemovesTheParkAndMovesTheLaterOnesDown()
    {
        Game.Start();
        Play.NewPark(0);
        Play.NewPark(1);
        // Delete Map asks first, and No keeps both parks.
        Play.Run("click Park 0", "click Delete Map");
        string screen = Play.Run("click No");
        Assert.Contains("Button: Park 1", screen);

        Assert.Contains("Label: Are you sure you want to delete Park 0?", Play.Run("click Delete Map"));
        // Yes removes park 0 and moves park 1's rail down to park 0; Park1Sur then reads 0.
        screen = Play.Run("click Yes");
        Assert.DoesNotContain("Park 1", screen);
        Assert.Equal(new int[] { 1 }, PlayerPrefsX.GetIntArray("Park0Kinds"));
        Assert.Equal(0, PlayerPrefs.GetInt("Park1Sur"));
    }

    [Fact]
    public void PlayMapCarriesTheParkIntoLevelSixTiltedWithTheSkater()
    {
        Game.Start();
        Play.NewPark(1);
        // Play Map loads level 6. After 10 frames the timer reads 02:59 and a speed in Mph shows.
        Play.Run("click Play Map");
        Assert.Equal(6, Application.loadedLevel);
        string screen = Play.Run("wait 10");
        Assert.Contains("Label: 02:59", screen);
        Assert.Contains(" Mph", screen);
        Assert.Null(Play.Find("CustomMap"));

        Transform terrain = Play.Find("Terrain1(Clone)").transform;
        // The ramps are parented to the terrain and tilted with it, so the rail's z angle reads
        // 350. The skater starts within 3 units of a SpawnPos more than 100 up.
        Assert.Equal(terrain, Play.Find("Rail(Clone)").transform.parent);
        Assert.Equal(350, Play.Find("Rail(Clone)").transform.eulerAngles.z, 2);
        Vector3 spawn = Play.Find("SpawnPos").transform.position;
        Assert.True(spawn.y > 100);
        Assert.True(Vector3.Distance(spawn, Play.Skater.transform.position) < 3);
    }

    [Fact]
    public void ChangeCustomsMapsEachSavedKindOnce()
    {
        Game.Start();
        PlayerPrefs.SetInt("Park0Sur", 1);
        PlayerPrefsX.SetIntArray("Park0Kinds", new int[] { 1, 2, 6, 9, 15 });
        Play.Run("click Custom Maps");
        // Each stored kind is mapped once: 1 becomes 3, 2 becomes 4 and 15 becomes 19, while 6 and
        // 9 swap instead of being mapped twice.
        Play.Editor.ChangeCustoms();
        Assert.Equal(new int[] { 3, 4, 9, 6, 19 }, PlayerPrefsX.GetIntArray("Park0Kinds"));
    }
}
