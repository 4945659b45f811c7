/*
 * Steps a first-time player through the trampoline: a pointing hand for the jump button, a prompt
 * at each of the first three peaks, and finally the land button. The controller calls
 * HasTouchedFloor on tutorial bounces, which pauses time until a swipe resumes it. After the swipe
 * that follows the second recorded jump, the land hand appears 1.1 seconds later and time pauses
 * again.
 */
using UnityEngine;

public class TrampolineTutorial : MonoBehaviour {
	
	public UIButton jumpButton;
	public GameObject jumpHand;
	public GameObject landHand;
	public GameObject swipeUpArrowSign;
	public GameObject instructionBack;
	
	public TextMesh instructionText;
	
	private bool isTutorialFinished = false;
	
	private int topReachedCounter;
	private int jumpCounter;

	void Start() {
		jumpHand.SetActive(false);
		landHand.SetActive(false);
		swipeUpArrowSign.SetActive(false);
		instructionBack.SetActive(false);
		instructionText.text = string.Empty;
		if(Game.isTutorialOn == 1) {
			ShowJumpHand();
		}
	}
	
	public void HasSwipedOnScreen() {
		if(Game.isTutorialOn == 0) { return; }
		Time.timeScale = 1;
		swipeUpArrowSign.SetActive(false);
		
		InGameScriptRefrences.gameUIController.DisableTouchCollider();

		if(jumpCounter == 2) {
			isTutorialFinished = true;
			// Invoke runs on scaled time, so the delay only elapses because timeScale was just set
			// back to 1.
			Invoke("ShowLandHand", 1.1f);
		}
	}

	public void LandButtonClicked() {
		if(Game.isTutorialOn == 1) {
			Time.timeScale = 1;
		}
	}
	
	public void HasTouchedFloor(int jumpCount) {
		
		// Stored before the tutorial check, so every call records the latest jump count for
		// HasSwipedOnScreen.
		jumpCounter = jumpCount;
		
		if(Game.isTutorialOn == 0) { return; }

		if(isTutorialFinished) {
			return;
		}
		
		Time.timeScale = 0;

		// Showing the hand again also re-enables the jump button, which the controller disables
		// after every tutorial jump.
		if(jumpCount < 3) {
			ShowJumpHand();
		}
	}
	
	public void ShowLandHand() {
		if(Game.isTutorialOn == 0) { return; }
		InGameScriptRefrences.gameUIController.landButton.gameObject.SetActive(true);

		Time.timeScale = 0;
		landHand.SetActive(true);
		instructionBack.SetActive(true);
		instructionText.text = "Tap and Hold the \nLand Button to Land!";
		iTween.PunchScale(instructionText.transform.parent.gameObject, new Vector3(0.2f, 0.2f, 0.2f), 1f);
	}
	
	public void ShowJumpHand() {
		if(Game.isTutorialOn == 0) { return; }
		jumpButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		jumpHand.SetActive(true);
		instructionBack.SetActive(true);
		instructionText.text = "Tap on Jump Button \nwhen it's Green to Jump!";
		iTween.PunchScale(instructionText.transform.parent.gameObject, new Vector3(0.2f, 0.2f, 0.2f), 1f);
	}
	
	public void PlayerReachedTop() {
		topReachedCounter++;
		swipeUpArrowSign.SetActive(true);
		
		// Peaks after the third still show the arrow but change no text.
		if(topReachedCounter == 1) {
			
			instructionBack.SetActive(true);
			swipeUpArrowSign.SetActive(true);
			instructionText.text = "When in the air swipe \nthe screen up/down, or \nleft/right for stunts !";
			iTween.PunchScale(instructionText.transform.parent.gameObject, new Vector3(0.2f, 0.2f, 0.2f), 1f);

		} else if(topReachedCounter	== 2) {
			
			instructionBack.SetActive(true);
			instructionText.text = "Tilt device to make sure \nyou land in the center!";
			iTween.PunchScale(instructionText.transform.parent.gameObject, new Vector3(0.2f, 0.2f, 0.2f), 1f);

		} else if(topReachedCounter	== 3) {
			
			instructionBack.SetActive(true);
			swipeUpArrowSign.SetActive(true);
			instructionText.text = "Watch out for Jump \nCounter at top left !";
			iTween.PunchScale(instructionText.transform.parent.gameObject, new Vector3(0.2f, 0.2f, 0.2f), 1f);
		}
	}
}
