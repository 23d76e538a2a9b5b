/*
 * Tests for the skater's PlayerScript in level 1. Input is sent through Play.Run presses and
 * waits, or by setting Input.held, Input.touches and Input.acceleration directly so keys or
 * touches stay active across polling. Private fields such as Speed, Sliding, Balance and
 * PointsEarned are read and written by name through Play.Get and Play.Set. Play.Until results are
 * asserted to show that a condition was reached within the given limit. The Jump and Land helpers
 * wrap the take-off and landing that most trick tests share.
 */
using UnityEngine;
using Xunit;

// The skater, PlayerScript, and the scripts it works with, in level 1.
public class SkaterTests
{
    static PlayerScript Skater { get { return Play.Skater; } }

    /// <summary>
    /// Speed is read by its field name, so renaming that field in PlayerScript breaks these tests.
    /// </summary>
    static float Speed { get { return Play.Get<float>(Skater, "Speed"); } }

    /// <summary>
    /// One Space press followed by one wait step is enough for a take-off; the result is true if
    /// the skater has left the ground.
    /// </summary>
    static bool Jump()
    {
        Play.Run("press Space", "wait 1");
        return !Skater.Grounded;
    }

    /// <summary>
    /// Waits up to 200 steps for Grounded; callers assert the result when a landing must happen.
    /// </summary>
    static bool Land() { return Play.Until(() => Skater.Grounded, 200); }

    [Fact]
    public void WAndSSetTheSpeedAAndDTurnAndTheDriveSoundFollows()
    {
        Play.Park();
        Assert.Contains("Label: 9 Mph", Play.Run("press W 50"));
        AudioSource drive = Skater.transform.Find("Sounds").GetComponent<SoundScript>().DriveSound;
        // The drive sound's volume equals Speed divided by 20, to two decimal places.
        Assert.Equal(Speed / 20, drive.volume, 2);
        float before = Speed;
        Play.Run("press S 10");
        Assert.True(Speed < before - 1.5f);
        Play.Run("press D 25");
        // 25 D steps turn the skater to 50 degrees, and 50 A steps then turn it back 100 degrees,
        // to minus 50, which reads as 310.
        Assert.Equal(50, Skater.transform.eulerAngles.y, 0);
        Play.Run("press A 50");
        Assert.Equal(310, Skater.transform.eulerAngles.y, 0);
    }

    [Fact]
    public void RollingBackUpASlopeTurnsTheSkaterToSwitch()
    {
        Play.Park();
        // Tilting the skater to 350 degrees on x makes it roll backward. Once it turns to switch,
        // both the body yaw and the model yaw read 180.
        Skater.transform.eulerAngles = new Vector3(350, 0, 0);
        Assert.Contains("Label: Switch", Play.Run("wait 20"));
        Assert.Equal(180, Skater.transform.eulerAngles.y, 0);
        Assert.Equal(180, Skater.Model.localEulerAngles.y, 0);
    }

    [Fact]
    public void AJumpWithAHalfSpinScoresAHundredOnLanding()
    {
        Play.Park();
        Play.Run("press W 50");
        Assert.True(Jump());
        Play.Run("press D 25");
        // The trailing space in "180 " matches the spin label itself. Both labels appear while the
        // skater is still in the air.
        Assert.True(Play.HasLabel("180 "));
        Assert.True(Play.HasLabel("100"));
        Assert.True(Land());
        Assert.Contains("Label: 100\n", Play.Run("wait 1"));
        Assert.Contains("Label: Switch", Game.Screen());
        GameObject[] released = GameObject.FindGameObjectsWithTag("Label");
        // These are the trick labels released on landing. Unity's bool conversion of a destroyed
        // object is false, so the later Assert.All checks that every one of them has been removed
        // after 80 waits.
        Assert.True(released[0].transform.position.y > 0.85f);
        Play.Run("wait 80");
        Assert.All(released, label => Assert.False(label));
    }

    [Fact]
    public void AFrontflipShowsTwoHundred()
    {
        Play.Park();
        Play.Run("press W 50");
        Jump();
        Play.Run("press E 45");
        Assert.True(Play.HasLabel("200"));
        Assert.True(Play.HasLabel("Frontflip "));
    }

    [Fact]
    public void AShortFlipTurnsTheBoardBackToLevelAndLands()
    {
        Play.Park();
        Play.Run("press W 50", "press D 25");
        Jump();
        // A short flip of 6 E steps must end with SaltoObj pointing within 5 degrees of the
        // skater's forward while still airborne, so the landing counts no fall.
        Play.Run("press E 6", "wait 25");
        Assert.False(Skater.Grounded);
        Assert.True(Vector3.Angle(Skater.transform.forward, Play.Find("SaltoObj").transform.forward) <= 5);
        Assert.True(Land());
        Play.Run("wait 5");
        Assert.Equal(0, Play.Get<int>(Play.Session, "FallenDownTimes"));
    }

    [Fact]
    public void AGrabScoresAsItIsHeld()
    {
        Play.Park();
        Play.Run("press W 50");
        Jump();
        Play.Run("press Alpha1 30");
        Assert.True(Play.HasLabel("Indy"));
        Assert.True(Land());
        int score = Play.Get<int>(Play.Session, "PointsEarned");
        // The range allows for how long the Indy grab was held.
        Assert.InRange(score, 150, 250);
    }

    [Fact]
    public void AFallLeavesARagdollThenTheSkaterBlinksBack()
    {
        Play.Park();
        Play.Run("press W 50");
        Jump();
        // Alpha2 is added to Input.held so the grab stays down through Land's polling; landing
        // while it is held causes the fall.
        Input.held.Add(KeyCode.Alpha2);
        Land();
        Assert.NotNull(Play.Find("RagDollPfb(Clone)"));
        Assert.False(Skater.Model.gameObject.active);
        Assert.Equal(1, Play.Get<int>(Play.Session, "FallenDownTimes"));
        Input.held.Remove(KeyCode.Alpha2);
        Play.Run("wait 80");
        // After 80 waits the ragdoll is gone and the skater model is shown again.
        Assert.Null(Play.Find("RagDollPfb(Clone)"));
        Assert.True(Skater.Model.gameObject.active);
    }

    [Fact]
    public void RidingOntoTheRailGrindsWithTheBalanceMeterAndJumpsOff()
    {
        Play.Park();
        Play.RideTo(20);
        // A non-null Sliding means the skater is grinding the rail.
        Assert.True(Play.Until(() => Play.Get<Transform>(Skater, "Sliding") != null, 30));
        Play.Run("wait 5");
        Assert.NotNull(Play.Find("BalanceMeter"));
        Assert.True(Play.HasLabel("FiftyFifty"));
        Assert.True(Jump());
        // The jump clears Sliding and removes the balance meter right away.
        Assert.Null(Play.Get<Transform>(Skater, "Sliding"));
        Assert.Null(Play.Find("BalanceMeter"));
        Assert.True(Land());
        Assert.True(Play.Get<int>(Play.Session, "PointsEarned") > 0);
    }

    [Fact]
    public void OffARailTheSkaterFallsWhenTheBalanceTipsOrDropsDownFromALedge()
    {
        Play.Park();
        Play.RideTo(20);
        Assert.True(Play.Until(() => Play.Get<Transform>(Skater, "Sliding") != null, 30));
        Play.Run("wait 2");
        // A balance near minus 1, moving further negative, tips the skater off within 5 steps.
        Play.Set(Skater, "Balance", -0.999f);
        Play.Set(Skater, "BalanceDir", -1);
        Assert.True(Play.Until(() => Play.Find("RagDollPfb(Clone)") != null, 5));

        Play.Park();
        Play.RideTo(20);
        Play.Until(() => Play.Get<Transform>(Skater, "Sliding") != null, 30);
        // With the rail on layer 12 the DropDown prompt appears. Setting OnPC to false makes the
        // skater read the drop-down touch instead of keys.
        Play.Find("Rail(Clone)").layer = 12;
        Assert.Contains("DropDown", Play.Run("wait 1"));
        Skater.OnPC = false;
        Touch drop = new Touch();
        drop.position = new Vector2(Screen.width * 0.8f, Screen.height * 0.6f - Screen.width * 0.1f);
        Input.touches = new Touch[] { drop };
        Assert.True(Play.Until(() => Play.Get<Transform>(Skater, "Sliding") == null, 10));
        // The drop-down may play to either side, so both animator states are accepted.
        Assert.True(Skater.IsState(Animator.StringToHash("Base Layer.DropDownRight")) || Skater.IsState(Animator.StringToHash("Base Layer.DropDownLeft")));
        Assert.True(Play.Until(() => Skater.Grounded, 100));
        Assert.Null(Play.Find("RagDollPfb(Clone)"));
    }

    [Fact]
    public void JumpingIntoTheTransitionStartsIt()
    {
        Play.Park();
        Play.RideTo(32);
        Jump();
        Assert.True(Play.Until(() => Skater.Trannying != null, 60));
        Assert.True(Play.HasLabel("Transition"));
    }

    [Fact]
    public void TheDropInTurnsTheSkaterDownAndTheFinishLineTakesItToTheTop()
    {
        Play.Park();
        // This spot is the drop-in. Holding W must turn the skater until its forward points almost
        // straight up or down.
        Skater.transform.position = new Vector3(0, 0.64f, 50);
        Input.held.Add(KeyCode.W);
        Assert.True(Play.Until(() => System.Math.Abs(Skater.transform.forward.y) > 0.9f, 100));
        Input.held.Remove(KeyCode.W);

        Skater.transform.position = new Vector3(0, 0.64f, 65);
        Skater.transform.rotation = Quaternion.identity;
        Play.Run("wait 50");
        // Riding to z 69 reaches the finish line, which sends the skater back near z 0 and shows
        // the respawn label.
        Play.RideTo(69);
        Assert.True(Play.Until(() => Skater.transform.position.z < 1, 30));
        Assert.Contains("Label: Respawned on top", Play.Run("wait 1"));
    }

    [Fact]
    public void OutOfBoundsPutsTheSkaterBackAtSpawnPos()
    {
        Play.Park();
        // 45 D steps turn the skater 90 degrees, at 2 degrees per step as above. Holding W then
        // drives it off the level until Falling is set.
        Play.Run("press D 45");
        Input.held.Add(KeyCode.W);
        Assert.True(Play.Until(() => Play.Get<bool>(Skater, "Falling"), 300));
        Assert.True(Vector3.Distance(Skater.transform.position, Play.Find("SpawnPos").transform.position) < 0.5f);
    }

    [Fact]
    public void TheCameraFollowsWithTheSettingsAndTheSkillsAndMuteAreRead()
    {
        Play.Park();
        SmoothFollow follow = Play.Find("MainCamPfb(Clone)").GetComponent<SmoothFollow>();
        // These are the camera values used when no PlayerPrefs have been stored.
        Assert.Equal(10, follow.distance);
        Assert.Equal(5, follow.height);
        Assert.Equal(2, follow.rotationDamping);

        PlayerPrefs.SetFloat("CamDistance", 4);
        PlayerPrefs.SetFloat("CamHeight", 2);
        PlayerPrefs.SetFloat("CamDamping", 3);
        PlayerPrefs.SetInt("Skills0", 10);
        PlayerPrefs.SetInt("Mute", 1);
        // The prefs are set and the menu is loaded again, so the next Play starts a session that
        // reads them.
        Engine.LoadLevel(0);
        Play.Run("click Play", "wait 5");
        follow = Play.Find("MainCamPfb(Clone)").GetComponent<SmoothFollow>();
        Assert.Equal(4, follow.distance);
        Assert.Equal(2, follow.height);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(370, Play.Get<float>(Skater, "JumpPower"));

        Play.Run("press W 50", "wait 100");
        Vector3 behind = Skater.transform.position - follow.transform.position;
        // After 100 waits the camera sits 4 units behind the skater horizontally and 2 units above
        // it, matching the stored distance and height.
        Assert.Equal(4, new Vector3(behind.x, 0, behind.z).magnitude, 0);
        Assert.Equal(2, -behind.y, 0);
        Assert.True(Skater.transform.Find("Sounds").GetComponent<SoundScript>().DriveSound.isPlaying);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void TouchAndTiltDriveTheSkaterWhenNotOnAPc(int controlWith)
    {
        Game.Start();
        PlayerPrefs.SetInt("ControlWith", controlWith);
        // OnPC is turned off on the prefab before Play, so the spawned skater reads touches and
        // tilt.
        Scenes.PlayerPfb.GetComponent<PlayerScript>().OnPC = false;
        Play.Run("click Play", "wait 5");
        // The forward button sits at 0.7 of the screen height in mode 0 and at 0.45 in mode 1.
        // Tilt is only given in mode 0, so in mode 1 the turn must come from the right touch.
        float buttons = controlWith == 0 ? Screen.height * 0.7f : Screen.height * 0.45f;
        Touch forward = new Touch();
        forward.position = new Vector2(Screen.width * 0.9f, buttons - Screen.width * 0.05f);
        Touch right = new Touch();
        right.position = new Vector2(Screen.width * 0.25f, Screen.height * 0.6f - Screen.width * 0.05f);
        Input.touches = new Touch[] { forward, right };
        Input.acceleration = new Vector3(controlWith == 0 ? 0.5f : 0, 0, 0);
        Play.Run("wait 50");
        Assert.True(Speed > 5);
        Assert.True(Skater.transform.eulerAngles.y > 50);

        Touch jump = new Touch();
        jump.position = new Vector2(Screen.width * 0.1f, Screen.height * 0.35f - Screen.width * 0.1f);
        Input.touches = new Touch[] { jump };
        Play.Run("wait 2");
        Assert.False(Skater.Grounded);
    }

    [Fact]
    public void VertAirAndVertSlideWorkWhenCalled()
    {
        Play.Park();
        Play.Run("press W 50");
        GameObject edge = new GameObject("Edge");
        edge.transform.position = Skater.transform.position + Vector3.forward;
        edge.transform.eulerAngles = new Vector3(0, 0, 0);
        // VertAir is called directly with an edge one unit ahead. It sets VertPoint and makes the
        // rigidbody kinematic until VertPoint returns to zero.
        Skater.VertAir(edge.transform);
        Assert.NotEqual(Vector3.zero, Play.Get<Vector3>(Skater, "VertPoint"));
        Assert.True(Skater.rigidbody.isKinematic);
        Assert.True(Play.Until(() => Play.Get<Vector3>(Skater, "VertPoint") == Vector3.zero, 200));
        Assert.True(Land());

        Play.Run("wait 30");
        edge.transform.position = Skater.transform.position + Vector3.forward * 0.5f;
        edge.transform.eulerAngles = new Vector3(0, 90, 0);
        edge.AddComponent<BoxCollider>();
        // VertSlide on an edge with a collider makes that edge the Sliding transform and shows the
        // balance meter; LockForMove must fall back to 0.
        Skater.VertSlide(edge.transform, true, 0);
        Assert.Equal(edge.transform, Play.Get<Transform>(Skater, "Sliding"));
        Assert.NotNull(Play.Find("BalanceMeter"));
        Assert.True(Play.Until(() => Play.Get<int>(Skater, "LockForMove") == 0, 50));
    }
}
