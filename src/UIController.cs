using UnityEngine;

/// <summary>
/// Sits on the "Main Screen" object of the main menu. It loads the saved settings and, when a game
/// asked for the shop, opens the menu on the store screen.
/// </summary>
public class UIController : MonoBehaviour
{
	public enum CameraPosition
	{
		MainScreen,
		ShopScreen
	}

	/// <summary>
	/// Where the main menu opens. Games set it before loading the menu: MainScreen for their menu
	/// buttons, ShopScreen for their store buttons and "Buy" alerts. Static, so it survives the
	/// scene load; it is read once when the menu starts and then set back to MainScreen.
	/// </summary>
	public static CameraPosition mainMenuCameraPosition = CameraPosition.MainScreen;

	/// <summary>
	/// Settings are loaded in Awake, so every menu screen reads the saved values from its Start on
	/// (audio, tutorial and purchase flags, unlocked athletes).
	/// </summary>
	void Awake(){
		Game.LoadGameSettings();
	}

	/// <summary>
	/// The camera scripts are found in Awake, so the store move has to wait for Start.
	/// </summary>
	void Start(){
		if(mainMenuCameraPosition == CameraPosition.ShopScreen){
			mainMenuCameraPosition = CameraPosition.MainScreen;
			MainMenuScriptRefrences.mainMenuCameraMovement.GoToStoreScreen();
		}
	}

	/// <summary>
	/// Called whenever the camera comes back to the main screen. The big main-screen texture is
	/// not part of this project, so there is nothing to load.
	/// </summary>
	public void LoadMainScreenBigTexture(){
	}
}
