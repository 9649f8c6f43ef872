/*
 * Reads the same counter as OfflineOpponentIcon and logs its next value without saving it, then
 * shows a random opponent name.
 */
using UnityEngine;
using UnityEngine.UI;

public class OfflineOpponentIcon_Script : MonoBehaviour {

	public Texture2D[] texturesArray;
	public Text opponentName;
	/// <summary>
	/// Some entries appear twice, so those names are picked more often.
	/// </summary>
	private string[] opponentNames = {"Smith", "Johnson", "Williams", "Davis", "Garcia", "Linda", "Nancy", "Michelle", "Sharon", "Ronald", "Campbell", "JOSHUA", "SOPHIE", "ETHAN", "JACOB", "MOLLY", "POPPY", "LEAH", "REBECCA", "SCARLETT", "OSCAR", "FINLEY", "BAILEY", "CHRISTOPHER", "菖蒲", "Donna", "千香子", "Susan", "Jennifer", "陽菜", "Maria", "Susan", "Anthony", "George", "Kenneth", "William", "John", "Sandra",
"Gonzalez", "Helen", "Betty", "Karen", "Lisa", "Michelle", "Laura", "Sarah", "Kimberly", "Deborah", "Lewis", "Jackson", "Evans", "Baker", "Allen", "Thompson",
"Miller", "Davis", "史美", "Martin", " 海翔", "Hall", "Green", "Scott", "Lee", "Young", "Garcia", "Moore", "Martinez", "Hernandez", "Nelson", "Edwards",
"Collins", "Carter", "King", "Taylor", "Robinson", "CHARLIE"};
	// Use this for initialization
	void Start () 
	{
		int gameCount = PlayerPrefs.GetInt("OfflineMultiplayerGame", 0);
		if(gameCount >= texturesArray.Length - 1)
		{
			gameCount = 0;
		}
		else
		{
			gameCount++;
		}
		Debug.Log("GameCount = "+gameCount);
		// The int overload of Random.Range excludes the maximum, so the suffix is from 2230 to
		// 888887.
		opponentName.text = opponentNames[Random.Range(0, opponentNames.Length)] + Random.Range(2230, 888888);
	}
}
