/*
 * Fills an Image and a name Text with the local player's avatar and display name. Awake picks the
 * PlayerPrefs keys for the running platform and turns loading off when no icon entry is stored.
 * Start then either downloads the stored URL on Android or reads the Game Center player's avatar
 * on iOS. A click opens the platform leaderboard UI only while no icon entry is stored. Destroy
 * and pause set the opponent and platform entries back to "None".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class Leaderboard_Avatar_Script : MonoBehaviour {



	//Playder id of the player to be loaded intro the avatar icon.
	private string playerId;
	
	//Image loaded flag.
	private bool imageloaded;
	
	//Player Avatar image
	private Texture2D icon;
	
	//DB Key to store player Icon
	private string PLAYERICON_PREF;
	
	//DB Key to store opponent player icon.
	private string OPPONENTICON_PREF;
	
	private string PLAYERNAME_PREF;
	private string OPPONENTNAME_PREF;

	//Leader Boards Android Script
	public LeaderBoard_Andorid_Script_Home leaderboard_androidScript;

	//Leader Boards IOS Script
	public Leaderboard_IOS_Script_Home leaderboard_iosScript;
	
	public Text avatar_Name;
	
	private bool checkForImage = true;

	private Image imageIcon;

	private string platformName;

	private int leaderboard_enabled;

	private void Awake() {
		imageIcon = gameObject.GetComponent<Image>();
		//Code to handle platform specific avatar loading.
		if (Application.platform == RuntimePlatform.Android) {
			PLAYERICON_PREF = "GooglePlayerIconUrl";
			OPPONENTICON_PREF = "OpponentPlayerIconUrl";
			PLAYERNAME_PREF = "PlayerDisplayName";
			OPPONENTNAME_PREF = "OpponentDisplayName";
			platformName = PlayerPrefs.GetString("AndroidMode","Google");
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			PLAYERICON_PREF = "IOSGameCenterPlayerId";
			OPPONENTICON_PREF = "IOSGameCenterOpponentId";
			PLAYERNAME_PREF = "PlayerDisplayName";
			OPPONENTNAME_PREF = "OpponentDisplayName";
			platformName = "IOS";
		}

		// A stored "None" and a missing key both skip all of Start's loading, so the name text
		// keeps whatever the scene gave it.
		if (PlayerPrefs.GetString(PLAYERICON_PREF,"None") == "None") {
			checkForImage = false;
		}
	}
	
	/// <summary>
	/// Start runs as a coroutine so the Android download can be awaited across frames without
	/// blocking.
	/// </summary>
	IEnumerator Start () {
		if (checkForImage) {

			avatar_Name.text = PlayerPrefs.GetString(PLAYERNAME_PREF,"You");

			playerId =  PlayerPrefs.GetString(PLAYERICON_PREF,"None");

			if (Application.platform == RuntimePlatform.Android) {
				if (playerId != "None" && checkForImage) {
					WWW www = new WWW(playerId);
					yield return www;

					// On a failed download the sprite stays unchanged, but the flag is still
					// cleared and the name is still rewritten.
					if (www.error == null)
						imageIcon.sprite = Sprite.Create(www.texture,new Rect(0,0,www.texture.width,www.texture.height),new Vector2(0.5f,0.5f),100);
					checkForImage = false;

					// Reupdating after sprite has been loaded.
					avatar_Name.text = PlayerPrefs.GetString(PLAYERNAME_PREF,string.Empty);
				}
			} else if (Application.platform == RuntimePlatform.IPhonePlayer && GameCenterManager.IsPlayerAuthenticated && checkForImage) {
				// On iOS the stored value is a Game Center player id, not a URL, and this branch
				// runs only while the player is authenticated.
				GameCenterPlayerTemplate player = GameCenterManager.GetPlayerById(playerId);
				imageIcon.sprite = Sprite.Create(player.Avatar,new Rect(0,0,player.Avatar.width,player.Avatar.height),new Vector2(0.5f,0.5f),100);
				checkForImage = false;

				// Reupdating after sprite has been loaded.
				avatar_Name.text = PlayerPrefs.GetString(PLAYERNAME_PREF,string.Empty);
			}
		}
	}

	public void avatarButtonClicked() {
			if  (PlayerPrefs.GetString(PLAYERICON_PREF,"None") == "None") {
				
				if (Application.platform == RuntimePlatform.Android) {
					leaderboard_androidScript.leaderboardButtonClicked();
				} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
					leaderboard_iosScript.showLeaderBoardUI();
				}
		}
	}

	/// <summary>
	/// Puts the opponent and platform entries back to "None", the same default this script checks
	/// for.
	/// </summary>
	void OnDestroy() {
		PlayerPrefs.SetString("OpponentPlayerIconUrl","None");
		PlayerPrefs.SetString("OpponentGameCenterPlayerId","None");
		PlayerPrefs.SetString("PlatformName","None");
	}

	void OnApplicationPause() {
		PlayerPrefs.SetString("OpponentPlayerIconUrl","None");
		PlayerPrefs.SetString("OpponentGameCenterPlayerId","None");
		PlayerPrefs.SetString("PlatformName","None");
	}
}
