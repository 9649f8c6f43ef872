using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class LeaderBoard_Andorid_Script_Home : MonoBehaviour {

	//DB contants.
	private string FASTEST100K_CURRENTGAME = "Fastest_100k_Time_CurrentGame";
	
	private string DAILYBONUS_SPEEDCASH_CURRENTGAME = "DailyBonus_HighCash_CurrentGame";
	private string gameMode;
	#if UNITY_ANDROID
	public Sprite leaderboard_img_enabled;
	public Image leaderboard_img;
	#endif
	private bool status;
	private AN_PlusButton PlusButton;

	public void Awake() {
		#if UNITY_ANDROID
		SA_Singleton <GooglePlayConnection>.instance.connect();
		#endif
	}

	public void Start() {

		string gameName = PlayerPrefs.GetString("GameMode", "Endless");
		int driveDirections = PlayerPrefs.GetInt("DriveDirections", 1);
		string atmosphere = PlayerPrefs.GetString("Atmosphere", "Day");
		this.gameMode =  gameName + "_" + driveDirections + "_" + atmosphere + "_Highscore";

		
		PlusButton = new AN_PlusButton(
		                               "https://plus.google.com/YOUR_PAGE_ID",    //replace with your id
		                               AN_PlusBtnSize.SIZE_TALL, 
		                               AN_PlusBtnAnnotation.ANNOTATION_BUBBLE
		                               );
		
		int x = (int)(Screen.width * 0.10938000000000003);
		int y = (int)(Screen.height * 0.7500f); 
		PlusButton.Show();
		PlusButton.SetPosition(x,y);
	}

	public void enableLeaderboard() {
		PlayerPrefs.SetInt("leaderboard_enabled",1);
		#if UNITY_ANDROID
		SA_Singleton <GooglePlayConnection>.instance.connect();
		#endif
	}

	
	public void Update(){
		#if UNITY_ANDROID
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED && !status) {
			status = true;
			leaderboard_img.sprite = leaderboard_img_enabled;

			savePlayerIconUrl();
		}
		#endif
		
	}

	#if UNITY_ANDROID
	public void savePlayerIconUrl() {
		GooglePlayerTemplate player = GooglePlayManager.instance.player;
		PlayerPrefs.SetString("GooglePlayerIconUrl",player.iconImageUrl);
		// Save player name on the device
		PlayerPrefs.SetString("PlayerDisplayName",player.name);
	}

	private void SaveTextureToFile(Texture2D texture, string filename)
	{
		
		// Create the target folder if not yet created.
		string path = "/sdcard/DranoNia/";
		if (!Directory.Exists(path)) {
			Directory.CreateDirectory(path);
		}

		if(File.Exists(path+filename))
		{
			File.Delete(path+filename);
		}
		byte[] texBytes;
		Texture2D tempTexture = texture;
		tempTexture.Apply();
		texBytes = tempTexture.EncodeToPNG();

		File.WriteAllBytes(path+filename,texBytes);

	}
	#endif

	public void leaderboardButtonClicked() {
		showLeaderBoardUI();
	}

	private void showLeaderBoardUI() {
		GooglePlayManager.instance.ShowLeaderBoardsUI();
	}

	void OnDestroy() { 
		// Reset the leaderboard values.
		PlayerPrefs.SetInt(FASTEST100K_CURRENTGAME, 360000000);
		PlayerPrefs.SetInt(DAILYBONUS_SPEEDCASH_CURRENTGAME, 0);
		PlayerPrefs.SetInt(this.gameMode + "_CurrentGame", 0);
		PlusButton.Hide();
		#if UNITY_ANDROID
		if (status) {
			SA_Singleton <GooglePlayConnection>.instance.disconnect();
		}
		#endif
	}

}
