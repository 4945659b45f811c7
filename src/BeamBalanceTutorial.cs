/*
 * Shows the beam stage's step-by-step hints and pauses the game with Time.timeScale 0 while a hint
 * waits for input. The steps are triggered from other scripts. The first beam landing shows the
 * balance hint. The meter's first stabilized check shows the tilt hint, followed 6 s later by the
 * swipe-to-jump hint, and the first jump from the GUI resumes movement. The GUI countdown calls
 * the time-out hint at 10 s and the final hint at 5 s. Each step swaps hand pointers and punches
 * the instruction panel.
 */
using UnityEngine;

public class BeamBalanceTutorial : MonoBehaviour {

	public GameObject runHand;
	public GameObject jumpHand;
	public GameObject landHand;
	public GameObject swipeUpArrowSign;
	public GameObject instructionBack;
	public TextMesh   instructionText;
	public Renderer arrow;
	
	private bool landHandShown;
	private bool stabilisedForFirstTime;
	private bool isTutorialFinished;
	private int topReachedCounter;
	
	void Start () 
	{
		jumpHand.SetActive(false);
		landHand.SetActive(false);
		swipeUpArrowSign.SetActive(false);
	}
	
	public void HasSwipedOnScreen()
	{
		
		if(Game.isTutorialOn == 0 && !isTutorialFinished)
		{
			return;	
		}
		
		Time.timeScale = 1;
		swipeUpArrowSign.SetActive(false);
		isTutorialFinished = true;
		// The time scale is restored before the Invoke, so ShowLandHand follows 1.2 s of running
		// game time.
		Invoke ("ShowLandHand" , 1.2f);
	}
	
	public void LandButtonClicked()
	{
		if(Game.isTutorialOn == 1)
		{
			Time.timeScale = 1;
		}	
	}
	
	public void HasTouchedFloor(int jumpCount)
	{
		if(Game.isTutorialOn == 0)
		{
			return;
		}
		if(isTutorialFinished ) 
		{
			return;	
		}
		// Pauses at each floor touch until the tutorial ends; the jump hand shows only for counts
		// 0 to 2.
		Time.timeScale = 0;
		
		if(jumpCount <3)
		{
			ShowJumpHand();
		}
	}
	
	public void ShowLandHand()
	{
		// Shown at most once; it pauses the game, and LandButtonClicked resumes it in the
		// tutorial.
		if(landHandShown)
		{
			return;
		}
		if(Game.isTutorialOn == 0)
		{
			return;
		}
		
		landHandShown = true;
		InGameScriptRefrences.gameUIController.landButton.gameObject.SetActive(true);
			
		Time.timeScale = 0;
		landHand.SetActive(true);
		
		instructionBack.SetActive(true);
		
		instructionText.text = "Tap and Hold the \nLand Button to Land!";
		iTween.PunchScale(instructionText.transform.parent.gameObject, new Vector3(0.2f,0.2f,0.2f),1);
	}
	
	public void ShowJumpHand()
	{
		if(Game.isTutorialOn == 0)
		{
			return;
		}
		
		jumpHand.SetActive(true);
		
		instructionBack.SetActive(true);
		
		instructionText.text = "Tap on Jump Button \nwhen it's Green to Jump!";
		iTween.PunchScale(instructionText.transform.parent.gameObject, new Vector3(0.2f,0.2f,0.2f),1);
	}
	
	
	public void PlayerReachedTop()
	{
		topReachedCounter ++;
		// The swipe arrow shows on every top reach; the text changes only on the first.
		swipeUpArrowSign.SetActive(true);
		if(topReachedCounter == 1  )
		{
		swipeUpArrowSign.SetActive(true);
		
		instructionText.text =  "When in the air swipe \nthe screen up/down, or \nleft/right for stunts !";
			iTween.PunchScale(instructionText.transform.parent.gameObject, new Vector3(0.2f,0.2f,0.2f),1);
		}
	}
	
	public void PlayerFirstLandedOnBeam()
	{
		InGameScriptRefrences.gameUIController.DisableTouchCollider();
		runHand.SetActive(true);
		instructionBack.SetActive(true);
		
		// The run hand is reused by several hints and repositioned for each one.
		runHand.transform.localPosition = new Vector3(3.1f,-1.2f,0);
		runHand.transform.localEulerAngles = new Vector3(0,0,260);
		
		instructionText.text = "Keep tapping the \nbalance button to \nbalance the player !";
		iTween.PunchScale(instructionText.transform.parent.gameObject, new Vector3(0.2f,0.2f,0.2f),1);
	
		
	}
	
	public void PlayerStabilisedForTheFistTime()
	{
		// Runs once; the next hint follows 6 s later through Invoke.
		if(stabilisedForFirstTime)
		{
			return;	
		}
		stabilisedForFirstTime = true;
		runHand.SetActive(false);
		
		instructionText.text = "Tilt the device to \nmove player left/right \n on the beam !";
		iTween.PunchScale(instructionText.transform.parent.gameObject, new Vector3(0.2f,0.2f,0.2f),1);
	
		Invoke ("ShowJumpAndSwipeInstruction", 6.0f);
	}
	
	public void ShowJumpAndSwipeInstruction()
	{
	
		// Stops beam movement and pauses; JumpedForFirstTime re-enables movement after the first
		// jump press.
		MovementOnBeam.shouldWork = false;
		
		InGameScriptRefrences.gameUIController.EnableTouchCollider();
	
		swipeUpArrowSign.SetActive(true);
		Time.timeScale = 0;
		LevelManager.playerImage.PlayAnim("Balanced");
		LevelManager.playerImage.transform.localPosition = new Vector3(LevelManager.playerImage.transform.localPosition.x, 1.15f,0);
		
		instructionText.text = "Swipe up to jump \nand perform stunts !";
		iTween.PunchScale(instructionText.transform.parent.gameObject, new Vector3(0.2f,0.2f,0.2f),1);
	
	}
	
	public void JumpedForFirstTime()
	{
		MovementOnBeam.shouldWork = true;
		
		swipeUpArrowSign.SetActive(false);

	}
	
	
	public void ShowTimeOutInstruction()
	{
		arrow.enabled = true;
		
		instructionText.text= "Jump Off the beam \nbefore running out \nof time !";
		
		runHand.SetActive(true);
		
		runHand.transform.localPosition = new Vector3(1.2f,2.4f,0);
		runHand.transform.localEulerAngles = new Vector3(0,0,-300); 
		
		iTween.PunchScale(instructionText.transform.parent.gameObject, new Vector3(0.2f,0.2f,0.2f),1);
	}
	
	public void FinalInstruction()
	{
		instructionText.text = "Move to the final \njump area and perform \na stunt to jump off!";
		runHand.SetActive(false);
		iTween.PunchScale(instructionText.transform.parent.gameObject, new Vector3(0.2f,0.2f,0.2f),1);
	}
	
	
	
}
