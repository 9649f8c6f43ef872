/*
 * Shows a rate prompt built from localized title and message strings when the component starts,
 * and on close stores the player's choice in PlayerPrefs as a rated flag or a coin threshold.
 */
using UnityEngine;


public class IOSRateUs_Script : MonoBehaviour 
{


	string TITLE;
	string MESSAGE;


	// Use this for initialization
	void Start () {
		
		TITLE = Language.Get("GAME_TITLE");
		MESSAGE = Language.Get("RATEUS_MESSAGE");
		
		IOSRateUsPopUp rateUs = IOSRateUsPopUp.Create(TITLE, MESSAGE);
		rateUs.OnComplete += onRatePopUpClose;
	}
	
	void onRatePopUpClose(IOSDialogResult result) {
		switch(result) {
		case IOSDialogResult.RATED:
			PlayerPrefs.SetInt("RateUs", 1);
			Application.OpenURL("https://itunes.apple.com/app/idYOUR_APP_ID");
			break;
		// Remind and decline both take the stored coin total and add 2000 or 10000, so with no
		// total saved they store 12000 or 20000.
		case IOSDialogResult.REMIND:
			int remindMeIn10001 = PlayerPrefs.GetInt("TotalCoins", 10000);
			remindMeIn10001 += 2000;
			PlayerPrefs.SetInt("RateUsCashRequired", remindMeIn10001);
			break;
		case IOSDialogResult.DECLINED:
			int remindMeIn2000 = PlayerPrefs.GetInt("TotalCoins", 10000);
			remindMeIn2000 += 10000;
			PlayerPrefs.SetInt("RateUsCashRequired", remindMeIn2000);
			break;
		}
	}
}
