/*
 * Runs the in-race HUD: the pause, options and resume flow, the speed readout, and two progress
 * bars that show how far one car leads the other. Pausing sets Time.timeScale to 0. Resuming
 * starts a 3-second countdown in real time, and Update re-enables the controls when it ends. The
 * bars and speed update only while neither win flag on the vehicle script is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineGame_Script : MonoBehaviour {
	/// <summary>
	/// Length of the resume countdown in real seconds.
	/// </summary>
	int resumecount = 3;
	public GameObject pauseBtn_GO;
	public GameObject inputController_GO;

	VehicleController_OnlineScript vehicleScript;
	
	GameObject transparent_back_obj;
	public GameObject transparent_back;
	
	//flag value
	public bool gamePaused = false;	
	
	bool showPauseMenu = false;
	public GameObject speed_GO;
	public Text speed_text;
	/// <summary>
	/// realtimeSinceStartup when resume was pressed; 0 means no countdown is pending.
	/// </summary>
	float RESUME_BASETIME;
	
	public GameObject pauseMenu_Obj;
	public GameObject optionsMenu_Obj;
	bool showOptionsMenu = false;	
	
	
	
	public GameObject menu_music;
	
	public Image opponentBar;
	public Image playerBar;
	
	/*private properties*/
	GameObject player_GO;
	private float opponentDist, fillFactor;
	/// <summary>
	/// Lead distance that fills a bar completely.
	/// </summary>
	float MAXDISTANCE = 500f;

	/*Start function*/
	void Start()
	{
		/*get the player game object*/
		player_GO = GameObject.FindGameObjectWithTag("Car") as GameObject;
		// Expects a "Car"-tagged object carrying the vehicle script to exist when Start runs.
		vehicleScript = player_GO.GetComponent<VehicleController_OnlineScript>();
	}
	
	/// <summary>
	/// Uses realtimeSinceStartup because Time.timeScale is 0 until the countdown ends.
	/// </summary>
	void Update()
	{
		/*the race goes on resumecount seconds of real time after resume; game time stands still while paused*/
		if( (RESUME_BASETIME > 0) && (Time.realtimeSinceStartup - RESUME_BASETIME >= resumecount) )
		{
			RESUME_BASETIME = 0;
			gamePaused = false;
			Time.timeScale = 1;
			inputController_GO.SetActive(true);
			// Reverses the zero scale set in hideScoreBoard.
			inputController_GO.transform.localScale = Vector3.one;
			speed_GO.SetActive(true);
			pauseBtn_GO.SetActive(true);
		}
		/*update the progress while playing only*/
		if( (vehicleScript.playerWon == false) && (vehicleScript.opponentWon == false) )
		{
			/*check the distance with opponent player. if opponent is leading then opponent is moving in right otherwise left direction*/
			opponentDist = vehicleScript.opponentDistance;
			//clamp the value between (-MAXDISTANCE, MAXDISTANCE);
			opponentDist = Mathf.Clamp(opponentDist, -MAXDISTANCE, MAXDISTANCE);
			//fill factor
			fillFactor = opponentDist / MAXDISTANCE;
			
			// A lead of 250 gives a fill of 250/500 = 0.5; a negative lead gives a negative fill,
			// which fillAmount keeps at 0.
			if(vehicleScript.leading == true) //if player is leading then player side progress will increment
			{
				playerBar.fillAmount = fillFactor;
				opponentBar.fillAmount = 0;
			}
			else //else opponent progress will increment
			{
				playerBar.fillAmount = 0;
				opponentBar.fillAmount = fillFactor;
			}
			speed_text.text = vehicleScript.currentSpeed + "Kmph";
		}
	}
	
	
	
	public void pauseButtonClicked()
	{
		inputController_GO.SetActive(false);
		destroyGameMusic();
		vehicleScript.destroyGameSound();
		transparent_back_obj = (GameObject)Instantiate(transparent_back, new Vector3(0f,0f,-20f), Quaternion.identity);
		gamePaused = true;
		pauseBtn_GO.SetActive(false);
		showPauseMenu = true;
		pauseMenu_Obj.SetActive(true);
		hideScoreBoard();
		// timeScale is set last, after the music and menu changes.
		Time.timeScale=0;
	}
	
	/// <summary>
	/// Freezes the race like a pause but shows no menu, and clearing RESUME_BASETIME cancels any
	/// countdown in progress.
	/// </summary>
	public void hideAllControls()
	{
		inputController_GO.SetActive(false);
		destroyGameMusic();
		vehicleScript.destroyGameSound();
		gamePaused = true;
		hideScoreBoard();
		pauseBtn_GO.SetActive(false);
		Time.timeScale=0;
		RESUME_BASETIME = 0;
	}
	
	/// <summary>
	/// Does not restore time itself; Update does that once the countdown ends.
	/// </summary>
	public void resumeButtonClicked()
	{
		resumecount = 3;
		Destroy(transparent_back_obj);
		transparent_back_obj.GetComponent<GUITexture>().enabled = false;
		RESUME_BASETIME = Time.realtimeSinceStartup;
		showPauseMenu = false;
		pauseMenu_Obj.SetActive(false);
		
		showOptionsMenu = false;
	    optionsMenu_Obj.SetActive(false);
	    
	}	
	
	public void optionsButtonClicked()
	{
		showPauseMenu = false;
		pauseMenu_Obj.SetActive(false);
	    
	    showOptionsMenu = true;
		optionsMenu_Obj.SetActive(true);
	}	
	
	public void menuButtonClicked()
	{
		// Restores the time scale before leaving so the next scene does not start frozen.
		Time.timeScale = 1;
		checkAndCreateMenuMusic();
		destroyGameMusic();
		vehicleScript.destroyGameSound();
		// The loading scene reads this pref to choose which scene to load next.
		PlayerPrefs.SetString("LoadLevel", "CarUpgrade");
        Application.LoadLevel("Loading");
	}	
	
	void checkAndCreateMenuMusic()
	{
		if(PlayerPrefs.GetInt("GameMusic",1) == 1)
		{
			GameObject[] menuMusicArray = GameObject.FindGameObjectsWithTag("MenuMusic");
			if(menuMusicArray.Length < 1)
			{
				Instantiate(menu_music, new Vector3(0f,0f,0f), Quaternion.identity);
			}
		}	
	}
	
	/*destroying game music*/	
	void destroyGameMusic()
	{
		// Runs only when the music pref is on.
		if(PlayerPrefs.GetInt("GameMusic",1) == 1)
		{
			//game music
			GameObject[] gameMusicArray = GameObject.FindGameObjectsWithTag("GameMusic");
			for(int i = 0; i < gameMusicArray.Length; i++)
			{
				Destroy(gameMusicArray[i]);
			}
			//for rain
			GameObject[] rainMusicArray = GameObject.FindGameObjectsWithTag("RainStrom");
			for(int i = 0; i < rainMusicArray.Length; i++)
			{
				Destroy(rainMusicArray[i]);
			}
		}
	}
	
	void hideScoreBoard()
	{
		speed_GO.SetActive(false);
		// Hides the input controls by scaling them to zero instead of deactivating them.
		inputController_GO.transform.localScale = Vector3.zero;
	}
}
