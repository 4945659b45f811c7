using UnityEngine;
 
public class SwipeDetector : MonoBehaviour {
	public float minSwipeDist = 14.0f; //minSwipeDist and maxSwipeTime are used to make sure
	public float maxSwipeTime = 0.5f; // that you meant to swipe and its not just an accidental drag

	private float startTime; //To calculate the time it takes to swipe
	private Vector2 startPos; //To calculate the direction
	private Vector3 cameraMouseDownPos;
	private PlayerScript playerScript;

	/// <summary>
	/// Starts true so touch input reads the Touch position; a real mouse press switches it to false
	/// for good.
	/// </summary>
	private bool isTouched = true;

	void Start() {
		playerScript = GameObject.Find("Player").GetComponent<PlayerScript>();
	}
	/// <summary>
	/// Mouse path: forward a blank Touch and read Input.mousePosition instead.
	/// </summary>
	void OnMouseDown() {
		isTouched = false;
		OnMouseDown(new Touch());
		//Tracks where you start to swipe
	}
	
	public void OnMouseDown(Touch touch) {
		//Tracks where you start to swipe
		if(isTouched) {
			startPos = Camera.main.ScreenToWorldPoint(touch.position);
		} else {
			startPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
		cameraMouseDownPos = Camera.main.transform.position;
		startTime = Time.time;
	}

	void OnMouseUp() {
		OnMouseUp(new Touch());
		//Where we decide if any swipe has happened, and if it has,
		//decides which of the four swipes happened
	}
	
	public void OnMouseUp(Touch touch) {
		//Where we decide if any swipe has happened, and if it has,
		//decides which of the four swipes happened
		Vector3 endPos = Vector3.zero;
		// The camera may move during the swipe; subtracting its shift measures the swipe relative
		// to the scene, not the screen.
		Vector3 deltaPos = Camera.main.transform.position - cameraMouseDownPos;
		if(isTouched) {
			endPos = Camera.main.ScreenToWorldPoint(touch.position);
		} else {
			endPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}

		endPos -= deltaPos;
		
		float	swipeTime = Time.time - startTime; //how long between down and up?

		float	HorizontalSwipeDist = (new Vector3(endPos.x, 0.0f, 0.0f) - 
							new Vector3(startPos.x, 0.0f, 0.0f)).magnitude; //horizontal distance of swipe.
		float	VerticalSwipeDist = (new Vector3(0.0f, endPos.y, 0.0f) - 
							new Vector3(0.0f, startPos.y, 0.0f)).magnitude; //verticla distance of swipe.
		float	swipeDist = 0.0f;

		bool	isSwipeDistHorizontal = false;

		float	swipeValue = 0.0f;

		// Ties count as horizontal. Sign gives +1 or -1, and +1 when the delta is exactly zero.
		if(HorizontalSwipeDist >= VerticalSwipeDist) {
			swipeDist = HorizontalSwipeDist;
			swipeValue = Mathf.Sign(endPos.x - startPos.x);
			isSwipeDistHorizontal = true;
		} else {
			swipeDist = VerticalSwipeDist;
			swipeValue = Mathf.Sign(endPos.y - startPos.y);
		}

		// Distances are in world units, not pixels, so minSwipeDist depends on camera size.
		if (swipeTime < maxSwipeTime && swipeDist > minSwipeDist) {
				// It's a swipe if...
			GetSwipeDirection(swipeValue, isSwipeDistHorizontal);
		}
	}

	void GetSwipeDirection(float swipeValue, bool isHorizontal) {
		// In the tutorial outside Beam Balance, swipes are ignored unless the game is paused by
		// the tutorial.
		if(Game.isTutorialOn == 1 && Game.gameType != Game.GameType.BeamBalance && Time.timeScale != 0) {
			return;
		}

		// While the land hint is shown, swipes must not trigger stunts.
		if(InGameScriptRefrences.gameUIController.landHand.activeSelf) {
			return;
		}

		if(isHorizontal) {
			if(swipeValue > 0) {
				InGameScriptRefrences.playerScript.PerformTuckStunt();
				InGameScriptRefrences.gameUIController.HasSwipedOnScreen();
			} else if(swipeValue < 0) {
				InGameScriptRefrences.playerScript.PerformStretchStunt();
				InGameScriptRefrences.gameUIController.HasSwipedOnScreen();
			}
		} else {
			if(swipeValue > 0) {
				// On Beam Balance before tricks are allowed, swipe up acts as the jump button.
				if(Game.gameType == Game.GameType.BeamBalance && !BeamBalanceGameController.canDoTricks) {
					GameObject.Find("Beam Balance GUI").GetComponent<BeamBalanceGUI>().JumpButtonClicked();
					return;
				}
				// Without advanced tricks, vertical swipes reuse the tuck and stretch stunts; on
				// Beam Balance only after leaving the saddle.
				if(!GameUIController.isAdvanceTricksAvailable) {
					if(Game.gameType != Game.GameType.BeamBalance ||
						playerScript.playerState == PlayerScript.PlayerState.HasJumpedFromSaddle) {
						InGameScriptRefrences.playerScript.PerformTuckStunt();
						InGameScriptRefrences.gameUIController.HasSwipedOnScreen();
					}
				} else {
					InGameScriptRefrences.playerScript.PerformTwistStunt();
					InGameScriptRefrences.gameUIController.HasSwipedOnScreen();
				}
			} else if(swipeValue < 0) {
				if(!GameUIController.isAdvanceTricksAvailable) {
					if(Game.gameType != Game.GameType.BeamBalance ||
						playerScript.playerState == PlayerScript.PlayerState.HasJumpedFromSaddle) {
						InGameScriptRefrences.playerScript.PerformStretchStunt();
						InGameScriptRefrences.gameUIController.HasSwipedOnScreen();
					}
				} else {
					InGameScriptRefrences.playerScript.PerformWideLegStunt();
					InGameScriptRefrences.gameUIController.HasSwipedOnScreen();
				}
			}
		}
	}
}
