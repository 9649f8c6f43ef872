/*
 * Downloads the URL stored under GooglePlayerIconUrl with WWW and sets it as this object's
 * material texture, but only when the leaderboard_enabled pref is 1 and the URL is not "None"; a
 * failed download leaves the texture unchanged.
 */
using System.Collections;
using UnityEngine;

public class CustomizePlayerIcon_Script : MonoBehaviour {

	int leaderboard_enabled;

	string playerId;

	bool imageloaded;

	Texture2D icon;

	GooglePlayerTemplate player;

	bool checkForImage=true;

	private IEnumerator Start(){

		leaderboard_enabled=PlayerPrefs.GetInt("leaderboard_enabled",0);

		playerId=PlayerPrefs.GetString("GooglePlayerIconUrl","None");

		if(leaderboard_enabled==1 && playerId !="None"  && checkForImage ){

			WWW www=new WWW(playerId);
			
			yield return www;
			
			Renderer licenseplatemesh_renderer=GetComponent<Renderer>();
			
			if(www.error==null)
				licenseplatemesh_renderer.material.mainTexture=www.texture;

			checkForImage=false;
			
		}

	}//End Enumerator
}
