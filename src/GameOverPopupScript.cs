/*
 * Runs the popup shown when an attempt fails. ShowGameOverPopup picks a reason (time up, which
 * counts only in BeamBalance, then foot fault, otherwise bad landing), places the matching image
 * prefab under this object's parent, shows the panel, and offers restart or continue based on the
 * tries left. While the popup is enabled, it listens for the rewarded video closing, which either
 * restores tries and replays the round or restarts fully. The button handlers hide the panel and
 * forward to the game UI controller.
 */
using UnityEngine;
using SelterexGames.Framework.Common;
using TabTale.Plugins.PSDK;

public class GameOverPopupScript : SGFBehaviour
{

    public GameObject badLandingText;

    public GameObject badLandingImagePrefab;

    public GameObject footFaultText;

    public GameObject footFaultImagePrefab;

    public GameObject timeUpImagePrefab;

    public GameObject nextRoundButton;

    public GameObject retryButton;

    public TextMesh timeOutText;
    public GameObject restartButton;
    public GameObject continueButton;
    public UIPanel myUIPanel;

    void OnEnable()
    {
        // Pairing this with the unsubscribe in OnDisable keeps the event from reaching a disabled
        // or destroyed popup.
        PsdkSingleton<PsdkEventSystem>.Instance.onRewardedAdDidClosedWithResultEvent += this.HandleRewardedVideoAdDidCloseEvent;
    }

    void OnDisable()
    {  
        PsdkSingleton<PsdkEventSystem>.Instance.onRewardedAdDidClosedWithResultEvent -= this.HandleRewardedVideoAdDidCloseEvent; 
    }
    protected override void OnStart()
    {
        // Both texts and both buttons start hidden so ShowGameOverPopup can enable exactly one of
        // each.
        badLandingText.SetActive(false);
        footFaultText.SetActive(false);
        restartButton.SetActive(false);
        continueButton.SetActive(false);
        
        timeOutText.text = string.Empty;
    }

    public void ShowGameOverPopup()
    {
        // A time-up in any other game type falls through to the foot-fault or bad-landing branch.
        if (LevelManager.isTimeUp && Game.gameType == Game.GameType.BeamBalance)
        {
            GameObject timeUpObject = (GameObject)Instantiate(timeUpImagePrefab, Vector3.zero, Quaternion.identity);

            // Parenting happens before the local position and rotation are set, so the offset (0,
            // -0.055, -0.1) and the 90-degree X tilt are relative to this popup's parent.
            timeUpObject.transform.parent = this.transform.parent;

            timeUpObject.transform.localPosition = new Vector3(0, -0.055f, -0.1f);

            timeUpObject.transform.localEulerAngles = new Vector3(90, 0, 0);

            // Only this branch fills timeOutText; otherwise it stays empty from OnStart.
            timeOutText.text = "Perform stunts and jump before time runs out";
        }
        else if (LevelManager.isFootFault)
        {

            GameObject footFaultObject = (GameObject)Instantiate(footFaultImagePrefab, Vector3.zero, Quaternion.identity);

            footFaultObject.transform.parent = this.transform.parent;

            footFaultObject.transform.localPosition = new Vector3(0, -0.055f, -0.1f);

            footFaultObject.transform.localEulerAngles = new Vector3(90, 0, 0); 
            footFaultText.SetActive(true);
        }
        else
        {
            GameObject badLandingObject = (GameObject)Instantiate(badLandingImagePrefab, Vector3.zero, Quaternion.identity);

            badLandingObject.transform.parent = this.transform.parent;
            
            badLandingObject.transform.localPosition = new Vector3(0, -0.055f, -0.1f);

            badLandingObject.transform.localEulerAngles = new Vector3(90, 0, 0);
            badLandingText.SetActive(true);
        }

        // The button is only hidden here, never re-shown.
        if (LevelManager.currentRoundIndex == LevelManager.totalNumberOfRounds - 1)
        {
            nextRoundButton.SetActive(false);
        }
 
        myUIPanel.StartTransition(UIPanelManager.SHOW_MODE.SHOW);
        
        if (Game.gameType == Game.GameType.SpringBoard)
        {

            // The thresholds differ: SpringBoard with one try left already gets restart, while
            // BeamBalance gets continue until zero tries remain. Any other game type always gets
            // restart.
            if (SpringBoardGUI.numberOfTriesLeft <= 1)
            {
                restartButton.SetActive(true);
            }
            else
            {
                continueButton.SetActive(true);
            }
        }
        else if (Game.gameType == Game.GameType.BeamBalance)
        {
            if (BeamBalanceGUI.numberOfTriesLeft <= 0)
            {
                restartButton.SetActive(true);
            }
            else
            {
                continueButton.SetActive(true);
            }
        }
        else
        {
            restartButton.SetActive(true);
        }
    }



    void MainMenuButtonClicked()
    {
        UIController.mainMenuCameraPosition = UIController.CameraPosition.MainScreen;
        myUIPanel.StartTransition(UIPanelManager.SHOW_MODE.HIDE);
        InGameScriptRefrences.gameUIController.MainMenuButtonClicked();

    }

    void StoreButtonClicked()
    {
        // This matches the main-menu path, except that the camera target is the shop screen.
        UIController.mainMenuCameraPosition = UIController.CameraPosition.ShopScreen;
        myUIPanel.StartTransition(UIPanelManager.SHOW_MODE.HIDE);
        InGameScriptRefrences.gameUIController.MainMenuButtonClicked();
    }

    void HandleadIsNotReadyEvent() { }
    void HandleRewardedVideoAdDidCloseEvent(bool shouldReward)
    {
        // A reward restores three tries in both modes and replays the same round; otherwise the
        // game restarts fully.
        if (shouldReward)
        {
            SpringBoardGUI.numberOfTriesLeft = 3;
            BeamBalanceGUI.numberOfTriesLeft = 3;
            InGameScriptRefrences.gameUIController.RestartSameRound();
        }
        else 
        {
            InGameScriptRefrences.gameUIController.RestartButtonClicked();
        }
    }

    void RestartButtonClicked()
    {

        // The retry button gets a punch-scale effect as the panel hides.
        iTween.PunchScale(retryButton, new Vector3(0.2f, 0.2f, 0.2f), 0.8f);
        myUIPanel.StartTransition(UIPanelManager.SHOW_MODE.HIDE);

        switch (Game.gameType)
        {
            case Game.GameType.SpringBoard:

                // At zero tries, the count is reset to 3 and the game restarts fully; with tries
                // left, the same round is replayed.
                if (SpringBoardGUI.numberOfTriesLeft == 0)
                {
                    SpringBoardGUI.numberOfTriesLeft = 3;
                    InGameScriptRefrences.gameUIController.RestartButtonClicked();
                }
                else
                {
                    InGameScriptRefrences.gameUIController.RestartSameRound();
                }

                break;
            case Game.GameType.BeamBalance:

                if (BeamBalanceGUI.numberOfTriesLeft == 0)
                {
                    BeamBalanceGUI.numberOfTriesLeft = 3;
                    InGameScriptRefrences.gameUIController.RestartButtonClicked();
                }
                else
                {
                    InGameScriptRefrences.gameUIController.RestartSameRound();
                }
              
                break;
            // Game types without a try count always replay the same round.
            default:

                InGameScriptRefrences.gameUIController.RestartSameRound();

                break;
        }
    }

    void FreeAppButtonClicked()
    {
        // The rewarded video whose result HandleRewardedVideoAdDidCloseEvent acts on.
        TTCommon.Instance.ShowRewardedVideo();
    }
}
