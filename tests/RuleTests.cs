/*
 * Checks edge rules one at a time: landing angles, a failed landing on a slope and the trick
 * variety bonus. It also covers park numbering and deletion, the park limit, unsaved arrays,
 * custom-map scores and skill-point steps. The last checks are the respawn button, the transition
 * trigger and ramp overlap. Several tests set state directly through PlayerPrefs, PlayerPrefsX or
 * the scripts' fields instead of playing up to it.
 */
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the editor, the session and the skater rest on.
public class RuleTests
{
    static PlayerScript Skater { get { return Play.Skater; } }

    /// <summary>
    /// Stores parks 0 to count - 1, each with surroundings and layout 1 and a single ramp of kind
    /// firstKind + i at (i, 0, 0). That way the parks can still be told apart after they move.
    /// </summary>
    static void SaveParks(int count, int firstKind)
    {
        for (int i = 0; i < count; i++)
        {
            PlayerPrefs.SetInt("Park" + i + "Sur", 1);
            PlayerPrefs.SetInt("Park" + i + "Park", 1);
            PlayerPrefsX.SetIntArray("Park" + i + "Kinds", new int[] { firstKind + i });
            PlayerPrefsX.SetVector3Array("Park" + i + "Positions", new Vector3[] { new Vector3(i, 0, 0) });
            PlayerPrefsX.SetVector3Array("Park" + i + "EulerAngles", new Vector3[] { Vector3.zero });
        }
    }

    [Theory]
    [InlineData(0, 0, "SitIdle")]
    [InlineData(75, 0, "SketchyLeft")]
    [InlineData(285, 0, "SketchyRight")]
    [InlineData(92, 0, "fall")]
    [InlineData(0, 90, "fall")]
    public void LandingIsCleanSketchyOrAFallByTheBoardsAngles(float spin, float flip, string outcome)
    {
        Play.Park();
        Play.Run("press W 50", "press Space", "wait 1");
        // The angles are set once the skater is falling and below 1.3, just before touching down.
        Play.Until(() => Skater.rigidbody.velocity.y < 0 && Skater.transform.position.y < 1.3f);
        // A spin of 75 or 285 lands sketchy to one side and 92 falls; a flip of 90 also falls.
        Skater.Model.localEulerAngles = new Vector3(0, spin, 0);
        Skater.SaltoModel.localEulerAngles = new Vector3(flip, 0, 0);
        Assert.True(Play.Until(() => Skater.Grounded, 10));
        if (outcome == "fall") Assert.NotNull(Play.Find("RagDollPfb(Clone)"));
        else Assert.True(Skater.IsState(Animator.StringToHash("Base Layer." + outcome)));
    }

    [Fact]
    public void AFailedFlipLandingOnASlopeLeavesTheAcceptAngleAsItWas()
    {
        Play.Park();
        Play.Run("press W 50", "press Space", "wait 1");
        GameObject slope = new GameObject("Slope");
        slope.layer = Scenes.Ground;
        slope.transform.position = Skater.transform.position + Vector3.forward * 3;
        slope.transform.eulerAngles = new Vector3(-20, 0, 0);
        slope.AddComponent<BoxCollider>().size = new Vector3(10, 0.5f, 20);
        // A 90° flip fails on a slope tilted 20°, and AcceptAngle must still read 60 afterwards.
        Skater.SaltoModel.localEulerAngles = new Vector3(90, 0, 0);
        Assert.True(Play.Until(() => Skater.Grounded, 100));
        Assert.NotNull(Play.Find("RagDollPfb(Clone)"));
        Assert.Equal(60, Play.Get<float>(Skater, "AcceptAngle"));
    }

    [Fact]
    public void FiveDifferentTricksInARowEarnTheVarietyBonus()
    {
        Play.Park();
        // Four different tricks give no bonus, and the fifth does.
        Play.Run("press W 50", "press Space", "wait 1", "press Alpha1 2", "press Alpha2 2", "press Alpha3 2", "press Alpha4 2");
        Assert.False(Play.HasLabel("Variety!"));
        Play.Run("press Alpha5 2");
        Assert.True(Play.HasLabel("Variety!"));
    }

    [Fact]
    public void ParksCountUpToTheFirstGapAndDeletingMovesTheLaterOnesDown()
    {
        Game.Start();
        // These are parks 0 to 2, plus a lone Park4Sur past the gap at 3.
        SaveParks(3, 0);
        PlayerPrefs.SetInt("Park4Sur", 1);
        string screen = Play.Run("click Custom Maps");
        Assert.Contains("Button: Park 2", screen);
        Assert.DoesNotContain("Park 3", screen);
        Assert.DoesNotContain("Park 4", screen);

        // Deleting the selected park 0 moves park 1 to 0 and park 2 to 1, positions included. It
        // clears Park2Sur and leaves Park4Sur alone.
        Play.Run("click Delete Map", "click Yes");
        Assert.Equal(new int[] { 1 }, PlayerPrefsX.GetIntArray("Park0Kinds"));
        Assert.Equal(new int[] { 2 }, PlayerPrefsX.GetIntArray("Park1Kinds"));
        Assert.Equal(new Vector3(2, 0, 0), PlayerPrefsX.GetVector3Array("Park1Positions")[0]);
        Assert.Equal(0, PlayerPrefs.GetInt("Park2Sur"));
        Assert.Equal(1, PlayerPrefs.GetInt("Park4Sur"));
        Assert.DoesNotContain("Park 2", Game.Screen());
    }

    [Fact]
    public void CreateNewIsDisabledAtTenParks()
    {
        Game.Start();
        // Nine parks leave Create New enabled, and the tenth, Park 9, disables it.
        SaveParks(9, 0);
        Assert.Contains("Button: Create New\n", Play.Run("click Custom Maps"));
        Play.NewPark(0);
        string screen = Game.Screen();
        Assert.Contains("Button: Park 9", screen);
        Assert.Contains("Button: Create New (disabled)", screen);
    }

    [Fact]
    public void APlayerPrefsXArrayThatWasNeverSavedReadsEmpty()
    {
        Game.Start();
        Assert.Empty(PlayerPrefsX.GetIntArray("Park0Kinds"));
        Assert.Empty(PlayerPrefsX.GetVector3Array("Park0Positions"));
        // A park with only its Sur and Park keys opens with its terrain and no ramps.
        PlayerPrefs.SetInt("Park0Sur", 1);
        PlayerPrefs.SetInt("Park0Park", 1);
        Play.Run("click Custom Maps", "click Edit Map");
        Assert.NotNull(Play.Find("Terrain1(Clone)"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Ramps"));
    }

    [Fact]
    public void CustomParksKeepNoRecord()
    {
        Game.Start();
        Play.NewPark(0);
        Play.Run("click Play Map", "wait 5");
        Play.Session.AddPoints(500, 1);
        Play.Session.TimeLeft = 0.1f;
        // The message's line breaks show as " / ". No HighScoreMap6 is kept, yet the 500 points
        // still add to AccPoints.
        Assert.Contains("You scored 500 points! /  / Highscores in Custom maps are not saved.", Play.Run("wait 10"));
        Assert.False(PlayerPrefs.HasKey("HighScoreMap6"));
        Assert.Equal(500, PlayerPrefs.GetInt("AccPoints"));
    }

    /// <summary>
    /// 13,000 plus 2,000 passes 14,000 and earns a point, showing the next step from 14,000 to
    /// 36,000. 14,000 alone is 22,000 short of 36,000. 3,000,000 is past the last step, which runs
    /// from 2,750,000 to 2,964,000.
    /// </summary>
    [Theory]
    [InlineData(13000, 2000, "You earned a new skill point!", "14,000", "36,000")]
    [InlineData(14000, 0, "Get another 22,000 accumulated points to earn a new skill point!", "14,000", "36,000")]
    [InlineData(3000000, 0, "You have already earned all the skill points.", "2,750,000", "2,964,000")]
    public void SkillPointsComeAtEachLevelsSum(int before, int earned, string message, string from, string to)
    {
        Game.Start();
        PlayerPrefs.SetInt("AccPoints", before);
        Play.Run("click Play", "wait 5");
        Play.Session.AddPoints(earned, 1);
        Play.Session.TimeLeft = 0.1f;
        string screen = Play.Run("wait 10", "click Continue");
        Assert.Contains("Label: " + message, screen);
        Assert.Contains("Label: " + from + "\n", screen);
        Assert.Contains("Label: " + to + "\n", screen);
    }

    [Fact]
    public void TheRespawnPositionIsSetOnlyOnTheGround()
    {
        Play.Park();
        Play.Run("press W 20", "press Space", "wait 5");
        // Five frames after a jump, Set RP is disabled; 80 frames later, back on the ground, it is
        // enabled.
        Assert.Contains("Button: Set RP (disabled)", Play.Run("press Escape"));
        Play.Run("click Cancel", "wait 80");
        Assert.Contains("Button: Set RP\n", Play.Run("press Escape"));
    }

    [Fact]
    public void TheTransitionRejectsTooSoonOnTheGroundAndAtAnAngle()
    {
        Play.Park();
        Play.Run("wait 30");
        TrannyScript tranny = Play.Find("Tranny(Clone)").GetComponent<TrannyScript>();
        Collider board = Skater.GetComponent<BoxCollider>();
        // The trigger is refused on the ground and in the air turned 40°, and sets Trannying when
        // straight. Cleared and entered again at once, it is refused.
        tranny.OnTriggerEnter(board);
        Assert.Null(Skater.Trannying);

        Play.Run("press Space", "wait 2");
        Skater.transform.Rotate(Vector3.up * 40);
        tranny.OnTriggerEnter(board);
        Assert.Null(Skater.Trannying);
        Skater.transform.Rotate(Vector3.up * -40);
        tranny.OnTriggerEnter(board);
        Assert.Equal(tranny.transform, Skater.Trannying);

        Skater.Trannying = null;
        tranny.OnTriggerEnter(board);
        Assert.Null(Skater.Trannying);
    }

    [Fact]
    public void ARampOverAnotherCannotBeAcceptedUntilItIsMovedOff()
    {
        Game.Start();
        Play.Run("click Custom Maps", "click Create New", "click Yes", "click Add Ramp", "click Accept");
        // A second ramp on top of the first shows the warning and disables Accept. Moving it 20
        // pixels aside allows it, and moving it back forbids it again.
        string screen = Play.Run("click Add Ramp");
        Assert.Contains("Label: Cant place ramp here", screen);
        Assert.Contains("Button: Accept (disabled)", screen);
        screen = Play.Run("drag 500 300 480 300 2");
        Assert.DoesNotContain("Cant place ramp here", screen);
        Assert.Contains("Button: Accept\n", screen);

        Assert.Contains("Button: Accept (disabled)", Play.Run("drag 480 300 500 300 2"));
        // A placed ramp picked for editing does not count against itself.
        screen = Play.Run("click Cancel", "click Edit/Delete Ramp", "drag 512 384 512 384");
        Assert.Contains("Button: Accept\n", screen);
    }
}
