// Stand-in for the Android Native plug-in's Google Play services (SA_Singleton, GooglePlayConnection,
// GooglePlayManager, GooglePlayerTemplate, AN_PlusButton): a sign-in service, not rebuilt. Sign-in
// succeeds with the player that the host puts on the device; scores and shown screens are recorded.
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instance;

    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                var go = new GameObject(typeof(T).Name);
                _instance = go.AddComponent<T>();
                DontDestroyOnLoad(go);
            }
            return _instance;
        }
    }
}

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_CONNECTING, STATE_CONNECTED, STATE_DISCONNECTED }

public class GooglePlayerTemplate
{
    public string name { get; }
    public string iconImageUrl { get; }
    public GooglePlayerTemplate(string name, string iconImageUrl) { this.name = name; this.iconImageUrl = iconImageUrl; }
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    /// <summary>The player signed in on this device, set by the host; null leaves sign-in failing.</summary>
    public static GooglePlayerTemplate DevicePlayer;
    public static GPConnectionState state { get; private set; } = GPConnectionState.STATE_UNCONFIGURED;

    public void connect() => state = DevicePlayer != null ? GPConnectionState.STATE_CONNECTED : GPConnectionState.STATE_DISCONNECTED;
    public void disconnect() => state = GPConnectionState.STATE_DISCONNECTED;

    internal static void Reset()
    {
        DevicePlayer = null;
        state = GPConnectionState.STATE_UNCONFIGURED;
        GooglePlayManager.SubmittedScores.Clear();
        GooglePlayManager.LeaderboardsShown = 0;
        AN_PlusButton.Created.Clear();
    }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    public static readonly List<(string leaderboardId, long score)> SubmittedScores = new List<(string, long)>();
    public static int LeaderboardsShown;

    public GooglePlayerTemplate player => GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED ? GooglePlayConnection.DevicePlayer : null;

    public void SubmitScore(string leaderboardId, long score)
    {
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) SubmittedScores.Add((leaderboardId, score));
    }

    public void ShowLeaderBoardsUI() => LeaderboardsShown++;
}

public enum AN_PlusBtnSize { SIZE_SMALL, SIZE_MEDIUM, SIZE_TALL, SIZE_STANDARD }

public enum AN_PlusBtnAnnotation { ANNOTATION_NONE, ANNOTATION_BUBBLE, ANNOTATION_INLINE }

public class AN_PlusButton
{
    public static readonly List<AN_PlusButton> Created = new List<AN_PlusButton>();
    public bool IsShown { get; private set; }
    public int X { get; private set; }
    public int Y { get; private set; }

    /// <summary>
    /// This stub keeps none of the url, size and annotation, unlike the plug-in, which passes them
    /// to the native +1 button.
    /// </summary>
    public AN_PlusButton(string url, AN_PlusBtnSize size, AN_PlusBtnAnnotation annotation)
    {
        Created.Add(this);
    }

    public void Show() => IsShown = true;
    public void Hide() => IsShown = false;
    public void SetPosition(int x, int y) { X = x; Y = y; }
}
