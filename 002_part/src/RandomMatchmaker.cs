/*
 * Runs two-player online matchmaking: it connects to a region picked from the stored AndroidMode,
 * joins a random room, retries once in the other region, then hosts a new room. On joining it
 * spawns the chosen car, and the side that completes the pair starts the match and deducts the
 * bet. With no opponent after 25 seconds it falls back to an offline game.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class RandomMatchmaker : Photon.PunBehaviour
{
	private PhotonView myPhotonView;

	private GameObject player_GO;

	/// <summary>
	/// Set only when this client created the room; decides whether the match starts on joining or
	/// on the opponent's arrival.
	/// </summary>
	private bool hostPlayer;

	public GameObject ditanceBar_GO;

	public Text waitingText;

	public GameObject onlineScreen_GO;

	public GameObject createRoadBlocks_GO;

	private VehicleController_OnlineScript vehicleScript;

	public GameObject back_Btn;

	/// <summary>
	/// Set after the first random-join failure, so the second one creates a room instead of
	/// switching region again.
	/// </summary>
	private bool searchedForRoom;

	private string currentServerName;

	private string VERSION_NUMBER = "1.1";

	public void Start()
	{
		if (PlayerPrefs.GetString("AndroidMode", "Google") == "Google")
		{
			this.currentServerName = "Asia";
			PhotonNetwork.ConnectToRegion(CloudRegionCode.asia, "SRUltimate_" + this.VERSION_NUMBER);
		}
		else
		{
			this.currentServerName = "US";
			PhotonNetwork.ConnectToRegion(CloudRegionCode.us, "SRUltimate_" + this.VERSION_NUMBER);
		}
		Debug.Log("ServerName= " + PhotonNetwork.ServerAddress);
		this.waitingText.text = Language.Get("CONNECTING") + " ...";
	}

	public override void OnJoinedLobby()
	{
		Debug.Log("JoinRandom");
		PhotonNetwork.JoinRandomRoom();
	}

	private void Update()
	{
		// Checked every frame; after 25 seconds connected without an opponent, it writes offline
		// settings to PlayerPrefs and loads PlayGame, leaving this scene.
		if (Time.timeSinceLevelLoad > 25f && (this.vehicleScript == null || !this.vehicleScript.opponentJoined) && PhotonNetwork.connectedAndReady)
		{
			this.waitingText.text = Language.Get("WAITING_FOR_OPPONENT") + " ...";
			PlayerPrefs.SetInt("DriveDirections", 1);
			PlayerPrefs.SetString("GameMode", "OneOnOne");
			PlayerPrefs.SetString("Atmosphere", "Day");
			PlayerPrefs.SetInt("DailyBonus", 0);
			PlayerPrefs.SetString("GameType", "Offline");
			Application.LoadLevel("PlayGame");
		}
	}

	public override void OnConnectedToMaster()
	{
		PhotonNetwork.JoinRandomRoom();
	}

	public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
	{
		// Only the host reacts here; a joiner starts the match in OnJoinedRoom, so each side
		// deducts its bet once.
		if (this.hostPlayer)
		{
			Debug.Log("Opponent Found");
			this.waitingText.text = Language.Get("WAITING_FOR_OPPONENT") + " ...";
			this.back_Btn.SetActive(false);
			this.vehicleScript.opponentFound();
			this.createRoadBlocks_GO.SetActive(true);
			this.deduceBetCoins();
			this.ditanceBar_GO.SetActive(true);
		}
		base.OnPhotonPlayerConnected(newPlayer);
	}

	public void OnPhotonRandomJoinFailed()
	{
		if (!this.searchedForRoom)
		{
			PhotonNetwork.Disconnect();
			if (PlayerPrefs.GetString("AndroidMode", "Google") == "Google")
			{
				PhotonNetwork.ConnectToRegion(CloudRegionCode.us, "SRUltimate_" + this.VERSION_NUMBER);
			}
			else
			{
				PhotonNetwork.ConnectToRegion(CloudRegionCode.asia, "SRUltimate_" + this.VERSION_NUMBER);
			}
			Debug.Log("ServerName= " + PhotonNetwork.ServerAddress);
			this.searchedForRoom = true;
		}
		else
		{
			this.hostPlayer = true;
			// The int overload excludes the upper bound, giving suffixes 0 to 9999998.
			int num = UnityEngine.Random.Range(0, 9999999);
			RoomOptions roomOptions = new RoomOptions
			{
				isVisible = true,
				maxPlayers = 2
			};
			PhotonNetwork.JoinOrCreateRoom("Gallenex1144_" + num, roomOptions, TypedLobby.Default);
			Debug.Log("ServerName= " + PhotonNetwork.ServerAddress);
		}
	}

	public override void OnJoinedRoom()
	{
		string text = PlayerPrefs.GetString("SelectedCar", "Shelby_GT500KR_Pro_Touring");
		text = "PlayerCar_" + text;
		// PhotonNetwork.Instantiate creates this car on every client in the room.
		this.player_GO = (GameObject)PhotonNetwork.Instantiate(text, new Vector3(51.47f, -1.33f, -5.357143f), Quaternion.identity, 0);
		this.player_GO.tag = "Car";
		this.waitingText.text = string.Concat(new object[]
		{
			Language.Get("SEARCHING_FOR_OPPONENT"),
			" ...  ( v",
			this.VERSION_NUMBER,
			" )"
		});
		this.vehicleScript = this.player_GO.GetComponent<VehicleController_OnlineScript>();
		this.onlineScreen_GO.SetActive(true);
		// A non-host joined a room already holding the host, so the opponent is present now.
		if (!this.hostPlayer)
		{
			this.vehicleScript.opponentFound();
			this.back_Btn.SetActive(false);
			this.ditanceBar_GO.SetActive(true);
			this.deduceBetCoins();
		}
		this.myPhotonView = this.player_GO.GetComponent<PhotonView>();
		Rigidbody component = this.player_GO.GetComponent<Rigidbody>();
		component.interpolation = RigidbodyInterpolation.None;
	}

	private void deduceBetCoins()
	{
		// For example, 500 coins and a 100 bet leave 400.
		int @int = PlayerPrefs.GetInt("TotalCoins", 0);
		@int -= PlayerPrefs.GetInt("BetAmount", 0);
		PlayerPrefs.SetInt("TotalCoins", @int);
	}

	public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
	{
		// Game over shows only if neither side has won yet; the connection drops either way.
		if (!this.vehicleScript.opponentWon && !this.vehicleScript.playerWon)
		{
			Debug.Log("Opponent disconnected:Gameover");
			this.vehicleScript.showGameOverWindow(true, false, false, false);
		}
		PhotonNetwork.Disconnect();
		base.OnPhotonPlayerDisconnected(otherPlayer);
	}

	public virtual void OnConnectionFail(DisconnectCause cause)
	{
		// Only a match in progress shows game over; failures while searching just log.
		if (this.vehicleScript != null && this.vehicleScript.opponentJoined)
		{
			Debug.Log("Connection failed: GameOver");
			this.vehicleScript.showGameOverWindow(false, true, false, false);
		}
		Debug.Log("Connection failed: " + cause);
		base.OnConnectionFail(cause);
	}

	public virtual void OnDisconnectedFromPhoton()
	{
		if (this.vehicleScript != null && this.vehicleScript.opponentJoined)
		{
			Debug.Log("You got disconnected:Gameover");
			this.vehicleScript.showGameOverWindow(false, true, false, false);
		}
		Debug.Log("Disconnected from photon: ");
		base.OnDisconnectedFromPhoton();
	}

	public virtual void OnFailedToConnectToPhoton(DisconnectCause cause)
	{
		Debug.Log("Failed to connect photo: " + cause);
		base.OnFailedToConnectToPhoton(cause);
	}

	public void backButtonClicked()
	{
		PlayerPrefs.SetString("LoadLevel", "SelectGameType_NoOpponentFound");
		Application.LoadLevel("Loading");
	}

	public void OnApplicationPause()
	{
		if (PhotonNetwork.connected)
		{
			PhotonNetwork.Disconnect();
		}
	}

	private void OnDestroy()
	{
		if (PhotonNetwork.connected)
		{
			PhotonNetwork.Disconnect();
		}
	}
}
