/*
 * Drives the trampoline HUD. It shows the level's stunt score, or the best score in endless mode,
 * refreshed every 0.1 seconds, and forwards the jump button to TrampolineGameController. Outside
 * endless mode the land button stays hidden until the controller reports that the jump target is
 * reached; it then appears after a short delay with a punch and a sound.
 */
using UnityEngine;

public class TrampolineGUI : MonoBehaviour {
	
	public GameObject infoText;

	public TextMesh scoreLabel;
	public TextMesh scoreText;
	public UIButton jumpButton;
	public UIButton landButton;

	public TrampolineGameController gameController;

	void Start() {
		if(!Game.isTrampolineEndlessModeOn) {
			DisableLandButton();
		}
		scoreText.text = LevelManager.stuntScore.ToString();
		if(Game.isTrampolineEndlessModeOn) {
			scoreLabel.text = "Best";
		}
		InvokeRepeating("UpdateScore", 1, 0.1f);
	}

	void UpdateScore() {
		if(Game.isTrampolineEndlessModeOn) {
			scoreText.text = Game.endlessModeBestScoreTrampoline.ToString();
		} else {
			scoreText.text = LevelManager.stuntScore.ToString();
		}
	}

	public void JumpButtonClicked() {
		// Restores time in case the tutorial paused it, before the jump is passed on.
		Time.timeScale = 1;
		infoText.gameObject.SetActive(false);
		
		InGameScriptRefrences.gameUIController.HideInitialStuffs();
		InGameScriptRefrences.gameUIController.EnableTouchCollider();

		gameController.JumpButtonClicked();
	}
	
	public void EnableLandButton() {
		Invoke("_EnableLandButton", 0.25f);
	}

	void _EnableLandButton() {
		landButton.gameObject.SetActive(true);
		iTween.PunchScale(landButton.gameObject, new Vector3(0.6f, 0.6f, 0.6f), 1);
		InGameScriptRefrences.soundFxManager.landButtonActiveSound.Play();

	}

	public void DisableLandButton() {
		landButton.gameObject.SetActive(false);
	}

	public void HideJumpButton() {
		Invoke("_HideJumpButton", 0.2f);
	}

	void _HideJumpButton() {
		jumpButton.gameObject.SetActive(false);
	}

}
