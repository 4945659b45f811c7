/*
 * Drives the player's springboard jump as a chain of iTween moves and rotations, then hands the
 * player over to physics. InitiateJump checks that the player is inside the jump zone and works
 * out a distance factor, a force and a time scale. It then starts either a hand-spring flip
 * (DoFirstHalfJump then HalfRotated) or a direct jump. Both paths end in JumpOnTheSaddle, whose
 * completion calls JumpFromSaddle for the springboard or JumpOnBeam for the beam. Those two make
 * the rigidbody non-kinematic and apply an impulse. A repeating TrackMaxHeight records the peak
 * height and can raise a tutorial swipe hint once the player starts falling.
 */
using UnityEngine;
using System.Collections;

public class JumpScript : MonoBehaviour {

	Transform myTransform;
	Vector3 jumpStartPos;
	Vector3 jumpEndPos;
	Vector3 handSpringStartPos;
	Vector3 handSpringEndPos;
	Vector3 saddlePosition;
	Vector3 targetPos;
	
	public float timeOfDirectJumpToSpringBoard = 1;
	public float timeForInitialRotation;
	public float timeofJumpSpringToSaddle = 0.3f;
	public float timeOfJumpFirstHalf = 0.5f;
	public float timeofJumpOtherHalf = 0.5f;

	public iTween.EaseType directJumpEaseType;
	public iTween.EaseType translationEaseType;
	public iTween.EaseType rotationEaseType;
	
	float jumpDistanceFactor;
	float forceMultiplyier;
	float timeMultiplier;
	
	GameObject saddle;
	PlayerScript playerScript;
	PlayerSpeedController playerSpeedController;
	PackedSprite playerImage;
	PackedSprite springBoardImage;
	
	/// <summary>
	/// Height seen on the previous tracking tick, used to detect when the player has started
	/// descending.
	/// </summary>
	float previousHeight = -3;

	/// <summary>
	/// Set by EnableToptracking after the saddle jump, and cleared once the tutorial hint has been
	/// shown.
	/// </summary>
	bool startTrackingTopPos;
	
	// Use this for initialization
	void Start () {

		myTransform = transform;
		playerScript = GetComponent<PlayerScript>();
		playerSpeedController = GetComponent<PlayerSpeedController>();
		playerImage = LevelManager.playerImage;

		if (Game.gameType == Game.GameType.SpringBoard || Game.gameType == Game.GameType.BeamBalance) {

			springBoardImage = GameObject.Find("Spring Board Image").GetComponent<PackedSprite>();
			jumpStartPos = GameObject.Find("Jump Start").transform.position;
			jumpEndPos = GameObject.Find("Jump End").transform.position;
			handSpringStartPos = GameObject.Find("Spring Start").transform.position;
			handSpringEndPos = GameObject.Find("Spring End").transform.position;
			saddlePosition = GameObject.Find("Saddle").transform.position;
			saddle = GameObject.Find("Saddle");

		}

		// Samples height every 0.05 seconds from the start, independent of the frame rate.
		InvokeRepeating("TrackMaxHeight",0,0.05f);

	}

	public void TrackMaxHeight () {

		if (startTrackingTopPos) {

			// A height lower than on the last tick means the peak has passed. This branch covers
			// every game type except beam balance.
			if (transform.position.y < previousHeight && Game.isTutorialOn == 1 && Game.gameType != Game.GameType.BeamBalance) {

				InGameScriptRefrences.gameUIController.ActivateSwipeUpIcon();

				startTrackingTopPos = false;

			}

			// On the beam, the hint waits until the player has jumped from the saddle.
			if (transform.position.y < previousHeight && Game.isTutorialOn == 1 && Game.gameType == Game.GameType.BeamBalance && playerScript.playerState == PlayerScript.PlayerState.HasJumpedFromSaddle) {

				InGameScriptRefrences.gameUIController.ActivateSwipeUpIcon();
				
				startTrackingTopPos = false;
				
			}

		}

		// Keeps the highest y reached in the shared LevelManager value.
		if (myTransform.position.y > LevelManager.maxHeightReached) {

			LevelManager.maxHeightReached = transform.position.y;

		}

		previousHeight = transform.position.y;

	}

	public void EnableToptracking () {

		startTrackingTopPos = true;

	}

	bool isInsideJumpArea () {

		// The zone runs from jumpStartPos.x down to jumpEndPos.x, and the player must be moving
		// faster than 3. Outside it, InitiateJump does nothing.
		if (transform.position.x < jumpStartPos.x) {

			if (transform.position.x > jumpEndPos.x && playerSpeedController.currentSpeed > 3) {

				return true;

			}

		}

		return false;

	}
	
	void DoDirectJump () {

		Hashtable jumpArgs = new Hashtable();

		jumpArgs.Add("position",targetPos + new Vector3(0,0.3f,0));
		jumpArgs.Add("time",timeOfDirectJumpToSpringBoard * timeMultiplier);
		jumpArgs.Add("easetype",directJumpEaseType.ToString());
		jumpArgs.Add("oncomplete","JumpOnTheSaddle");
		jumpArgs.Add("oncompletetarget",gameObject);
		
		iTween.MoveTo(gameObject,jumpArgs);
		playerImage.PlayAnim("Long Jump");
		
		// Reverses the jump animation at 80% of the flight, so the figure lands just as the move
		// finishes.
		Invoke("ReverseJumpAnimation",timeOfDirectJumpToSpringBoard * timeMultiplier * 0.8f);
		Invoke("PlaySpringStandingAnimation",timeOfDirectJumpToSpringBoard * timeMultiplier);
		
	}
	
	void ReverseJumpAnimation () {
		
		playerImage.PlayAnimInReverse("Long Jump");
		
	}
	
	void PlaySpringStandingAnimation () {
		
		playerImage.PlayAnim("Spring Standing");
		
	}
	
	public void InitiateJump (bool isHandJump) {
		
		if (!isInsideJumpArea())
			return;

		if (Game.gameType != Game.GameType.BeamBalance) {
			InGameScriptRefrences.gameUIController.BringForwardStuntButtons(0f);
			
		}
		
		playerScript.playerState = PlayerScript.PlayerState.JumpPressed;

		// The factor measures how far into the zone the player jumped. Pressing at the start gives
		// 0 and at the end gives 1. It is then raised to at least 0.4.
		jumpDistanceFactor = (jumpStartPos.x - transform.position.x)/(jumpStartPos.x - jumpEndPos.x);
		
		jumpDistanceFactor = Mathf.Max(0.4f,jumpDistanceFactor);
		
		//The reason I am placing the hand spring factor is because, when the jump distance is shorter, the targetPos needs to be smaller too.
		float handSpringFactor = handSpringStartPos.x - (handSpringStartPos.x - handSpringEndPos.x) * jumpDistanceFactor;
		
		// For example, with the spring start at x = 2 and the spring end at x = -2, a factor of
		// 0.5 gives a target x of 0.
		targetPos = new Vector3(handSpringFactor, transform.position.y,0);	//This is the position where the player lands first while jumping
		
		// The force grows with speed and distance. At speed 10 and factor 1 it is 10, and at
		// factor 0.4 it is 6.4.
		forceMultiplyier = playerSpeedController.currentSpeed * (0.4f + jumpDistanceFactor * 0.6f);

		// The tutorial uses a fixed force regardless of how the player timed the jump.
		if (Game.isTutorialOn == 1) {

			forceMultiplyier = 8;

		}
		
		//TIME OF JUMP
		
		timeMultiplier = 7/playerSpeedController.currentSpeed / Mathf.Clamp(jumpDistanceFactor,0.8f,1f);
		
		// The time scale shrinks as speed rises. At speed 7 and factor 1 it is 1. At speed 14 and
		// factor 0.5, clamped to 0.8, it is 0.625. All tween and Invoke durations use it.
		if (isHandJump)
			DoFirstHalfJump();
		
		else
			DoDirectJump();
		
	}
	
	/// <summary>
	/// Rotates the image to 180 degrees while moving the player to the midpoint between its
	/// position and targetPos, 0.2 higher. Finishing the rotation calls HalfRotated.
	/// </summary>
	void DoFirstHalfJump () {
		
		Hashtable rotationArgs = new Hashtable();
		rotationArgs.Add("rotation" , new Vector3(0,0,180));
		rotationArgs.Add("z",1f);
		rotationArgs.Add("time", timeOfJumpFirstHalf * timeMultiplier);
		rotationArgs.Add("easetype",rotationEaseType.ToString());
		rotationArgs.Add("oncomplete" , "HalfRotated");
		rotationArgs.Add("oncompletetarget" , gameObject);
		
		iTween.RotateTo(playerImage.gameObject,rotationArgs);
		
		// This sets iTween's global default ease, so the plain MoveTo overload uses
		// translationEaseType. The change also applies to any later iTween call that relies on
		// defaults.
		iTween.Defaults.easeType = translationEaseType;
		iTween.MoveTo(gameObject,new Vector3((transform.position.x + targetPos.x)*0.5f, transform.position.y + 0.2f,0),timeOfJumpFirstHalf * timeMultiplier);
		
		playerImage.PlayAnim("Jump");
		
	}
	
	/// <summary>
	/// Second half of the flip: rotates to 360 degrees, lands just above targetPos, and continues
	/// into JumpOnTheSaddle.
	/// </summary>
	void HalfRotated () {
		
		Hashtable rotationArgs = new Hashtable();
		rotationArgs.Add("rotation" , new Vector3(0,0,360));
		rotationArgs.Add("z", 1f);
		rotationArgs.Add("time", timeofJumpOtherHalf * timeMultiplier);
		rotationArgs.Add("easetype" , rotationEaseType.ToString());
		rotationArgs.Add("oncomplete" , "JumpOnTheSaddle");
		rotationArgs.Add("oncompletetarget" , gameObject);
		
		iTween.RotateTo(playerImage.gameObject,rotationArgs);
		
		iTween.Defaults.easeType = translationEaseType;
		
		iTween.MoveTo(gameObject,targetPos + new Vector3(0,0.3f,0),timeofJumpOtherHalf * timeMultiplier);
		
		InGameScriptRefrences.soundFxManager.PlaySpringBoardSound();
		
	}
	
	void JumpOnTheSaddle () {
		
		// Plays the springboard animation as the player leaves it.
		springBoardImage.PlayAnim(0);
		
		//iTween Stuff
		Hashtable rotationArgs = new Hashtable();
		rotationArgs.Add("rotation" , new Vector3(0,0,180));
		rotationArgs.Add("z", 1f);
		rotationArgs.Add("time", timeofJumpSpringToSaddle * timeMultiplier);
		rotationArgs.Add("easetype" , rotationEaseType.ToString());

		// The completion callback depends on game type. For any other type, no callback is set and
		// the chain stops here.
		if (Game.gameType == Game.GameType.SpringBoard) {

			rotationArgs.Add("oncomplete" , "JumpFromSaddle");

		}

		else if (Game.gameType == Game.GameType.BeamBalance) {

			rotationArgs.Add("oncomplete" , "JumpOnBeam");

		}

		rotationArgs.Add("oncompletetarget" , gameObject);
		
		iTween.RotateTo(playerImage.gameObject,rotationArgs);
		
		iTween.Defaults.easeType = translationEaseType;

		// The landing height differs between the saddle and the beam setup.
		if (Game.gameType == Game.GameType.SpringBoard)
			iTween.MoveTo(gameObject,new Vector3(saddlePosition.x - 0.25f, -1.8f,0),timeofJumpSpringToSaddle * timeMultiplier);

		if (Game.gameType == Game.GameType.BeamBalance)
			iTween.MoveTo(gameObject,new Vector3(saddlePosition.x - 0.25f, -1,0),timeofJumpSpringToSaddle * timeMultiplier);

		playerImage.PlayAnim("Jump");
		
	}
	
	void JumpFromSaddle () {

		// Delays height tracking by half a second so the early rise is not compared against
		// earlier heights.
		Invoke("EnableToptracking",0.5f);

		iTween.PunchScale(saddle,new Vector3(0.1f,0.2f,0),1);
		Vector3 direction = new Vector3(-1.2f,2.4f,0);
		
		playerScript.playerState = PlayerScript.PlayerState.HasJumpedFromSaddle;

		if (Game.isTutorialOn == 0)
			InGameScriptRefrences.gameUIController.EnableTouchCollider();
		
		InGameScriptRefrences.gameUIController.HideJumpButtons();
		
		if (Game.isTutorialOn == 0)
			InGameScriptRefrences.gameUIController.EnableLandButton();

		// Stops the player's move tweens so the tween and the physics impulse below do not both
		// move the body.
		iTween.Stop(gameObject);
		
		Hashtable rotationArgs = new Hashtable();
		rotationArgs.Add("rotation", new Vector3(0,0,360));
		rotationArgs.Add("z" , 1f);
		rotationArgs.Add("time" , timeForInitialRotation * timeMultiplier);
		rotationArgs.Add("easetype" , rotationEaseType.ToString());
		
		iTween.RotateTo(playerImage.gameObject, rotationArgs);
		
		// Releases the body to physics and clears any leftover velocity, so only the impulse
		// decides the flight.
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		
		// The force is at least 4. If the player's strength entry were 50, it would give 4 × 50 ×
		// 0.02 = 4. Kids mode would raise that to 10, which the cap then brings down to 4.9.
		float forceFactor = Mathf.Max(4,forceMultiplyier) * Constants.kPlayerStrength[Game.currentPlayerIndex] * 0.02f;

		if (Game.isKidsModeOn && Game.kidsMode == (int)Game.KidsMode.ON) {
			
			forceFactor *= 2.5f;
			
		}
		
		else if (Game.boostJump == (int)Game.BoostSetting.ON) {
			
			forceFactor *= 1.2f;
			
		}

		// Caps the final factor at 4.9 whatever the mode bonus.
		forceFactor = Mathf.Min(4.9f,forceFactor);

		GetComponent<Rigidbody>().AddForce( direction * forceFactor , ForceMode.Impulse);
		
		InGameScriptRefrences.soundFxManager.PlaySaddleSound();
		
	}

	/// <summary>
	/// The beam variant uses a fixed, small impulse instead of the speed-based force, and does not
	/// start height tracking.
	/// </summary>
	void JumpOnBeam () {

		iTween.PunchScale(saddle,new Vector3(0.1f,0.2f,0),1);

		if (Game.isTutorialOn == 0)
			InGameScriptRefrences.gameUIController.EnableTouchCollider();
		
		iTween.Stop(gameObject);
		
		Hashtable rotationArgs = new Hashtable();

		rotationArgs.Add("rotation", new Vector3(0,0,360));
		rotationArgs.Add("z" , 1f);
		rotationArgs.Add("time" , timeForInitialRotation * timeMultiplier);
		rotationArgs.Add("easetype" , rotationEaseType.ToString());
		
		iTween.RotateTo(playerImage.gameObject, rotationArgs);
		
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Rigidbody>().velocity = Vector3.zero;

		// CameraFollowScript reads this flag to recentre the camera.
		BeamBalanceGameController.hasJumpedOnBeam = true;
		
		Vector3 direction = new Vector3(-1.2f,2.4f,0);
		GetComponent<Rigidbody>().AddForce( direction * 0.7f, ForceMode.Impulse);
		
		InGameScriptRefrences.soundFxManager.PlaySaddleSound();

		GameObject.Find("Beam Balance GUI").GetComponent<BeamBalanceGUI>().PlayerJumpedOnBeam();

	}
}
