/*
 * Runs the beam-balance HUD. Repeating invokes refresh the score every 0.1 s, the endless-mode
 * stunt count every 0.1 s and the life icons every 0.25 s. The controller starts the one-second
 * countdown on the first beam landing and stops it when the player jumps off. When the countdown
 * reaches zero, the player is marked crashed, tries drop to 0 and the level manager ends the game.
 * In endless mode the timer text shows the stunt streak and the score label shows the best score
 * instead. Button handlers pass input on to the controller, the player and the speed controller.
 */
using UnityEngine;

public class BeamBalanceGUI : MonoBehaviour 
{
	public int timeLeft = 30;
	public TextMesh scoreText;
	public TextMesh scoreLabel;
	public TextMesh timeText;
	public Renderer arrow;
	public GameObject swipeUpText;


	public static int numberOfTriesLeft = 3;
	public BeamBalanceGameController gameController;
	public UIButton runButton;
	public UIButton jumpButton;
	public UIButton handJumpButton;
	public UIButton normalJumpButton;
	public UIButton landButton;
	public BeamBalanceTutorial beamBalanceTutorial;
	public PackedSprite[] lifes;
	
	private PlayerScript playerScript;
	private PlayerSpeedController playerSpeedController;
	void Start () 
	{
		landButton.gameObject.SetActive(false);
		
		playerScript = GameObject.Find ("Player").GetComponent<PlayerScript>();
		playerSpeedController = playerScript.GetComponent<PlayerSpeedController>();
		landButton.gameObject.SetActive(false);
		jumpButton.gameObject.SetActive(false);
		
		
		scoreText.text = LevelManager.stuntScore.ToString();
		timeText.text = "00:" + timeLeft.ToString();
		
		InvokeRepeating("UpdateScore",1.0f,0.1f);
		
		if(Game.isBeamBalanceEndlessModeOn)
		{
			timeLeft = 50000;	
			timeText.text = "Stunts : 0";
		}
		if(Game.isTutorialOn == 0)
		{
			swipeUpText.SetActive(false);	
		}
		
		if(Game.isBeamBalanceEndlessModeOn)
		{
			scoreLabel.text = "Best";	
		}
		
		InvokeRepeating ("UpdateStuntInARow", 0.0f, 0.1f);
		InvokeRepeating("UpdateLifes",0,0.25f);
		
	}
	
	public void UpdateLifes()
	{
		if(InGameScriptRefrences.gameUIController.isGoingToMainMenu)
		{
			return;	
		}
		numberOfTriesLeft = Mathf.Max(0,numberOfTriesLeft);
		// All icons are set to frame 1 first, then the first numberOfTriesLeft are set to frame 0;
		// with 2 tries and 3 icons, icons 0 and 1 show frame 0 and icon 2 shows frame 1.
		for(int i=0; i< lifes.Length; i++)
		{
		lifes[i].PlayAnim(1);
		}
		
		for(int i=0; i<numberOfTriesLeft; i++)
		{
			lifes[i].PlayAnim(0);
			
		}
	}
	
	void UpdateStuntInARow()
	{
		if(Game.isBeamBalanceEndlessModeOn)
		{
			
			timeText.text = "Stunts : " + BeamBalanceGameController.numberOfTricksInARow.ToString();
		}
	}
	
	void UpdateScore()
	{
		if(Game.isBeamBalanceEndlessModeOn)
		{
			scoreText.text = Game.endlessModeBestScoreBeamBalance.ToString();	
		}
		
		else
		{
		
			scoreText.text = LevelManager.stuntScore.ToString();
		}
	}
	
	
	/// <summary>
	/// Called on the first beam contact; in endless mode no countdown runs.
	/// </summary>
	public void StartUpdatingTime()
	{
		if(!Game.isBeamBalanceEndlessModeOn)
		{
			InvokeRepeating ("UpdateTime", 2.0f, 1.0f);
		}
	}
	
	public void StopUpdatingTime()
	{
		CancelInvoke ("UpdateTime");	
	}
	
	void UpdateTime()
	{
		// Ticks are skipped while a fall has set the state to Start, so time spent getting up is
		// not counted.
		if(Game.gameState != Game.GameState.Playing)
		{
			return;	
		}
		
		timeLeft --;
		
		if(timeLeft <= 0)
		{
			CancelInvoke ("UpdateTime");
			timeLeft = 0;
			timeText.text = "00:" + timeLeft.ToString();
			
			
			InGameScriptRefrences.gameUIController.DisableTouchCollider();
			playerScript.hasCrashed = true;
			LevelManager.isTimeUp = true;
			numberOfTriesLeft = 0;
			InGameScriptRefrences.levelManager.GameIsOver();
		}
		
		
		// Pads single digits, so 7 shows as 00:07.
		if(timeLeft >= 10)
		{
			timeText.text = "00:" + timeLeft.ToString();	
		}
		else
		{
			timeText.text = "00:0" + timeLeft.ToString();	
		}
		
		// At 10 s left the warning (red text, arrow, bell) runs once. At 5 s a second bell sounds,
		// and in the tutorial the countdown stops there. Other values under 10 only tick.
		if(timeLeft == 10)
		{
			if(Game.isTutorialOn == 1)
			{
				gameController.beamBalanceTurotial.ShowTimeOutInstruction();
			}
			arrow.enabled = true;
			timeText.GetComponent<Renderer>().material.color = Color.red;
			InGameScriptRefrences.soundFxManager.warningBellSound.Play();
			iTween.PunchScale(timeText.gameObject, new Vector3(0.2f,0.2f,0.2f),0.5f);
			
		}
		
		
		else if(timeLeft == 5)
		{
			if(Game.isTutorialOn == 1)
			{
				gameController.beamBalanceTurotial.FinalInstruction();
				StopUpdatingTime();
			}
			InGameScriptRefrences.soundFxManager.warningBellSound.Play();
			iTween.PunchScale(timeText.gameObject, new Vector3(0.2f,0.2f,0.2f),0.5f);
			
		}
		
		
		else if(timeLeft < 10)
		{
			
			InGameScriptRefrences.soundFxManager.clockTickSound.Play();
			
			iTween.PunchScale(timeText.gameObject, new Vector3(0.1f,0.1f,0.1f),0.5f);
		}
		
	}
	
	
	public void JumpButtonClicked()
	{
		// A zero time scale here means the tutorial paused the game for its swipe hint, so this is
		// the first jump after it; the scale is restored afterwards.
		if(Game.isTutorialOn == 1 && Time.timeScale == 0)
		{
			beamBalanceTutorial.JumpedForFirstTime();	
		}
		Time.timeScale = 1;
		InGameScriptRefrences.gameUIController.HideInitialStuffs();
		InGameScriptRefrences.gameUIController.EnableTouchCollider();
		gameController.JumpButtonClicked();
	}
	
	public void HandJumpButtonClicked()
	{
		if(Game.isTutorialOn == 1)
		{
			// In the tutorial a jump first resumes the paused game and hides the hand hint.
			Time.timeScale = 1;
			playerScript.Continue();
			InGameScriptRefrences.gameUIController.HideJumpHandIcon();	
		}
		playerScript.DoHandJump();
	}
	
	public void NormalJumpButtonClicked()
	{
		if(Game.isTutorialOn == 1)
		{
			Time.timeScale = 1;
			playerScript.Continue();
			InGameScriptRefrences.gameUIController.HideJumpHandIcon();	
		}
		playerScript.DoNormalJump();
	}
	
	public void RunButtonClicked()
	{
		playerSpeedController.IncreaseSpeed();
	}
	
	
	public void EnableLandButton()
	{
		// Swaps the jump buttons for the land button once the player leaves the beam from the jump
		// area.
		handJumpButton.gameObject.SetActive(false);
		normalJumpButton.gameObject.SetActive(false);
		landButton.gameObject.SetActive(true);
		iTween.PunchScale(landButton.gameObject, new Vector3(0.6f,0.6f,0.6f),1); 
		InGameScriptRefrences.soundFxManager.landButtonActiveSound.Play();
		
	}
	
	public void DisableRunButton()
	{
		runButton.controlIsEnabled = false;	
	}
	
	public void DisableLandButton()
	{
		landButton.controlIsEnabled = false;	
		landButton.gameObject.GetComponent<MeshRenderer>().enabled = false;
		
	}
	
	public void PlayerJumpedOnBeam()
	{
		runButton.gameObject.SetActive(false);
		handJumpButton.gameObject.SetActive(false);		
	}
	
	
}
