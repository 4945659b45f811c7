/*
 * Handles the pause panel's buttons: each fades the panel out and passes the action on to the game
 * UI controller, which owns the time scale, scene loads and fader.
 */
using UnityEngine;

using SelterexGames.Framework.Common;

public class PauseScreenScript : SGFBehaviour {
	
	public UIPanel myPanel;
	public void ShowPauseScreen()
	{
		myPanel.StartTransition(UIPanelManager.SHOW_MODE.FADE_IN);
	}
	
	void ContinueButtonClicked ()
	{
		myPanel.StartTransition(UIPanelManager.SHOW_MODE.FADE_OUT);
		InGameScriptRefrences.gameUIController.ContinueButtonClicked();
	}
	void RestartButtonClicked ()
	{
		myPanel.StartTransition(UIPanelManager.SHOW_MODE.FADE_OUT);
		InGameScriptRefrences.gameUIController.RestartButtonClicked();
	}
	/// <summary>
	/// The camera position is set before leaving so the main menu opens on its main screen; the
	/// store button below does the same with the shop screen.
	/// </summary>
	void MainMenuButtonClicked ()
	{
		UIController.mainMenuCameraPosition = UIController.CameraPosition.MainScreen;
		myPanel.StartTransition(UIPanelManager.SHOW_MODE.FADE_OUT);
		InGameScriptRefrences.gameUIController.MainMenuButtonClicked();
	}
	void StoreButtonClicked ()
	{
		UIController.mainMenuCameraPosition = UIController.CameraPosition.ShopScreen;
		myPanel.StartTransition(UIPanelManager.SHOW_MODE.FADE_OUT);
		InGameScriptRefrences.gameUIController.StoreClicked();
	}
	/// <summary>
	/// The panel fades out after the controller call; turning the tutorial on from here also
	/// reloads the scene.
	/// </summary>
	void TutorialButtonClicked ()
	{
		InGameScriptRefrences.gameUIController.TutorialButtonClicked();
		myPanel.StartTransition(UIPanelManager.SHOW_MODE.FADE_OUT);
	}
	void FreeAppButtonClicked ()
	{
	}
}
