/*
 * Drives the springboard HUD. Start hides the land button and finds the player and its speed
 * controller. It then copies LevelManager.stuntScore into the score text every 0.1 seconds after a
 * one-second delay, and refreshes the life icons every 0.25 seconds. Button handlers forward to
 * the player or the speed controller, and the public Hide, Enable and Disable methods switch
 * controls on or off.
 */
using UnityEngine;

public class SpringBoardGUI : MonoBehaviour{

    public TextMesh scoreText;
    public UIButton runButton;
    public UIButton handJumpButton;
    public UIButton normalJumpButton;
    public UIButton landButton;
    /// <summary>
    /// Because it is static, the count survives scene reloads and is shared with any script that
    /// changes it; 3 applies only at first load.
    /// </summary>
    public static int numberOfTriesLeft = 3;

    public PackedSprite[] lifes;

    private PlayerScript playerScript;
    private PlayerSpeedController playerSpeedController;

    private void Start(){
        landButton.gameObject.SetActive(false);
        playerScript = GameObject.Find("Player").GetComponent<PlayerScript>();
        playerSpeedController = playerScript.GetComponent<PlayerSpeedController>();
        scoreText.text = LevelManager.stuntScore.ToString();
        InvokeRepeating("UpdateScore",1f,0.1f);
        InvokeRepeating("UpdateLifes",0f,0.25f);
        Debug.Log("Current round index = " + LevelManager.currentRoundIndex);
    }

    /// <summary>
    /// Sets every icon to animation 1, then sets the first numberOfTriesLeft icons back to 0. For
    /// example, 2 tries with 3 icons leaves icons 0 and 1 on animation 0 and icon 2 on 1. The count
    /// must not exceed lifes.Length.
    /// </summary>
    public void UpdateLifes(){
        if(InGameScriptRefrences.gameUIController.isGoingToMainMenu) return;

        // Clamps a negative count to 0 so the second loop fills no icons.
        numberOfTriesLeft = Mathf.Max(0,numberOfTriesLeft);

        
        for(int i = 0; i < lifes.Length;i++){
            lifes[i].PlayAnim(1);
        }

        for (int i = 0; i < numberOfTriesLeft; i++){
            lifes[i].PlayAnim(0);
        }
    }

    private void UpdateScore(){
        scoreText.text = LevelManager.stuntScore.ToString();
    }

    public void HandJumpButtonClicked(){
        // In tutorial mode the button first restores timeScale to 1, resumes the player and hides
        // the hand hint, and only then performs the jump.
        if (Game.isTutorialOn == 1) {
            Time.timeScale = 1;
            playerScript.Continue();
            InGameScriptRefrences.gameUIController.HideJumpHandIcon();
        }
        playerScript.DoHandJump();
    }

    public void LandButtonClicked(){
    }

    public void NormalJumpButtonClicked(){
        if (Game.isTutorialOn == 1) {
            Time.timeScale = 1;
            playerScript.Continue();
            InGameScriptRefrences.gameUIController.HideJumpHandIcon();
        }
        playerScript.DoNormalJump();
    }

    public void RunButtonClicked() {
        playerSpeedController.IncreaseSpeed();
    }

    public void HideJumpButtons() {
        handJumpButton.gameObject.SetActive(false);
        normalJumpButton.gameObject.SetActive(false);
    }

    public void EnableLandButton() {
        landButton.gameObject.SetActive(true);
        iTween.PunchScale(landButton.gameObject, new Vector3(0.6f, 0.6f, 0.6f), 1f);
        InGameScriptRefrences.soundFxManager.landButtonActiveSound.Play();

    }

    public void DisableRunButton() {
        runButton.controlIsEnabled = false;
    }

    /// <summary>
    /// Locks input and hides the renderer but leaves the object active, unlike the SetActive calls
    /// used for the jump buttons.
    /// </summary>
    public void DisableLandButton() {
        landButton.controlIsEnabled = false;
        landButton.gameObject.GetComponent<MeshRenderer>().enabled = false;
    }
}
