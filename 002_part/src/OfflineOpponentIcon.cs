/*
 * Advances a saved counter each time the scene starts, wrapping to 0 once it reaches
 * texturesArray.Length − 1.
 */
using UnityEngine;

public class OfflineOpponentIcon : MonoBehaviour {

	public Texture[] texturesArray;
	// Use this for initialization
	void Start () 
	{
		int gameCount = PlayerPrefs.GetInt("OfflineMultiplayerGame", 0);
		// With four textures the stored values run 1, 2, 3, 0, 1 and so on.
		if(gameCount >= texturesArray.Length - 1)
		{
			gameCount = 0;
			PlayerPrefs.SetInt("OfflineMultiplayerGame",0);
		}
		else
		{
			gameCount++;
			PlayerPrefs.SetInt("OfflineMultiplayerGame", gameCount);
		}
	}
}
