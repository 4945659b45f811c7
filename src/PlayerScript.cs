/*
 * Drives the player through a round. It finds scene markers at start, polls for a foot fault while
 * running in springboard and beam modes, scores stunts and settles landings or crashes from floor
 * contact. PlayerSpeedController on the same object handles running speed, JumpScript handles
 * jumps and StuntScript plays the poses. Results go out through static fields on LevelManager,
 * Game and the mode controllers. playerState gates most calls, and each stunt raises a shared
 * in-a-row counter that makes the next trick worth more.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
	/// <summary>
	/// PlayerSpeedController.IncreaseSpeed moves Idle to Running; the foul check tests Running,
	/// jump requests test JumpPressed, and landing logic requires HasJumpedFromSaddle.
	/// </summary>
	public enum PlayerState
	{
		Idle,
		Running,
		JumpPressed,
		HasJumpedFromSaddle,
		StartingPosition
	}
	
	public enum PlayerStuntState
	{
		None,
		Stunt1,
		Stunt2,
		Stunt3
	}
	
	public PlayerStuntState playerStuntState;
	public PlayerState playerState;
	
	public bool enableAutoRunningBooster;
	public GameObject grid;
	public float maxSpeed = 10;
	
	/// <summary>
	/// landPressed comes from the land button and is read at floor contact; hasCrashed and
	/// hasLandedSuccessfully stop further stunts, and hasCrashed also stops collision handling.
	/// </summary>
	public bool landPressed = false;
	public bool hasLandedSuccessfully = false;
	public bool hasCrashed = false;
	public bool isFoul = false;
		
	public float heightFactor;
		
	/// <summary>
	/// Makes the tutorial pause in CheckForFoul fire only once.
	/// </summary>
	private bool isPaused;
	
	/// <summary>
	/// Kept so that TrickPerformed, which runs 0.2 s later, can show these points in the popup; a
	/// second stunt within that gap overwrites the value first.
	/// </summary>
	private int currentTrickPoints;
	
	/// <summary>
	/// Set only in springboard and beam modes; the player runs toward smaller x, so still running
	/// past jumpEndPos.x is a foul.
	/// </summary>
	private Vector3 jumpEndPos;
	private Vector3 jumpStartPos;
	private Transform saddleTransform;
	private Transform floorTransform;
	
	private PackedSprite playerImage;
	
	private StuntScript stuntScript;
	private PlayerSpeedController playerSpeedController;
	private JumpScript jumpScript;
	
	private void Awake()
	{
		jumpScript = GetComponent<JumpScript>();
		playerSpeedController = GetComponent<PlayerSpeedController>();
		
		// In trampoline mode the body must respond to physics, because valid stunts push it with
		// impulses.
		if(Game.gameType == Game.GameType.Trampoline)
		{
			GetComponent<Rigidbody>().isKinematic = false;
		}
	}
	
	public void SetVariable()
	{
		// Top speed comes from the selected player's table entry; a boost adds 3, capped at the
		// GetMax value of the same table, e.g. base 10 becomes 13 unless the cap is lower.
		maxSpeed = Constants.kPlayerMaxSpeed[Game.currentPlayerIndex];
		if(Game.boostSpeed == 1)
		{
			maxSpeed += 3;
			maxSpeed = Mathf.Min(Constants.GetMax(Constants.kPlayerMaxSpeed), maxSpeed);
		}
	}
	
	private void CheckForFoul()
	{
		// Polled every 0.1 s; on a foul it stops its own polling, flags the foot fault, closes the
		// tapping window so speed decays, and ends the round.
		if(transform.position.x < jumpEndPos.x && playerState == PlayerState.Running)
		{
			CancelInvoke("CheckForFoul");
			isFoul = true;
			LevelManager.isFootFault = true;
			playerSpeedController.justPressed = false;
			
			InGameScriptRefrences.levelManager.GameIsOver();
		}
		
		// Tutorial only: freezes time and shows the jump hint when the player is more than 2.8
		// units past jumpStartPos but not yet past jumpEndPos, e.g. start 10 and end 5 pause
		// between 7.2 and 5.
		if(Game.isTutorialOn == 1)
		{
			if(transform.position.x < (jumpStartPos.x - 2.8f) )
			{
				if(transform.position.x > jumpEndPos.x && playerState == PlayerState.Running && !isPaused)
				{
					isPaused = true;
					Paused();
					Time.timeScale = 0;
					InGameScriptRefrences.gameUIController.ActivateJumpHandIcon();
				}
			}
		}
	}
	
	void Start ()
	{
		// The sprite is found by the child path Empty then Image, so the prefab must keep that
		// hierarchy.
		playerImage = transform.FindChild("Empty").FindChild("Image").GetComponent<PackedSprite>();
		// floorTransform is set in all three modes because the land-button handlers read it; the
		// saddle and jump markers are looked up only in springboard and beam modes.
		if(Game.gameType == Game.GameType.SpringBoard || Game.gameType == Game.GameType.BeamBalance)
		{
			saddleTransform = GameObject.Find("Saddle").transform;
			jumpEndPos = GameObject.Find("Jump End").transform.position;
			jumpStartPos = GameObject.Find("Jump Start").transform.position;
			floorTransform = GameObject.Find("Floor").transform;
		}
		if(Game.gameType == Game.GameType.Trampoline)
		{
			floorTransform = GameObject.Find("Floor").transform;
		}
		stuntScript = GetComponent<StuntScript>();
		
		SetVariable();
		
		if(Game.gameType == Game.GameType.SpringBoard || Game.gameType == Game.GameType.BeamBalance)
		{
			// The first check runs after 1 s and then every 0.1 s until a foul cancels it.
			InvokeRepeating("CheckForFoul", 1,0.1f);
		}
		if(Game.kidsMode == 1)
		{
			SetKidsModeSetting();
		}
	}
	
	private void FloorCollisionTrampolineGame()
	{
		GameObject.Find("Trampoline Game Controller").GetComponent<TrampolineGameController>().OnFloorCollision();
	}
	
	public void DoHandJump()
	{
		// Ignored while a jump is already requested, so a second tap cannot restart it; the
		// argument is true only for the hand variant.
		if(playerState == PlayerState.JumpPressed)
		{
			return;
		}
		
		jumpScript.InitiateJump(true);
	}
	
	public void DoNormalJump()
	{
		if(playerState == PlayerState.JumpPressed)
		{
			return;
		}
		
		jumpScript.InitiateJump(false);
	}
	
	public void LandButtonClicked()
	{
		// Stores the player's height above the floor at the moment landing is requested.
		LevelManager.landPressedHeight = transform.position.y - floorTransform.position.y;
		landPressed = true;	
	}
	
	public void LandButtonPressed()
	{
		LevelManager.landPressedHeight = transform.position.y - floorTransform.position.y;
		landPressed = true;
		// Also tilts the player -10 degrees about z while the button is held; LandButtonReleased
		// levels the player again.
		transform.eulerAngles = new Vector3(0,0,-10);
	}
	
	public void LandButtonReleased()
	{
		// Once landed, a release changes nothing, so landPressed and the tilt stay as they are.
		if(hasLandedSuccessfully)
		{
			return;
		}
		
		landPressed = false;
		transform.eulerAngles = new Vector3(0,0,0);
	}
	
	private bool ShouldPerformTrick()
	{
		// A pose that is still animating blocks a new stunt in every mode.
		if(playerImage.IsAnimating())
		{
			return false;
		}
		
		bool isValidTrick = true;
		
		switch(Game.gameType)
		{
		case Game.GameType.SpringBoard:
			// On the springboard, stunts are allowed only after leaving the saddle.
			if(hasCrashed || hasLandedSuccessfully || playerState != PlayerState.HasJumpedFromSaddle)
			{
				isValidTrick = false;
			}
			break;
		case Game.GameType.Trampoline:
			if(hasCrashed || hasLandedSuccessfully || !TrampolineGameController.canDoTricks)
				isValidTrick = false;
			else
			{
				// A valid trampoline stunt also gets a random impulse of up to 0.8 on x and y, so
				// this check must run exactly once per stunt.
				GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(-0.8f,0.8f), Random.Range(-0.8f,0.8f)), ForceMode.Impulse);
			}
			break;
		case Game.GameType.BeamBalance:
			if(hasCrashed || hasLandedSuccessfully || !BeamBalanceGameController.canDoTricks)
			{
				isValidTrick = false;
			}
			break;
		}
		
		return isValidTrick;
	}
	
	public void PerformRotateStunt()
	{
		if(!ShouldPerformTrick())
		{
			return;
		}
		
		// Instability added per stunt, in every mode: Rotate and Tuck 0.1; Twist, Stretch, Wide
		// Leg and Tuck Flip 0.2; the other flips 0.3.
		stuntScript.PlayRotateAnimation();
		
		
		LevelManager.tricksPerformedCount ++;
		LevelManager.tricksPerformedInARow ++;
		// Each stunt in a row is worth 500 more than the last: 1000, 1500, 2000 for the first
		// three.
		currentTrickPoints = 1000 + (LevelManager.tricksPerformedInARow - 1) * 500;
		LevelManager.stuntScore += currentTrickPoints;
		
		// The star sound, spark and popup follow 0.2 s after the pose starts.
		Invoke("TrickPerformed", 0.2f);
		InGameScriptRefrences.soundFxManager.PlayNormalStuntSound();
		
		//balance
		BeamBalanceGameController.instability += 0.1f;
	}
	
	public void PerformTuckStunt()
	{
		if(!ShouldPerformTrick())
		{
			return;
		}
		
		stuntScript.PlayTuckAnimation();
		
		
		LevelManager.tricksPerformedCount ++;
		LevelManager.tricksPerformedInARow ++;
		
		currentTrickPoints = 1000 + (LevelManager.tricksPerformedInARow - 1) * 500;
		LevelManager.stuntScore += currentTrickPoints;
		
		Invoke("TrickPerformed", 0.2f);
		InGameScriptRefrences.soundFxManager.PlayNormalStuntSound();
		
		//balance
		BeamBalanceGameController.instability += 0.1f;
	}
	
	public void PerformTuckFlipStunt()
	{
		if(!ShouldPerformTrick())
		{
			return;
		}
		
		stuntScript.PlayTuckFlipAnimation();
		LevelManager.tricksPerformedCount ++;
		LevelManager.tricksPerformedInARow ++;
			
		// Flip stunts start at 2000 and grow by 1000 per trick in the row: 2000, 3000, 4000.
		currentTrickPoints = 2000 + (LevelManager.tricksPerformedInARow - 1) * 1000;
		LevelManager.stuntScore += currentTrickPoints;
		
		Invoke("TrickPerformed", 0.2f);
		InGameScriptRefrences.soundFxManager.PlayFlipStuntSound();
		
		//balance
		BeamBalanceGameController.instability += 0.2f;
	}
	
	public void PerformTwistStunt()
	{
		if(!ShouldPerformTrick())
		{
			return;
		}
		
		stuntScript.PlayTwistAnimation();
		
		LevelManager.tricksPerformedCount ++;
		LevelManager.tricksPerformedInARow ++;
		
		currentTrickPoints = 1000 + (LevelManager.tricksPerformedInARow - 1) * 500;
		LevelManager.stuntScore += currentTrickPoints;
		
		Invoke("TrickPerformed", 0.2f);
		InGameScriptRefrences.soundFxManager.PlayNormalStuntSound();
		
		//balance
		BeamBalanceGameController.instability += 0.2f;
	}
	
	public void PerformTwistFlipStunt()
	{
		if(!ShouldPerformTrick())
		{
			return;
		}
		
		stuntScript.PlayTwistFlipAnimation();
		
		LevelManager.tricksPerformedCount ++;
		LevelManager.tricksPerformedInARow ++;
		
		currentTrickPoints = 2000 + (LevelManager.tricksPerformedInARow - 1) * 1000;
		LevelManager.stuntScore += currentTrickPoints;
		
		Invoke("TrickPerformed", 0.2f);
		InGameScriptRefrences.soundFxManager.PlayFlipStuntSound();
		
		//balance
		BeamBalanceGameController.instability += 0.3f;
	}
	
	public void PerformStretchStunt()
	{
		if(!ShouldPerformTrick())
		{
			return;
		}
		
		stuntScript.PlayStretchAnimation();
		
		
		LevelManager.tricksPerformedCount ++;
		LevelManager.tricksPerformedInARow ++;
		
		currentTrickPoints = 1000 + (LevelManager.tricksPerformedInARow - 1) * 500;
		LevelManager.stuntScore += currentTrickPoints;
		
		Invoke("TrickPerformed", 0.2f);
		InGameScriptRefrences.soundFxManager.PlayNormalStuntSound();
		
		//balance
		BeamBalanceGameController.instability += 0.2f;
	}
	
	public void PerformStretchFlipStunt()
	{
		if(!ShouldPerformTrick())
		{
			return;
		}
		
		stuntScript.PlayStretchFlipAnimation();
		
		
		LevelManager.tricksPerformedCount ++;
		LevelManager.tricksPerformedInARow ++;
		
		currentTrickPoints = 2000 + (LevelManager.tricksPerformedInARow - 1) * 1000;
		LevelManager.stuntScore += currentTrickPoints;
		
		Invoke("TrickPerformed", 0.2f);
		InGameScriptRefrences.soundFxManager.PlayFlipStuntSound();
		
		//balance
		BeamBalanceGameController.instability += 0.3f;
	}
	
	public void PerformWideLegStunt()
	{
		if(!ShouldPerformTrick())
		{
			return;
		}
		
		stuntScript.PlayWideLegAnimation();
		
		
		LevelManager.tricksPerformedCount ++;
		LevelManager.tricksPerformedInARow ++;
		
		currentTrickPoints = 1000 + (LevelManager.tricksPerformedInARow - 1) * 500;
		LevelManager.stuntScore += currentTrickPoints;
		
		Invoke("TrickPerformed", 0.2f);
		InGameScriptRefrences.soundFxManager.PlayNormalStuntSound();
		
		//balance
		BeamBalanceGameController.instability += 0.2f;
	}
	
	public void PerformWideLegFlipStunt()
	{
		if(!ShouldPerformTrick())
		{
			return;
		}
		
		stuntScript.PlayWideLegFlipAnimation();
		
		LevelManager.tricksPerformedCount ++;
		LevelManager.tricksPerformedInARow ++;
		
		currentTrickPoints = 2000 + (LevelManager.tricksPerformedInARow - 1) * 1000;
		LevelManager.stuntScore += currentTrickPoints;
		
		Invoke("TrickPerformed", 0.2f);
		InGameScriptRefrences.soundFxManager.PlayFlipStuntSound();
		
		//balance
		BeamBalanceGameController.instability += 0.3f;
	}
	
	private void TrickPerformed()
	{
		InGameScriptRefrences.soundFxManager.PlayStarSound();
		
		Instantiate(InGameScriptRefrences.gamePrefabs.oneShotSparkParticle, transform.position, Quaternion.identity);
		
		// Endless modes show no per-trick popup; instead they count tricks in a row and save each
		// new best at once.
		if(!Game.isTrampolineEndlessModeOn && !Game.isBeamBalanceEndlessModeOn)
			InGameScriptRefrences.gameUIController.ShowScorePopup(currentTrickPoints);
		
		if(Game.isTrampolineEndlessModeOn)
		{
			TrampolineGameController.numberOfTricksInARow ++;
			
			if(Game.endlessModeBestScoreTrampoline < TrampolineGameController.numberOfTricksInARow)
			{
				Game.endlessModeBestScoreTrampoline = TrampolineGameController.numberOfTricksInARow;
				Game.SaveGameSettings();
			}
		}
		
		if(Game.isBeamBalanceEndlessModeOn)
		{
			BeamBalanceGameController.numberOfTricksInARow ++;
			
			if(Game.endlessModeBestScoreBeamBalance < BeamBalanceGameController.numberOfTricksInARow)
			{
				Game.endlessModeBestScoreBeamBalance = BeamBalanceGameController.numberOfTricksInARow;
				Game.SaveGameSettings();
			}
		}
	}
	
	void OnCollisionEnter(Collision other)
	{
		// Contacts after play stops, or after a crash, are ignored so each outcome is settled
		// once.
		if(Game.gameState != Game.GameState.Playing || hasCrashed)
		{
			return;
		}
		
		if(other.gameObject.name == "Floor")
		{
			switch(Game.gameType)
			{
					case Game.GameType.SpringBoard:
					FloorCollisionSpringBoardGame();
					break;
					case Game.GameType.Trampoline:
					FloorCollisionTrampolineGame();
					break;
					case Game.GameType.BeamBalance:
					// On the beam, floor contact after the saddle jump is scored like a
					// springboard landing; otherwise endless mode calls the controller's GetUp,
					// and normal mode ends the round in a crash.
					if(playerState == PlayerState.HasJumpedFromSaddle)
					{
						FloorCollisionSpringBoardGame();
					}
					else if(Game.isBeamBalanceEndlessModeOn)
					{
						GameObject.Find("Beam Balance Game Controller").GetComponent<BeamBalanceGameController>().GetUp();
					}
					else
					{
						hasCrashed = true;
						playerImage.PlayAnim("Crash Landing");
						InGameScriptRefrences.levelManager.GameIsOver();
					}
					break;
			}
		}
		if(other.gameObject.name == "Beam")
		{
			GameObject.Find("Beam Balance Game Controller").GetComponent<BeamBalanceGameController>().OnBeamCollision();
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.name == "Jump Height Collider")
		{
			GameObject.Find("Trampoline Game Controller").GetComponent<TrampolineGameController>().PlayerEnterJumpingRegion(true);
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.name == "Jump Height Collider")
		{
			GameObject.Find("Trampoline Game Controller").GetComponent<TrampolineGameController>().PlayerEnterJumpingRegion(false);
		}
	}
	
	private void FloorCollisionSpringBoardGame()
	{
		// Floor contact before leaving the saddle neither lands nor crashes here.
		if(playerState != PlayerState.HasJumpedFromSaddle)
		{
			return;
		}
		
		// Positive once the player is past the saddle toward smaller x, e.g. saddle at 0 and
		// player at -4 gives 4.
		LevelManager.landingDistance = saddleTransform.position.x - transform.position.x;
		
		// The beam perfect-landing setting and kids mode both land automatically, without the
		// button.
		if(Game.gameType == Game.GameType.BeamBalance && Game.beamBalancePerfectLanding == 1)
		{
			landPressed = true;
			hasLandedSuccessfully = true;
			LevelManager.hasLandedSuccessfully =  true;
			
			playerImage.PlayAnim("Landing");
			
			InGameScriptRefrences.levelManager.GameIsFinished();
			
			return;
		}
		
		if(Game.isKidsModeOn && Game.kidsMode == 1)
		{
			landPressed = true;
			hasLandedSuccessfully = true;
			LevelManager.hasLandedSuccessfully =  true;
			
			playerImage.PlayAnim("Landing");
			
			InGameScriptRefrences.levelManager.GameIsFinished();
			
			return;
		}
		
		// Otherwise the land button must have been pressed and no pose may still be animating;
		// failing either is a crash.
		if(playerImage.IsAnimating() || !landPressed)
		{
			playerImage.PlayAnim("Crash Landing");
			hasCrashed = true;
			InGameScriptRefrences.levelManager.GameIsOver();
		}
		else
		{
			hasLandedSuccessfully = true;
			LevelManager.hasLandedSuccessfully =  true;
			playerImage.PlayAnim("Landing");
			
			InGameScriptRefrences.levelManager.GameIsFinished();
		}
	}
	
	public void SetKidsModeSetting()
	{
		enableAutoRunningBooster = true;
	}
	
	/// <summary>
	/// Pause and Continue only freeze and resume the sprite; CheckForFoul sets timeScale itself.
	/// </summary>
	public void Paused()
	{
		playerImage.PauseAnim();
	}
	
	public void Continue()
	{
		playerImage.UnpauseAnim();
	}
}
