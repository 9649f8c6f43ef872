/*
 * Exchanges each side's win flags over a Photon stream and shows the game-over window once either
 * flag is set. On the first write it also sends this player's icon, name and platform, which the
 * peer stores in PlayerPrefs under platform-specific keys chosen in Awake. Once the window is
 * showing, serialization neither writes nor reads.
 */
using UnityEngine;

public class NetworkPlayerMove : Photon.MonoBehaviour 
{
	
	public VehicleController_OnlineScript vehicleScript;
	
	private Vector3 correctPlayerPos = new Vector3(0f, 0f, -100f); 
	private Quaternion correctPlayerRot = Quaternion.identity; 
	private Vector3 lastUpdatePosition = Vector3.zero;
	private float lastUpdateTime;
	private float moveSpeed = 10;
	private Vector3 targetPos = Vector3.zero;
	private bool showingGameOverWindow = false;
	
	//===========================================
	/*private properties*/
	private double networkDataReceivedTime;//data recieved time
	
	private bool sendFirstUpdate = false;
	private bool receiveFirstUpdate = false;
	
	private string PLAYERICON_PREF;
	private string OPPONENTICON_PREF;
	private string PLAYERNAME_PREF;
	private string OPPONENTNAME_PREF;
	
	
	private string platformName;
	
	// Use this for initialization
	void Awake () 
	{
		// Only Android and iOS set the pref keys; on other platforms they stay unset.
		if(Application.platform == RuntimePlatform.Android)
		{
			PLAYERICON_PREF = "GooglePlayerIconUrl";
			OPPONENTICON_PREF = "OpponentPlayerIconUrl";
			PLAYERNAME_PREF = "PlayerDisplayName";
			OPPONENTNAME_PREF = "OpponentDisplayName";
			
			platformName = PlayerPrefs.GetString("AndroidMode", "Google");
	
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			PLAYERICON_PREF = "IOSGameCenterPlayerId";
			OPPONENTICON_PREF = "IOSGameCenterOpponentId";
			PLAYERNAME_PREF = "PlayerDisplayName";
			OPPONENTNAME_PREF = "OpponentDisplayName";
			platformName ="IOS";
		}
	}
	
	/*game start*/
	void Start()
	{
		// Twenty sends and twenty serializations per second set how often OnPhotonSerializeView
		// runs.
		PhotonNetwork.sendRate = 20;
		PhotonNetwork.sendRateOnSerialize = 20;
	}
	/*show the game result and destroy transparent background*/
	void OpponentWon()
	{
		// Setting this flag stops all later stream traffic in OnPhotonSerializeView.
		showingGameOverWindow = true;
		vehicleScript.showGameOverWindow(false,true,true,false); 
	}
	/*show the game result and destroy transparent background*/
	void PlayerWon()
	{
		showingGameOverWindow = true;
		vehicleScript.showGameOverWindow(true,false,true,true);  
	}
	/*game won status update*/
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		/*send my (local player) won status to opponent player and get opponent player won status*/
		if( (stream.isWriting) && (showingGameOverWindow == false) ) 
		{
			// The order here must match the reads below: two bools, then three strings only on the
			// first message.
			stream.SendNext(vehicleScript.playerWon); 
			stream.SendNext(vehicleScript.opponentWon); 
			
            if(sendFirstUpdate == false)
            {
                stream.SendNext(PlayerPrefs.GetString(PLAYERICON_PREF, "None"));
                stream.SendNext(PlayerPrefs.GetString(PLAYERNAME_PREF, Language.Get("OPPONENT")));
                stream.SendNext(platformName);
                sendFirstUpdate = true;
            }
		}
		else if( (showingGameOverWindow == false) ) 
		{
			// The flags are read in swapped order, so the sender's playerWon becomes the local
			// opponentWon and vice versa.
			vehicleScript.opponentWon = (bool) stream.ReceiveNext(); 
			vehicleScript.playerWon = (bool) stream.ReceiveNext(); 
			
			/* when first time we receive data through photon then we save opponents info */
            if(receiveFirstUpdate == false)
            {
                // Assumes the first message received carries the peer's three first-update
                // strings, read in the order they were sent.
                PlayerPrefs.SetString(OPPONENTICON_PREF, (string)stream.ReceiveNext());
                PlayerPrefs.SetString(OPPONENTNAME_PREF, (string)stream.ReceiveNext());
                PlayerPrefs.SetString("OpponentPlatformName", (string)stream.ReceiveNext());
								 
                receiveFirstUpdate = true;
            }
			// Opponent's win is checked first, so if both flags arrive true the local player sees
			// a loss.
			if( vehicleScript.opponentWon == true )
			{
				OpponentWon();
			}
			else if( vehicleScript.playerWon == true ) 
			{
				PlayerWon();
			}
		}
	}
	
}
