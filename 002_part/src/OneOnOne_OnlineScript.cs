using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// End-of-match screen for one-on-one. It sets the result texts and settles the bet into
/// "TotalCoins".
/// </summary>
public class OneOnOne_OnlineScript : MonoBehaviour {
    
    public Text gameover_totalgamecoins;
    public Text OneOnOneStatus_titile;
    public Text OneOnOne_mess;
    public Text OneOnOne_cash;
    public Text quit_text;
    
    public GameObject transparent_back;
    public GameObject menu_music; 
    
    private string androidMode;
    private string gameType = "Online";
        
    void Awake () 
    {
        gameType = PlayerPrefs.GetString("GameType","Offline");
        androidMode = PlayerPrefs.GetString("AndroidMode", "Google");
    }
    
    /*shows the result of the one on one game*/
    public void GetAndShowResult(bool gamestatus, bool connectionStatus, bool carCrashed)
    {
        //new transparent object
        GameObject tempTransparentBck = (GameObject) Instantiate(transparent_back, new Vector3(0f,0f,-10f), Quaternion.identity);
        
        //adding coins to total coins
        addCoinsToTotalCoins(gamestatus, connectionStatus, carCrashed);
        
        //set the gameover buttons text
        setQuitAndRestartPosition();
    }
    
    /*This function sets the quit button text*/
    void setQuitAndRestartPosition()
    {
        quit_text.text = Language.Get("QUIT");
              
    }
    
    /*adding coins to total coins*/
    void addCoinsToTotalCoins(bool gamestatus, bool connectionStatus, bool carCrashed)
    {
        int mCoins = PlayerPrefs.GetInt("TotalCoins", 0);
        int bet_Coins = PlayerPrefs.GetInt("BetAmount", 0);
        
        string result_title = string.Empty;
        /*You won versus title when both players are connected and no car crashed*/
        if(gamestatus == true && connectionStatus == true && carCrashed == false)
            result_title = Language.Get("YOU_WON") +" !!!";
        /*Opponent crashed title when both players are connected and opponent crashed one car*/    
        else if(gamestatus == true && connectionStatus == true && carCrashed == true)
            result_title = Language.Get("OPPONENT_CRASHED") +" !!!";  
        /*You lose versus title when both players are connected and you lost*/    
        else if(gamestatus == false && connectionStatus == true)
            result_title = Language.Get("YOU_LOSE") +" !!!";
        /*Opponent forfeit title when your are the winner but opponent connection lost.*/
        else if(gamestatus == true && connectionStatus == false)
            result_title = Language.Get("OPPONENT_CONNECTION_LOST") +" !!!";
        /*You Lost connection title when you are the loser and your connection has lost */    
        else if(gamestatus == false && connectionStatus == false)
            result_title = Language.Get("YOU_LOST_CONNECTION") +" !!!";
        
        
        /*If both players are connected then we show the versus game outcome with cash*/
        if(connectionStatus == true && gamestatus == true)
        {
			OneOnOneStatus_titile.text = result_title;
            OneOnOne_mess.text = "★★★ "+ Language.Get("CASH_WON") +" ★★★";
            // A win pays twice the bet, e.g. a bet of 100 shows 200 and adds 200 to the total.
            bet_Coins = 2 * bet_Coins;
            OneOnOne_cash.text = string.Empty + bet_Coins;
            /*as connection established betamount is added into total coins*/
            mCoins += bet_Coins;
        }
        /*If both players are connected but you lost then we show the loser title and bet amount*/
        else if(connectionStatus == true && gamestatus == false)
        {
			// A loss leaves TotalCoins unchanged here and only shows the bet as "-100".
			OneOnOneStatus_titile.text = result_title;
            OneOnOne_mess.text = "☆☆☆ "+ Language.Get("TRY_AGAIN") +" ☆☆☆";
            OneOnOne_cash.text = "-" + bet_Coins;
        }
        /*If the connection is lost but you are the winner then we show the connection lost title and bet amount*/
        else if(connectionStatus == false &&  gamestatus == true )
        {
			// Winning because the opponent disconnected pays the same double bet as a normal win.
			OneOnOneStatus_titile.text = result_title;
            OneOnOne_mess.text = "★★★ "+ Language.Get("CASH_WON") +" ★★★";
            bet_Coins = 2 * bet_Coins;
            OneOnOne_cash.text = string.Empty + bet_Coins;
            /*betamount is added into total coins*/
            mCoins += bet_Coins;
        }
        /*If your connection lost and you lost the game also then we show the you lost title and bet amount*/
        else if(connectionStatus == false &&  gamestatus == false )
        {
			OneOnOneStatus_titile.text = result_title;
            OneOnOne_mess.text = "☆☆☆ "+ Language.Get("TRY_AGAIN") +" ☆☆☆";
            OneOnOne_cash.text = "-" + bet_Coins;
        }
        // TotalCoins is written for every outcome, even when it did not change.
        gameover_totalgamecoins.text = mCoins +" ";
        PlayerPrefs.SetInt("TotalCoins",mCoins);
    }
    
    /*goto garage*/
    public void menuButtonClicked()
    {
     	// The race sets timeScale to 0 when paused or hidden. timeScale is global and outlives
     	// scene loads, so it must be reset here.
     	Time.timeScale = 1;
		checkAndCreateMenuMusic();
		// The target scene is passed in the "LoadLevel" pref before the "Loading" scene is loaded.
		PlayerPrefs.SetString("LoadLevel", "CarUpgrade");
        Application.LoadLevel("Loading");
    }
    
    void checkAndCreateMenuMusic()
    {
        if(PlayerPrefs.GetInt("GameMusic",1) == 1)
        {
            GameObject[] menuMusicArray = GameObject.FindGameObjectsWithTag("MenuMusic");
            // Menu music is created only when it is enabled and no object tagged "MenuMusic"
            // exists yet, so it never gets a second copy.
            if(menuMusicArray.Length < 1)
            {
                Instantiate(menu_music, new Vector3(0f,0f,0f), Quaternion.identity);
            }
        }
    }
    
    /*go to store*/
    void buyCashClicked()
    {
        // On other platforms, or with another androidMode, "LoadLevel" keeps its earlier value and
        // "Loading" still loads.
        if(Application.platform == RuntimePlatform.Android && androidMode == "Amazon")
        {
        	PlayerPrefs.SetString("LoadLevel", "AmazonBilling");
        }
        else if(Application.platform == RuntimePlatform.Android && androidMode == "Google")
        {
        	PlayerPrefs.SetString("LoadLevel", "BillingImplementationExample");
        }     
        else if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
        	PlayerPrefs.SetString("LoadLevel", "BillingExample_IOS");
        }
        Application.LoadLevel("Loading");
    }
    
    void restartButtonClicked()
    {
        PlayerPrefs.SetString("LoadLevel", "PlayGame");
        Application.LoadLevel("Loading");
    }
}
