/*
 * Sends this screen's back button straight to the player select screen rather than the previous
 * one.
 */
using UnityEngine;
using SelterexGames.Framework.Common;

public class LevelSelectScreenScript : MonoBehaviour {
	
	void BackButtonClicked() {
		MainMenuScriptRefrences.mainMenuCameraMovement.GoToPlayerSelectScreen();
	}
}
