/*
 * Plays the offline game scene through whole situations and checks the outcome of each. Every test
 * first writes PlayerPrefs keys, then builds the scene, optionally with traffic at given lane
 * points. It then applies throttle, tilt or touch-axis input and advances the engine by simulated
 * seconds or single steps. Finally it checks controller fields, HUD text and stored prefs. Prefs
 * must be written before Build, because PlayScene.Build reads the scene setup from them. Every
 * test ends by asserting that EngineHost.Errors is empty, so a run that records an error fails
 * even when the gameplay checks pass.
 */
using System;
using System.Linq;
using TouchControlsKit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OfflinePlayTests : GameTest
{
    /// <summary>
    /// Point at the fixed height used for traffic and car checks. x defaults to 52.98, the x the
    /// car is later asserted to keep, so Lane(60) is 60 units along z in that lane and Lane(300,
    /// 49) is the same height at x 49.
    /// </summary>
    static Vector3 Lane(float z, float x = 52.98f) => new Vector3(x, -1.33f, z);

    /// <summary>
    /// Name and tag are the same string, so tag lookups and child-name checks both see it. The
    /// trigger collider lets the car react to the object when the test places it on or ahead of the
    /// car.
    /// </summary>
    static GameObject Trigger(string tag, Vector3 at)
    {
        var go = new GameObject(tag) { tag = tag };
        go.AddComponent<BoxCollider>().isTrigger = true;
        go.transform.position = at;
        return go;
    }

    /// <summary>
    /// Returns the name of the child added last, which is how tests see which prefab was just
    /// instantiated under a parent, for example "ExtraLifeAd(Clone)" under the canvas. The parent
    /// needs at least one child.
    /// </summary>
    static string Last(GameObject parent) => parent.transform.GetChild(parent.transform.childCount - 1).name;

    /// <summary>
    /// Writes the mode and a DriveDirections value of 1 before building. Any prefs a test set
    /// earlier are therefore already in place when the scene reads them.
    /// </summary>
    static PlayScene Build(string mode, params Vector3[] traffic)
    {
        PlayerPrefs.SetString("GameMode", mode);
        PlayerPrefs.SetInt("DriveDirections", 1);
        return PlayScene.Build(traffic);
    }

    [Fact]
    public void EndlessFastCrashEndsRunWithScoreUnderHighScoreKey()
    {
        // Stores a high score far above anything a four-second run can reach, so the crash must
        // leave it untouched. The run's own score is expected under the same key with
        // "_CurrentGame" appended.
        PlayerPrefs.SetInt("Endless_1_Day_Highscore", 99999);
        PlayScene s = Build("Endless", Lane(60));
        // Full throttle into traffic 60 units ahead makes the collision happen at speed, which
        // ends the run outright rather than taking the slow-crash path.
        PlayScene.Throttle(1);
        EngineHost.Run(4);
        Assert.True(s.Control.death);
        Assert.True(s.GameOverPanel.activeSelf);
        int score = PlayerPrefs.GetInt("Endless_1_Day_Highscore_CurrentGame", -1);
        // A score above 50 shows the run was really scored before the crash, so the text checks
        // below compare a real value.
        Assert.True(score > 50);
        Assert.Equal(score.ToString(), s.Score.text);
        Assert.Equal(score.ToString(), s.GameOverScore.text);
        Assert.Equal("99999", s.GameOverHighScore.text);
        Assert.Equal(99999, PlayerPrefs.GetInt("Endless_1_Day_Highscore", 0));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void SlowCrashPutsCarBackFortyAheadOfCameraAfterFade()
    {
        // Traffic at z 0 is hit almost at once, so the speed at impact is low (checked 1..60
        // below). This sets timeTrailDeath instead of death.
        PlayScene s = Build("Endless", Lane(0));
        Image fade = GameObject.FindGameObjectWithTag("FadeObject").GetComponent<Image>();
        PlayScene.Throttle(1);
        Until(() => s.Control.timeTrailDeath);
        Assert.InRange(s.Control.currentSpeed, 1, 60);
        float camZ = s.Camera.transform.position.z;
        // 0.2 s after the crash the screen is mostly faded (alpha above 0.7) and the camera z has
        // not moved.
        EngineHost.Run(0.2f);
        Assert.True(fade.color.a > 0.7f);
        Assert.Equal(camZ, s.Camera.transform.position.z);
        // The second argument caps the wait for the reset to finish.
        Until(() => !s.Control.timeTrailDeath, 1);
        // The car is put back exactly 40 ahead of the camera z captured at the crash, in the
        // default lane. For example, camZ 10 places it at z 50.
        Assert.True(s.Car.transform.position == Lane(camZ + 40));
        // One second later the fade is gone, the run is still alive, and car and camera have moved
        // on past the reset point.
        EngineHost.Run(1);
        Assert.Equal(0, fade.color.a);
        Assert.False(s.Control.death);
        Assert.True(s.Car.transform.position.z > camZ + 45);
        Assert.True(s.Camera.transform.position.z > camZ + 30);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void UpgradedCarReachesItsHigherTopSpeedAndNoFurther()
    {
        // Level 2 for both speed and acceleration on this car must give topSpeed 180, maxTorque
        // 150/3.5 (about 42.86) and the five gear ratios asserted next.
        PlayerPrefs.SetInt("Shelby_GT500KR_Pro_Touring_SpeedLevel", 2);
        PlayerPrefs.SetInt("Shelby_GT500KR_Pro_Touring_AccelerationLevel", 2);
        PlayScene s = Build("Endless");
        Assert.Equal(180, s.Control.topSpeed);
        Assert.Equal(150 / 3.5f, s.Control.maxTorque);
        Assert.Equal(new[] { 36, 72, 108, 144, 195 }, s.Control.gearRatio);
        PlayScene.Throttle(1);
        // Seven seconds of full throttle brings the car up to top speed. The loop then records the
        // highest speed over 100 further steps.
        EngineHost.Run(7);
        float max = 0;
        for (int i = 0; i < 100; i++, EngineHost.Step()) max = Math.Max(max, s.Vehicle.currentSpeed);
        // The peak must lie between 178 and 181, so the car reaches its upgraded limit without
        // clearly passing it.
        Assert.InRange(max, 178, 181);
        Assert.Equal(52.98f, s.Car.transform.position.x, 3);
        Assert.True(s.Car.transform.position.z > 400);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AutoModeBrakeCannotHoldBelow25AndNitroLastsFiveSeconds()
    {
        // ControllerIndex 4 makes the car respond to the DPad axes set through TCKInput; this test
        // never calls Throttle. SpeedLevel 100 is far above the level used elsewhere.
        PlayerPrefs.SetInt("ControllerIndex", 4);
        PlayerPrefs.SetInt("Shelby_GT500KR_Pro_Touring_SpeedLevel", 100);
        PlayScene s = Build("Endless");
        Image bar = GameObject.FindGameObjectWithTag("NitroBar").GetComponent<Image>();
        // Holding the brake axis for 3 s must leave the speed between 24 and 27, so braking alone
        // does not bring the car much below about 25.
        TCKInput.SetAxis("DPad_AUTOSTEER_BRAKE", AxisType.X, -1);
        EngineHost.Run(3);
        Assert.InRange(s.Vehicle.currentSpeed, 24, 27);
        TCKInput.SetAxis("DPad_AUTOSTEER_BRAKE", AxisType.X, 0);
        TCKInput.SetAxis("DPad_NITRO", AxisType.X, 1);
        // The nitro object is still active at 4.8 s and gone by 5.1 s, which bounds the boost to
        // about five seconds.
        EngineHost.Run(4.8f);
        Assert.True(s.Nitro.activeSelf);
        EngineHost.Run(0.3f);
        Assert.False(s.Nitro.activeSelf);
        // Speed after the boost is the reference: half a second of braking must cut it below 60 %.
        float speed = s.Vehicle.currentSpeed;
        TCKInput.SetAxis("DPad_NITRO", AxisType.X, 0);
        TCKInput.SetAxis("DPad_AUTOSTEER_BRAKE", AxisType.X, -1);
        EngineHost.Run(0.5f);
        Assert.True(s.Vehicle.currentSpeed < speed * 0.6f);
        EngineHost.Run(3);
        // After three more seconds the nitro bar fill must sit between 0.1 and 0.13.
        Assert.InRange(bar.fillAmount, 0.1f, 0.13f);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TwoWayTrafficCountsTimeOnTheOncomingSide()
    {
        // Calls PlayScene.Build directly, so GameMode and DriveDirections are not written here,
        // unlike tests that use the local Build.
        PlayerPrefs.SetString("OppositeTraffic", "LeftSide");
        PlayScene s = PlayScene.Build();
        PlayScene.Throttle(1);
        // The x of Input.acceleration steers: positive tilts keep the car at x above 53, negative
        // tilts move it below 53.
        Input.acceleration = new Vector3(0.3f, 0, 0);
        EngineHost.Run(1);
        float t = s.Control.oppositeDistanceTime;
        // While the car is not on the left side, the HUD shows the counted time with one decimal
        // and no marker.
        Assert.Equal(t.ToString("F1"), s.OppositeTime.text);
        Input.acceleration = new Vector3(-0.3f, 0, 0);
        EngineHost.Run(1.5f);
        Assert.True(s.Car.transform.position.x < 53);
        // 1.5 s on the left side must add more than 0.3 s to the counter, and the text gains a "▲"
        // suffix while counting.
        Assert.True(s.Control.oppositeDistanceTime > t + 0.3f);
        Assert.Equal(s.Control.oppositeDistanceTime.ToString("F1") + "▲", s.OppositeTime.text);
        Input.acceleration = new Vector3(0.5f, 0, 0);
        EngineHost.Run(1.5f);
        // Once back on the right side (x above 53), the counter stops and the arrow is dropped.
        // The value taken here must be unchanged 0.5 s later.
        t = s.Control.oppositeDistanceTime;
        EngineHost.Run(0.5f);
        Assert.True(s.Car.transform.position.x > 53);
        Assert.Equal(t, s.Control.oppositeDistanceTime);
        Assert.Equal(t.ToString("F1"), s.OppositeTime.text);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void DailyBonusCashGrowsWithSpeedAndReachesGameOver()
    {
        // Turns on daily bonus with double cash. Traffic at z 600 ends the run later, so the
        // game-over values can be compared.
        PlayerPrefs.SetInt("DailyBonus", 1);
        PlayerPrefs.SetString("DoubleCash", "true");
        PlayScene s = Build("Endless", Lane(600));
        PlayScene.Throttle(1);
        EngineHost.Run(6);
        float cash = s.Control.bonusCash;
        EngineHost.Run(1);
        // After six seconds of throttle the car is near top speed, and one second there must add
        // 84 to 85.5 bonus cash.
        Assert.InRange(s.Control.bonusCash - cash, 84, 85.5f);
        // The HUD shows the cash rounded to a whole number, for example 123.6 shown as "124".
        Assert.Equal(Mathf.RoundToInt(s.Control.bonusCash).ToString(), s.BonusCash.text);
        Until(() => s.GameOverPanel.activeSelf);
        // On game over, the same rounded value is stored under the current-game key and shown on
        // the game-over panel.
        Assert.Equal(s.BonusCash.text, PlayerPrefs.GetInt("DailyBonus_HighCash_CurrentGame", -1).ToString());
        Assert.Equal(s.BonusCash.text, s.GameOverCash.text);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void PoliceChaseCountsDownTakesPenaltyCountsCapturesAndShowsPanel()
    {
        PlayScene s = Build("PoliceChase", Lane(60));
        // Sets the countdown directly to 15 s so the checks below have known numbers.
        s.Flow.timeCount = 15;
        // A "TheifCar"-tagged trigger ahead of the car is the target that gets captured
        // (deactivated) when reached.
        GameObject thief = Trigger("TheifCar", Lane(150));
        PlayScene.Throttle(1);
        EngineHost.Run(3);
        // 15 minus 3 elapsed would be 12. The asserted 7 means about five more seconds were taken
        // off during the run, and the HUD shows whole seconds ("7").
        Assert.InRange(s.Flow.timeCount, 6.9f, 7.1f);
        Assert.Equal("7", s.TimeLeft.text);
        // The chase panel appears only once the time is gone (TimeLeft "0"). It reports the one
        // capture both in the counter and as "1 CAPTURED".
        Until(() => s.PoliceChasePanel.activeSelf);
        Assert.False(thief.activeSelf);
        Assert.Equal("1", s.PoliceKilled.text);
        Assert.Equal("0", s.TimeLeft.text);
        Assert.Equal("1 CAPTURED", s.PoliceChasePanel.GetComponent<Text>().text);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void OneOnOneOpponentDrawsAheadAndWinsAtGap500()
    {
        // No throttle is applied, so the player's car is not driven and the opponent pulls away on
        // its own at x 56.98.
        PlayScene s = Build("OneOnOne");
        EngineHost.Run(4);
        Assert.Equal(56.98f, s.Control.opponentCar_Obj.transform.position.x, 3);
        // Only the leader's bar fills: the opponent's is partly filled and the player's stays at
        // 0.
        Assert.InRange(s.OpponentBar.fillAmount, 0.02f, 0.95f);
        Assert.Equal(0, s.PlayerBar.fillAmount);
        Until(() => s.Control.death, 20);
        // The run ends once twice the car-to-opponent distance reaches 500, for example a gap of
        // 250 units.
        Assert.True(Vector3.Distance(s.Car.transform.position, s.Control.opponentCar_Obj.transform.position) * 2 >= 500);
        // The result panel stays hidden for 1.4 s after the loss and is showing by 1.6 s.
        EngineHost.Run(1.4f);
        Assert.False(s.OneOnOnePanel.activeSelf);
        EngineHost.Run(0.2f);
        Assert.Equal("You lose !!!\nCAR 2", s.OneOnOnePanel.GetComponent<Text>().text);
        Assert.True(s.OneOnOnePanel.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void MultiplierPowerUpGivesFiveTimesScoreForFiveSeconds()
    {
        PlayScene s = Build("Endless");
        EngineHost.Run(3);
        // Score gained over one normal second is the baseline for the multiplier check.
        int a = int.Parse(s.Score.text);
        EngineHost.Run(1);
        int normal = int.Parse(s.Score.text) - a;
        // A multiplier pickup placed on the car takes effect within a single step.
        Trigger("PowerUp_Multiplier", s.Car.transform.position);
        EngineHost.Step();
        Assert.True(s.Multiplier.activeSelf);
        a = int.Parse(s.Score.text);
        EngineHost.Run(1);
        // During the boost, one second must earn between 4.6 and 5.4 times the baseline. For
        // example, a baseline of 20 allows 92 to 108.
        Assert.InRange(int.Parse(s.Score.text) - a, normal * 4.6f, normal * 5.4f);
        // Still active 4.8 s after pickup and gone by 5.1 s, so it lasts about five seconds.
        // Scoring then returns to the baseline within ±2.
        EngineHost.Run(3.8f);
        Assert.True(s.Multiplier.activeSelf);
        EngineHost.Run(0.3f);
        Assert.False(s.Multiplier.activeSelf);
        a = int.Parse(s.Score.text);
        EngineHost.Run(1);
        Assert.InRange(int.Parse(s.Score.text) - a, normal - 2, normal + 2);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void BombBlastsTrafficButCollidersAndShieldGoesOnCar()
    {
        // Two traffic cars sit side by side at z 300. Renaming the second to "Collider" is what
        // should keep it out of the blast.
        PlayScene s = Build("Endless", Lane(300, 49), Lane(300, 57));
        s.Traffic[1].name = "Collider";
        // Tagging the effect "Blast" lets the spawned blast be found by tag after the button
        // press.
        s.BombEffect.tag = "Blast";
        EngineHost.Step();
        Trigger("PowerUp_Bomb", s.Car.transform.position);
        EngineHost.Step();
        // Collecting the bomb shows the explosion sprite in the power-up slot until the button is
        // pressed.
        Assert.Same(s.Vehicle.explosionSprite, s.PowerUp.sprite);
        TCKInput.PressButton("POWERUP_BUTTON");
        EngineHost.Step();
        // Exactly one blast exists, and it is at the first traffic car. Only that car gets an
        // AudioSource, and the slot then returns to the empty sprite.
        Assert.True(GameObject.FindGameObjectsWithTag("Blast").Single().transform.position == s.Traffic[0].transform.position);
        Assert.NotNull(s.Traffic[0].GetComponent<AudioSource>());
        Assert.Null(s.Traffic[1].GetComponent<AudioSource>());
        Assert.Same(s.Vehicle.emptySprite, s.PowerUp.sprite);
        // The shield pickup goes through the same slot. Using it adds "ShieldEffect(Clone)" as the
        // car's newest child and empties the slot again.
        Trigger("PowerUp_Sheild", s.Car.transform.position);
        EngineHost.Step();
        Assert.Same(s.Vehicle.sheildSprite, s.PowerUp.sprite);
        TCKInput.PressButton("POWERUP_BUTTON");
        EngineHost.Step();
        Assert.Equal("ShieldEffect(Clone)", Last(s.Car));
        Assert.Same(s.Vehicle.emptySprite, s.PowerUp.sprite);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ExtraLifeAdOnFirstCrashThenResumeAndSecondCrashEndsRun()
    {
        // On Android the first crash, with traffic at 60, offers an extra-life ad instead of
        // ending the run. The second car at 250 is there for the crash after the resume.
        Application.platform = RuntimePlatform.Android;
        PlayScene s = Build("Endless", Lane(60), Lane(250));
        PlayScene.Throttle(1);
        EngineHost.Run(4);
        // While the ad is up, input and pause controls are hidden and there is no game-over panel.
        Assert.Equal("ExtraLifeAd(Clone)", Last(s.Canvas));
        Assert.False(s.InputController.activeSelf);
        Assert.False(s.PauseButton.activeSelf);
        Assert.False(s.GameOverPanel.activeSelf);
        // resetGame is called directly, the step taken when the extra life is granted. It leaves
        // the car non-kinematic but the game paused at timeScale 0 with the pause menu showing.
        s.Control.resetGame();
        Assert.False(s.Car.GetComponent<Rigidbody>().isKinematic);
        Assert.True(s.Flow.gamePaused);
        Assert.True(s.PauseMenu.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // Resuming waits about three seconds before timeScale returns to 1 and the controls
        // reappear. After that, the crash with the car at 250 ends the run.
        s.Flow.resumeButtonClicked();
        EngineHost.Run(3.1f);
        Assert.False(s.Flow.gamePaused);
        Assert.Equal(1, Time.timeScale);
        Assert.True(s.InputController.activeSelf && s.PauseButton.activeSelf);
        Until(() => s.GameOverPanel.activeSelf);
        Assert.True(s.GameOverPanel.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void CarIsDressedWithWheelsPlateHeadAndPoliceLights()
    {
        // Night, a chosen car, wheel index 2 and a plate string are all read while the scene is
        // built.
        PlayerPrefs.SetString("Atmosphere", "Night");
        PlayerPrefs.SetString("SelectedCar", "Chevrolet_Camaro_ZLR");
        PlayerPrefs.SetInt("Chevrolet_Camaro_ZLR_wheel", 2);
        PlayerPrefs.SetString("Chevrolet_Camaro_ZLR_number", "KA 01 AB 1234");
        PlayScene s = Build("PoliceChase");
        EngineHost.Step();
        // Each of the four tires gets exactly one wheel clone with a uniform scale. i % 2 * 180
        // gives y rotations 0, 180, 0, 180, so odd-indexed tires are turned round.
        for (int i = 0; i < 4; i++)
        {
            Transform wheel = s.Tires[i].transform.GetChild(0);
            Assert.Equal(1, s.Tires[i].transform.childCount);
            Assert.Equal("Wheel(Clone)", wheel.name);
            Assert.True(wheel.localScale == Vector3.one * 54.16692f);
            Assert.Equal(i % 2 * 180, wheel.localRotation.eulerAngles.y, 2);
        }
        // The plate text gets a line break after "KA 01 ", keeping the trailing space before it.
        Assert.Equal("KA 01 \nAB 1234", s.NumberPlate.text);
        Transform body = s.Control.carbody.transform;
        string[] parts = Enumerable.Range(0, body.childCount).Select(i => body.GetChild(i).name).ToArray();
        // Headlight and police-light clones are added under the car body in this Night PoliceChase
        // setup, and the car shadow is hidden.
        Assert.Contains("HeadLights(Clone)", parts);
        Assert.Contains("CopLights(Clone)", parts);
        Assert.False(s.Control.car_shadow.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void DesertTrackLaysPiecesInItsCycleWithValleyAndFences()
    {
        PlayerPrefs.SetString("Atmosphere", "Desert");
        PlayScene s = Build("Endless");
        // Tags each desert and fencing prefab with its own name, so its clones on the track can be
        // found by tag.
        foreach (GameObject p in s.Track.desert_env.Concat(s.Track.fencings_env)) p.tag = p.name;
        EngineHost.Step();
        // Returns the z of each tagged piece, shifted by 35.255, rounded and sorted, so pieces
        // read as whole road positions such as 0, 90, 180.
        double[] Zs(string tag) => GameObject.FindGameObjectsWithTag(tag).Select(o => Math.Round(o.transform.position.z + 35.255f)).OrderBy(z => z).ToArray();
        Assert.Equal(new double[] { 0, 90, 180 }, Zs("Desert_0"));
        // Twenty more pieces are laid (count 4..23). Pieces then sit 90 apart: Desert_2 at 1800 up
        // to Desert_6 at 2160, with Fencing_1 at 1935, halfway between 1890 and 1980.
        for (int count = 4; count <= 23; count++) s.Track.createNewTerrian();
        Assert.Equal(new double[] { 1980 }, Zs("Desert_4"));
        Assert.Equal(new double[] { 2070 }, Zs("Desert_5"));
        Assert.Equal(new double[] { 2160 }, Zs("Desert_6"));
        Assert.Equal(new double[] { 1935 }, Zs("Fencing_1"));
        Assert.Equal(new double[] { 1800, 1890 }, Zs("Desert_2").Concat(Zs("Desert_3")));
        // One more piece wraps terrianCount back to 0 and places Desert_0 at 2250, the next 90
        // step after 2160. The single Fencing_1 now sits at 2205, again halfway.
        s.Track.createNewTerrian();
        Assert.Equal(0, s.Track.terrianCount);
        Assert.Equal(new double[] { 2205 }, Zs("Fencing_1"));
        Assert.Contains(2250, Zs("Desert_0"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void OnlineModeTakesFeeAndLosesWhenPlayerCanWinGoes()
    {
        // Online one-on-one starts with 10000 coins. Running as a network client, one second later
        // the coins are down to 5000.
        PlayerPrefs.SetString("GameType", "Online");
        PlayerPrefs.SetInt("TotalCoins", 10000);
        PlayScene s = Build("OneOnOne");
        Network.peerType = NetworkPeerType.Client;
        EngineHost.Run(1);
        Assert.Equal(5000, PlayerPrefs.GetInt("TotalCoins", 0));
        // The car's NetworkView has sent exactly its position and rotation.
        Assert.Equal(new object[] { s.Car.transform.position, s.Car.transform.rotation }, s.Car.GetComponent<NetworkView>().Sent.Values);
        Assert.False(s.Control.death);
        // Deactivating the PlayerCanWin-tagged object kills the player on the next step. It also
        // removes the PlayerAlive object and adds the camera-and-share overlay to the canvas.
        GameObject.FindGameObjectWithTag("PlayerCanWin").SetActive(false);
        EngineHost.Step();
        Assert.True(s.Control.death);
        Assert.Null(GameObject.FindGameObjectWithTag("PlayerAlive"));
        Assert.Equal("CameraAndShare(Clone)", Last(s.Canvas));
        EngineHost.Run(1.6f);
        Assert.Equal("You lose !!!\nCAR 2", s.OneOnOnePanel.GetComponent<Text>().text);
        Assert.Empty(EngineHost.Errors);
    }
}
