/*
 * Finds four scene objects by name in Awake and publishes their components as statics, so menu
 * scripts can reach them without inspector references.
 */
using UnityEngine;

public class MainMenuScriptRefrences : MonoBehaviour
{
	public static UIController UIController;
	public static PlayerSelectionScreenScript playerSelectionScript;
	public static MainMenuCameraMovement mainMenuCameraMovement;
	public static StoreScript storeScript;
	
	/// <summary>
	/// Unity runs all Awake calls before any Start, so these are ready in Start methods but not
	/// reliably in other Awake methods.
	/// </summary>
	void Awake(){
		UIController = GameObject.Find("Main Screen").GetComponent<UIController>();
		playerSelectionScript = GameObject.Find("Player Select Screen").GetComponent<PlayerSelectionScreenScript>();
		mainMenuCameraMovement = GameObject.Find("GUI Camera").GetComponent<MainMenuCameraMovement>();
		storeScript = GameObject.Find("Store Script").GetComponent<StoreScript>();
	}
	
	
}
