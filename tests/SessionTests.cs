/*
 * Tests for the main menu and the level-1 play session. Each test drives the game with Play.Run
 * scripts of clicks, key presses and waits. It then checks the returned screen text, the loaded
 * level, object positions, Time.timeScale, the drive sound and PlayerPrefs. Tests that begin with
 * Game.Start work from the menu, and those that begin with Play.Park work inside the level.
 */
using UnityEngine;
using Xunit;

// The main menu and the play session of a level, MenuToMap.
public class SessionTests
{
    [Fact]
    public void TheMenuOpensTheEditorOrPlaysLevelOne()
    {
        Game.Start();
        // The board's height is stored before the click so the test can check that opening Custom
        // Maps lowers it by exactly 50 units.
        float board = Play.Find("NewSkateboard3").transform.position.y;
        string screen = Play.Run("click Custom Maps");
        Assert.Contains("Button: Create New", screen);
        // The trailing newline matches only a button labelled exactly Play, so other labels that
        // start with Play do not break the check.
        Assert.DoesNotContain("Button: Play\n", screen);
        Assert.Equal(board - 50, Play.Find("NewSkateboard3").transform.position.y, 3);

        Play.Run("click Back", "click Play");
        // Level 1 is the play scene and level 0 is the menu, as the Quit test below shows.
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void TheSkaterAndTheFollowCameraSpawnAtSpawnPosWithTheEnabledItems()
    {
        Game.Start();
        // The name is set on the prefab before Play is clicked, so the skater spawned from it has
        // the Cap enabled.
        Scenes.MenuToMapPfb.GetComponent<MenuToMap>().ItemNamesEnabled[0] = "Cap";
        Play.Run("click Play", "wait 5");
        Transform skater = Play.Skater.transform;
        Assert.True(Vector3.Distance(Play.Find("SpawnPos").transform.position, skater.position) < 0.5f);
        Assert.True(skater.Find("SaltoObj/TurnObj/NewSkateboard3/Cap").gameObject.active);
        SmoothFollow follow = Play.Find("MainCamPfb(Clone)").GetComponent<SmoothFollow>();
        // The camera's target is a child of the skater, so the test compares the target's parent.
        Assert.Equal(skater, follow.target.parent);
    }

    [Fact]
    public void TheClockCountsDownFromThreeMinutesBesideTheScore()
    {
        Play.Park();
        string screen = Play.Run("wait 1");
        Assert.Contains("Label: 02:59", screen);
        // The newline makes this match a score label of exactly 0, not the clock's 02:59.
        Assert.Contains("Label: 0\n", screen);
        Play.Session.AddPoints(250, 1);
        Assert.Contains("Label: 02:58", Play.Run("wait 50"));
        Assert.Contains("Label: 250\n", Game.Screen());
    }

    [Fact]
    public void EscapePausesWithRespawnAndQuitChoices()
    {
        Play.Park();
        AudioSource drive = Play.Skater.transform.Find("Sounds").GetComponent<SoundScript>().DriveSound;
        Assert.True(drive.isPlaying);
        string screen = Play.Run("press Escape");
        Assert.Contains("Label: Respawn Position (RP)", screen);
        Assert.Equal(0, Time.timeScale);
        Assert.False(drive.isPlaying);
        // When no Respawn text is left on screen, the pause menu has closed.
        Assert.DoesNotContain("Respawn", Play.Run("click Cancel"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(drive.isPlaying);

        // The skater rides away from the spawn first, so that Set RP actually moves SpawnPos.
        Play.RideTo(5);
        Play.Run("press Escape", "click Set RP");
        Assert.Contains("set the Respawn position to here?", Game.Screen());
        Play.Run("click Yes");
        Vector3 rp = Play.Find("SpawnPos").transform.position;
        Assert.True(Vector3.Distance(Play.Skater.transform.position, rp) < 0.5f);

        Play.RideTo(10);
        Play.Run("press Escape", "click Go to RP", "click Yes");
        Assert.True(Vector3.Distance(Play.Skater.transform.position, rp) < 0.1f);

        // Answering No leaves the pause menu open and level 1 loaded, so the next Quit click needs
        // no Escape.
        Play.Run("press Escape", "click Quit", "click No");
        Assert.Equal(1, Application.loadedLevel);
        Play.Run("click Quit", "click Yes");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void TimeUpShowsTheResultsTheSkillPointsAndLeadsBackOrAgain()
    {
        Play.Park();
        Play.Session.AddPoints(300, 2);
        Play.Session.Fallen();
        // Half a second is left on the clock, so time runs out within the 30 waits.
        Play.Session.TimeLeft = 0.5f;
        string screen = Play.Run("wait 30");
        Assert.Contains("Label: You scored 300 points! /  / Thats a new record!", screen);
        // The results show the points, the second argument of AddPoints and the single Fallen
        // call.
        Assert.Contains("Label: 300 /  / 2 /  / 1", screen);
        Assert.Equal(300, PlayerPrefs.GetInt("AccPoints"));

        screen = Play.Run("click Continue");
        // 13,700 is 14,000 minus the 300 points just accumulated.
        Assert.Contains("Label: Get another 13,700 accumulated points to earn a new skill point!", screen);
        Assert.Contains("Button: Back to menu (disabled)", screen);
        // Back to menu starts disabled and can only be clicked after the 25 waits.
        Play.Run("wait 25", "click Retry Map", "wait 5");
        Assert.Contains("Label: 02:59", Play.Run("wait 1"));
        Assert.Equal(180, Play.Session.TimeLeft, 0);

        Play.Session.TimeLeft = 0.1f;
        // The retry scores 0, which is below the stored 300, so the record line is shown instead
        // of a new record.
        Assert.Contains("Your record is 300", Play.Run("wait 10"));
        Play.Run("click Continue", "wait 25", "click Back to menu");
        Assert.Equal(0, Application.loadedLevel);
    }
}
