/*
 * Passes presses and releases of the land button on to the game UI controller and sets its first
 * animation's loopCycles: -1 at start, except in trampoline endless mode, and 0 after any release.
 */
using UnityEngine;

public class LandButtonScript : MonoBehaviour {
	
	UIButton myUIButton;
	
	void Start () 
	{
		myUIButton = GetComponent<UIButton>();
		if(Game.gameType == Game.GameType.Trampoline)
		{
			if(!Game.isTrampolineEndlessModeOn)
			{
				myUIButton.animations[0].loopCycles = -1;
			}
		}
		else
		{
			myUIButton.animations[0].loopCycles = -1;
		}
	}

	void OnMouseDown()
	{
		OnMouseDown(new Touch());
	}
	public void OnMouseDown(Touch touch)
	{
		InGameScriptRefrences.gameUIController.LandButtonMouseDown();
	}

	void OnMouseUp()
	{
		OnMouseUp(new Touch());
	}

	public void OnMouseUp(Touch touch)
	{
		InGameScriptRefrences.gameUIController.LandButtonMouseUp();
		myUIButton.animations[0].loopCycles = 0;
	}
}
