/*
 * Moves the running player left and turns taps into speed. Each tap raises a target speed, the
 * actual speed eases toward it every frame, and after a pause in tapping the target decays toward
 * zero. Every 0.2 s the run cycle's frame rate is matched to the target. PlayerScript supplies the
 * state, maxSpeed and foul flag.
 */
using UnityEngine;

public class PlayerSpeedController : MonoBehaviour {

	public bool justPressed;
	
	public float increasingSpeed = 2;
	public float decreasingSpeed = 1;
	public float speedDecreaseDelay = 0.4f;
	public float currentSpeed;
	public float targetSpeed;
	
	public float testingConstantSpeed = 10;
	
	private Transform myTransform;
	private PlayerScript playerScript;
	private PackedSprite playerImage;
	
	void Start()
	{
		myTransform = transform;
		playerScript = GetComponent<PlayerScript>();
		currentSpeed = 0;
		targetSpeed = 0;
		InvokeRepeating("UpdateRunningAnimation",0,0.2f);
		
		playerImage = LevelManager.playerImage;
		// The run cycle starts frozen at frame rate 0.
		playerImage.animations[0].framerate = 0;
		playerImage.StopAnim();
	}
	
	private void UpdateRunningAnimation()
	{
		if(playerScript.playerState != PlayerScript.PlayerState.Running)
		{
			return;
		}
		
		if(Time.timeScale == 0)
		{
			return;
		}
		
		// Below 1 the player counts as stopped; otherwise the rate is 4 per unit of target speed
		// with a minimum of 5 (target 10 gives 40), resumed from the current frame.
		if(currentSpeed < 1)
		{
			currentSpeed = 0;
			playerImage.animations[0].framerate = 0;
			playerImage.StopAnim();
		}
		else
		{
			float framerate = Mathf.Max(5, targetSpeed * 4.0f);
			playerImage.animations[0].framerate = framerate;
			int frame = playerImage.GetCurAnim().GetCurPosition();
			playerImage.PlayAnim(0, frame);
		}
	}
	
	void Update ()
	{
		if(InGameScriptRefrences.gameUIController.isGoingToMainMenu)
		{
			return;
		}
		
		if(playerScript.playerState != PlayerScript.PlayerState.Running)
		{
			return;
		}
		
		currentSpeed = Mathf.Lerp(currentSpeed, targetSpeed, increasingSpeed * Time.deltaTime);
		
		if(!justPressed)
		{
			if(playerScript.isFoul)
			{
				// After a foul, decay scales with current speed, e.g. speed 8 at 0.02 s per frame
				// gives a factor of 0.16 instead of 0.02.
				targetSpeed = Mathf.Lerp(targetSpeed,0,decreasingSpeed * currentSpeed * Time.deltaTime);
			}
			else
			{
				targetSpeed = Mathf.Lerp(targetSpeed,0,decreasingSpeed * Time.deltaTime);
			}
		}
		
		myTransform.Translate(Vector3.left * currentSpeed * Time.deltaTime);
	} 
	
	public void IncreaseSpeed()
	{
		if(playerScript.isFoul)
		{
			return;
		}
		
		if(playerScript.playerState != PlayerScript.PlayerState.Idle && playerScript.playerState != PlayerScript.PlayerState.Running)
		{
			return;
		}
		
		if(playerScript.playerState == PlayerScript.PlayerState.Idle)
		{
			playerScript.playerState = PlayerScript.PlayerState.Running;
		}
		
		// A positive testingConstantSpeed sets both speeds at once and skips the tapping logic
		// below.
		if(testingConstantSpeed > 0)
		{
			justPressed = true;
			targetSpeed = testingConstantSpeed;
			currentSpeed = targetSpeed;
			
			return; 
		}
		
		if(Game.kidsMode == 1 && Game.isKidsModeOn)
		{
			justPressed = true;
			targetSpeed = Constants.kKidsModeSpeed;
			currentSpeed = targetSpeed;
			return;
		}
		
		// Each tap adds 2 within 0..maxSpeed, e.g. 9 becomes 10 when maxSpeed is 10, and the 0.4 s
		// timer restarts on every tap, so decay starts only after tapping stops.
		targetSpeed += 2;
		targetSpeed = Mathf.Clamp(targetSpeed, 0, playerScript.maxSpeed);
		currentSpeed = Mathf.Max(2, currentSpeed);
		justPressed = true;
		CancelInvoke("ToggleJustPressed");
		Invoke("ToggleJustPressed",speedDecreaseDelay);
	}
	
	private void ToggleJustPressed()
	{
		justPressed = false;
	}
}
