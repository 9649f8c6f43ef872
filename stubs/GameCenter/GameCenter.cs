// Stand-in for the iOS Native plug-in's Game Center (GameCenterManager, the results, the event
// dispatcher) and its rate-us popup: a sign-in service, not rebuilt. Authentication succeeds with
// the player that the host puts on the device; reported scores and shown screens are recorded, and
// the popup is answered by the host.
using System;
using System.Collections.Generic;
using UnionAssets.FLE;
using UnityEngine;

namespace UnionAssets.FLE
{
    public class CEvent
    {
        public string name { get; }
        public object data { get; }
        public CEvent(string name, object data) { this.name = name; this.data = data; }
    }

    public class EventDispatcher
    {
        readonly Dictionary<string, List<Action<CEvent>>> listeners = new Dictionary<string, List<Action<CEvent>>>();

        public void addEventListener(string eventName, Action<CEvent> listener)
        {
            if (!listeners.ContainsKey(eventName)) listeners[eventName] = new List<Action<CEvent>>();
            listeners[eventName].Add(listener);
        }

        public void removeEventListener(string eventName, Action<CEvent> listener)
        {
            if (listeners.TryGetValue(eventName, out var list)) list.Remove(listener);
        }

        public void dispatch(string eventName, object data)
        {
            if (listeners.TryGetValue(eventName, out var list))
                foreach (Action<CEvent> listener in list.ToArray()) listener(new CEvent(eventName, data));
        }
    }
}

public class ISN_Result
{
    public bool IsSucceeded { get; }
    public ISN_Result(bool succeeded) { IsSucceeded = succeeded; }
}

public class ISN_PlayerScoreLoadedResult : ISN_Result
{
    public ISN_PlayerScoreLoadedResult(bool succeeded) : base(succeeded) { }
}

public class GameCenterPlayerTemplate
{
    public string PlayerId { get; }
    public string DisplayName { get; }
    public Texture2D Avatar { get; }
    public GameCenterPlayerTemplate(string playerId, string displayName, Texture2D avatar) { PlayerId = playerId; DisplayName = displayName; Avatar = avatar; }
}

public static class GameCenterManager
{
    /// <summary>The player on this device, set by the host; null leaves authentication failing.</summary>
    public static GameCenterPlayerTemplate DevicePlayer;
    /// <summary>Players the service knows by id, as the host gives them (the opponent, say).</summary>
    public static readonly Dictionary<string, GameCenterPlayerTemplate> KnownPlayers = new Dictionary<string, GameCenterPlayerTemplate>();
    public static readonly List<(string leaderboardId, long score)> ReportedScores = new List<(string, long)>();
    public static int LeaderboardsShown;

    public static event Action<ISN_Result> OnAuthFinished;
    public static event Action<ISN_Result> OnScoreSubmitted;
    public static EventDispatcher Dispatcher { get; private set; } = new EventDispatcher();
    public static GameCenterPlayerTemplate Player { get; private set; }
    public static bool IsPlayerAuthenticated => Player != null;

    public static void init()
    {
        Player = DevicePlayer;
        OnAuthFinished?.Invoke(new ISN_Result(IsPlayerAuthenticated));
    }

    public static GameCenterPlayerTemplate GetPlayerById(string playerId) =>
        Player != null && Player.PlayerId == playerId ? Player : (KnownPlayers.TryGetValue(playerId, out var p) ? p : null);

    public static void ReportScore(long score, string leaderboardId)
    {
        if (!IsPlayerAuthenticated) return;
        ReportedScores.Add((leaderboardId, score));
        OnScoreSubmitted?.Invoke(new ISN_Result(true));
    }

    public static void ShowLeaderboards() => LeaderboardsShown++;

    internal static void Reset()
    {
        DevicePlayer = Player = null;
        KnownPlayers.Clear(); ReportedScores.Clear();
        LeaderboardsShown = 0;
        OnAuthFinished = OnScoreSubmitted = null;
        Dispatcher = new EventDispatcher();
    }
}

public enum IOSDialogResult { RATED, REMIND, DECLINED }

public class IOSRateUsPopUp
{
    /// <summary>The popup on screen, which the host answers.</summary>
    public static IOSRateUsPopUp Shown { get; private set; }
    public string Title { get; private set; }
    public string Message { get; private set; }
    public event Action<IOSDialogResult> OnComplete;

    public static IOSRateUsPopUp Create(string title, string message) => Shown = new IOSRateUsPopUp { Title = title, Message = message };

    public void Answer(IOSDialogResult result)
    {
        Shown = null;
        OnComplete?.Invoke(result);
    }

    internal static void Reset() => Shown = null;
}
