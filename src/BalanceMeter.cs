/*
 * Keeps a shared 0–1 balance for the player on the beam and turns it into sway and crashes. A
 * landing lowers balance and starts a check every 0.1 s that drains disBalancingSpeed per tick,
 * while balance taps add balancingSpeed. Reaching 1 plays the balanced pose and stops the check;
 * reaching 0 crashes the player through the game controller. The static balance and lastBalance
 * are also read and reset by the controller.
 */
using UnityEngine;

public class BalanceMeter : MonoBehaviour 
{
	public bool stabalizePressed;
	public float _balance;
	public BoxCollider beamCollider;
	public BeamBalanceTutorial beamBalanceTutorial;
	public BeamBalanceGameController gameController;

	private float angleZ;
	private float targetAngle;
	private Transform playerContainer;

	public float disBalancingSpeed = 0.02f;
	public float balancingSpeed = 0.02f;

	private PlayerScript playerScript; 
	private PackedSprite playerImage;
	private int direction = 1;

	public static float lastBalance = 1.0f;
	public static float balance = 1.0f;
	void Start () 
	{	
		balance = 1.0f;
		lastBalance = 1.0f;
		playerScript = GameObject.Find ("Player").GetComponent<PlayerScript>();
		playerImage = LevelManager.playerImage;
        playerContainer = playerImage.transform.parent;
		
	}
	
	public void PlayerLandedOnBeam(float val)
	{
		// Starts from the balance kept at the last jump or tap, so back-to-back landings keep
		// falling: lastBalance 0.8 minus 0.4 gives 0.4.
		balance = lastBalance - val;
		if(Game.beamBalanceBetterBalance == 1)
		{
			balance = 1;
		}
		
		
		InvokeRepeating ("CheckForStabilize", 0, 0.1f);
	}
	
	void PlayerCrashed()
	{
		beamCollider.enabled = false;
		playerImage.PlayAnim("Crash Landing");
		playerScript.hasCrashed = true;
		if(Game.isBeamBalanceEndlessModeOn)
		{
			gameController.GetUp();
		}
		else
		{
			gameController.BadLanding();
		}
	}
	
	void FixedUpdate()
	{
		if(playerScript.hasCrashed)
		{
			playerContainer.localEulerAngles = new Vector3(0,0,0);
			return;
		}
		if(playerImage.CurAnimIndex == 0)
		{
			playerContainer.localEulerAngles = new Vector3(0,0,0);
			return;	
		}
		
		_balance = balance;
		if(balance == 1.0f || balance == 0.0f)
		{
			angleZ = 0;
			targetAngle = 0;
		}
		else 
		{
			
			
			if(Mathf.Abs(angleZ - targetAngle) < 1.0f)
			{
				direction = -direction;	
			}
			// The sway swings with an amplitude of 45·(1−balance) degrees, so balance 0.6 gives
			// ±18; the side flips once the lerped angle is within 1 degree of its target.
			targetAngle = 45 * (1-balance) * direction;
			
		}
        
		angleZ = Mathf.Lerp(angleZ,targetAngle,(4.0f * Time.deltaTime));
		playerContainer.localEulerAngles = new Vector3(0,0,angleZ);
	}
	
	 public void JumpPressedWhileInstable()
	{
		// Keeps the unsteady value for the next landing, and sets balance to 1 so the sway settles
		// while the player is in the air.
		lastBalance = balance;
		balance = 1.0f;
		CancelInvoke ("CheckForStabilize");
		

		
	}
	
	void CheckForStabilize()
	{
		if(playerScript.hasCrashed)
		{
			return;
		}
		
		if(balance >=1.0f)
		{
			balance = 1.0f;
			playerImage.PlayAnim("Balanced");
			CancelInvoke ("CheckForStabilize");
			
			if(Game.isTutorialOn == 1)
			{
			beamBalanceTutorial.PlayerStabilisedForTheFistTime();
			}
			return;
		}
		
		
		
		balance -= disBalancingSpeed;
		lastBalance = balance;
		if(playerImage.CurAnimIndex != 0)
		playerImage.PlayAnim("Balance");
		
		if(balance <=0.0f)
		{
			balance = 0;
			CancelInvoke ("CheckForStabilize");
			PlayerCrashed();
			
		}
		
		
		
	}

	void BalanceButtonClicked()
	{
		balance += balancingSpeed;
		balance = Mathf.Clamp(balance, 0,1);
		lastBalance = balance;
		
	}
	
}
