/*
 * Parses the first argument and runs one of three scripted sessions, each writing the PlayerPrefs
 * and device player that the scenes read, building a scene, then stepping the host and printing
 * what the game's UI shows. Play drives an offline run for up to 120 steps of Run(1), adding track
 * pieces and stopping at an ad or a result panel. Online plays the opponent's device through
 * PhotonServer. Home signs in, then rebuilds the home scene to load the avatar.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start. Unity is the host of these scripts and is not here, so this does the host's part:
///   play [mode] [atmosphere] [directions] [platform]   the offline PlayGame scene, to its result
///   online                                             matchmaking and a race against the host's opponent
///   home                                               the Google Play home with the avatar
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        EngineHost.Reset();
        string command = args.Length > 0 ? args[0] : "play";
        // With no further arguments this plays Endless, Day, 1, Android; int.Parse and Enum.Parse
        // throw on text they cannot read.
        if (command == "play") Play(Arg(args, 1, "Endless"), Arg(args, 2, "Day"), int.Parse(Arg(args, 3, "1")), Enum.Parse<RuntimePlatform>(Arg(args, 4, "Android")));
        else if (command == "online") Online();
        else if (command == "home") Home();
        else
        {
            Console.WriteLine("usage: play [mode] [atmosphere] [directions] [platform] | online | home");
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Gives the fallback when the index is past the end, e.g. ["play", "Challenge"] gives "Day"
    /// for index 2.
    /// </summary>
    static string Arg(string[] args, int i, string fallback) => args.Length > i ? args[i] : fallback;

    static void Play(string mode, string atmosphere, int directions, RuntimePlatform platform)
    {
        Application.platform = platform;
        PlayerPrefs.SetString("GameMode", mode);
        PlayerPrefs.SetString("Atmosphere", atmosphere);
        PlayerPrefs.SetInt("DriveDirections", directions);
        PlayerPrefs.SetInt("leaderboard_enabled", 1);
        // Without a device player, connect leaves Google Play disconnected, SubmitScore records
        // nothing, and the loop at the end prints no uploads.
        GooglePlayConnection.DevicePlayer = new GooglePlayerTemplate("Driver", HomeScene.IconUrl(16));
        Console.WriteLine($"PlayGame: {mode}, {atmosphere}, {directions}-way traffic, on {platform}");
        // Traffic stands in the lanes: two cars beside the car's path, one in it.
        PlayScene s = PlayScene.Build(new Vector3(49.0f, -1.33f, 120), new Vector3(57.0f, -1.33f, 260), new Vector3(52.98f, -1.33f, 420));
        PlayScene.Throttle(1);
        // Pieces are due at z = 90, 180, 270 and so on; a car that passes z 275 in one step adds
        // three pieces, leaving nextPiece at 360.
        float nextPiece = 90;
        for (int second = 1; second <= 120; second++)
        {
            EngineHost.Run(1);
            // The track pieces' triggers are the scene's part: a new piece each 90 units driven.
            for (; s.Car.transform.position.z > nextPiece; nextPiece += 90) s.Track.createNewTerrian();
            // The timer text wins while its object is active; otherwise OneOnOne shows both fill
            // bars and every other mode shows the score.
            string figure = s.Flow.timeCount_GO.activeSelf ? "time left " + s.TimeLeft.text
                : mode == "OneOnOne" ? $"bars: you {s.PlayerBar.fillAmount:F2}, opponent {s.OpponentBar.fillAmount:F2}" : "score " + s.Score.text;
            Console.WriteLine($"{second,3} s  speed {s.Control.currentSpeed,3}  distance {s.Control.distance:F2}  {figure}");
            // The || means Result is looked at only when no ad was handled this step.
            if (AdShown(s) || Result(s)) break;
        }
        // Lists only scores submitted while Google Play was connected.
        foreach (var (board, score) in GooglePlayManager.SubmittedScores) Console.WriteLine($"uploaded to {board}: {score}");
    }

    /// <summary>The extra-life ad is a service, not rebuilt: the player declines it, and the run ends.</summary>
    static bool AdShown(PlayScene s)
    {
        // Only the canvas's last child is checked, and an empty canvas returns false before
        // GetChild is reached.
        if (s.Canvas.transform.childCount == 0 || !s.Canvas.transform.GetChild(s.Canvas.transform.childCount - 1).gameObject.name.StartsWith("ExtraLifeAd")) return false;
        Console.WriteLine("extra-life ad shown; the player declines it");
        UnityEngine.Object.Destroy(s.Canvas.transform.GetChild(s.Canvas.transform.childCount - 1).gameObject);
        s.Control.showGameOver_GO();
        // Steps the host after calling showGameOver_GO, before Result looks for an active panel.
        EngineHost.Step(5);
        return Result(s);
    }

    static bool Result(PlayScene s)
    {
        // When several panels are active, the earliest in this array wins; with none active,
        // FirstOrDefault gives null.
        GameObject panel = new[] { s.GameOverPanel, s.ChallengePanel, s.PoliceChasePanel, s.OneOnOnePanel }.FirstOrDefault(p => p.activeSelf);
        if (panel == null) return false;
        EngineHost.Step(5);
        Console.WriteLine("result panel " + panel.name + ":");
        foreach (UnityEngine.UI.Text text in Texts(panel)) Console.WriteLine("  " + text.gameObject.name + ": " + text.text);
        return true;
    }

    static System.Collections.Generic.IEnumerable<UnityEngine.UI.Text> Texts(GameObject panel)
    {
        // Depth first: a panel's own Text comes before its children's, and children are walked
        // whether or not they are active.
        UnityEngine.UI.Text own = panel.GetComponent<UnityEngine.UI.Text>();
        if (own != null) yield return own;
        for (int i = 0; i < panel.transform.childCount; i++)
            foreach (var t in Texts(panel.transform.GetChild(i).gameObject)) yield return t;
    }

    static void Online()
    {
        Application.platform = RuntimePlatform.Android;
        PlayerPrefs.SetInt("TotalCoins", 10000);
        PlayerPrefs.SetInt("BetAmount", 1000);
        PlayerPrefs.SetString("GameType", "Online");
        PlayerPrefs.SetString("PlayerDisplayName", "Driver");
        OnlineScene s = OnlineScene.Build();
        PlayScene.Throttle(1);
        Console.WriteLine("online: coins 10000, bet 1000");
        // Waits at most 50 frames for the local car to appear.
        for (int frame = 0; frame < 50 && s.LocalCar == null; frame++) EngineHost.Step();
        Console.WriteLine("  " + s.WaitingText.text);
        Console.WriteLine("  the opponent joins");
        // OpponentJoins spawns the opponent car and queues OnPhotonPlayerConnected, which is
        // delivered on the next step.
        PhotonServer.OpponentJoins(s.CarPrefabName);
        EngineHost.Step();
        // These values wait on the opponent car's view until serialization reads them.
        PhotonServer.Send(PhotonServer.OpponentCar, false, false, "None", "Rival", "Google");
        VehicleController_OnlineScript car = s.LocalCar;
        // Each pass runs 50 frames; the race ends once an object tagged GameOver exists, or after
        // 60 passes.
        for (int second = 1; second <= 60 && GameObject.FindGameObjectWithTag("GameOver") == null; second++)
        {
            // The opponent's device drives its car at a steady 40 units a second.
            for (int f = 0; f < 50; f++)
            {
                PhotonServer.OpponentCar.transform.position += Vector3.forward * 40 * EngineHost.FrameTime;
                EngineHost.Step();
            }
            Console.WriteLine($"{second,3} s  speed {car.currentSpeed,3}  gap {car.opponentDistance}  {(car.leading ? "leading" : "behind")}");
        }
        GameObject window = GameObject.FindGameObjectWithTag("GameOver");
        var result = window.GetComponent<OneOnOne_OnlineScript>();
        Console.WriteLine($"result: {result.OneOnOneStatus_titile.text}  {result.OneOnOne_mess.text}  cash {result.OneOnOne_cash.text}  coins {result.gameover_totalgamecoins.text}");
    }

    static void Home()
    {
        Application.platform = RuntimePlatform.Android;
        GooglePlayConnection.DevicePlayer = new GooglePlayerTemplate("Driver", HomeScene.IconUrl(64));
        Console.WriteLine("home, first visit: sign-in");
        HomeScene s = HomeScene.Build();
        EngineHost.Step(2);
        // Last takes the newest +1 button and throws if none was made.
        AN_PlusButton plus = AN_PlusButton.Created.Last();
        Console.WriteLine($"  +1 button shown {plus.IsShown} at ({plus.X}, {plus.Y})");
        Console.WriteLine($"  signed in: {GooglePlayConnection.state}; leaderboard button enabled: {s.LeaderboardImage.sprite == s.EnabledSprite}");
        Console.WriteLine($"  saved name {PlayerPrefs.GetString("PlayerDisplayName", "")}, icon {PlayerPrefs.GetString("GooglePlayerIconUrl", "")}");
        // The second build reads the name and icon URL saved on the first visit.
        Application.LoadLevel("Home");
        EngineHost.Step();
        Console.WriteLine("home, next visit: the avatar");
        s = HomeScene.Build();
        for (int frame = 0; frame < 100 && s.AvatarImage.sprite == null; frame++) EngineHost.Step();
        // The ?. prints blanks when the avatar did not load within 100 frames.
        Console.WriteLine($"  avatar {s.AvatarName.text}: {s.AvatarImage.sprite?.texture.width}x{s.AvatarImage.sprite?.texture.height} picture");
        s.Android.leaderboardButtonClicked();
        Console.WriteLine($"  leaderboards shown: {GooglePlayManager.LeaderboardsShown}");
    }
}
