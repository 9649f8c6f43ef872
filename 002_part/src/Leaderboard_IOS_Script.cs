/*
 * Uploads the last game's results to Game Center leaderboards on iPhone and draws a bottom-centre
 * button that opens the leaderboard screen. Awake hooks the authentication and score-loaded
 * callbacks, and these set the shared status flag. Once status is true, Update calls
 * updateGameStatistics once per component lifetime. updateGameStatistics rebuilds the mode key
 * from PlayerPrefs and runs three update methods, each reporting a per-game PlayerPrefs value to
 * its leaderboard and then resetting that value so it is not reported again. OnDestroy unhooks the
 * callbacks and resets the same per-game values.
 */
using UnityEngine;
using UnionAssets.FLE;

public class Leaderboard_IOS_Script : MonoBehaviour {

	/// <summary>
	/// Drawn on the leaderboard button; replaced by leaderboard_img_enabled once a score-loaded
	/// event succeeds.
	/// </summary>
	public Texture leaderboard_img;
	public Texture leaderboard_img_enabled;

	/// <summary>
	/// Leaderboard identifiers passed to ReportScore; each mode key below reaches one of these
	/// through its upload method.
	/// </summary>
	string ENDLESS_ONEWAY_DAY_TITLE = "YOUR_LEADERBOARD_ID_ENDLESS_ONEWAY_DAY";
	string ENDLESS_ONEWAY_DESERT_TITLE = "YOUR_LEADERBOARD_ID_ENDLESS_ONEWAY_DESERT";
	string ENDLESS_ONEWAY_SNOW_TITLE = "YOUR_LEADERBOARD_ID_ENDLESS_ONEWAY_SNOW";
	string ENDLESS_ONEWAY_NIGHT_TITLE = "YOUR_LEADERBOARD_ID_ENDLESS_ONEWAY_NIGHT";
	string ENDLESS_ONEWAY_RAIN_TITLE = "YOUR_LEADERBOARD_ID_ENDLESS_ONEWAY_RAIN";

	string ENDLESS_TWOWAY_DAY_TITLE = "YOUR_LEADERBOARD_ID_ENDLESS_TWOWAY_DAY";
	string ENDLESS_TWOWAY_DESERT_TITLE = "YOUR_LEADERBOARD_ID_ENDLESS_TWOWAY_DESERT";
	string ENDLESS_TWOWAY_SNOW_TITLE = "YOUR_LEADERBOARD_ID_ENDLESS_TWOWAY_SNOW";
	string ENDLESS_TWOWAY_NIGHT_TITLE = "YOUR_LEADERBOARD_ID_ENDLESS_TWOWAY_NIGHT";
	string ENDLESS_TWOWAY_RAIN_TITLE = "YOUR_LEADERBOARD_ID_ENDLESS_TWOWAY_RAIN";

	string TIMETRIAL_ONEWAY_DAY_TITLE = "YOUR_LEADERBOARD_ID_TIMETRIAL_ONEWAY_DAY";
	string TIMETRIAL_ONEWAY_DESERT_TITLE = "YOUR_LEADERBOARD_ID_TIMETRIAL_ONEWAY_DESERT";
	string TIMETRIAL_ONEWAY_SNOW_TITLE = "YOUR_LEADERBOARD_ID_TIMETRIAL_ONEWAY_SNOW";
	string TIMETRIAL_ONEWAY_NIGHT_TITLE = "YOUR_LEADERBOARD_ID_TIMETRIAL_ONEWAY_NIGHT";
	string TIMETRIAL_ONEWAY_RAIN_TITLE = "YOUR_LEADERBOARD_ID_TIMETRIAL_ONEWAY_RAIN";

	string FASTEST100K_TITLE = "YOUR_LEADERBOARD_ID_FASTEST100K";
	string DAILYBONUS_SPEEDCASH_TITLE = "YOUR_LEADERBOARD_ID_DAILYBONUS_SPEEDCASH";

	/// <summary>
	/// PlayerPrefs key stems; they must equal the string updateGameStatistics builds from GameMode,
	/// DriveDirections and Atmosphere, or no branch in updateCurrentGameScore matches.
	/// </summary>
	string ENDLESS_ONEWAY_DAY = "Endless_1_Day_Highscore";
	string ENDLESS_ONEWAY_NIGHT = "Endless_1_Night_Highscore";
	string ENDLESS_ONEWAY_DESERT = "Endless_1_Desert_Highscore";
	string ENDLESS_ONEWAY_SNOW = "Endless_1_Snow_Highscore";
	string ENDLESS_ONEWAY_RAIN = "Endless_1_Rain_Highscore";

	string ENDLESS_TWOWAY_DAY = "Endless_2_Day_Highscore";
	string ENDLESS_TWOWAY_NIGHT = "Endless_2_Night_Highscore";
	string ENDLESS_TWOWAY_DESERT = "Endless_2_Desert_Highscore";
	string ENDLESS_TWOWAY_SNOW = "Endless_2_Snow_Highscore";
	string ENDLESS_TWOWAY_RAIN = "Endless_2_Rain_Highscore";

	string TIMETRIAL_ONEWAY_DAY = "TimeTrail_1_Day_Highscore";
	string TIMETRIAL_ONEWAY_NIGHT = "TimeTrail_1_Night_Highscore";
	string TIMETRIAL_ONEWAY_DESERT = "TimeTrail_1_Desert_Highscore";
	string TIMETRIAL_ONEWAY_SNOW = "TimeTrail_1_Snow_Highscore";
	string TIMETRIAL_ONEWAY_RAIN = "TimeTrail_1_Rain_Highscore";

	string FASTEST100K = "Fastest_100k_Time";
	/// <summary>
	/// The _CurrentGame keys hold the result of the last game that is still waiting to be reported.
	/// </summary>
	string FASTEST100K_CURRENTGAME = "Fastest_100k_Time_CurrentGame";

	string DAILYBONUS_SPEEDCASH = "DailyBonus_HighCash";
	string DAILYBONUS_SPEEDCASH_CURRENTGAME = "DailyBonus_HighCash_CurrentGame";

	/// <summary>
	/// Mode key such as Endless_1_Day_Highscore, set by updateGameStatistics and used to form the
	/// _CurrentGame key; while it is null the concatenation yields just _CurrentGame.
	/// </summary>
	string gameMode;

	/// <summary>
	/// True once the player is authenticated or a score load succeeded; every upload path checks
	/// it.
	/// </summary>
	bool status;

	/// <summary>
	/// Static, so GameCenterManager.init runs once per app session for all instances of this class.
	/// </summary>
	static bool IsInited = false;

	/// <summary>
	/// Guards Update so the statistics are uploaded at most once per component instance.
	/// </summary>
	bool uploadedScore;

	public void Awake() {
		
		GameCenterManager.Dispatcher.addEventListener("game_center_leaderboard_score_loaded", OnLeaderBoarScoreLoaded);
		GameCenterManager.OnAuthFinished += OnAuthFinished;
		// Reads the current authentication state so an already signed-in player does not depend on
		// a new OnAuthFinished event.
		status = GameCenterManager.IsPlayerAuthenticated;
		if(!IsInited) {
			
			GameCenterManager.init();
			IsInited = true;
		}

	}

	// Use this for initialization
	public void Start () {
		uploadedScore = false;
	}

	public void Update () {
		// Polled each frame because authentication completes asynchronously; the upload happens on
		// the first frame where status is true.
		if(!uploadedScore && status){
			updateGameStatistics();
			uploadedScore = true;
		}
	}

	void OnLeaderBoarScoreLoaded(CEvent e) {
		
		ISN_PlayerScoreLoadedResult result = e.data as ISN_PlayerScoreLoadedResult;
		// A successful load also counts as a usable Game Center session, so uploads are allowed
		// and the enabled texture is shown.
		if(result.IsSucceeded) {
			status = true;
			leaderboard_img = leaderboard_img_enabled;
		}
	}

	void OnPlayerScoreLoaded(ISN_PlayerScoreLoadedResult result) {
		if(result.IsSucceeded) {
			status = true;
		}
	}

	void OnAuthFinished(ISN_Result res) {
		if(res.IsSucceeded) {
			status = true;
		} else {
			status = false;
		}
	}

	void OnScoreSubmited(ISN_Result result) {
		// Unsubscribes first so the handler runs for one submission per subscription.
		GameCenterManager.OnScoreSubmitted -= OnScoreSubmited;
		
		if(result.IsSucceeded) {
			Debug.Log("Score Submited");
		} else {
			Debug.Log("Score Submit Failed");
		}
	}

	// Game Game Stat Updation
	public void updateGameStatistics(){
		// With nothing stored the defaults give Endless, 1 and Day, so gameMode becomes
		// Endless_1_Day_Highscore.
		string gameModeString = PlayerPrefs.GetString ("GameMode", "Endless");
		int driveDirection = PlayerPrefs.GetInt ("DriveDirections", 1);
		string atmosphereString = PlayerPrefs.GetString ("Atmosphere", "Day");

		gameMode = gameModeString + "_" + driveDirection + "_" + atmosphereString + "_Highscore";

		// gameMode must be set before these calls because updateCurrentGameScore uses it; each
		// method reads and resets only its own keys.
		updateCurrentGameScore ();
		updateCurrentGameDailyBonus ();
		updateCurrentGameFastFiveLacksScore ();

	}

	// EndLess Scores Uploading

	public void updateCurrentGameScore (){
		// Compares gameMode with each stem; a key with no matching branch, such as a two-way time
		// trial, reports nothing.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			if(status){
				if(gameMode == ENDLESS_ONEWAY_DAY){
					uploadEndlessOneWayDayScore();
				}
				else if(gameMode == ENDLESS_ONEWAY_NIGHT){
					uploadEndlessOneWayNightScore();
				}
				else if(gameMode == ENDLESS_ONEWAY_DESERT){
					uploadEndlessOneWayDesertScore();
				}
				else if(gameMode == ENDLESS_ONEWAY_RAIN){
					uploadEndlessOneWayRainScore();
				}
				else if(gameMode == ENDLESS_ONEWAY_SNOW){
					uploadEndlessOneWaySnowScore();
				}
                else if(gameMode == ENDLESS_TWOWAY_DAY){
                    uploadEndlessTwoWayDayScore();
                }
                else if(gameMode == ENDLESS_TWOWAY_NIGHT){
                    uploadEndlessTwoWayNightScore();
                }
                else if(gameMode == ENDLESS_TWOWAY_RAIN){
                    uploadEndlessTwoWayRainScore();
                }
                else if(gameMode == ENDLESS_TWOWAY_DESERT){
                    uploadEndlessTwoWayDesertScore();
                }
                else if(gameMode == ENDLESS_TWOWAY_SNOW){
                    uploadEndlessTwoWaySnowScore();
                }
                else if(gameMode == TIMETRIAL_ONEWAY_DAY){
                    uploadTimeTrialOneWayDayScore();
                }
                else if(gameMode == TIMETRIAL_ONEWAY_NIGHT){
                    uploadTimeTrialOneWayNightScore();
                }
                else if(gameMode == TIMETRIAL_ONEWAY_RAIN){
                    uploadTimeTrialOneWayRainScore();
                }
                else if(gameMode == TIMETRIAL_ONEWAY_DESERT){
                    uploadTimeTrialOneWayDesertScore();
                }
                else if(gameMode == TIMETRIAL_ONEWAY_SNOW){
                    uploadTimeTrialOneWaySnowScore();
                }
			}
		}
		// The reset runs outside both checks, so on other platforms or without authentication the
		// pending score is discarded rather than kept for later.
		PlayerPrefs.SetInt (gameMode + "_CurrentGame", 0);
	}

	/// <summary>
	/// Zero, which is both the default and the reset value, means no new score, so nothing is
	/// reported; the upload methods below follow the same pattern and differ only in the
	/// leaderboard identifier.
	/// </summary>
	public void uploadTimeTrialOneWayNightScore(){

		int score = PlayerPrefs.GetInt (gameMode + "_CurrentGame", 0);

		if(score > 0){
			GameCenterManager.ReportScore(score, TIMETRIAL_ONEWAY_NIGHT_TITLE);
		}
	}

	public void uploadTimeTrialOneWaySnowScore(){

		int score = PlayerPrefs.GetInt (gameMode + "_CurrentGame", 0);

		if(score > 0){
			GameCenterManager.ReportScore(score, TIMETRIAL_ONEWAY_SNOW_TITLE);
		}
	}

	public void uploadTimeTrialOneWayDesertScore(){

		int score = PlayerPrefs.GetInt (gameMode + "_CurrentGame", 0);

		if(score > 0){
			GameCenterManager.ReportScore(score, TIMETRIAL_ONEWAY_DESERT_TITLE);
		}
	}

	public void uploadTimeTrialOneWayRainScore(){

		int score = PlayerPrefs.GetInt (gameMode + "_CurrentGame", 0);

		if(score > 0){
			GameCenterManager.ReportScore(score, TIMETRIAL_ONEWAY_RAIN_TITLE);
		}
	}

	public void uploadTimeTrialOneWayDayScore(){

		int score = PlayerPrefs.GetInt (gameMode + "_CurrentGame", 0);

		if(score > 0){
			GameCenterManager.ReportScore(score, TIMETRIAL_ONEWAY_DAY_TITLE);
		}
	}

	public void uploadEndlessTwoWayNightScore(){

		int score = PlayerPrefs.GetInt (gameMode + "_CurrentGame", 0);

		if(score > 0){
			GameCenterManager.ReportScore(score, ENDLESS_TWOWAY_NIGHT_TITLE);
		}
	}

	public void uploadEndlessTwoWaySnowScore(){

		int score = PlayerPrefs.GetInt (gameMode + "_CurrentGame", 0);

		if(score > 0){
			GameCenterManager.ReportScore(score, ENDLESS_TWOWAY_SNOW_TITLE);
		}
	}

	public void uploadEndlessTwoWayDesertScore(){

		int score = PlayerPrefs.GetInt (gameMode + "_CurrentGame", 0);

		if(score > 0){
			GameCenterManager.ReportScore(score, ENDLESS_TWOWAY_DESERT_TITLE);
		}
	}

	public void uploadEndlessTwoWayRainScore(){

		int score = PlayerPrefs.GetInt (gameMode + "_CurrentGame", 0);

		if(score > 0){
			GameCenterManager.ReportScore(score, ENDLESS_TWOWAY_RAIN_TITLE);
		}
	}

	public void uploadEndlessTwoWayDayScore(){

		int score = PlayerPrefs.GetInt (gameMode + "_CurrentGame", 0);

		if(score > 0){
			GameCenterManager.ReportScore(score, ENDLESS_TWOWAY_DAY_TITLE);
		}
	}

	public void uploadEndlessOneWayNightScore(){

		int score = PlayerPrefs.GetInt (gameMode + "_CurrentGame", 0);

		if(score > 0){
			GameCenterManager.ReportScore(score, ENDLESS_ONEWAY_NIGHT_TITLE);
		}
	}

	public void uploadEndlessOneWaySnowScore(){

		int score = PlayerPrefs.GetInt (gameMode + "_CurrentGame", 0);

		if(score > 0){
			GameCenterManager.ReportScore(score, ENDLESS_ONEWAY_SNOW_TITLE);
		}
	}

	public void uploadEndlessOneWayDesertScore(){

		int score = PlayerPrefs.GetInt (gameMode + "_CurrentGame", 0);

		if(score > 0){
			GameCenterManager.ReportScore(score, ENDLESS_ONEWAY_DESERT_TITLE);
		}
	}

	public void uploadEndlessOneWayDayScore(){

		int score = PlayerPrefs.GetInt (gameMode + "_CurrentGame", 0);

		if(score > 0){
			GameCenterManager.ReportScore(score, ENDLESS_ONEWAY_DAY_TITLE);
		}
	}

	public void uploadEndlessOneWayRainScore(){

		int score = PlayerPrefs.GetInt (gameMode + "_CurrentGame", 0);

		if(score > 0){
			GameCenterManager.ReportScore(score, ENDLESS_ONEWAY_RAIN_TITLE);
		}
	}

	public void uploadDailyBonusCash(){

		int cash = PlayerPrefs.GetInt(DAILYBONUS_SPEEDCASH_CURRENTGAME, 0);
		int highCash = PlayerPrefs.GetInt(DAILYBONUS_SPEEDCASH, 0);
		long currentGameCash = cash;

		if(currentGameCash > 0){
			// Integer division by one million: 2,500,000 cash is reported as 2, and any amount
			// under one million is reported as 0.
			currentGameCash = currentGameCash / (long)1000000;
			GameCenterManager.ReportScore(currentGameCash, DAILYBONUS_SPEEDCASH_TITLE);
		}

	}

	public void uploadFast100kTime(){
		
		// 360000000 is both the default and the reset value and marks that no time was recorded;
		// it is read as an int and then widened to long.
		long speedFiveLacksTime = PlayerPrefs.GetInt(FASTEST100K_CURRENTGAME , 360000000);
		long speedFiveLacksTimeTest = PlayerPrefs.GetInt (FASTEST100K, 360000000);
		long currentGameSpeedFiveLacksTime = speedFiveLacksTime;

		// Only a time below the marker is reported, after integer division by 1000: 95,400 becomes
		// 95.
		if(currentGameSpeedFiveLacksTime < 360000000){
			currentGameSpeedFiveLacksTime = currentGameSpeedFiveLacksTime / (long)1000;
			GameCenterManager.ReportScore (currentGameSpeedFiveLacksTime, FASTEST100K_TITLE);
		}
			
	}

	public void updateCurrentGameDailyBonus(){
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			if(status){
				uploadDailyBonusCash();
			}
		}
		// The reset happens even when nothing was uploaded, so the pending cash is never reported
		// twice.
		PlayerPrefs.SetInt (DAILYBONUS_SPEEDCASH_CURRENTGAME, 0);
	}

	public void updateCurrentGameFastFiveLacksScore(){
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			if(status){
				uploadFast100kTime();
			}
		}
		// Restores the no-time marker that uploadFast100kTime tests against.
		PlayerPrefs.SetInt (FASTEST100K_CURRENTGAME, 360000000);
	}


	// Leaderboard User Interface Shown on Game Over

	void showLeaderBoardUI(){
		GameCenterManager.ShowLeaderboards();
	}


	void OnGUI (){
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			// A clear background leaves only the texture visible on the button.
			GUI.backgroundColor = Color.clear;

			// Square button sized at 10% of screen height; on a 1920x1080 screen it is 108 pixels,
			// with its top at 972 and its left edge at 960 - 54 = 906, so it sits flush with the
			// bottom edge and centred.
			int fourButtonSize = (int)(Screen.height * 0.1);

			float fourButtonTopBreak = Screen.height - fourButtonSize;
			float fourButtonLeftBreak = Screen.width / 2 - fourButtonSize / 2;

			if (GUI.Button (new Rect (fourButtonLeftBreak, fourButtonTopBreak, fourButtonSize, fourButtonSize), leaderboard_img)) {
				showLeaderBoardUI ();
			}
		}
	}

	void OnDestroy(){
		GameCenterManager.Dispatcher.removeEventListener("game_center_leaderboard_score_loaded", OnLeaderBoarScoreLoaded);
		GameCenterManager.OnAuthFinished -= OnAuthFinished;
		// Clears the pending values so a result not uploaded during this object's lifetime is not
		// reported later.
		PlayerPrefs.SetInt (FASTEST100K_CURRENTGAME, 360000000);
		PlayerPrefs.SetInt (DAILYBONUS_SPEEDCASH_CURRENTGAME, 0);
		PlayerPrefs.SetInt (gameMode + "_CurrentGame", 0);
	}
}
