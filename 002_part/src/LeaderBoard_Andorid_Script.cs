using UnityEngine;

public class LeaderBoard_Andorid_Script : MonoBehaviour {

	//Score for leaderboards constants.
	private string ENDLESS_ONEWAY_DAY_TITLE = "leaderboard_endless_one_way_day";
	private string ENDLESS_ONEWAY_NIGHT_TITLE = "leaderboard_endless_one_way_night";
	private string ENDLESS_ONEWAY_DESERT_TITLE = "leaderboard_endless_one_way_desert";
	private string ENDLESS_ONEWAY_SNOW_TITLE = "leaderboard_endless_one_way_snow";
	private string ENDLESS_ONEWAY_RAIN_TITLE = "leaderboard_endless_one_way_rain";

	private string ENDLESS_TWOWAY_DAY_TITLE = "leaderboard_endless_two_way_day";
	private string ENDLESS_TWOWAY_NIGHT_TITLE = "leaderboard_endless_two_way_night";
	private string ENDLESS_TWOWAY_DESERT_TITLE = "leaderboard_endless_two_way_desert";
	private string ENDLESS_TWOWAY_SNOW_TITLE = "leaderboard_endless_two_way_snow";
	private string ENDLESS_TWOWAY_RAIN_TITLE = "leaderboard_endless_two_way_rain";

	private string TIMETRIAL_ONEWAY_DAY_TITLE="leaderboard_time_trial_day";
	private string TIMETRIAL_ONEWAY_NIGHT_TITLE="leaderboard_time_trial_night";
	private string TIMETRIAL_ONEWAY_DESERT_TITLE="leaderboard_time_trial_desert";
	private string TIMETRIAL_ONEWAY_SNOW_TITLE="leaderboard_time_trial_snow";
	private string TIMETRIAL_ONEWAY_RAIN_TITLE="leaderboard_time_trial_rain";


	private string FASTEST100K_TITLE = "leaderboard_fastest_100000_score";

	private string DAILYBONUS_SPEEDCASH_TITLE = "leaderboard_daily_bonus_speed_cash";

	//DB contants.
	private string ENDLESS_ONEWAY_DAY = "Endless_1_Day_Highscore";
	private string ENDLESS_ONEWAY_NIGHT = "Endless_1_Night_Highscore";
	private string ENDLESS_ONEWAY_DESERT = "Endless_1_Desert_Highscore";
	private string ENDLESS_ONEWAY_SNOW = "Endless_1_Snow_Highscore";
	private string ENDLESS_ONEWAY_RAIN = "Endless_1_Rain_Highscore";

	private string ENDLESS_TWOWAY_DAY = "Endless_2_Day_Highscore";
	private string ENDLESS_TWOWAY_NIGHT = "Endless_2_Night_Highscore";
	private string ENDLESS_TWOWAY_DESERT = "Endless_2_Desert_Highscore";
	private string ENDLESS_TWOWAY_SNOW = "Endless_2_Snow_Highscore";
	private string ENDLESS_TWOWAY_RAIN = "Endless_2_Rain_Highscore";

	private string TIMETRIAL_ONEWAY_DAY = "TimeTrail_1_Day_Highscore";
	private string TIMETRIAL_ONEWAY_NIGHT = "TimeTrail_1_Night_Highscore";
	private string TIMETRIAL_ONEWAY_DESERT = "TimeTrail_1_Desert_Highscore";
	private string TIMETRIAL_ONEWAY_SNOW = "TimeTrail_1_Snow_Highscore";
	private string TIMETRIAL_ONEWAY_RAIN = "TimeTrail_1_Rain_Highscore";


	private string FASTEST100K= "Fastest_100k_Time";
	private string FASTEST100K_CURRENTGAME = "Fastest_100k_Time_CurrentGame";

	private string DAILYBONUS_SPEEDCASH = "DailyBonus_HighCash";
	private string DAILYBONUS_SPEEDCASH_CURRENTGAME = "DailyBonus_HighCash_CurrentGame";

	private string gameMode;

	public Texture leaderboard_img_disabled;
	public Texture leaderboard_img_enabled;
	public Texture leaderboard_img;
	private bool uploadedScore;
	private int leaderboard_enabled;

	public void Awake() {
		leaderboard_enabled = PlayerPrefs.GetInt("leaderboard_enabled",0);

		if (leaderboard_enabled == 1) {
			leaderboard_img = leaderboard_img_enabled;
			#if UNITY_ANDROID
			SA_Singleton <GooglePlayConnection>.instance.connect();
			#endif
		}
	}

	public void Start() {
		uploadedScore = false;
	}

	public void Update() {
		if (leaderboard_enabled == 1 && GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED && !uploadedScore) {
			leaderboard_img = leaderboard_img_enabled;
			updateGameStatistics();
			uploadedScore = true;
		} 
	}

	public void updateGameStatistics() {

		string gameName = PlayerPrefs.GetString("GameMode", "Endless");
		int driveDirections = PlayerPrefs.GetInt("DriveDirections", 1);
		string atmosphere = PlayerPrefs.GetString("Atmosphere", "Day");
		this.gameMode =  gameName + "_" + driveDirections + "_" + atmosphere + "_Highscore";
		
		// Uploading Game Statistics & highscores.
		updateCurrentGameScore();
		updateCurrentGameDailyBonus();
		updateCurrentGameFastFiveLacksScore();
	}

	public void updateCurrentGameScore() {

		#if UNITY_ANDROID
		if (Application.platform == RuntimePlatform.Android && GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			
			// Got to upload vauses to the leaderboard.
			if (this.gameMode == ENDLESS_ONEWAY_DAY) {
				uploadEndlessOneWayDayScore();
			} else if (this.gameMode == ENDLESS_ONEWAY_NIGHT) {
				uploadEndlessOneWayNightScore();
			}  else if (this.gameMode == ENDLESS_ONEWAY_RAIN) {
				uploadEndlessOneWayRainScore();
			} else if (this.gameMode == ENDLESS_ONEWAY_DESERT) {
				uploadEndlessOneWayDesertScore();
			} else if (this.gameMode == ENDLESS_ONEWAY_SNOW) {
				uploadEndlessOneWaySnowScore();
			} else if (this.gameMode == ENDLESS_TWOWAY_DAY) {
				uploadEndlessTwoWayDayScore();
			} else if (this.gameMode == ENDLESS_TWOWAY_NIGHT) {
				uploadEndlessTwoWayNightScore();
			}  else if (this.gameMode == ENDLESS_TWOWAY_RAIN) {
				uploadEndlessTwoWayRainScore();
			} else if (this.gameMode == ENDLESS_TWOWAY_DESERT) {
				uploadEndlessTwoWayDesertScore();
			} else if (this.gameMode == ENDLESS_TWOWAY_SNOW) {
				uploadEndlessTwoWaySnowScore();
			}else if (this.gameMode == TIMETRIAL_ONEWAY_DAY) {
				uploadTimeTrialOneWayDayScore();
			} else if (this.gameMode == TIMETRIAL_ONEWAY_NIGHT) {
				uploadTimeTrialOneWayNightScore();
			}  else if (this.gameMode == TIMETRIAL_ONEWAY_DESERT) {
				uploadTimeTrialOneWayDesertScore();
			} else if (this.gameMode == TIMETRIAL_ONEWAY_RAIN) {
				uploadTimeTrialOneWayRainScore();
			} else if (this.gameMode == TIMETRIAL_ONEWAY_DESERT) {
				uploadTimeTrialOneWayDesertScore();
			} else if (this.gameMode == TIMETRIAL_ONEWAY_SNOW) {
				uploadTimeTrialOneWaySnowScore();
			}
		}
		#endif

		// Reset current game mode.
		PlayerPrefs.SetInt(this.gameMode + "_CurrentGame", 0);
	}

	public void uploadTimeTrialOneWayNightScore() {
		int curRunScore = PlayerPrefs.GetInt(this.gameMode + "_CurrentGame", 0);
		if (curRunScore > 0) {
			#if UNITY_ANDROID
			GooglePlayManager.instance.SubmitScore(TIMETRIAL_ONEWAY_NIGHT_TITLE, curRunScore);
			#endif
		}
	}
	
	public void uploadTimeTrialOneWayDayScore() {
		int curRunScore = PlayerPrefs.GetInt(this.gameMode + "_CurrentGame", 0);
		if (curRunScore > 0) {
			#if UNITY_ANDROID
			GooglePlayManager.instance.SubmitScore(TIMETRIAL_ONEWAY_DAY_TITLE, curRunScore);
			#endif
		}
	}

	public void uploadTimeTrialOneWayRainScore() {
		int curRunScore = PlayerPrefs.GetInt(this.gameMode + "_CurrentGame", 0);
		if (curRunScore > 0) {
			#if UNITY_ANDROID
			GooglePlayManager.instance.SubmitScore(TIMETRIAL_ONEWAY_RAIN_TITLE, curRunScore);
			#endif
		}
	}

	public void uploadTimeTrialOneWayDesertScore() {
		int curRunScore = PlayerPrefs.GetInt(this.gameMode + "_CurrentGame", 0);
		if (curRunScore > 0) {
			#if UNITY_ANDROID
			GooglePlayManager.instance.SubmitScore(TIMETRIAL_ONEWAY_DESERT_TITLE, curRunScore);
			#endif
		}
	}

	public void uploadTimeTrialOneWaySnowScore() {
		int curRunScore = PlayerPrefs.GetInt(this.gameMode + "_CurrentGame", 0);
		if (curRunScore > 0) {
			#if UNITY_ANDROID
			GooglePlayManager.instance.SubmitScore(TIMETRIAL_ONEWAY_SNOW_TITLE, curRunScore);
			#endif
		}
	}


	public void uploadEndlessTwoWayNightScore() {
		int curRunScore = PlayerPrefs.GetInt(this.gameMode + "_CurrentGame", 0);
		if (curRunScore > 0) {
			#if UNITY_ANDROID
			GooglePlayManager.instance.SubmitScore(ENDLESS_TWOWAY_NIGHT_TITLE, curRunScore);
			#endif
		}
	}
	
	public void uploadEndlessTwoWayDayScore() {
		int curRunScore = PlayerPrefs.GetInt(this.gameMode + "_CurrentGame", 0);
		if (curRunScore > 0) {
			#if UNITY_ANDROID
			GooglePlayManager.instance.SubmitScore(ENDLESS_TWOWAY_DAY_TITLE, curRunScore);
			#endif
		}
	}

	public void uploadEndlessTwoWayRainScore() {
		int curRunScore = PlayerPrefs.GetInt(this.gameMode + "_CurrentGame", 0);
		if (curRunScore > 0) {
			#if UNITY_ANDROID
			GooglePlayManager.instance.SubmitScore(ENDLESS_TWOWAY_RAIN_TITLE, curRunScore);
			#endif
		}
	}

	public void uploadEndlessTwoWayDesertScore() {
		int curRunScore = PlayerPrefs.GetInt(this.gameMode + "_CurrentGame", 0);
		if (curRunScore > 0) {
			#if UNITY_ANDROID
			GooglePlayManager.instance.SubmitScore(ENDLESS_TWOWAY_DESERT_TITLE, curRunScore);
			#endif
		}
	}

	public void uploadEndlessTwoWaySnowScore() {
		int curRunScore = PlayerPrefs.GetInt(this.gameMode + "_CurrentGame", 0);
		if (curRunScore > 0) {
			#if UNITY_ANDROID
			GooglePlayManager.instance.SubmitScore(ENDLESS_TWOWAY_SNOW_TITLE, curRunScore);
			#endif
		}
	}

	public void uploadEndlessOneWayNightScore() {
		int curRunScore = PlayerPrefs.GetInt(this.gameMode + "_CurrentGame", 0);
		if (curRunScore > 0) {
			#if UNITY_ANDROID
			GooglePlayManager.instance.SubmitScore(ENDLESS_ONEWAY_NIGHT_TITLE, curRunScore);
			#endif
		}
	}

	public void uploadEndlessOneWayDayScore() {
		int curRunScore = PlayerPrefs.GetInt(this.gameMode + "_CurrentGame", 0);
		if (curRunScore > 0) {
			#if UNITY_ANDROID
			GooglePlayManager.instance.SubmitScore(ENDLESS_ONEWAY_DAY_TITLE, curRunScore);
			#endif
		}
	}

	public void uploadEndlessOneWayRainScore() {
		int curRunScore = PlayerPrefs.GetInt(this.gameMode + "_CurrentGame", 0);
		if (curRunScore > 0) {
			#if UNITY_ANDROID
			GooglePlayManager.instance.SubmitScore(ENDLESS_ONEWAY_RAIN_TITLE, curRunScore);
			#endif
		}
	}

	public void uploadEndlessOneWayDesertScore() {
		int curRunScore = PlayerPrefs.GetInt(this.gameMode + "_CurrentGame", 0);
		if (curRunScore > 0) {
			#if UNITY_ANDROID
			GooglePlayManager.instance.SubmitScore(ENDLESS_ONEWAY_DESERT_TITLE, curRunScore);
			#endif
		}
	}

	public void uploadEndlessOneWaySnowScore() {
		int curRunScore = PlayerPrefs.GetInt(this.gameMode + "_CurrentGame", 0);
		if (curRunScore > 0) {
			#if UNITY_ANDROID
			GooglePlayManager.instance.SubmitScore(ENDLESS_ONEWAY_SNOW_TITLE, curRunScore);
			#endif
		}
	}

	public void uploadDailyBonusCash() {
		int dailyBonusCash = PlayerPrefs.GetInt(DAILYBONUS_SPEEDCASH_CURRENTGAME, 0);
		if (dailyBonusCash > 0) {
			#if UNITY_ANDROID
			GooglePlayManager.instance.SubmitScore(DAILYBONUS_SPEEDCASH_TITLE, dailyBonusCash);
			#endif
		}
	}

	public void uploadFast100kTime() {
		long first100kScoreTime = (long)PlayerPrefs.GetInt(FASTEST100K_CURRENTGAME, 360000000);
		if (first100kScoreTime < 360000000) {
			#if UNITY_ANDROID
			GooglePlayManager.instance.SubmitScore(FASTEST100K_TITLE, first100kScoreTime);
			#endif
		}
	}

	public void updateCurrentGameDailyBonus() {
		#if UNITY_ANDROID
		if (Application.platform == RuntimePlatform.Android && GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			uploadDailyBonusCash();
		}
		#endif
		PlayerPrefs.SetInt(DAILYBONUS_SPEEDCASH_CURRENTGAME,0);
	}

	public void updateCurrentGameFastFiveLacksScore() {
		#if UNITY_ANDROID
		if (Application.platform == RuntimePlatform.Android && GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			uploadFast100kTime();
		}
		#endif
		PlayerPrefs.SetInt(FASTEST100K_CURRENTGAME, 360000000);
	}

	#if UNITY_ANDROID
	private void showLeaderBoardUI() {
		GooglePlayManager.instance.ShowLeaderBoardsUI();
	}
	#endif
	public void enableLeaderboard() {
		PlayerPrefs.SetInt("leaderboard_enabled",1);
		leaderboard_enabled = 1;
		#if UNITY_ANDROID
		SA_Singleton <GooglePlayConnection>.instance.connect();
		#endif
	}

	void OnGUI() {
		#if UNITY_EDITOR_WIN || UNITY_EDITOR_OSX || UNITY_IPHONE
		return;
		#endif
		if (Application.platform != RuntimePlatform.Android)  {
			return; 
		}
		
		//Current Geom.
		GUI.backgroundColor = Color.clear;
		int buttom_size = (int)(Screen.height*0.1);
		if(GUI.Button(new Rect(Screen.width/2 - buttom_size/2,Screen.height-buttom_size,buttom_size,buttom_size), leaderboard_img)) {
			#if UNITY_ANDROID
			if (leaderboard_enabled == 0) {
				enableLeaderboard();
			} else {
				GooglePlayConnection.instance.connect();
				showLeaderBoardUI();
			}
			#endif

		}
	}

	

	void OnDestroy() {
		// Reset the leaderboard values.
		PlayerPrefs.SetInt(FASTEST100K_CURRENTGAME, 360000000);
		PlayerPrefs.SetInt(DAILYBONUS_SPEEDCASH_CURRENTGAME, 0);
		PlayerPrefs.SetInt(this.gameMode + "_CurrentGame", 0);
		if (leaderboard_enabled == 1) {
			#if UNITY_ANDROID
			SA_Singleton <GooglePlayConnection>.instance.disconnect();
			#endif
		}
	}
}
