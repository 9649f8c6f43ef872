/*
 * Puts a player's profile picture on this object's renderer material: the local player's when the
 * PhotonView is owned here, otherwise the opponent's. Awake picks the PlayerPrefs keys and
 * platform name for the current platform. Start then waits a second and reads the stored URL or
 * Game Center id. On Android it downloads the image with WWW; on iPhone it takes the Game Center
 * avatar. The checkForImage flag gates loading and is cleared once an attempt is made. Disabling,
 * pausing or calling Destroy resets the stored opponent keys to "None".
 */
using System.Collections;
using UnityEngine;

public class CustomizeOpponentIcon_Script : MonoBehaviour {

	int leaderboard_enabled;
	string playerId;

	bool imageloaded;
	Texture2D icon;

	bool checkForImage=true;

	public PhotonView photonView;

	string PLAYERICON_PREF;
	string OPPONENTICON_PREF;

	string platformName;

	/// <summary>
	/// On platforms other than Android and iPhone, neither key nor platformName is set here.
	/// </summary>
	private void Awake(){

		if(Application.platform==RuntimePlatform.Android){
			
			PLAYERICON_PREF="GooglePlayerIconUrl";
			OPPONENTICON_PREF="OpponentPlayerIconUrl";
			
			platformName=PlayerPrefs.GetString("AndroidMode","Google");
			
		}else if(Application.platform==RuntimePlatform.IPhonePlayer){
			
			PLAYERICON_PREF="IOSGameCenterPlayerId";
			OPPONENTICON_PREF="IOSGameCenterOpponentId";
			
			platformName="IOS";
		}
		
		if(photonView.isMine){

			// The local player's icon is skipped when Android runs in Amazon mode, so Start then
			// does nothing.
			if(Application.platform==RuntimePlatform.Android && platformName=="Amazon"){
				checkForImage=false;
			}
			
		}//End if My Photon view
		
	}//End Awake

	private IEnumerator Start(){

		// The one-second wait comes before any PlayerPrefs read, so values stored during that
		// second are seen.
		yield return new WaitForSeconds(1);

		if(checkForImage){
			
			if(photonView.isMine){

				playerId=PlayerPrefs.GetString(PLAYERICON_PREF,"None");

				if(Application.platform==RuntimePlatform.Android){
										
					if(playerId !="None" && checkForImage){
						
						WWW www=new WWW(playerId);
						
						yield return www;
						
						Renderer licenseplatemesh_renderer=GetComponent<Renderer>();
						
						// A failed download leaves the material's existing texture in place.
						if(www.error==null)
							licenseplatemesh_renderer.material.mainTexture=www.texture;
						
						checkForImage=false;
					}//End if
					
				}else if(Application.platform==RuntimePlatform.IPhonePlayer){
										
					if(GameCenterManager.IsPlayerAuthenticated && checkForImage){
						
						GameCenterPlayerTemplate temp=GameCenterManager.GetPlayerById(playerId);
						
						Renderer licenseplatemesh_renderer=GetComponent<Renderer>();
						
						licenseplatemesh_renderer.material.mainTexture=temp.Avatar;
						
						checkForImage=false;
					}//End if
					
				}//End if Else
				
			}else{
				
				// The opponent's stored platform decides the method. Amazon shows nothing. Google
				// downloads from the stored URL whatever the local platform is. A platform equal
				// to the local one uses that platform's own method. Anything else, including the
				// "None" default, loads nothing.
				string platformTemp=PlayerPrefs.GetString("OpponentPlatformName","None");
				
				if(platformTemp=="Amazon"){
					
					checkForImage=false;
					
				}else if(platformTemp=="Google"){
					
					playerId=PlayerPrefs.GetString(OPPONENTICON_PREF,"None");
					
					if(playerId !="None" && checkForImage){
						
						WWW www=new WWW(playerId);
						
						yield return www;
						
						Renderer licenseplatemesh_renderer=GetComponent<Renderer>();
						
						if(www.error==null)
							licenseplatemesh_renderer.material.mainTexture=www.texture;
						
						checkForImage=false;
					}//End if						
					
				}else if(platformTemp==platformName){
					
					playerId=PlayerPrefs.GetString(OPPONENTICON_PREF,"None");
					
					if(Application.platform==RuntimePlatform.Android){
						
						if(playerId !="None" && checkForImage){
							
							WWW www=new WWW(playerId);
							
							yield return www;
							
							Renderer licenseplatemesh_renderer=GetComponent<Renderer>();
							
							if(www.error==null)
								licenseplatemesh_renderer.material.mainTexture=www.texture;
							
							checkForImage=false;
							
						}//End if
						
					}else if(Application.platform==RuntimePlatform.IPhonePlayer){
						
						if(GameCenterManager.IsPlayerAuthenticated && checkForImage){
							
							GameCenterPlayerTemplate temp=GameCenterManager.GetPlayerById(playerId);
							
							Renderer licenseplatemesh_renderer=GetComponent<Renderer>();
							
							licenseplatemesh_renderer.material.mainTexture=temp.Avatar;
							
							checkForImage=false;
						}//End if						
						
					}//End if ElseIf
					
				}//End If ElseIf
				
			}//End IfElse
			
		}//End If CheckForImage
		
		
	}//End Enumerator

	private void OnDisable(){
		
		// With the keys back at "None", a later Start treats the opponent as having no icon until
		// they are written again.
		PlayerPrefs.SetString(OPPONENTICON_PREF,"None");
		PlayerPrefs.SetString("OpponentPlatformName","None");
		
	}//End OnDisable
	
	private void Destroy(){
		
		PlayerPrefs.SetString(OPPONENTICON_PREF,"None");
		PlayerPrefs.SetString("OpponentPlatformName","None");
		
	}//End Destroy
	
	private void OnApplicationPause(){
		
		PlayerPrefs.SetString(OPPONENTICON_PREF,"None");
		PlayerPrefs.SetString("OpponentPlatformName","None");
		
	}//End OnApplicationPause
	
	
}//End Class
