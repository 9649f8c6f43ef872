/*
 * Home-screen counterpart that initialises Game Center, saves the signed-in player's id and
 * display name to PlayerPrefs, swaps the leaderboard button sprite after a successful score load,
 * and opens the leaderboard screen on request. Start builds the same mode key as the in-game
 * script so that OnDestroy can reset that mode's pending score along with the pending time and
 * cash.
 */
using UnityEngine;
using UnionAssets.FLE;
using UnityEngine.UI;

public class Leaderboard_IOS_Script_Home : MonoBehaviour {

	string FASTEST100K_CURRENTGAME = "Fastest_100k_Time_CurrentGame";
	
	string DAILYBONUS_SPEEDCASH_CURRENTGAME = "DailyBonus_HighCash_CurrentGame";

	public Image leaderboard_img;
	public Sprite leaderboard_img_enabled;

	string gameMode;

	bool status;
	
	/// <summary>
	/// Static and separate from the in-game script's flag, so each class calls init once per
	/// session.
	/// </summary>
	static bool IsInited = false;

	public void Awake() {
		
		GameCenterManager.Dispatcher.addEventListener("game_center_leaderboard_score_loaded", OnLeaderBoarScoreLoaded);
		GameCenterManager.OnAuthFinished += OnAuthFinished;
		if(!IsInited) {
			
			GameCenterManager.init();
			IsInited = true;
		}
		
	}

	public void Start () {
		string gameModeString = PlayerPrefs.GetString ("GameMode", "Endless");
		int driveDirection = PlayerPrefs.GetInt ("DriveDirections", 1);
		string atmosphereString = PlayerPrefs.GetString ("Atmosphere", "Day");
		gameMode = gameModeString + "_" + driveDirection + "_" + atmosphereString + "_Highscore";

	}

	public void savePlayerIconUrl(){

		// Called from OnAuthFinished after a successful authentication, when Player should be set.
		string playerId = GameCenterManager.Player.PlayerId;

		PlayerPrefs.SetString ("IOSGameCenterPlayerId", playerId);
		PlayerPrefs.SetString ("PlayerDisplayName", GameCenterManager.Player.DisplayName);
	}

	void OnLeaderBoarScoreLoaded(CEvent e) {
		ISN_PlayerScoreLoadedResult result = e.data as ISN_PlayerScoreLoadedResult;
		if(result.IsSucceeded) {
			leaderboard_img.sprite = leaderboard_img_enabled;
		}
	}

	void OnPlayerScoreLoaded(ISN_PlayerScoreLoadedResult result) {
		if(result.IsSucceeded) {
		}
	}

	void OnAuthFinished(ISN_Result res) {
		if(res.IsSucceeded) {
			savePlayerIconUrl();
			status = true;
		} else {
			status = false;
		}
	}

	void OnScoreSubmited(ISN_Result result) {
		GameCenterManager.OnScoreSubmitted -= OnScoreSubmited;
		
		if(result.IsSucceeded) {
			Debug.Log("Score Submited");
		} else {
			Debug.Log("Score Submit Failed");
		}
	}

	// Leaderboard User Interface Shown on HomeScreen PlayButton

	public void showLeaderBoardUI(){
		// If init has not yet run, this call subscribes and initialises instead of showing the
		// leaderboards, so the user has to press again.
		if(!IsInited) {
			
			GameCenterManager.Dispatcher.addEventListener("game_center_leaderboard_score_loaded", OnLeaderBoarScoreLoaded);
			GameCenterManager.OnAuthFinished += OnAuthFinished;
			GameCenterManager.init();
			IsInited = true;
			
		} else {
			GameCenterManager.ShowLeaderboards();
		}
	}

	void OnDestroy(){
		GameCenterManager.Dispatcher.removeEventListener("game_center_leaderboard_score_loaded", OnLeaderBoarScoreLoaded);
		GameCenterManager.OnAuthFinished -= OnAuthFinished;
		// Same reset values as the in-game script: the time marker 360000000, and zero for cash
		// and score.
		PlayerPrefs.SetInt (FASTEST100K_CURRENTGAME, 360000000);
		PlayerPrefs.SetInt (DAILYBONUS_SPEEDCASH_CURRENTGAME, 0);
		PlayerPrefs.SetInt (gameMode + "_CurrentGame", 0);
	}
}
