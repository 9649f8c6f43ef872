/*
 * Drives the online one-on-one scene through matchmaking, racing and results against PhotonServer,
 * which the tests use to make an opponent join, wait, send data, leave or drop the link. Open
 * writes the prefs and builds the scene. InRoom then waits until the local car exists, and Host
 * also has an opponent join, so each test starts at the stage it needs. Coins start at 10000 with
 * a 1000 bet that is taken when the race starts. A win shows 2000 cash and ends at 11000 coins,
 * and a loss shows -1000 and ends at 9000. Results are read from the object tagged GameOver once
 * it exists.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class OnlineTests : GameTest
{
    /// <summary>
    /// Set by Open and InRoom. xUnit creates a new class instance for each test, so these never
    /// carry over between tests.
    /// </summary>
    OnlineScene s;
    VehicleController_OnlineScript car;

    static GameObject Opp => PhotonServer.OpponentCar;
    /// <summary>
    /// Null until a GameOver-tagged object exists, which tests use to assert that no result has
    /// appeared yet.
    /// </summary>
    static OneOnOne_OnlineScript Result => GameObject.FindGameObjectWithTag("GameOver")?.GetComponent<OneOnOne_OnlineScript>();
    static int Coins => PlayerPrefs.GetInt("TotalCoins", 0);
    static string Pref(string key) => PlayerPrefs.GetString(key, "");

    /// <summary>
    /// Every wait in this class is capped at 6 through this wrapper.
    /// </summary>
    static void Until(Func<bool> done) => GameTest.Until(done, 6);

    /// <summary>
    /// Platform, mode, coins, bet and game type must be set before the scene is built, because
    /// building reads them.
    /// </summary>
    void Open(string mode = "Google")
    {
        Application.platform = RuntimePlatform.Android;
        PlayerPrefs.SetString("AndroidMode", mode);
        PlayerPrefs.SetInt("TotalCoins", 10000);
        PlayerPrefs.SetInt("BetAmount", 1000);
        PlayerPrefs.SetString("GameType", "Online");
        s = OnlineScene.Build();
        PlayScene.Throttle(1);
    }

    void InRoom(string mode = "Google")
    {
        Open(mode);
        Until(() => s.LocalCar != null);
        car = s.LocalCar;
    }

    /// <summary>
    /// One step after the join lets the scene react before the test continues.
    /// </summary>
    void Host()
    {
        InRoom();
        PhotonServer.OpponentJoins(s.CarPrefabName);
        EngineHost.Step();
    }

    /// <summary>
    /// Moves the opponent relative to the local car: positive dz puts it ahead, negative behind.
    /// </summary>
    void Gap(float dz) => Opp.transform.position = car.transform.position + new Vector3(0, 0, dz);

    /// <summary>
    /// The total-coins text carries a trailing space; the stored coin count must match as well.
    /// </summary>
    static void AssertResult(string title, string message, string cash, int coins)
    {
        Assert.Equal((title, message, cash), (Result.OneOnOneStatus_titile.text, Result.OneOnOne_mess.text, Result.OneOnOne_cash.text));
        Assert.Equal(coins + " ", Result.gameover_totalgamecoins.text);
        Assert.Equal(coins, Coins);
    }

    /// <summary>
    /// Returns the texture on the body's "IconPlate" child, or null when no icon was applied. First
    /// throws if the body has no such child.
    /// </summary>
    static Texture Icon(GameObject car)
    {
        Transform body = car.GetComponent<VehicleController_OnlineScript>().carbody.transform;
        Transform plate = Enumerable.Range(0, body.childCount).Select(body.GetChild).First(c => c.name == "IconPlate");
        return plate.GetComponent<Renderer>().material.mainTexture;
    }

    [Fact]
    public void Matchmaking_HostRetriesOtherRegion_CreatesRoom_StartsWhenOpponentConnects_WinsWhenOpponentLeaves()
    {
        Open();
        EngineHost.Step();
        // The first connection goes to an asia server. By the time the local car exists it has
        // moved to a us server and switched to the searching text.
        Assert.StartsWith("app-asia", PhotonNetwork.ServerAddress);
        Assert.Equal("Connecting ...", s.WaitingText.text);
        Until(() => s.LocalCar != null);
        car = s.LocalCar;
        Assert.StartsWith("app-us", PhotonNetwork.ServerAddress);
        Assert.Equal("Searching for opponent ...  ( v1.1 )", s.WaitingText.text);
        EngineHost.Run(1);
        Assert.True(s.OnlineScreen.activeSelf && s.BackButton.activeSelf && s.Waiting.activeSelf);
        Assert.False(s.DistanceBar.activeSelf || car.opponentJoined);
        // No coins are taken while waiting. The 1000 bet is taken once the opponent joins and the
        // race starts.
        Assert.Equal(10000, Coins);
        PhotonServer.OpponentJoins(s.CarPrefabName);
        EngineHost.Run(1);
        Assert.True(car.opponentJoined && s.DistanceBar.activeSelf && s.RoadBlocks.activeSelf);
        Assert.False(s.BackButton.activeSelf || s.Waiting.activeSelf);
        Assert.Equal(9000, Coins);
        // Keeping the opponent 20 behind for 25 seconds never ends the race, and no level is
        // loaded.
        for (int i = 0; i < 25; i++)
        {
            Gap(-20);
            EngineHost.Run(1);
        }
        Assert.Null(Application.loadedLevelName);
        // The opponent leaving counts as a win: 9000 after the bet plus the 2000 shown gives
        // 11000.
        PhotonServer.OpponentLeaves();
        EngineHost.Step(2);
        AssertResult("Opponent connection lost !!!", "★★★ Cash won ★★★", "2000", 11000);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void Matchmaking_JoinerInAmazonMode_StartsAtOnceInItsLane_NoIcons_LosesWhenLinkDrops()
    {
        PlayerPrefs.SetString("GooglePlayerIconUrl", HomeScene.IconUrl(11));
        Open("Amazon");
        // An opponent is already waiting in asia with this version string. In Amazon mode the
        // client goes straight to a us server and the race starts without the searching phase.
        PhotonServer.OpponentWaits(CloudRegionCode.asia, "SRUltimate_1.1", s.CarPrefabName);
        EngineHost.Step();
        Assert.StartsWith("app-us", PhotonNetwork.ServerAddress);
        Until(() => s.LocalCar != null);
        car = s.LocalCar;
        PhotonServer.Send(Opp, false, false, HomeScene.IconUrl(13), "Rival", "Amazon");
        EngineHost.Run(1.5f);
        EngineHost.Run(0.5f);
        Assert.True(car.opponentJoined && s.DistanceBar.activeSelf);
        Assert.False(s.BackButton.activeSelf);
        Assert.Equal(9000, Coins);
        // The car starts at x 51.47 here, unlike the 54.74 checked in the host test.
        Assert.Equal(51.47f, car.transform.position.x, 3);
        // In Amazon mode neither car gets an icon, even though both players supplied icon URLs.
        Assert.Null(Icon(car.gameObject));
        Assert.Null(Icon(Opp));
        // Losing the link is a loss with no refund: coins stay at 9000.
        PhotonServer.DropLink(DisconnectCause.DisconnectByServerTimeout);
        EngineHost.Step(2);
        AssertResult("You lost connection !!!", "☆☆☆ Try again ☆☆☆", "-1000", 9000);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void Matchmaking_NoOpponentFor25s_FallsBackToOfflineOneOnOne()
    {
        PlayerPrefs.SetInt("DailyBonus", 1);
        Open();
        // With no opponent, nothing loads at 24.9 s, but by 25.1 s the offline game is loaded. The
        // mode prefs are rewritten for an offline Day one-on-one with DriveDirections 1 and daily
        // bonus cleared.
        EngineHost.Run(24.9f);
        Assert.Null(Application.loadedLevelName);
        EngineHost.Run(0.2f);
        Assert.Equal("PlayGame", Application.loadedLevelName);
        Assert.Equal(("OneOnOne", "Day", "Offline", 1, 0),
            (Pref("GameMode"), Pref("Atmosphere"), Pref("GameType"), PlayerPrefs.GetInt("DriveDirections", 0), PlayerPrefs.GetInt("DailyBonus", 1)));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void Matchmaking_LinkLostBeforeOpponent_ShowsNoResultNorFallsBack_BackButtonLoadsLoading()
    {
        InRoom();
        // Once the link is lost before any opponent arrives, there is no result and no fallback
        // even past the 25 s limit. Only the back button leaves, loading the Loading level with
        // the no-opponent target.
        PhotonServer.DropLink(DisconnectCause.ExceptionOnConnect);
        EngineHost.Run(26);
        Assert.Null(Result);
        Assert.Null(Application.loadedLevelName);
        s.Matchmaker.backButtonClicked();
        Assert.Equal(("Loading", "SelectGameType_NoOpponentFound"), (Application.loadedLevelName, Pref("LoadLevel")));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void OnlineDriving_StartsOnlyWithOpponent_OwnTrafficCrashLoses()
    {
        InRoom();
        EngineHost.Run(1);
        // Before an opponent joins, the car stays stopped at its start point.
        Assert.Equal(0, car.currentSpeed);
        Assert.Equal(-5.357143f, car.transform.position.z, 3);
        Assert.Equal(54.74f, car.transform.position.x, 3);
        PhotonServer.OpponentJoins(s.CarPrefabName);
        EngineHost.Run(1);
        Assert.True(car.currentSpeed > 25 && car.transform.position.z > 0);
        // A traffic trigger is placed 20 ahead, with the opponent on the same spot. The crash does
        // not show a result within three steps, but does within the next two seconds.
        var traffic = new GameObject("Traffic") { tag = "Traffic" };
        traffic.AddComponent<BoxCollider>().isTrigger = true;
        traffic.transform.position = car.transform.position + new Vector3(0, 0, 20);
        Opp.transform.position = traffic.transform.position;
        EngineHost.Step(3);
        Assert.Null(Result);
        EngineHost.Run(2);
        AssertResult("You lose !!!", "☆☆☆ Try again ☆☆☆", "-1000", 9000);
        Assert.Empty(EngineHost.Errors);
    }

    [Theory]
    [InlineData(-1, "You won !!!", "★★★ Cash won ★★★", "2000", 11000)]
    [InlineData(1, "You lose !!!", "☆☆☆ Try again ☆☆☆", "-1000", 9000)]
    public void OnlineRace_GapOf500To519_EndsWithTheCarAheadWinning(int side, string title, string message, string cash, int coins)
    {
        Host();
        // A doubled gap of 600 (300 apart) does not end the race. At 255 apart, 510 doubled, it
        // ends, inside the 500 to 519 band in the test name. side -1 puts the opponent behind, so
        // the player wins.
        Gap(side * 300);
        EngineHost.Step();
        Assert.Null(Result);
        Gap(side * 255);
        EngineHost.Step();
        AssertResult(title, message, cash, coins);
        Assert.Equal((side < 0, side > 0), (car.playerWon, car.opponentWon));
        // Any finished race freezes time and hides pause, input and speed controls.
        Assert.Equal(0, Time.timeScale);
        Assert.False(s.PauseButton.activeSelf || s.InputController.activeSelf || s.Speed.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void NetworkPlayerMove_SendsFlagsAndProfileOnce_StoresOpponentsProfile_OpponentsWinLoses()
    {
        PlayerPrefs.SetString("GooglePlayerIconUrl", "file:///me.png");
        PlayerPrefs.SetString("PlayerDisplayName", "Driver");
        Host();
        // The first send after joining carries the two flags plus icon URL, display name and
        // platform. Every later send carries only the two flags.
        Assert.Equal(new object[] { false, false, "file:///me.png", "Driver", "Google" }, car.myPhotonView.Sent.Values);
        EngineHost.Step();
        Assert.Equal(new object[] { false, false }, car.myPhotonView.Sent.Values);
        PhotonServer.Send(Opp, false, false, "file:///rival.png", "Rival", "Amazon");
        EngineHost.Step();
        // The opponent's profile fields are stored in prefs under Opponent keys.
        Assert.Equal(("file:///rival.png", "Rival", "Amazon"), (Pref("OpponentPlayerIconUrl"), Pref("OpponentDisplayName"), Pref("OpponentPlatformName")));
        Assert.Null(Result);
        // A true first flag from the opponent is its win, which ends the race as a loss here.
        PhotonServer.Send(Opp, true, false);
        EngineHost.Step();
        AssertResult("You lose !!!", "☆☆☆ Try again ☆☆☆", "-1000", 9000);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void OnlineHud_BarsSpeedPauseOptionsResumeAfter3s_Menu()
    {
        Host();
        EngineHost.Run(1);
        Gap(50);
        EngineHost.Step(2);
        Assert.False(car.leading);
        Assert.Equal(0, s.PlayerBar.fillAmount);
        // With the opponent 50 ahead only its bar fills, to about 0.2. Moving it 50 behind swaps
        // the bars and sets leading.
        Assert.InRange(s.OpponentBar.fillAmount, 0.18f, 0.21f);
        // The speed text is the raw speed value followed by "Kmph".
        Assert.Equal(car.currentSpeed + "Kmph", s.SpeedText.text);
        Gap(-50);
        EngineHost.Step(2);
        Assert.True(car.leading);
        Assert.Equal(0, s.OpponentBar.fillAmount);
        Assert.InRange(s.PlayerBar.fillAmount, 0.19f, 0.22f);
        s.Hud.pauseButtonClicked();
        float z = car.transform.position.z;
        EngineHost.Run(1);
        // Pausing sets timeScale to 0, so the car's z does not change during the paused second.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(z, car.transform.position.z);
        Assert.True(s.PauseMenu.activeSelf);
        Assert.False(s.PauseButton.activeSelf || s.InputController.activeSelf || s.Speed.activeSelf);
        s.Hud.optionsButtonClicked();
        Assert.True(s.OptionsMenu.activeSelf && !s.PauseMenu.activeSelf);
        // Resume counts down about three seconds: time is still stopped at 2.9 s and running at
        // 3.1 s, with the controls back at normal scale.
        s.Hud.resumeButtonClicked();
        EngineHost.Run(2.9f);
        Assert.Equal(0, Time.timeScale);
        Assert.False(s.OptionsMenu.activeSelf || s.PauseButton.activeSelf);
        EngineHost.Run(0.2f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(s.Hud.gamePaused);
        Assert.True(s.PauseButton.activeSelf && s.InputController.activeSelf && s.Speed.activeSelf);
        Assert.Equal(Vector3.one, s.InputController.transform.localScale);
        EngineHost.Run(0.5f);
        Assert.True(car.transform.position.z > z + 5);
        // Pausing and resuming at once, then letting the opponent win, still ends in a loss with
        // time frozen.
        s.Hud.pauseButtonClicked();
        s.Hud.resumeButtonClicked();
        EngineHost.Run(1);
        PhotonServer.Send(Opp, true, false, "None", "Rival", "Google");
        EngineHost.Run(4);
        Assert.Equal("You lose !!!", Result.OneOnOneStatus_titile.text);
        Assert.Equal(0, Time.timeScale);
        Assert.False(s.PauseButton.activeSelf || s.InputController.activeSelf || s.Speed.activeSelf);
        s.Hud.menuButtonClicked();
        Assert.Equal(("Loading", "CarUpgrade"), (Application.loadedLevelName, Pref("LoadLevel")));
        // Going to the menu leaves exactly one MenuMusic object.
        Assert.Single(GameObject.FindGameObjectsWithTag("MenuMusic"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void OnlineResult_OpponentCrashedPaysTwiceTheBet_ButtonsLoadTheirLevels()
    {
        Host();
        // A true second flag reports the opponent crashed, which pays the player 2000.
        PhotonServer.Send(Opp, false, true, "None", "Rival", "Google");
        EngineHost.Step();
        AssertResult("Opponent crashed !!!", "★★★ Cash won ★★★", "2000", 11000);
        OneOnOne_OnlineScript window = Result;
        Assert.Equal("Quit", window.quit_text.text);
        window.menuButtonClicked();
        // The menu button restores timeScale to 1 before loading.
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(("Loading", "CarUpgrade"), (Application.loadedLevelName, Pref("LoadLevel")));
        // The buy and restart handlers are not public, so they are called through reflection.
        void Call(string method) => typeof(OneOnOne_OnlineScript).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, null);
        // The buy target depends on the platform: Android (set by Open) loads one billing level,
        // iPhone the other.
        Call("buyCashClicked");
        Assert.Equal("BillingImplementationExample", Pref("LoadLevel"));
        Application.platform = RuntimePlatform.IPhonePlayer;
        Call("buyCashClicked");
        Assert.Equal("BillingExample_IOS", Pref("LoadLevel"));
        Call("restartButtonClicked");
        Assert.Equal(("Loading", "PlayGame"), (Application.loadedLevelName, Pref("LoadLevel")));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void OnlineCamera_FollowsCycles231_GlidesAheadAtTheEnd()
    {
        Host();
        EngineHost.Run(1);
        Transform cam = s.Camera.transform;
        // The camera starts at a fixed x, 5.06 above and 9.6 behind the car.
        Assert.Equal(53.86f, cam.position.x, 2);
        Assert.Equal(car.transform.position.y + 5.06f, cam.position.y, 2);
        Assert.Equal(car.transform.position.z - 9.6f, cam.position.z, 1);
        var camera = s.Camera.GetComponent<MainCamera_OnlineScript>();
        camera.changeCameraAngle();
        new GameObject("CameraStartingBesideTheCar").AddComponent<MainCamera_OnlineScript>();
        EngineHost.Step();
        // Each changeCameraAngle call moves the stored angle on one step. Angle 3 shows the
        // temporary body and hides the main one, and angle 1 swaps them back.
        Assert.Equal(3, PlayerPrefs.GetInt("CameraAngle", 0));
        Assert.True(car.tempBody_GO.activeSelf && !car.mainBody_GO.activeSelf);
        Assert.Equal(54.34f, cam.position.x, 2);
        camera.changeCameraAngle();
        EngineHost.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("CameraAngle", 0));
        Assert.True(car.mainBody_GO.activeSelf && !car.tempBody_GO.activeSelf);
        Assert.Equal(52.98f, cam.position.x, 2);
        camera.changeCameraAngle();
        Assert.Equal(2, PlayerPrefs.GetInt("CameraAngle", 0));
        float z = cam.position.z;
        // A 255 win gap ends the race. The camera then glides forward, reaching between 5 and 30
        // ahead in half a second and settling exactly 35 ahead.
        Gap(-255);
        EngineHost.Run(0.5f);
        Assert.InRange(cam.position.z, z + 5, z + 30);
        EngineHost.Run(1.5f);
        Assert.Equal(z + 35, cam.position.z, 3);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void BrakeLights_OwnCarSavedPaintOpponentAPaint_LightsFollowBraking()
    {
        PlayerPrefs.SetInt("Shelby_GT500KR_Pro_Touring_color", 2);
        Host();
        var mine = car.GetComponent<showBrakeLightsOnApply_Online>();
        var theirs = Opp.GetComponent<showBrakeLightsOnApply_Online>();
        // The saved color index 2 picks Paints[2] for both of this car's body renderers. The
        // opponent gets one of the same paints on both of its renderers.
        Assert.Same(s.Paints[2], mine.carBody_Renderer.material);
        Assert.Same(s.Paints[2], mine.carBodyTemp_Renderer.material);
        Assert.Contains(theirs.carBody_Renderer.material, s.Paints);
        Assert.Same(theirs.carBody_Renderer.material, theirs.carBodyTemp_Renderer.material);
        EngineHost.Run(1.5f);
        // Reverse throttle counts as braking: the brake-on material and light shaft appear, and
        // forward throttle turns them off again.
        PlayScene.Throttle(-1);
        EngineHost.Step(2);
        Assert.Same(s.BrakeOn, mine.carBrakes_Renderer.material);
        Assert.True(mine.brakeLightShaft_GO.activeSelf);
        PlayScene.Throttle(1);
        EngineHost.Step(2);
        Assert.Same(s.BrakeOff, mine.carBrakes_Renderer.material);
        Assert.False(mine.brakeLightShaft_GO.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void OpponentIcon_OwnFromGoogleUrl_OpponentByItsPlatform_ClearedWhenItsCarGoes()
    {
        PlayerPrefs.SetString("GooglePlayerIconUrl", HomeScene.IconUrl(11));
        Host();
        PhotonServer.Send(Opp, false, false, HomeScene.IconUrl(13), "Rival", "Google");
        Until(() => Icon(car.gameObject) != null && Icon(Opp) != null);
        // Each icon's width matches the number given to IconUrl, which shows whose icon went on
        // which car.
        Assert.Equal(11, Icon(car.gameObject).width);
        Assert.Equal(13, Icon(Opp).width);
        PhotonServer.OpponentLeaves();
        EngineHost.Step();
        // When the opponent leaves, its stored icon URL and platform reset to "None".
        Assert.Equal(("None", "None"), (Pref("OpponentPlayerIconUrl"), Pref("OpponentPlatformName")));
        Assert.Empty(EngineHost.Errors);
    }
}
