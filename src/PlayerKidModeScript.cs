/*
 * When kids mode is on at start, hides the land button. CallPlayerScriptFunciton forwards to the
 * player's kids-mode setup.
 */
using UnityEngine;

public class PlayerKidModeScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		if (Game.isKidsModeOn && Game.kidsMode == (int)Game.KidsMode.ON) {
			
			InGameScriptRefrences.gameUIController.DisableLandButton();
			
		}
		
	}
	
	void CallPlayerScriptFunciton () {
		
		InGameScriptRefrences.playerScript.SetKidsModeSetting();
		
	}
	
}
