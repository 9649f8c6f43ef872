using UnityEngine;

/// <summary>
/// The tag game's rule: which player is "it". It sits on an object with a PhotonView, and a tag
/// is told to every player by RPC. The first player in the room starts as "it".
/// </summary>
public class GameLogic : Photon.MonoBehaviour
{
	public static int playerWhoIsIt;
	private static PhotonView ScenePhotonView;

	void Awake()
	{
		ScenePhotonView = photonView;
	}

	void OnJoinedRoom()
	{
		if (PhotonNetwork.isMasterClient)
		{
			TagPlayer(PhotonNetwork.player.ID);
		}
	}

	public static void TagPlayer(int playerID)
	{
		ScenePhotonView.RPC("TaggedPlayer", PhotonTargets.All, playerID);
	}

	[PunRPC]
	void TaggedPlayer(int playerID)
	{
		playerWhoIsIt = playerID;
	}
}
