/*
 * Runs the event-selection menu. Each event button writes shared Game state (game type, endless
 * flags, tutorial flag), punches its button, and half a second later moves the camera to player
 * selection. An endless button whose purchase flag is 0 records the requested mode in alertType
 * and shows a Buy/Not Now alert. The Android alert callback then reads alertType to open the
 * matching store page, so alertType must be set before the alert is shown. A repeating refresh
 * hides the lock overlays once an endless mode's flag becomes 1.
 */
using UnityEngine;
using Prime31;
using SelterexGames.Framework.Common;

public class EventSelectionScreenScript : SGFBehaviour
{
    public GameObject springBoardButton;
    public GameObject trampolineButton;
    public GameObject beamBalanceButton;
    public GameObject trampolineEndlessButton;
    public GameObject beamBalanceEndlessButton;
    public GameObject trampolineLock;
    public GameObject beamBalanceLock;

    /// <summary>
    /// Holds which endless mode raised the purchase alert, because the button callback only
    /// receives the button text.
    /// </summary>
    public AlertType alertType;

    public enum AlertType
    {
        None,
        TrampolineEndless,
        BeamBalanceEndless
    }
    
    protected override void OnStart()
    {
        base.OnStart();
        // Starts the screen with both endless flags off.
        Game.isTrampolineEndlessModeOn = false;
        Game.isBeamBalanceEndlessModeOn = false;
        // Polls from the first frame every 0.5 s, so a lock hides within half a second of its
        // endless flag becoming 1.
        InvokeRepeating("RefreshGUI", 0.0F, 0.5F);
    }

    void OnEnable()
    {
        // The handler is added here and removed in OnDisable, so it only runs while this screen is
        // enabled.
        EtceteraAndroidManager.alertButtonClickedEvent += HandlealertButtonClicked;
    }

    void OnDisable()
    {
        EtceteraAndroidManager.alertButtonClickedEvent -= HandlealertButtonClicked;
    }

    /// <summary>
    /// Any button text other than "Not Now" counts as Buy. With alertType None, no case matches and
    /// nothing happens.
    /// </summary>
    void HandlealertButtonClicked (string text)
    {
        if(text == "Not Now")
        {
            return;
        }

        switch(alertType)
        {
            case AlertType.TrampolineEndless:

                MainMenuScriptRefrences.storeScript.TrampolineButtonClicked();
                MainMenuScriptRefrences.mainMenuCameraMovement.GoToStoreScreen();

                break;

            case AlertType.BeamBalanceEndless:

                MainMenuScriptRefrences.storeScript.BeamBalanceButtonClicked();
                MainMenuScriptRefrences.mainMenuCameraMovement.GoToStoreScreen();

                break;
        }
    }

    void ResetAlertType()
    {
        alertType = AlertType.None;
    }

    void RefreshGUI()
    {
        // Locks are only ever hidden here. A flag that later goes back to 0 does not bring its
        // lock back.
        if (Game.beamBalanceEndLessMode == 1)
        { beamBalanceLock.SetActive(false); }

        if (Game.trampolineEndLessMode == 1)
        { trampolineLock.SetActive(false); }
    }

    void BackButtonClicked()
    {
        MainMenuScriptRefrences.mainMenuCameraMovement.GoToMainMenuScreen();
    }

    void TrampolineButtonClicked()
    {
        // A normal event clears both endless flags, so an earlier endless choice does not carry
        // into this run.
        Game.isTrampolineEndlessModeOn = false;
        Game.isBeamBalanceEndlessModeOn = false;

        Game.gameType = Game.GameType.Trampoline;
        iTween.PunchScale(trampolineButton, new Vector3(0.1F, 0.1F, 0.1F), 0.5F);

        // The tutorial flag is only ever set to 1 here and never cleared, so it keeps its previous
        // value when the tutorial was already played.
        if(Game.trampolineTutorialPlayed == 0)
        { Game.isTutorialOn = 1; }

        // The 0.5 s delay matches the 0.5 s punch, so the animation finishes before the camera
        // moves.
        Invoke("EventClicked", 0.5F);
    }

    void SpringBoardButtonClicked()
    {
        Game.isTrampolineEndlessModeOn = false;
        Game.isBeamBalanceEndlessModeOn = false;

        Game.gameType = Game.GameType.SpringBoard;
        iTween.PunchScale(springBoardButton, new Vector3(0.1F, 0.1F, 0.1F), 0.5F);

        if (Game.springBoardTutorialPlayed == 0)
        { Game.isTutorialOn = 1; }

        Invoke("EventClicked", 0.5F);
    }

    void BeamBalanceButtonClicked()
    {
        Game.isTrampolineEndlessModeOn = false;
        Game.isBeamBalanceEndlessModeOn = false;

        Game.gameType = Game.GameType.BeamBalance;
        iTween.PunchScale(beamBalanceButton, new Vector3(0.1F, 0.1F, 0.1F), 0.5F);

        if (Game.beamBalanceTutorialPlayed == 0)
        { Game.isTutorialOn = 1; }
        
        Invoke("EventClicked", 0.5F);
    }

    void EventClicked()
    {
        MainMenuScriptRefrences.mainMenuCameraMovement.GoToPlayerSelectScreen();

        // Only SpringBoard shows the kids-mode button. Every other game type hides it.
        if (Game.gameType == Game.GameType.SpringBoard)
        { MainMenuScriptRefrences.playerSelectionScript.ShowKidsModeButton(true); }
        else
        { MainMenuScriptRefrences.playerSelectionScript.ShowKidsModeButton(false); }
    }

    void TrampolineEndlessButtonClicked()
    {
        iTween.PunchScale(trampolineEndlessButton, new Vector3(0.1F, 0.1F, 0.1F), 0.5F);

        // A flag of 0 means the mode is locked: the alert is shown and the method returns without
        // touching Game state.
        if (Game.trampolineEndLessMode == 0)
        {
            alertType = AlertType.TrampolineEndless;
            EtceteraAndroid.showAlert("Endless Mode", "Play as long as you want!", "Buy", "Not Now");
            return;
        }

        // Turning this mode on clears the other one, so at most one endless flag is set.
        Game.isTrampolineEndlessModeOn = true;
        Game.isBeamBalanceEndlessModeOn = false;

        Game.gameType = Game.GameType.Trampoline;

        if (Game.trampolineTutorialPlayed == 0)
        { Game.isTutorialOn = 1; }

        Invoke("EventClicked", 0.5F);
    }

    void BeamBalanceEndlessButtonClicked()
    {
        iTween.PunchScale(beamBalanceEndlessButton, new Vector3(0.1F, 0.1F, 0.1F), 0.5F);

        if (Game.beamBalanceEndLessMode == 0)
        {
            alertType = AlertType.BeamBalanceEndless;
            EtceteraAndroid.showAlert("Endless Mode", "Play as long as you want!", "Buy", "Not Now");  
            return;
        }

        Game.isBeamBalanceEndlessModeOn = true;
        Game.isTrampolineEndlessModeOn = false;

        Game.gameType = Game.GameType.BeamBalance;

        if (Game.beamBalanceTutorialPlayed == 0)
        { Game.isTutorialOn = 1; }

        Invoke("EventClicked", 0.5F);
    }
}
