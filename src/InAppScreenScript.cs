/*
 * Hides the restore button on start and sends the back button to whichever menu screen came
 * before.
 */
using UnityEngine;

public class InAppScreenScript : MonoBehaviour
{	
	public GameObject restoreButton;
	
	void Start(){
		restoreButton.SetActive(false);
	}
	
	void BackButtonClicked() {
		MainMenuScriptRefrences.mainMenuCameraMovement.GoToPreviousScreen();
	}
}
