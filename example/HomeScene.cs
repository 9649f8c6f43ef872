using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The home screen: the Google Play leaderboard button, or the Game Center one on iPhone, and the
/// player's avatar with its name.
/// </summary>
public class HomeScene
{
    public LeaderBoard_Andorid_Script_Home Android;
    public Leaderboard_IOS_Script_Home Ios;
    public Leaderboard_Avatar_Script Avatar;
    public Image LeaderboardImage, AvatarImage;
    public Sprite EnabledSprite;
    public Text AvatarName;

    public static HomeScene Build()
    {
        var s = new HomeScene();
        var b = new SceneBuilder();
        GameObject leaderboard = b.Obj("LeaderboardButton");
        s.LeaderboardImage = leaderboard.AddComponent<Image>();
        s.EnabledSprite = SceneBuilder.Sprite(4);
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            s.Ios = leaderboard.AddComponent<Leaderboard_IOS_Script_Home>();
            s.Ios.leaderboard_img = s.LeaderboardImage;
            s.Ios.leaderboard_img_enabled = s.EnabledSprite;
        }
        else
        {
            s.Android = leaderboard.AddComponent<LeaderBoard_Andorid_Script_Home>();
            s.Android.leaderboard_img = s.LeaderboardImage;
            s.Android.leaderboard_img_enabled = s.EnabledSprite;
        }
        GameObject avatar = b.Obj("Avatar");
        s.AvatarImage = avatar.AddComponent<Image>();
        s.Avatar = avatar.AddComponent<Leaderboard_Avatar_Script>();
        s.Avatar.avatar_Name = s.AvatarName = b.Label("AvatarName", avatar);
        s.Avatar.leaderboard_androidScript = s.Android;
        s.Avatar.leaderboard_iosScript = s.Ios;
        b.Open();
        return s;
    }

    /// <summary>A blank PNG in a temporary file, by its file:// address: the player's icon.</summary>
    public static string IconUrl(int size)
    {
        string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "icon_" + size + ".png");
        System.IO.File.WriteAllBytes(path, new Texture2D(size, size).EncodeToPNG());
        return new System.Uri(path).AbsoluteUri;
    }
}
