/*
 * Runs the in-game HUD for the spring board, trampoline and beam balance scenes. On awake it sets
 * the game type from the loaded scene name and prepares the tutorial hints. On start it finds the
 * player, locks or unlocks the stunt buttons, and starts repeating timers that count play seconds
 * and refresh the time text and bar. Button handlers pass runs, stunts and landing on to the
 * player's scripts, while restart and main menu reset time scale, fade the shared fader panel in
 * and load a scene after a half-second Invoke. Android alerts set alertType before they open, so
 * the single alert callback knows which dialog was answered. Tutorial steps freeze Time.timeScale
 * at 0 until the expected swipe or land press sets it back to 1.
 */
using System;
using System.Linq;

using UnityEngine;

using SelterexGames.Framework.Common;

public class GameUIController : SGFBehaviour {

	#region Public Variables
	
	/// <summary>
	/// Reset to false on every start and set true only when the current game type's trick purchase
	/// flag equals 1; while it is false, the stunt handlers show an unlock alert instead of
	/// performing.
	/// </summary>
	public static bool isAdvanceTricksAvailable;

	/// <summary>
	/// Static, so it keeps its value across scene reloads; CheckForTutorialPopup only clears it.
	/// </summary>
	public static bool showPodiumOffPopup = false;

	/// <summary>
	/// Set once a restart or menu load is under way; TutorialButtonClicked and RestartButtonClicked
	/// return early while it is true, so a second press cannot queue another load.
	/// </summary>
	public bool isGoingToMainMenu;

	/// <summary>
	/// Set in OnAwake to the largest dummy max speed plus one, truncated to int, and used as the
	/// divisor for the spring board bar.
	/// </summary>
	public int maxSpeedOfPlayers;

	public TextMesh timeText;
	public TextMesh instructionText;

	/// <summary>
	/// Replaced in OnStart by the collider found on the InputScript object; it starts disabled and
	/// is enabled again on continue or during the swipe tutorial step.
	/// </summary>
	public BoxCollider inputScriptCollider;

	public GameObject shopButton;
	public GameObject twistFlipButton;
	public GameObject rotateButton;
	public GameObject scoreItemPrefab;
	public GameObject stuntsLockButton;
	public GameObject tutorialButton1;
	public GameObject tutorialButton2;
	public GameObject tutorialOnIndicator1;
	public GameObject tutorialOnIndicator2;
	public GameObject tutorialOffIndicator1;
	public GameObject tutorialOffIndicator2;
	public GameObject runHand;
	public GameObject jumpHand;
	public GameObject landHand;
	public GameObject swipeUpArrowSign;
	public GameObject tutorialBackImage;
	public GameObject tutorialText;
	public GameObject medalContainer;
	public GameObject instructionBack;

	public AudioSource roundTitleAudio;

	/// <summary>
	/// Marks which dialog the next Android alert callback belongs to; it is set just before
	/// showAlert and reset to None one second after an answer is handled.
	/// </summary>
	public AlertType alertType;
	
	public SpringBoardGUI springBoardGUI;
    public BeamBalanceGUI balanceBeamGUI;

	public UIPanel faderPanel;

	public UISlider speedBar;

	public GameFinishPopupScript gameFinishPopupScript;
	public GameOverPopupScript gameOverPopupScript;
	public PauseScreenScript pauseScreenPopupScript;

	public PackedSprite[] medalImages;
	public PackedSprite[] ribbonImages;
	public PackedSprite roundPackedSprite;

	#region Stunt buttons

	public UIPanel stuntButtonPanel;
	public UIButton landButton;
	/// <summary>
	/// Every entry is disabled in OnStart when advanced tricks are locked.
	/// </summary>
	public UIButton[] stuntButtons;

	#endregion
	/// <summary>
	/// Tag for the open native alert; None means no alert is waiting for an answer.
	/// </summary>
	public enum AlertType
	{
		None, Tutorial, Stunt,PerfectLandingIAP
	}

    #endregion

	#region Private Variables

	/// <summary>
	/// Time scale saved on pause so that Continue can restore it, including a 0 left by a tutorial
	/// step.
	/// </summary>
	private float previousTimeScale = 1;

	/// <summary>
	/// Set by every TutorialButtonClicked call; when the Tutorial alert is answered and this is
	/// true, the scene restarts.
	/// </summary>
	private bool tutorialJustTurnedOff;
	/// <summary>
	/// Set when the tutorial is switched off; from then on the pause button does nothing until the
	/// scene reloads and a new controller starts with it false.
	/// </summary>
	private bool tempRestart;

	private PlayerScript playerScript;

	private PlayerSpeedController playerSpeedController;

	#endregion

	#region MonoBehaviour Callbacks
    protected override void OnAwake()
    {
		base.OnAwake();
		
		// Settings must be loaded before the kids mode and tutorial flags below are read.
		Game.LoadGameSettings();

		// Scene names map to game types; any other scene leaves Game.gameType unchanged.
		switch(Application.loadedLevelName)
		{
			case "Spring Board":
			Game.gameType = Game.GameType.SpringBoard;
			break;
			case "Trampoline":
			Game.gameType = Game.GameType.Trampoline;
			break;
			case "Beam Balance":
			Game.gameType = Game.GameType.BeamBalance;
			break;
		}

		if(Game.gameType == Game.GameType.SpringBoard || Game.gameType == Game.GameType.BeamBalance)
		{
			// In kids mode 1 the jumping area becomes 1.5 times as wide and shifts 2 units along
			// x, so a width of 4 becomes 6.
			if(Game.isKidsModeOn && Game.kidsMode == 1)
			{
				GameObject jumpingArea = GameObject.Find("Jumping Area");
				jumpingArea.transform.localScale = new Vector3(jumpingArea.transform.localScale.x*1.5f,jumpingArea.transform.localScale.y,jumpingArea.transform.localScale.z);
				jumpingArea.transform.localPosition = new Vector3(jumpingArea.transform.localPosition.x+2.0f,jumpingArea.transform.localPosition.y,jumpingArea.transform.localPosition.z);
			}
		}

		// Every hint starts hidden; the tutorial branch below shows only the run hint again.
		runHand.SetActive(false);
		jumpHand.SetActive(false);
		landHand.SetActive(false);
		swipeUpArrowSign.SetActive(false);
		instructionBack.SetActive(false);
		instructionText.text = string.Empty;

		DoTutorialSettings();

		// Tutorial play turns both endless modes off and starts with the run hint; trampoline gets
		// no instruction text here.
		if(Game.isTutorialOn == 1)
		{
			Game.isBeamBalanceEndlessModeOn = false;
			Game.isTrampolineEndlessModeOn = false;

			runHand.SetActive(true);
			instructionBack.SetActive(true);
			if(Game.gameType == Game.GameType.SpringBoard || Game.gameType == Game.GameType.BeamBalance)
			{
				instructionText.text = "Keep tapping the run \nbutton to run faster!";
			}
		}
		// Constants.GetMax takes the largest entry of the dummy speed table; adding 1 before
		// truncating keeps the divisor above zero for non-negative speeds.
		maxSpeedOfPlayers = (int)(Constants.GetMax(Constants.kPlayerMaxSpeedDummy)+1);
    }
	
	// Use this for initialization
	protected override void OnStart () {
		if(Game.IsEverythingPurchased())
		{
			shopButton.SetActive(false);
		}

		isAdvanceTricksAvailable = false;

		// The player is found by object name, and its speed controller must sit on the same
		// object, because UpdateGUI and RunButtonClicked use it.
		playerScript = GameObject.Find("Player").GetComponent<PlayerScript>();
		playerSpeedController = playerScript.GetComponent<PlayerSpeedController>();

		inputScriptCollider = GameObject.Find("InputScript").GetComponent<BoxCollider>();

		// Touch input stays off until a tutorial step or Continue turns it on.
		DisableTouchCollider();

		// Both cameras are forced to a 3:2 aspect.
		Camera.main.aspect = 1.5f;
		GameObject.Find("GUI Camera").GetComponent<Camera>().aspect = 1.5f;

		// The fader starts drawn and fades out after 0.25 s; UpdateTime ticks every second and
		// UpdateGUI every 0.1 s from the first frame.
		faderPanel.renderer.enabled = true;
		InvokeRepeating("UpdateTime",0f,1f);
		InvokeRepeating("UpdateGUI",0f,0.1f);

		Invoke("SendFaderBack",0.25f);


		landButton = GameObject.Find("Landing Button").GetComponent<UIButton>();
		// Each game type has its own purchase flag, and a value of 1 unlocks advanced tricks.
		switch(Game.gameType)
		{
			case Game.GameType.SpringBoard:
			if(Game.vaultTricks == 1)
			{
				isAdvanceTricksAvailable = true;
			}
			break;
			case Game.GameType.Trampoline:
			if(Game.trampolineTricks == 1)
			{
				isAdvanceTricksAvailable = true;
			}
			break;
			case Game.GameType.BeamBalance:
			if(Game.beamBalanceTricks == 1)
			{
				isAdvanceTricksAvailable = true;
			}
			break;
		}
		if(!isAdvanceTricksAvailable)
		{
			stuntsLockButton.SetActive(true);
			DisableStuntButtons();
		}
		else
		{
			stuntsLockButton.SetActive(false);
			if(Game.gameType == Game.GameType.SpringBoard || Game.gameType == Game.GameType.BeamBalance)
			{
				// With tricks unlocked on spring board or beam balance the panel moves 2.2 units
				// left; tutorial mode moves it another 2.2, so both together shift it by 4.4.
				stuntButtonPanel.transform.position -= new Vector3(2.2f,0,0);
			}
		}
		if(Game.isTutorialOn == 1)
		{
			stuntButtonPanel.transform.position -= new Vector3(2.2f,0,0);
		}

		// The round title starts collapsed, and PunchScaleRoundtitle expands it after one second
		// unless an endless mode is on.
		roundPackedSprite.transform.localScale = Vector3.zero;

		// Staggered timings: medals at 0.1 s, the podium flag check at 0.5 s, the title at 1 s and
		// the wall scene at 2 s.
		Invoke("ShowGUIMedals", 0.1f);

		Invoke("CheckForTutorialPopup", 0.5f);

            if (!Game.isBeamBalanceEndlessModeOn && !Game.isTrampolineEndlessModeOn)
            {
                Invoke("PunchScaleRoundtitle", 1f);
            }
		if(Game.gameType == Game.GameType.SpringBoard)
		{
			Invoke("LoadWallCeling",2);
		}

		// Beam balance hides both extra stunt buttons; the other types hide only rotate, and
		// ShowTwistFlipButton can reveal twist flip later.
		if(Game.gameType == Game.GameType.BeamBalance)
		{
			twistFlipButton.SetActive(false);
			rotateButton.SetActive(false);
		}
		else
		{
			rotateButton.SetActive(false);
		}
	}
	
	#endregion
	
	#region Delegate Methods

    /// <summary>
    /// Subscribed while enabled and removed in OnDisable, so a controller destroyed by a scene
    /// reload no longer gets purchase or alert callbacks.
    /// </summary>
    void OnEnable()
    {
		Unibiller.onPurchaseCompleteEvent += HandleonPurchaseCompleteEvent;
        Prime31.EtceteraAndroidManager.alertButtonClickedEvent += HandlealertButtonClicked;
    }

	void OnDisable()
    {
		Unibiller.onPurchaseCompleteEvent -= HandleonPurchaseCompleteEvent;
        Prime31.EtceteraAndroidManager.alertButtonClickedEvent -= HandlealertButtonClicked;
    }
	#endregion

	#region Instance Methods

    /// <summary>
    /// Adds the Wall Celing scene on top of the current one without unloading it; OnStart calls it
    /// only for spring board.
    /// </summary>
    private void LoadWallCeling()
    {
        Application.LoadLevelAdditiveAsync("Wall Celing"); 
    }

	public void ShowTwistFlipButton()
	{
		twistFlipButton.SetActive(true);
		rotateButton.SetActive(false);
	}

	public void EnableTouchCollider()
	{
		inputScriptCollider.enabled = true;
	}

	public void DisableTouchCollider()
	{
		inputScriptCollider.enabled = false;
	}
	
	/// <summary>
	/// Clears the static podium flag if it was set, so the flag lasts for one scene load; nothing
	/// is shown here.
	/// </summary>
	private void CheckForTutorialPopup()
	{
		if (!showPodiumOffPopup)
		{
			return;
		}
		showPodiumOffPopup = false;
	}
	#region Event Delegates
	
	/// <summary>
	/// obj is the label of the pressed button. For Stunt and PerfectLandingIAP, only Buy acts: it
	/// points the menu camera at the shop and leaves through StoreClicked. The Tutorial alert has
	/// only OK, so any answer restarts the scene once the tutorial has just been toggled.
	/// </summary>
	private void HandlealertButtonClicked(string obj)
    {
		switch(alertType)
		{
			case AlertType.Tutorial:
			if(tutorialJustTurnedOff)
			{
				RestartButtonClicked();
			}
			break;
			case AlertType.Stunt:
			{
				if(obj == "Buy")
				{
					UIController.mainMenuCameraPosition = UIController.CameraPosition.ShopScreen;
					StoreClicked();
				}
				break;
			}
			case AlertType.PerfectLandingIAP:
			{
				if(obj == "Buy")
				{
					UIController.mainMenuCameraPosition = UIController.CameraPosition.ShopScreen;
					StoreClicked();
				}
				break;
			}
		}
        // The reset is delayed by one second, so any other alert callback in that window is still
        // treated as the same dialog.
        Invoke("ResetAlertType", 1.0f);
    }
	
	#endregion Event Delegates

	private void ResetAlertType()
	{
		alertType = AlertType.None;
	}

	/// <summary>
	/// Sets the title to 0.7 scale and animates it down from 8 times that (5.6) in 0.3 s with
	/// bounce easing; iTween.Defaults is global, so later tweens without their own ease type also
	/// bounce until MoveCameraToPodium sets it to linear.
	/// </summary>
	private void PunchScaleRoundtitle()
	{
		roundTitleAudio.Play();
		roundPackedSprite.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
		iTween.Defaults.easeType = iTween.EaseType.bounce;
		iTween.ScaleFrom(roundPackedSprite.gameObject, roundPackedSprite.transform.localScale*8,0.3f);
	}

	/// <summary>
	/// Plays the title frame for the current round, then one medal per finished round: frames 0 to
	/// 2 for bronze, silver and gold, and 3 for no medal, which also sets its ribbon to frame 1. At
	/// round index 2, slots 0 and 1 show at 0.3 scale and every later slot is scaled to zero. Both
	/// arrays need at least currentRoundIndex entries.
	/// </summary>
	private void ShowGUIMedals()
	{
		roundPackedSprite.PlayAnim(LevelManager.currentRoundIndex);
		int i;
		for(i=0;i<LevelManager.currentRoundIndex;i++)
		{
			if(LevelManager.medalsAwarded[i] == LevelManager.Medals.Bronze)
			{
				medalImages[i].PlayAnim(0);
			}
			else if(LevelManager.medalsAwarded[i] == LevelManager.Medals.Silver)
			{
				medalImages[i].PlayAnim(1);
			}
			else if(LevelManager.medalsAwarded[i] == LevelManager.Medals.Gold)
			{
				medalImages[i].PlayAnim(2);
			}
			else if(LevelManager.medalsAwarded[i] == LevelManager.Medals.None)
			{
				medalImages[i].PlayAnim(3);
				ribbonImages[i].PlayAnim(1);
			}
			medalImages[i].transform.parent.localScale = new Vector3(0.3f,0.3f,0.3f);
		}
		
		// i carries over from the first loop, so only the slots for rounds not yet played are
		// hidden.
		for(;i<medalImages.Length;i++)
		{
			medalImages[i].transform.parent.localScale = Vector3.zero;
		}
	}

	private void SendFaderBack()
	{
		faderPanel.StartTransition(UIPanelManager.SHOW_MODE.FADE_OUT);
	}

	/// <summary>
	/// Counts whole seconds only while the state is Playing; InvokeRepeating follows scaled time,
	/// so no ticks happen while timeScale is 0.
	/// </summary>
	private void UpdateTime()
	{
		if(Game.gameState != Game.GameState.Playing)
		{
			return;
		}
		LevelManager.timePassed++;
	}

	/// <summary>
	/// The bar means something different for each game type. Spring board shows the scaled run
	/// speed. Trampoline shows player height with 15 units as full and negative heights clamped to
	/// 0, so a height of 7.5 gives 0.5. Beam balance shows one minus the last balance reading.
	/// </summary>
	private void UpdateGUI()
	{
        // Ratio of the current player's dummy max speed to the real max speed, which converts
        // currentSpeed to the dummy scale used by maxSpeedOfPlayers.
        float ratioFactorForSpeed = Constants.kPlayerMaxSpeedDummy[Game.currentPlayerIndex] / Constants.kPlayerMaxSpeed[Game.currentPlayerIndex];

        timeText.text = "Time : " + LevelManager.timePassed;
		
		// The bar is left unchanged while the shared player reference is unset.
		if(InGameScriptRefrences.playerScript)
		{
			switch(Game.gameType)
			{
				case Game.GameType.SpringBoard:
				    speedBar.Value = playerSpeedController.currentSpeed * ratioFactorForSpeed / maxSpeedOfPlayers;
					break;
				case Game.GameType.Trampoline:
                    speedBar.Value = Mathf.Max(playerScript.transform.position.y, 0) / 15f;
					break;
				case Game.GameType.BeamBalance:
					speedBar.Value = 1.0f - BalanceMeter.lastBalance;
					break;
			}
			
		}
	}

	/// <summary>
	/// Each tap raises speed once and starts shrinking the round title.
	/// </summary>
	public void RunButtonClicked()
	{
		playerSpeedController.IncreaseSpeed();

		HideInitialStuffs();
	}

	/// <summary>
	/// Shrinks the round title to nothing over one second.
	/// </summary>
	public void HideInitialStuffs()
	{
		iTween.ScaleTo(roundPackedSprite.gameObject,Vector3.zero,1f);
	}

	/// <summary>
	/// Tagging the alert as Stunt lets a Buy answer lead to the shop.
	/// </summary>
	private void UnlockStuntsButtonClicked()
	{
		alertType = AlertType.Stunt;
		Prime31.EtceteraAndroid.showAlert("Unlock All Stunts","Go to store and unlock all stunts.","Buy","Close");
	}

	/// <summary>
	/// The rotate handler and the four flip handlers below share one gate: they perform the stunt
	/// only when advanced tricks are unlocked and otherwise show the unlock alert.
	/// </summary>
	private void RotateButtonClicked()
	{
		if(!isAdvanceTricksAvailable)
		{
			Prime31.EtceteraAndroid.showAlert("Unlock All Stunts","Go To Store And Unlock All Stunts","Buy","Close");
		}
		else
		{
			playerScript.PerformRotateStunt();
		}
	}

	private void TuckFlipButtonClicked()
	{
		if(!isAdvanceTricksAvailable)
		{
			Prime31.EtceteraAndroid.showAlert("Unlock All Stunts","Go To Store And Unlock All Stunts","Buy","Close");
		}
		else
		{
			playerScript.PerformTuckFlipStunt();
		}
	}

	private void TwistFlipButtonClicked()
	{
		if(!isAdvanceTricksAvailable)
		{
			Prime31.EtceteraAndroid.showAlert("Unlock All Stunts","Go To Store And Unlock All Stunts","Buy","Close");
		}
		else
		{
			playerScript.PerformTwistFlipStunt();
		}
	}

	private void StretchFlipButtonClicked()
	{
		if(!isAdvanceTricksAvailable)
		{
			Prime31.EtceteraAndroid.showAlert("Unlock All Stunts","Go To Store And Unlock All Stunts","Buy","Close");
		}
		else
		{
			playerScript.PerformStretchFlipStunt();
		}
	}

	private void WideLegFlipButtonClicked()
	{
		if(!isAdvanceTricksAvailable)
		{
			Prime31.EtceteraAndroid.showAlert("Unlock All Stunts","Go To Store And Unlock All Stunts","Buy","Close");
		}
		else
		{
			playerScript.PerformWideLegFlipStunt();
		}
	}

	/// <summary>
	/// Applies to every entry of stuntButtons; EnableStuntButtons restores the NORMAL state the
	/// same way.
	/// </summary>
	public void DisableStuntButtons()
	{
		for(int i=0;i<stuntButtons.Length;i++)
		{
			stuntButtons[i].SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
	}

	public void EnableStuntButtons()
	{
		for(int i=0;i<stuntButtons.Length;i++)
		{
			stuntButtons[i].SetControlState(UIButton.CONTROL_STATE.NORMAL);
		}
	}

	public void SendBackStuntButtons()
	{
		stuntButtonPanel.StartTransition(UIPanelManager.SHOW_MODE.FADE_OUT);
	}

	/// <summary>
	/// Does nothing in tutorial mode, so the stunt panel is not faded back in during guided play;
	/// otherwise it fades in after delay seconds.
	/// </summary>
	public void BringForwardStuntButtons(float delay)
	{
		if(Game.isTutorialOn == 1)
		{
			return;
		}
		Invoke("_BringForwardStuntButtons",delay);
	}

	private void _BringForwardStuntButtons()
	{
		stuntButtonPanel.StartTransition(UIPanelManager.SHOW_MODE.FADE_IN);
	}

	public void DisableTutorialButtons()
	{
		tutorialButton1.SetActive(false);
		tutorialButton2.SetActive(false);
	}

	/// <summary>
	/// Turning the tutorial off marks the current game type's tutorial as played and shows an OK
	/// alert tagged Tutorial, and the restart waits for that answer. Turning it on restarts at
	/// once. The setting is saved in both cases.
	/// </summary>
	public void TutorialButtonClicked()
	{
		if(isGoingToMainMenu)
		{
			return;
		}
		if(Game.isTutorialOn == 1)
		{
			Game.isTutorialOn = 0;
			switch(Game.gameType)
			{
				case Game.GameType.BeamBalance:
				Game.beamBalanceTutorialPlayed = 1;
				break;
				case Game.GameType.SpringBoard:
				Game.springBoardTutorialPlayed = 1;
				break;
				case Game.GameType.Trampoline:
				Game.trampolineTutorialPlayed = 1;
				break;
				
			}
			alertType = AlertType.Tutorial;

			// Blocks pausing until the restart that follows the alert.
			tempRestart = true;
			Prime31.EtceteraAndroid.showAlert("Tutorial Mode Off", "Tutorial Mode will now turn off. Tap the \"Tutorial\" button in the upper right if you want to turn Tutorial Mode back on.", "OK");
		}
		else
		{
			Game.isTutorialOn = 1;
			RestartButtonClicked();
		}

        // Set in both branches; when turning on, RestartButtonClicked has already set
        // isGoingToMainMenu, so a second toggle is ignored.
        tutorialJustTurnedOff = true;
		Game.SaveGameSettings();
	}

	/// <summary>
	/// Tutorial step after running: swaps the run hint for the jump hint, moves the instruction box
	/// and pulses it; trampoline keeps its earlier text.
	/// </summary>
	public void ActivateJumpHandIcon()
	{
		runHand.SetActive(false);
		jumpHand.SetActive(true);
		instructionBack.SetActive(true);
		instructionText.transform.parent.localPosition = new Vector3(-2.7f,-0.4f,0);
		if(Game.gameType == Game.GameType.SpringBoard)
		{
			instructionText.text = "Tap one of the jump \nbuttons when in green \njump zone to jump !";
		}
		if(Game.gameType == Game.GameType.BeamBalance)
		{
			instructionText.text = "Tap the jump button \nwhen in the green \njump zone to jump !";
		}
		iTween.PunchScale(instructionText.transform.parent.gameObject,new Vector3(0.2f,0.2f,0.2f),1.0f);
	}

	/// <summary>
	/// Last tutorial step: shows the native alert, replaces the instruction text and reuses the run
	/// hand as a pointer at a new position with a 52 degree tilt.
	/// </summary>
	public void ShowTurotialOnOFFInsturtion()
	{
		Prime31.EtceteraAndroid.showAlert("Tutorial Finished","Use the button in the upper-right corner to turn Tutorials on or off.", "Play Now");
		swipeUpArrowSign.SetActive(false);
		instructionBack.SetActive(true);
		instructionText.transform.parent.localPosition = new Vector3(-1.5f,1.5f,0);
		iTween.PunchScale(instructionText.transform.parent.gameObject,new Vector3(0.2f,0.2f,0.2f),1.0f);
		instructionText.text = "Tutorial Finished !!! \nTap Tutorial Button to \nToggle Tutorial On/Off.";
		runHand.gameObject.SetActive(true);
		runHand.transform.localPosition = new Vector3(-3.18f, 2.2f, 1);
		runHand.transform.localEulerAngles = new Vector3(0,0,52);
	}

	public void HideJumpHandIcon()
	{
		jumpHand.SetActive(false);
		instructionBack.SetActive(false);
		instructionText.text = string.Empty;
	}

	/// <summary>
	/// Freezes the game at timeScale 0 and enables the touch collider for the swipe. Spring board
	/// shows its own arrow and text here and is resumed by HasSwipedOnScreen. Trampoline and beam
	/// balance pass the step to their tutorial objects, found by name.
	/// </summary>
	public void ActivateSwipeUpIcon()
	{
		runHand.SetActive(false);
		Time.timeScale = 0;
		EnableTouchCollider();
		instructionText.transform.parent.localPosition = new Vector3(1.8f,1.4f,0);
		// The arrow angle depends on the round: 10 degrees in world space for round 1, 100 degrees
		// local for round 2, and unchanged otherwise.
		if(LevelManager.currentRoundIndex == 1)
		{
			swipeUpArrowSign.transform.eulerAngles = new Vector3(0,0,10);
		}
		if(LevelManager.currentRoundIndex == 2)
		{
			swipeUpArrowSign.transform.localEulerAngles = new Vector3(0,0,100);
		}

		switch(Game.gameType)
		{
			case Game.GameType.SpringBoard:
			instructionBack.SetActive(true);
			swipeUpArrowSign.SetActive(true);
			instructionText.text = "When in the air swipe \nthe screen up/down, or \nleft/right for stunts !";
			iTween.PunchScale(instructionText.transform.parent.gameObject,new Vector3(0.2f,0.2f,0.2f),1.0f);
			break;
			case Game.GameType.Trampoline:
			GameObject.Find("Trampoline Tutorial").GetComponent<TrampolineTutorial>().PlayerReachedTop();
			break;
			case Game.GameType.BeamBalance:
			GameObject.Find("Beam Balance Tutorial").GetComponent<BeamBalanceTutorial>().PlayerReachedTop();
			break;
		}
	}

	/// <summary>
	/// Ignored outside tutorial mode. Spring board reacts only after the player has left the
	/// saddle: it unfreezes, hides the arrow and shows the landing hint 1.2 s later. Beam balance
	/// forwards under the same state check, and trampoline always forwards.
	/// </summary>
	public void HasSwipedOnScreen()
	{
		if(Game.isTutorialOn == 0)
		{
			return;
		}

		if(Game.gameType == Game.GameType.SpringBoard)
		{
			if(playerScript.playerState != PlayerScript.PlayerState.HasJumpedFromSaddle)
			{
				return;
			}
			Time.timeScale = 1;
			swipeUpArrowSign.SetActive(false);
			Invoke("ActivateLandingHandIcon",1.2f);
		}
		if(Game.gameType == Game.GameType.Trampoline)
		{
			GameObject.Find("Trampoline Tutorial").GetComponent<TrampolineTutorial>().HasSwipedOnScreen();
		}
		if(Game.gameType == Game.GameType.BeamBalance)
		{
			if(playerScript.playerState == PlayerScript.PlayerState.HasJumpedFromSaddle)
			{
				GameObject.Find("Beam Balance Tutorial").GetComponent<BeamBalanceTutorial>().HasSwipedOnScreen();
			}
		}
	}

	/// <summary>
	/// Freezes time again until LandButtonMouseDown or LandButtonMouseUp sets it back to 1; because
	/// Invoke runs on scaled time, it fires 1.2 s after the swipe resumed play.
	/// </summary>
	private void ActivateLandingHandIcon()
	{
		InGameScriptRefrences.gameUIController.landButton.gameObject.SetActive(true);
		instructionText.transform.parent.localPosition = new Vector3(-2.7f,-0.4f,0);
		instructionText.text = "After you perform \nstunts hold the land \nbutton to land !";
		landHand.SetActive(true);
		Time.timeScale = 0;
	}

	/// <summary>
	/// Pulses the parents of both off indicators every time, then matches the two indicator pairs
	/// and the tutorial banner to the setting; when the tutorial is off it also hides every hand
	/// hint and shows the medal row.
	/// </summary>
	private void DoTutorialSettings()
	{
		iTween.PunchScale(tutorialOffIndicator1.transform.parent.gameObject,new Vector3(0.2f,0.2f,0.2f),1.0f);
		iTween.PunchScale(tutorialOffIndicator2.transform.parent.gameObject,new Vector3(0.2f,0.2f,0.2f),1.0f);
		if(Game.isTutorialOn == 1)
		{
			tutorialOnIndicator1.SetActive(true);
			tutorialOnIndicator2.SetActive(true);
			tutorialOffIndicator1.SetActive(false);
			tutorialOffIndicator2.SetActive(false);
			tutorialBackImage.transform.localScale = Vector3.one;
			tutorialText.transform.localScale = Vector3.one;
		}
		else
		{
			runHand.SetActive(false);
			jumpHand.SetActive(false);
			landHand.SetActive(false);
			swipeUpArrowSign.SetActive(false);
			tutorialOnIndicator1.SetActive(false);
			tutorialOnIndicator2.SetActive(false);
			tutorialOffIndicator1.SetActive(true);
			tutorialOffIndicator2.SetActive(true);
			tutorialBackImage.transform.localScale = Vector3.zero;
			tutorialText.transform.localScale = Vector3.zero;
			medalContainer.transform.localScale = Vector3.one;
		}
	}
	
	/// <summary>
	/// Only spring board has separate jump and land controls, so other game types ignore these
	/// calls.
	/// </summary>
	public void HideJumpButtons()
	{
		if(Game.gameType == Game.GameType.SpringBoard)
		{
			springBoardGUI.HideJumpButtons();
		}
	}

	public void EnableLandButton()
	{
		if(Game.gameType == Game.GameType.SpringBoard)
		{
			springBoardGUI.EnableLandButton();
		}
	}

	/// <summary>
	/// In tutorial mode, pressing or releasing land clears the freeze set by
	/// ActivateLandingHandIcon before the player is told.
	/// </summary>
	public void LandButtonMouseDown()
	{
		if(Game.isTutorialOn == 1)
		{
			Time.timeScale = 1;
			landHand.SetActive(false);
		}
		playerScript.LandButtonPressed();
	}
	
	public void LandButtonMouseUp()
	{
		if(Game.isTutorialOn == 1)
		{
			Time.timeScale = 1;
			landHand.SetActive(false);
		}
		playerScript.LandButtonReleased();
	}

	/// <summary>
	/// Ignored after the tutorial was turned off in this scene and once the round has finished or
	/// ended. The current time scale is saved before freezing, so Continue can bring back a
	/// tutorial freeze as well.
	/// </summary>
	public void PauseButtonClicked()
	{
		if(tempRestart)
		{
			return;
		}
        if (Game.gameState == Game.GameState.Finish || Game.gameState == Game.GameState.GameOver)
            return;

        previousTimeScale = Time.timeScale;
		DisableTouchCollider();
		if(Game.gameState == Game.GameState.Finish)
		{
			return;
		}
		faderPanel.StartTransition(UIPanelManager.SHOW_MODE.FADE_IN);
		Time.timeScale = 0;
		pauseScreenPopupScript.ShowPauseScreen();
		InGameScriptRefrences.playerScript.Paused();
	}

	/// <summary>
	/// The player is resumed only if time was running before the pause; after a tutorial freeze,
	/// time stays at 0 with touch enabled for the expected input.
	/// </summary>
	public void ContinueButtonClicked()
	{
		if(previousTimeScale != 0)
		{
			InGameScriptRefrences.playerScript.Continue();
		}
		Time.timeScale = previousTimeScale;
		EnableTouchCollider();
		faderPanel.StartTransition(UIPanelManager.SHOW_MODE.FADE_OUT);
	}

	/// <summary>
	/// Moves to the next round and reloads after 0.5 s without resetting score or tries, unlike
	/// RestartButtonClicked.
	/// </summary>
	public void NextRoundButtonClicked() 
	{
		LevelManager.currentRoundIndex ++;
		Time.timeScale = 1;
		Invoke("RestartClicked",0.5f);
	}

	/// <summary>
	/// Full restart: sets both GUIs' tries to 3 and total score to 0, then reloads once the fader
	/// has faded in. The round index goes back to 0 unless the game is returning from an AdColony
	/// ad, in which case the round is kept once and the flag is cleared.
	/// </summary>
	public void RestartButtonClicked()
	{
		if(isGoingToMainMenu)
		{
			return;
		}
		SpringBoardGUI.numberOfTriesLeft = 3;
		BeamBalanceGUI.numberOfTriesLeft = 3;
		isGoingToMainMenu = true;
		LevelManager.totalScore = 0;
        if (!Game.backFromAdColony)
        {
            LevelManager.currentRoundIndex = 0;
        }
        else
        {
            Game.backFromAdColony = false;
        }
		Time.timeScale = 1;
		// Brings the fader back from where RemoveFader parks it before it fades in.
		faderPanel.transform.position = new Vector3(0,0,5);
		faderPanel.StartTransition(UIPanelManager.SHOW_MODE.FADE_IN_FORWARD);
		Invoke("RestartClicked",0.5f);
	}

    /// <summary>
    /// Reloads the scene but keeps round, score and tries.
    /// </summary>
    public void RestartSameRound()
    {
        isGoingToMainMenu = true;
        Time.timeScale = 1;
        faderPanel.transform.position = new Vector3(0, 0, 5);
        faderPanel.StartTransition(UIPanelManager.SHOW_MODE.FADE_IN_FORWARD);
        Invoke("RestartClicked", 0.5f);
    }

	/// <summary>
	/// Reloading recreates every scene object, including this controller, while static fields keep
	/// their values.
	/// </summary>
	private void RestartClicked()
	{
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// Resets the same run state as a full restart, always including the round index, then loads
	/// the main menu after 0.5 s; callers set UIController.mainMenuCameraPosition first to choose
	/// which menu screen opens.
	/// </summary>
	public void MainMenuButtonClicked()
	{
		SpringBoardGUI.numberOfTriesLeft = 3;
		BeamBalanceGUI.numberOfTriesLeft = 3;
		isGoingToMainMenu = true;
		LevelManager.totalScore = 0;
		LevelManager.currentRoundIndex = 0;
		Time.timeScale = 1;
		faderPanel.transform.position = new Vector3(0,0,5);
		faderPanel.StartTransition(UIPanelManager.SHOW_MODE.FADE_IN_FORWARD);
		Invoke("MainMenuClicked",0.5f);
	}

	private void MainMenuClicked()
	{
		Application.LoadLevel("Main Menu");
	}

	public void ShowGameOverPopup()
	{
		faderPanel.StartTransition(UIPanelManager.SHOW_MODE.FADE_IN);
		gameOverPopupScript.ShowGameOverPopup();
	}

	public void ShowGameFinishedPopup()
	{
		faderPanel.StartTransition(UIPanelManager.SHOW_MODE.FADE_IN);
		gameFinishPopupScript.ShowGameFinishPopup();
	}

	/// <summary>
	/// Goes to the main menu; the shop opens only through the camera position the caller set.
	/// </summary>
	public void StoreClicked()
	{
		MainMenuButtonClicked();
	}

	public void DisableRunButton()
	{
		springBoardGUI.DisableRunButton();
	}

	public void DisableLandButton()
	{
		springBoardGUI.DisableLandButton();
	}

	/// <summary>
	/// Hides the stunt panel and slides the GUI camera to the podium spot in 0.5 s with linear
	/// easing, which also changes the global iTween default; the fader is parked off screen after
	/// one second.
	/// </summary>
	public void MoveCameraToPodium()
	{
		faderPanel.StartTransition(UIPanelManager.SHOW_MODE.FADE_OUT);
		stuntButtonPanel.transform.localScale = Vector3.zero;
		GameObject camRef = GameObject.Find("GUI Camera Object").gameObject;
		iTween.Defaults.easeType = iTween.EaseType.linear;
		iTween.MoveTo(camRef,new Vector3(-49.0f,40,0),0.5f);
		Invoke("RemoveFader",1.0f);
	}

	/// <summary>
	/// Parks the fader at 1000 on each axis; restart and menu moves bring it back.
	/// </summary>
	private void RemoveFader()
	{
		faderPanel.transform.position = new Vector3(1000,1000,1000);
	}

	/// <summary>
	/// Spawns the score popup 0.5 units left of and 1.8 above the player and parents it to the
	/// player so that it follows.
	/// </summary>
	public void ShowScorePopup(int points)
	{
		GameObject scorePop = (GameObject)Instantiate(scoreItemPrefab,playerScript.transform.position+new Vector3(-0.5f,1.8f,0),Quaternion.identity);
		scorePop.transform.parent = playerScript.transform;
		scorePop.GetComponent<ScorePopupItem>().BringItForward(points);
	}

	/// <summary>
	/// Uses the PerfectLandingIAP tag, as ShowEndlessIApPopup does, so Buy leads to the shop.
	/// </summary>
	public void ShowPerfectLandingIApPopup()
	{
		alertType = AlertType.PerfectLandingIAP;
		Prime31.EtceteraAndroid.showAlert("Kid's Mode","Having trouble landing your jumps? Buy Kid's Mode, and land perfectly every time!","Buy","Not Now");
	}

	/// <summary>
	/// Trampoline and beam balance each get their own offer text; spring board keeps the empty
	/// message.
	/// </summary>
	public void ShowEndlessIApPopup()
	{
		string message = string.Empty;
		alertType = AlertType.PerfectLandingIAP;
		switch(Game.gameType)
		{
			case Game.GameType.SpringBoard:
			break;
			case Game.GameType.Trampoline:
			message = "Have unlimited jumps with Endless Mode!";
			break;
			case Game.GameType.BeamBalance:
			message = "Play with no time limit with Endless Mode!";
			break;
		}
		Prime31.EtceteraAndroid.showAlert("Never Stop Playing",message,"Buy","Not Now");
	}
	/// <summary>
	/// After any completed purchase, the shop button is hidden once every item is owned.
	/// </summary>
	void HandleonPurchaseCompleteEvent (Unibill.PurchaseEvent obj)
	{
		if(Game.IsEverythingPurchased())
		{
			shopButton.SetActive(false);
		}
	}
	#endregion Instance Methods
}
