/*
 * Exercises the home screen's leaderboard, avatar, rate-us, opponent and device-token scripts
 * inside the EngineHost world, with no device or network. Each test picks a platform, seeds
 * PlayerPrefs and the Google Play or Game Center device player, then builds a home scene or a
 * game-over panel and moves time on with EngineHost.Step or Until. Results are read back from
 * PlayerPrefs, the recorded scores and leaderboard counts, and the scene's images and texts. Every
 * test ends by requiring EngineHost.Errors to be empty.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTests : GameTest
{
    /// <summary>
    /// A fresh object named GameOver takes the script under test. Because the object is live,
    /// AddComponent sends Awake at once, and the other messages come with the later Steps.
    /// </summary>
    static void GameOverPanel<T>() where T : Component => new GameObject("GameOver").AddComponent<T>();

    /// <summary>
    /// Writes the prefs a finished run leaves behind. The high score key is built from the mode,
    /// the directions and the atmosphere, so ("Endless", 2, "Night") writes
    /// Endless_2_Night_Highscore_CurrentGame. AssertRunReset is given the same key without the
    /// _CurrentGame ending.
    /// </summary>
    static void Run(string mode, int directions, string atmosphere, int score, int cash, int time)
    {
        PlayerPrefs.SetString("GameMode", mode);
        PlayerPrefs.SetInt("DriveDirections", directions);
        PlayerPrefs.SetString("Atmosphere", atmosphere);
        PlayerPrefs.SetInt(mode + "_" + directions + "_" + atmosphere + "_Highscore_CurrentGame", score);
        PlayerPrefs.SetInt("DailyBonus_HighCash_CurrentGame", cash);
        PlayerPrefs.SetInt("Fastest_100k_Time_CurrentGame", time);
    }

    /// <summary>The game over of a later run in the same app run: the scene is left and a new panel opens.</summary>
    static void NextGameOver<T>(string mode, int directions, string atmosphere, int score, int cash, int time) where T : Component
    {
        // The level load and its step come before Run. The reset done on leaving, shown in the
        // first test, therefore falls before the new run's values are written and does not clear
        // them.
        Application.LoadLevel("PlayGame");
        EngineHost.Step();
        Run(mode, directions, atmosphere, score, cash, time);
        GameOverPanel<T>();
        // The caller asserts straight after this, so the panel must finish its work within these
        // two frames.
        EngineHost.Step(2);
    }

    static void AssertRunReset(string key)
    {
        // The expected reset values are score 0, cash 0 and fastest time 360000000. Each read
        // defaults to -1, so a key that was deleted rather than reset fails the check instead of
        // passing as 0.
        Assert.Equal((0, 0, 360000000), (PlayerPrefs.GetInt(key + "_CurrentGame", -1),
            PlayerPrefs.GetInt("DailyBonus_HighCash_CurrentGame", -1), PlayerPrefs.GetInt("Fastest_100k_Time_CurrentGame", -1)));
    }

    [Fact]
    public void GooglePlayHomeSignsInSavesPlayerAndResetsOnLeaving()
    {
        Application.platform = RuntimePlatform.Android;
        GooglePlayConnection.DevicePlayer = new GooglePlayerTemplate("Driver", "file:///icon.png");
        Run("Endless", 1, "Day", 77, 9, 5000);
        HomeScene s = HomeScene.Build();
        EngineHost.Step(2);
        AN_PlusButton plus = AN_PlusButton.Created.Single();
        // The plus button is shown at (140, 540), and the leaderboard image switches to the
        // enabled sprite once sign-in succeeds.
        Assert.Equal((true, 140, 540), (plus.IsShown, plus.X, plus.Y));
        Assert.Same(s.EnabledSprite, s.LeaderboardImage.sprite);
        Assert.Equal(("file:///icon.png", "Driver"), (PlayerPrefs.GetString("GooglePlayerIconUrl", ""), PlayerPrefs.GetString("PlayerDisplayName", "")));
        s.Android.leaderboardButtonClicked();
        Assert.Equal(1, GooglePlayManager.LeaderboardsShown);
        // Leaving for PlayGame must reset the run, hide the plus button and disconnect from Google
        // Play.
        Application.LoadLevel("PlayGame");
        EngineHost.Step();
        AssertRunReset("Endless_1_Day_Highscore");
        Assert.False(plus.IsShown);
        Assert.Equal(GPConnectionState.STATE_DISCONNECTED, GooglePlayConnection.state);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void GooglePlayUploadsTheRunOnceAndItsButtonShowsTheLeaderboards()
    {
        Application.platform = RuntimePlatform.Android;
        GooglePlayConnection.DevicePlayer = new GooglePlayerTemplate("Driver", "file:///icon.png");
        PlayerPrefs.SetInt("leaderboard_enabled", 1);
        Run("Endless", 2, "Night", 1234, 500, 90000);
        GameOverPanel<LeaderBoard_Andorid_Script>();
        EngineHost.Step(3);
        Assert.Equal(new[] { ("leaderboard_endless_two_way_night", 1234L), ("leaderboard_daily_bonus_speed_cash", 500L),
            ("leaderboard_fastest_100000_score", 90000L) }, GooglePlayManager.SubmittedScores);
        AssertRunReset("Endless_2_Night_Highscore");
        // The click at (640, 700) falls on the panel's button in the OnGUI pass. It only opens the
        // leaderboards: the count of submitted scores stays at 3.
        EngineHost.Click(640, 700);
        EngineHost.Step();
        Assert.Equal(1, GooglePlayManager.LeaderboardsShown);
        Assert.Equal(3, GooglePlayManager.SubmittedScores.Count);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void GooglePlayButtonEnablesTheLeaderboardsAndZeroScoresAreNotSent()
    {
        Application.platform = RuntimePlatform.Android;
        GooglePlayConnection.DevicePlayer = new GooglePlayerTemplate("Driver", "file:///icon.png");
        Run("TimeTrail", 1, "Rain", 300, 0, 90000);
        GameOverPanel<LeaderBoard_Andorid_Script>();
        EngineHost.Click(640, 700);
        EngineHost.Step(3);
        Assert.Equal(1, PlayerPrefs.GetInt("leaderboard_enabled", 0));
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
        Assert.Equal(new[] { ("leaderboard_time_trial_rain", 300L), ("leaderboard_fastest_100000_score", 90000L) }, GooglePlayManager.SubmittedScores);
        Assert.Equal(0, GooglePlayManager.LeaderboardsShown);
        // In the next run both score and cash are 0, so only the new time of 80000 follows the
        // first two submissions.
        NextGameOver<LeaderBoard_Andorid_Script>("TimeTrail", 1, "Rain", 0, 0, 80000);
        Assert.Equal(("leaderboard_fastest_100000_score", 80000L), GooglePlayManager.SubmittedScores.Skip(2).Single());
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void GameCenterHomeAuthenticatesAndShowsTheAvatar()
    {
        Application.platform = RuntimePlatform.IPhonePlayer;
        var avatar = new Texture2D(32, 32);
        GameCenterManager.DevicePlayer = new GameCenterPlayerTemplate("G:7", "Ace", avatar);
        HomeScene s = HomeScene.Build();
        EngineHost.Step(2);
        Assert.Equal(("G:7", "Ace"), (PlayerPrefs.GetString("IOSGameCenterPlayerId", ""), PlayerPrefs.GetString("PlayerDisplayName", "")));
        Assert.Same(avatar, s.AvatarImage.sprite.texture);
        Assert.Equal("Ace", s.AvatarName.text);
        s.Ios.showLeaderBoardUI();
        Assert.Equal(1, GameCenterManager.LeaderboardsShown);
        // The leaderboard image stays empty until a score-loaded event is dispatched.
        Assert.Null(s.LeaderboardImage.sprite);
        GameCenterManager.Dispatcher.dispatch("game_center_leaderboard_score_loaded", new ISN_PlayerScoreLoadedResult(true));
        Assert.Same(s.EnabledSprite, s.LeaderboardImage.sprite);
        // After Home is reloaded, the newly built scene must react to the same event. This checks
        // that a rebuilt scene is not left unwired.
        Application.LoadLevel("Home");
        EngineHost.Step();
        s = HomeScene.Build();
        EngineHost.Step();
        GameCenterManager.Dispatcher.dispatch("game_center_leaderboard_score_loaded", new ISN_PlayerScoreLoadedResult(true));
        Assert.Same(s.EnabledSprite, s.LeaderboardImage.sprite);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void GameCenterReportsTheRunScaledAndResetsIt()
    {
        Application.platform = RuntimePlatform.IPhonePlayer;
        GameCenterManager.DevicePlayer = new GameCenterPlayerTemplate("G:7", "Ace", new Texture2D(8, 8));
        // Game Center gets scaled values. A cash of 3500000 is reported as 3, and a time of 95000
        // is reported as 95.
        Run("Endless", 1, "Rain", 777, 3500000, 95000);
        GameOverPanel<Leaderboard_IOS_Script>();
        EngineHost.Step(3);
        Assert.Equal(new[] { ("YOUR_LEADERBOARD_ID_ENDLESS_ONEWAY_RAIN", 777L), ("YOUR_LEADERBOARD_ID_DAILYBONUS_SPEEDCASH", 3L),
            ("YOUR_LEADERBOARD_ID_FASTEST100K", 95L) }, GameCenterManager.ReportedScores);
        AssertRunReset("Endless_1_Rain_Highscore");
        EngineHost.Click(640, 700);
        EngineHost.Step();
        Assert.Equal(1, GameCenterManager.LeaderboardsShown);
        // In the next run cash is 0 and the time is back at its reset value, so only the score of
        // 800 follows the first three reports.
        NextGameOver<Leaderboard_IOS_Script>("Endless", 1, "Rain", 800, 0, 360000000);
        Assert.Equal(("YOUR_LEADERBOARD_ID_ENDLESS_ONEWAY_RAIN", 800L), GameCenterManager.ReportedScores.Skip(3).Single());
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AndroidAvatarLoadsTheSavedIconOrOpensTheLeaderboards()
    {
        Application.platform = RuntimePlatform.Android;
        HomeScene s = HomeScene.Build();
        EngineHost.Step();
        s.Avatar.avatarButtonClicked();
        Assert.Equal(1, GooglePlayManager.LeaderboardsShown);
        // Once an icon address and a name are saved, the rebuilt scene loads the icon. The load
        // takes frames, hence Until. The 64-pixel PNG sets the texture size to 64 by 64.
        PlayerPrefs.SetString("GooglePlayerIconUrl", HomeScene.IconUrl(64));
        PlayerPrefs.SetString("PlayerDisplayName", "Driver");
        Application.LoadLevel("Home");
        EngineHost.Step();
        s = HomeScene.Build();
        Until(() => s.AvatarImage.sprite != null);
        Assert.Equal((64, 64), (s.AvatarImage.sprite.texture.width, s.AvatarImage.sprite.texture.height));
        Assert.Equal("Driver", s.AvatarName.text);
        // With the icon loaded, a click no longer opens the leaderboards, so the count stays at 1.
        s.Avatar.avatarButtonClicked();
        Assert.Equal(1, GooglePlayManager.LeaderboardsShown);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void PlateShowsThePlayerIcon()
    {
        PlayerPrefs.SetInt("leaderboard_enabled", 1);
        PlayerPrefs.SetString("GooglePlayerIconUrl", HomeScene.IconUrl(32));
        var plate = new GameObject("NumberPlate").AddComponent<Renderer>();
        plate.gameObject.AddComponent<CustomizePlayerIcon_Script>();
        Until(() => plate.material.mainTexture != null);
        Assert.Equal(32, plate.material.mainTexture.width);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void RateUsAnswersAreStored()
    {
        Application.platform = RuntimePlatform.IPhonePlayer;
        PlayerPrefs.SetInt("TotalCoins", 5000);
        foreach (var (answer, key, value) in new[] { (IOSDialogResult.RATED, "RateUs", 1),
            (IOSDialogResult.REMIND, "RateUsCashRequired", 7000), (IOSDialogResult.DECLINED, "RateUsCashRequired", 15000) })
        {
            new GameObject("RateUs").AddComponent<IOSRateUs_Script>();
            EngineHost.Step();
            Assert.Equal(("Lane Racer", "Enjoying the game? Please take a moment to rate it."), (IOSRateUsPopUp.Shown.Title, IOSRateUsPopUp.Shown.Message));
            IOSRateUsPopUp.Shown.Answer(answer);
            Assert.Equal(value, PlayerPrefs.GetInt(key, 0));
        }
        // The store address is checked once, after all three answers have been given.
        Assert.Equal("https://itunes.apple.com/app/idYOUR_APP_ID", Application.openedURL);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void OfflineOpponentCountsGamesAndGetsAName()
    {
        var textures = new Texture2D[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
        foreach (int count in new[] { 1, 2, 0 })
        {
            var opponent = new GameObject("Opponent");
            opponent.AddComponent<OfflineOpponentIcon>().texturesArray = textures;
            var script = opponent.AddComponent<OfflineOpponentIcon_Script>();
            script.texturesArray = textures;
            script.opponentName = opponent.AddComponent<Text>();
            EngineHost.Step();
            Assert.Equal(count, PlayerPrefs.GetInt("OfflineMultiplayerGame", -1));
            // The opponent's name must be letters followed by a number from 2230 to 888887.
            Match name = Regex.Match(script.opponentName.text, @"^\D+(\d+)$");
            Assert.True(name.Success, script.opponentName.text);
            Assert.InRange(int.Parse(name.Groups[1].Value), 2230, 888887);
        }
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void DeviceTokenListenerSurvivesLevelLoads()
    {
        DeviceTokenListner.Create();
        new GameObject("Menu");
        Application.LoadLevel("Home");
        EngineHost.Step();
        Assert.Equal(new[] { "DeviceTokenListner" }, GameObject.FindGameObjectsWithTag("Untagged").Select(o => o.name));
        Assert.Empty(EngineHost.Errors);
    }
}
