/*
 * Runs the end-of-round results popup. OnStart prepares the static layout: it shows either the
 * next-round or the podium button, zeroes the breakdown figures, shows the running total and best
 * score, and sets medal slots from earlier rounds. ShowGameFinishPopup is called from outside to
 * fill in the figures: it schedules the panel's show transition, scrolls each figure through
 * ScrollTextScript, and then invokes ShowMedal to reveal this round's medal. OnStart and ShowMedal
 * share one mapping from medal to animation index, and both read LevelManager's round index and
 * medalsAwarded.
 */
using UnityEngine;
using SelterexGames.Framework.Common;

public class GameFinishPopupScript : SGFBehaviour
{
    public UIPanel myUIPanel;
    public TextMesh highScoreText;
    public AudioSource highScoreSound;
    public AudioSource pointClickSound;
    public AudioSource medalSound;
    public AudioSource noMedalSound;
    public TextMesh jumpingPoints;
    public TextMesh landingPoints;
    public TextMesh noOfStuntsText;
    public TextMesh stuntPoints;
    public TextMesh totalScoreText;
    public GameObject nextRoundButton;
    public GameObject podiumButton;
    public PackedSprite title;
    /// <summary>
    /// This round's score, cached by ShowGameFinishPopup so that ShowMedal can later pick the medal
    /// or no-medal sound.
    /// </summary>
    int totalScore;
    public GameObject freeAppOfTheDay;
    public GameObject scoreBoard;
    public GameObject storeGameObject;

    /// <summary>
    /// Indexed by round number; animations 0 to 3 are bronze, silver, gold and none, in the order
    /// both switches use.
    /// </summary>
    public PackedSprite[] medalImages;

    /// <summary>
    /// Animation 1 is played only when a round earned no medal.
    /// </summary>
    public PackedSprite[] ribbonImages;

    public PackedSprite roundText;

    /// <summary>
    /// Set once by PodiumButtonClicked, so repeated clicks load the podium scene only once.
    /// </summary>
    bool podiumLoaded = false;

    protected override void OnStart()
    {
        // The last round is index totalNumberOfRounds - 1, so with 3 rounds only index 2 shows the
        // podium button.
        if (LevelManager.currentRoundIndex == LevelManager.totalNumberOfRounds - 1)
        {
            nextRoundButton.SetActive(false);
            podiumButton.SetActive(true);
        }
        else
        {
            nextRoundButton.SetActive(true);
            podiumButton.SetActive(false);
        }

        jumpingPoints.text = "0";
        landingPoints.text = "0";
        noOfStuntsText.text = "0";
        stuntPoints.text = "0";
        totalScoreText.text = (int)LevelManager.totalScore + "";
        highScoreText.text = GetHighScore() + "";

        // The round label's animation index equals the round index.
        roundText.PlayAnim(LevelManager.currentRoundIndex);

        // The loop counter is declared outside the loops so the second loop resumes where the
        // first stopped. For example, with round index 1 and three slots, slot 0 shows its medal
        // at scale 0.4 and slots 1 and 2 are scaled to zero. Both arrays need at least
        // currentRoundIndex entries.
        int i = 0;
        for (; i < LevelManager.currentRoundIndex; i++)
        {
            switch (LevelManager.medalsAwarded[i])
            {
                case LevelManager.Medals.Bronze:
                    medalImages[i].PlayAnim(0);
                    break;
                case LevelManager.Medals.Silver:
                    medalImages[i].PlayAnim(1);
                    break;
                case LevelManager.Medals.Gold:
                    medalImages[i].PlayAnim(2);
                    break;
                case LevelManager.Medals.None:
                    medalImages[i].PlayAnim(3);
                    ribbonImages[i].PlayAnim(1);
                    break;
            }
            medalImages[i].transform.parent.localScale = new Vector3(0.4f, 0.4f, 0.4f);
        }
        for (; i < medalImages.Length; i++)
        {
            medalImages[i].transform.parent.localScale = Vector3.zero;
        }

    }

    /// <summary>
    /// Returns the largest per-player best score for the current game type. Because it starts at 0,
    /// it returns 0 when there are no players or for a game type not listed.
    /// </summary>
    int GetHighScore()
    {
        int highestScore = 0;

        int numOfPlayers = Game.totalNumberOfPlayers;

        for (int i = 0; i < numOfPlayers; i++)
        {
            switch (Game.gameType)
            {
                case Game.GameType.SpringBoard:
                    if (highestScore < Game.playersBestScoreVault[i])
                        highestScore = Game.playersBestScoreVault[i];
                    break;
                case Game.GameType.Trampoline:
                    if (highestScore < Game.playersBestScoreTrampoline[i])
                        highestScore = Game.playersBestScoreTrampoline[i];
                    break;
                case Game.GameType.BeamBalance:
                    if (highestScore < Game.playersBestScoreBeamBalance[i])
                        highestScore = Game.playersBestScoreBeamBalance[i];
                    break;
            }


        }
        return highestScore;
    }

    public void ShowAdvertisement()
    {
        string placementID = "Podium";

        // Only round indices 0 to 2 go on to the interstitial; any other index returns without
        // showing one.
        switch (LevelManager.currentRoundIndex)
        {
            case 0: placementID = "Round1"; break;
            case 1: placementID = "Round2"; break;
            case 2: placementID = "Podium"; break;
            default: return;
        }
        if (TTCommon.Instance != null)
        {
            TTCommon.Instance.ShowInterstitial("sceneTransitions");
        }
    }

    public void ShowGameFinishPopup()
    {
        totalScore = (int)LevelManager.currentRoundTotalScore;

        Invoke("BringItToFront", 0.2f);

        // A round that scored zero skips every scroll and shows the medal after 1 second instead
        // of 6.
        if (totalScore == 0)
        {
            Invoke("ShowMedal", 1.0f);
            return;
        }

        ScrollTextScript.Scroll(jumpingPoints, 0, (int)LevelManager.jumpingScore, 1, 1.0f, pointClickSound);

        ScrollTextScript.Scroll(noOfStuntsText, 0, LevelManager.tricksPerformedCount, 0.1f, 2.0f, pointClickSound);

        // With no stunt score, the stunt figure keeps the "0" set in OnStart.
        if (LevelManager.stuntScore > 0)
            ScrollTextScript.Scroll(stuntPoints, 0, (int)LevelManager.stuntScore, 1.5f, 2.0f, pointClickSound);

        ScrollTextScript.Scroll(landingPoints, 0, (int)LevelManager.landingScore, 1.5f, 3.5f, pointClickSound);

        // Scrolls from the total before this round to the new total, so a total of 250 with a
        // round score of 100 runs from 150 to 250.
        ScrollTextScript.Scroll(totalScoreText, (int)LevelManager.totalScore - (int)LevelManager.currentRoundTotalScore, (int)LevelManager.totalScore, 1.0f, 5.0f, pointClickSound);

        // The scroll's start value is whatever the text shows now, which OnStart set from
        // GetHighScore. int.Parse throws if the text is not an integer.
        int oldScore = int.Parse(highScoreText.text);
        ScrollTextScript.Scroll(highScoreText, oldScore, GetHighScore(), 2.0f, 6.0f, pointClickSound);

        Invoke("ShowMedal", 6.0f);
     }

    void ShowMedal()
    {

        switch (LevelManager.medalsAwarded[LevelManager.currentRoundIndex])
        {
        	case LevelManager.Medals.Bronze:
        		medalImages[LevelManager.currentRoundIndex].PlayAnim(0);
                break;                
        	case LevelManager.Medals.Silver:
        		medalImages[LevelManager.currentRoundIndex].PlayAnim(1);
                break;
        	case LevelManager.Medals.Gold:
        		medalImages[LevelManager.currentRoundIndex].PlayAnim(2);
                break;
        	case LevelManager.Medals.None:
                medalImages[LevelManager.currentRoundIndex].PlayAnim(3);
                ribbonImages[LevelManager.currentRoundIndex].PlayAnim(1);
                break;
        }

        // The sound follows the round score, not the medal.
        if (totalScore == 0)
        {
            noMedalSound.Play();
        }
        else
        {
            medalSound.Play();
        }
        // The scale is set to 0.4 first, so ScaleFrom animates from 3.2 (eight times that) back
        // down to 0.4 over 0.3 seconds.
        medalImages[LevelManager.currentRoundIndex].transform.parent.localScale = new Vector3(0.4f, 0.4f, 0.4f);
        // This sets iTween's global default, so later iTween calls that don't set their own ease
        // type also bounce.
        iTween.Defaults.easeType = iTween.EaseType.bounce;
        iTween.ScaleFrom(medalImages[LevelManager.currentRoundIndex].transform.parent.gameObject, medalImages[LevelManager.currentRoundIndex].transform.parent.localScale * 8, 0.3f);

        // Sparks spawn at the medal's parent position only when a real medal was awarded.
        if(LevelManager.medalsAwarded[LevelManager.currentRoundIndex] != LevelManager.Medals.None)
            Instantiate(InGameScriptRefrences.gamePrefabs.GUISparkParticle, medalImages[LevelManager.currentRoundIndex].transform.parent.position, Quaternion.identity);
    }

    void ShowPodium()
    {
        InGameScriptRefrences.gameUIController.MoveCameraToPodium();
    }

    void BringItToFront()
    {
        myUIPanel.StartTransition(UIPanelManager.SHOW_MODE.SHOW);
    }

    void PodiumButtonClicked()
    {
        if (podiumLoaded)
            return;
        else
            podiumLoaded = true;

        // The podium scene loads additively. ShowPodium moves the camera half a second later,
        // whether or not loading has finished.
        Application.LoadLevelAdditiveAsync("Podium");
        Invoke("ShowPodium", 0.5f);
    }

    void NextRoundButtonClicked()
    {
        // The interstitial is requested before the panel hides and the controller starts the next
        // round.
        ShowAdvertisement();
        myUIPanel.StartTransition(UIPanelManager.SHOW_MODE.HIDE);
        InGameScriptRefrences.gameUIController.NextRoundButtonClicked();
    }

    void MainMenuButtonClicked()
    {
        UIController.mainMenuCameraPosition = UIController.CameraPosition.MainScreen;
        myUIPanel.StartTransition(UIPanelManager.SHOW_MODE.HIDE);
        InGameScriptRefrences.gameUIController.MainMenuButtonClicked();
    }

    void RestartButtonClicked()
    {
        myUIPanel.StartTransition(UIPanelManager.SHOW_MODE.HIDE);
        InGameScriptRefrences.gameUIController.RestartButtonClicked();
    }

    void StoreButtonClicked()
    {
        // The camera target is set before handing off, so the main menu opens on the shop screen.
        UIController.mainMenuCameraPosition = UIController.CameraPosition.ShopScreen;
        myUIPanel.StartTransition(UIPanelManager.SHOW_MODE.HIDE);
        InGameScriptRefrences.gameUIController.StoreClicked();
    }

    void FreeAppButtonClicked()
    {
    }

}
