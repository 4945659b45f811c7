/*
 * Runs the jumping and landing rules of the beam stage. A jump press goes through JumpNow, which
 * scales the impulse by the meter's balance and then either leaves the beam from the jump zone or
 * bounces and adds instability. Each beam contact checks position, animation and jump count, and
 * on a clean landing hands the capped instability to BalanceMeter. Failed landings go to
 * BadLanding, which spends a try, or in endless mode to GetUp; both restart the player through
 * _GetUp after 2 s.
 */
using UnityEngine;

public class BeamBalanceGameController : MonoBehaviour 
{
	public static bool hasJumpedOnBeam;
	public Transform startPos;
	public Transform endPos;
	public Transform beamJumpPos;
	public Transform beamEndPos;
	public BoxCollider beamCollider;
	
	public UIButton jumpButton;
	
	public BalanceMeter balanceMeter;
	public BeamBalanceGUI beamBalanceGUI;
	
	public PlayerState playerState;
	
	public static int numberOfTricksInARow;
	public static int numberOfJumpDone;
	
	public int targetJumpCount = 5;
	
	public BeamBalanceTutorial beamBalanceTurotial;
	
	private bool justJumped;
	private bool isPlayerInAir;
	private bool justRebounded;
	
	public float jumpingDelta = 1.0f;
	public float maxJumpingForce = 9;
	
	public static bool canDoTricks = true;
	
	/// <summary>
	/// Builds up per bounce and is handed to the balance meter on landing: 0.2 is added per bounce,
	/// capped at 0.6 when passed, then cleared.
	/// </summary>
	public static float instability = 0.2f;
	
	private GameObject grid;
	private Rigidbody playerRigidBody;
	private PlayerScript playerScript;
	private StuntScript stuntScript;
	private JumpScript jumpScript;   
	private PackedSprite playerImage;
	
	void Start () 
	{
		numberOfTricksInARow = 0;
		instability = 0.2f;
		hasJumpedOnBeam = false;
		maxJumpingForce = Constants.kPlayerJumpStrengthBeam[Game.currentPlayerIndex];
		if(Game.isTutorialOn == 1)
		{
			maxJumpingForce = 7;	
		}
		canDoTricks = true;
		numberOfJumpDone = 0;
		playerScript = GameObject.Find("Player").GetComponent<PlayerScript>();
		jumpScript = GameObject.Find("Player").GetComponent<JumpScript>();
		playerRigidBody = playerScript.GetComponent<Rigidbody>();
		playerImage = LevelManager.playerImage;
		
		
		
		
		stuntScript = playerScript.GetComponent<StuntScript>();
		
	}
	
	public void JumpButtonClicked()
	{
		// justJumped blocks a second press for 0.25 s after a jump, and isPlayerInAir blocks
		// jumping until the next beam contact.
		if(justJumped)
		{
			return;
		}
		Invoke ("EnableToptracking", 0.2f);
		if (!isPlayerInAir)
		{
			// Both paths jump with the current balance; an unsteady one also hands its value to
			// the meter, but only after the force has been computed.
			if(BalanceMeter.balance == 1.0f)
			{
				DoTrampolineJump();
			}
			else
			{	
				DoTrampolineJump();
				balanceMeter.JumpPressedWhileInstable();
			}
		}
	}
	
	void EnableToptracking()
	{
		jumpScript.EnableToptracking();
	}
	
	public void DoTrampolineJump()
	{
		JumpNow(maxJumpingForce);
	}
	
	void JumpNow(float force)
	{
		if(Game.gameState != Game.GameState.Playing)
		{
			return;
		}
		// Zeroing the velocity first keeps the fall speed from adding to the new jump.
		playerRigidBody.velocity = Vector3.zero;
		
		if(justRebounded)
		{
			justRebounded = false;
		}
		else
		{
			numberOfJumpDone ++;
			stuntScript.PlayTrampolineJumpAnimation();
		}
		canDoTricks = true;
		// Scales the jump from half to full strength by balance: with a maximum of 9, balance 0.5
		// gives 6.75 and balance 0 gives 4.5.
		force = maxJumpingForce * (0.5f + BalanceMeter.balance * 0.5f);
		
		// When x lies between beamEndPos and beamJumpPos, the jump leaves the beam: an up-and-back
		// impulse, a timer stop and, outside the tutorial, the land button.
		if(playerScript.transform.position.x < beamJumpPos.position.x && playerScript.transform.position.x > beamEndPos.position.x)
		{
			Vector3 dir = new Vector3(  -0.3f, 0.65f, 0);
			playerScript.playerState = PlayerScript.PlayerState.HasJumpedFromSaddle;
			playerRigidBody.AddForce(dir* force, ForceMode.Impulse);
			InGameScriptRefrences.soundFxManager.PlaySaddleSound();
			InGameScriptRefrences.gameUIController.ShowTwistFlipButton();
			playerImage.transform.localEulerAngles = new Vector3(0,0,0);
			beamBalanceGUI.StopUpdatingTime();
			if(Game.isTutorialOn == 0)
			{
				beamBalanceGUI.EnableLandButton();
			}
			if(Game.isTutorialOn == 1)
			{
				InGameScriptRefrences.gameUIController.DisableTouchCollider();	
			}
		}
		else
		{
			// A bounce adds 0.5 of sideways velocity, toward negative x when the sprite's y
			// rotation is 0 and toward positive x otherwise.
			if(playerImage.transform.localEulerAngles.y == 0)
			playerRigidBody.AddForce(new Vector3( -0.5f, force,0), ForceMode.VelocityChange);
			else
			playerRigidBody.AddForce(new Vector3( 0.5f, force,0), ForceMode.VelocityChange);
		
			instability += 0.2f;
		}
		
		isPlayerInAir = true;
		justJumped = true;
		Invoke ("FalsenJustJumped", 0.25f);
		
		if(Game.isTutorialOn == 1)
		{
			jumpButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
		
	}

	public void BadLanding()
	{
		playerImage.PlayAnim("Crash Landing");
		
		// Each bad landing costs a try; with tries left the player gets up after 2 s, otherwise
		// the game ends.
		BeamBalanceGUI.numberOfTriesLeft --;
		
		if(BeamBalanceGUI.numberOfTriesLeft >0)
		{
			beamCollider.enabled = false;
			InGameScriptRefrences.gameUIController.DisableTouchCollider();
			// Leaving Playing pauses the countdown and makes JumpNow return early until _GetUp
			// restores it.
			Game.gameState = Game.GameState.Start;
			InGameScriptRefrences.soundFxManager.PlayLevelFailSound();
			Invoke ("_GetUp", 2.0f);
		}
		else
		{
			beamCollider.enabled = false;
			InGameScriptRefrences.levelManager.GameIsOver();
		}
	}
	
	public void GetUp()
	{
		beamCollider.enabled = false;
		playerImage.PlayAnim("Crash Landing");
		InGameScriptRefrences.gameUIController.DisableTouchCollider();
		Game.gameState = Game.GameState.Start;
		InGameScriptRefrences.soundFxManager.PlayLevelFailSound();
		
		Invoke ("_GetUp", 2.0f);
	}
	
	public void _GetUp()
	{
		BalanceMeter.balance = 1.0f;
		BalanceMeter.lastBalance = 1.0f;
		beamCollider.enabled =true;
		Game.gameState = Game.GameState.Playing;
		// A fall by the meter marked the player crashed; standing again clears it so landings
		// and tricks count again.
		playerScript.hasCrashed = false;
		InGameScriptRefrences.gameUIController.EnableTouchCollider();
		
		playerScript.transform.position = new Vector3(-32.0f,-0.5f,0);
		playerImage.PlayAnim("Free Fall");
		numberOfTricksInARow = 0;
	}
	
	private bool firstTimeCollision = true;
	public void OnBeamCollision()
	{
		// The first contact only starts the level (stunt buttons, tutorial hint and countdown) and
		// leaves the balance untouched.
		if(firstTimeCollision)
		{
			InGameScriptRefrences.gameUIController.BringForwardStuntButtons(0.5f);
			firstTimeCollision = false;
			if(Game.isTutorialOn == 1)
			{
				beamBalanceTurotial.PlayerFirstLandedOnBeam();
			}
			
			beamBalanceGUI.StartUpdatingTime();
		}
		else
		{
			// Landing outside startPos..endPos on x counts as a failed landing.
			if(playerScript.transform.position.x > startPos.position.x || playerScript.transform.position.x < endPos.position.x)
			{
				if(Game.isBeamBalanceEndlessModeOn)
				{
					GetUp();
				}
				else
				{
					BadLanding();
				}
				return;
			}
			
			// If the sprite is still animating at contact with any index other than 10 or 11, the
			// landing fails.
			if(playerImage.IsAnimating())
			{
				if(playerImage.CurAnimIndex != 10 && playerImage.CurAnimIndex !=11)
				{
					if(Game.isBeamBalanceEndlessModeOn)
					{
						GetUp();
					}
					else
					{
						BadLanding();
					}
					
					return;
				}
			}
			
			
			// After targetJumpCount jumps, a held land press finishes the level; without it the
			// landing crashes.
			if(numberOfJumpDone >= targetJumpCount)
			{
				if(playerScript.landPressed )
				{
					playerScript.hasLandedSuccessfully = true;
					LevelManager.hasLandedSuccessfully = true;
					playerImage.PlayAnim("Landing");
					InGameScriptRefrences.levelManager.GameIsFinished();
				}
				else
				{
					playerImage.PlayAnim("Crash Landing");
					if(Game.isBeamBalanceEndlessModeOn)
					{
						GetUp();
					}
					else
					{
					InGameScriptRefrences.levelManager.GameIsOver();
					}
				}
			}
			
			isPlayerInAir = false;
			if(Game.gameState == Game.GameState.Playing)
			{
		        LevelManager.tricksPerformedInARow = 0;
				InGameScriptRefrences.soundFxManager.PlaySpringBoardSound();
				
				// Caps the handed-over loss at 0.6, so an accumulated 0.8 passes as 0.6; the value
				// is then cleared for the next time in the air.
				instability = Mathf.Min( 0.6f, instability);
				balanceMeter.PlayerLandedOnBeam(instability);
				instability = 0.0f;
			}
			canDoTricks = false;
		}
		
	}
	
	
	
	void FalsenJustJumped()
	{
		justJumped = false;
	}
	
	void FalsenJustRebounded()
	{
		justRebounded = false;
	}
	
	public enum PlayerState
	{
		Start,
		Jumping,
		FinishedJumping,
		Foul
	}
	
	
		
        
}
