/*
 * Moves the GUI camera between menu screens, hidden behind a fader panel. Awake looks up named
 * scene objects and keeps their transforms in static fields. Each public GoTo method blocks input,
 * shows the fader, and schedules its private underscore twin after fadeInTime. The twin copies the
 * target screen's x and y onto the GUI camera, keeping the camera's z. FadeInOutFader's own Invoke
 * hides the fader and unblocks input 0.1 seconds later, so the camera jump happens while the
 * screen is covered. previousCameraPos holds the position from before the last move, which lets
 * GoToPreviousScreen swap back.
 */
using UnityEngine;

public class MainMenuCameraMovement : MonoBehaviour
{
	/// <summary>
	/// These statics are set in Awake, so they are only valid once that has run; any other script
	/// can read them.
	/// </summary>
	public static Transform GUICameraTransform;
	
	public static Transform playerSelectCameraTransform;
	public static Transform eventSelectCameraTransform;
	public static Transform mainScreenCameraTransform;
	public static Transform storeScreenCameraTransform;
	public static Transform settingsScreenCameraTransform;
	
	public static UIManager uiManager;
	
	/// <summary>
	/// The camera moves at this delay and the fader hides 0.1 seconds later. With 0.2 that gives a
	/// move at 0.2s and a reveal at 0.3s.
	/// </summary>
	public static float fadeInTime = 0.2f;
	
	public UIPanel faderPanel;
	
	/// <summary>
	/// Starts as Vector3.zero. Each move overwrites it with this object's position taken just
	/// before the jump.
	/// </summary>
	Vector3 previousCameraPos;
	
	/// <summary>
	/// GameObject.Find returns null for a missing name, so each line throws if its screen object is
	/// absent or named differently.
	/// </summary>
	void Awake(){
		GUICameraTransform = GameObject.Find("GUI Camera").transform;
		playerSelectCameraTransform = GameObject.Find("Player Select Screen").transform;
		eventSelectCameraTransform = GameObject.Find("Event Selection Screen").transform;
		mainScreenCameraTransform = GameObject.Find("Main Screen").transform;
		storeScreenCameraTransform = GameObject.Find("Store Screen").transform;
		settingsScreenCameraTransform = GameObject.Find("Settings Screen").transform;
		
		uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
	}
	
	// Use this for initialization
	void Start (){
		// The scene starts fully covered, and the Invoke reveals it after fadeInTime with input
		// unblocked.
		faderPanel.GetComponent<Renderer>().enabled = true;
		Invoke("FadeOutFader", fadeInTime);
	}
	
	public void SemiFadeInFader(){
		// Input stays blocked until FadeOutFader runs. Nothing here schedules that, so the caller
		// must hide the fader.
		uiManager.blockInput = true;
		faderPanel.StartTransition(UIPanelManager.SHOW_MODE.SEMI);
	}
	
	public void FadeInFader(){
		uiManager.blockInput = true;
		faderPanel.StartTransition(UIPanelManager.SHOW_MODE.SHOW);
	}
	
	/// <summary>
	/// Shows the fader, then hides it fadeInTime + 0.1 seconds later. This brackets the camera move
	/// that the GoTo methods schedule at fadeInTime.
	/// </summary>
	public void FadeInOutFader(){
		uiManager.blockInput = true;
		faderPanel.StartTransition(UIPanelManager.SHOW_MODE.SHOW);
		Invoke("FadeOutFader", fadeInTime + 0.1f);
	}
	
	public void FadeOutFader(){
		uiManager.blockInput = false;
		faderPanel.StartTransition(UIPanelManager.SHOW_MODE.HIDE);
	}
	
	/// <summary>
	/// Schedules FadeOutFader by name after delay seconds instead of hiding at once.
	/// </summary>
	public void FadeOutFader(float delay){
		Invoke("FadeOutFader", delay);
	}
	
	public void		GoToMainMenuScreen(){
		FadeInOutFader();
		Invoke("_GoToMainMenuScreen", fadeInTime);
	}
	
	private void _GoToMainMenuScreen(){
		// The main screen's big texture is loaded before the camera arrives there.
		MainMenuScriptRefrences.UIController.LoadMainScreenBigTexture();
		Vector3 newCameraPosition = new Vector3(mainScreenCameraTransform.position.x, mainScreenCameraTransform.position.y, GUICameraTransform.position.z);
		// The old position is recorded before the camera moves, so GoToPreviousScreen can return
		// to it.
		previousCameraPos = transform.position;
		GUICameraTransform.position = newCameraPosition;
	}
	
	public void		GoToPlayerSelectScreen(){
		FadeInOutFader();
		Invoke("_GoToPlayerSelectScreen", fadeInTime);
	}
	
	private void _GoToPlayerSelectScreen(){
		Vector3 newCameraPosition = new Vector3(playerSelectCameraTransform.position.x, playerSelectCameraTransform.position.y, GUICameraTransform.position.z);
		previousCameraPos = transform.position;
		GUICameraTransform.position = newCameraPosition;
	}
	
	public void		GoToEventSelectScreen(){
		FadeInOutFader();
		Invoke("_GoToEventSelectScreen", fadeInTime);
	}
	
	private void _GoToEventSelectScreen(){
		Vector3 newCameraPosition = new Vector3(eventSelectCameraTransform.position.x, eventSelectCameraTransform.position.y, GUICameraTransform.position.z);
		previousCameraPos = transform.position;
		GUICameraTransform.position = newCameraPosition;
	}
	
	public void 	GoToStoreScreen(){
		FadeInOutFader();
		Invoke("_GoToStoreScreen", fadeInTime);
	}
	
	private void _GoToStoreScreen(){
		Vector3 newCameraPosition = new Vector3(storeScreenCameraTransform.position.x, storeScreenCameraTransform.position.y, GUICameraTransform.position.z);
		previousCameraPos = transform.position;
		GUICameraTransform.position = newCameraPosition;
	}
	
	public void 	GoToSettingsScreen(){
		FadeInOutFader();
		Invoke("_GoToSettingsScreen", fadeInTime);
	}
	
	private void _GoToSettingsScreen(){
		Vector3 newCameraPosition = new Vector3(settingsScreenCameraTransform.position.x, settingsScreenCameraTransform.position.y, GUICameraTransform.position.z);
		previousCameraPos = transform.position;
		GUICameraTransform.position = newCameraPosition;
	}
	
	/// <summary>
	/// Calling this twice in a row toggles between two screens. For example, at the main screen
	/// (0,0), going to the store stores (0,0); going back restores (0,0) and stores the store's
	/// position.
	/// </summary>
	public void GoToPreviousScreen(){
		//If coming from main screen, load the big texture;
		if(previousCameraPos.x == 0 && previousCameraPos.y == 0){
			MainMenuScriptRefrences.UIController.LoadMainScreenBigTexture();
		}
		
		FadeInOutFader();
		Invoke("_GoToPreviousScreen", fadeInTime);
	}
	
	/// <summary>
	/// This swaps the two positions: the target comes from previousCameraPos, which is then
	/// overwritten with the current one.
	/// </summary>
	private void _GoToPreviousScreen(){
		Vector3 newCameraPosition = new Vector3(previousCameraPos.x, previousCameraPos.y, GUICameraTransform.position.z);
		previousCameraPos = transform.position;
		GUICameraTransform.position = newCameraPosition;
	}
}
