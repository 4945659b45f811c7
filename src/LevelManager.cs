/*
 * Runs one round of a three-round event and turns its results into scores, medals and saved
 * records. OnAwake spawns the chosen player prefab, and OnStart clears the per-round statics and
 * sets the medal thresholds for the current event. GameIsFinished or GameIsOver ends the round. A
 * finished round is scored through CalculateScore, which updates the per-player arrays in Game,
 * the high score and, after the last round, the lifetime medal tallies and the top-six table. Both
 * end methods then schedule popups, sounds and scene loads through Invoke, which finds its target
 * by method name, so renaming those methods breaks the calls silently. The public statics carry
 * results across rounds and are read by PodiumScript.
 */
using System;
using Prime31;
using SelterexGames.Framework.Common;
using UnityEngine;
using Random = UnityEngine.Random;

public class LevelManager : SGFBehaviour 
{
	/// <summary>
	/// The numeric values are stored as ints in the Game medal arrays and passed to
	/// PackedSprite.PlayAnim as animation indices, so renumbering them changes saved data and the
	/// frame shown.
	/// </summary>
	public enum Medals
	{
		None=0,
		Bronze=1,
		Silver=2,
		Gold=3

	};
	
	/// <summary>
	/// Statics keep their values across scene loads. Reset clears the per-round ones, but leaves
	/// totalScore, currentRoundIndex, numberOfTimesCrashedInARow and medalsAwarded alone, so those
	/// carry from round to round.
	/// </summary>
	public static float  stuntScore = 0;
	public static float  jumpingScore = 0;
	public static float  landingScore=0;
	/// <summary>
	/// Set in OnAwake from the spawned player's Empty/Image children, so it always refers to the
	/// most recently spawned player.
	/// </summary>
	public static PackedSprite playerImage;
	
	/// <summary>
	/// Indexed by Game.currentPlayerIndex, so it needs an entry for every selectable player.
	/// </summary>
	public  GameObject [] playerPrefabs;
	
	public static bool isTimeUp=false;
	public static bool isFootFault = false;
	public static bool hasLandedSuccessfully=false;
	public static bool toturialSetOffLastRound = false;
	public static int timePassed =0;
	/// <summary>
	/// CalculateScore treats index totalNumberOfRounds-1 as the final round, and medalsAwarded has
	/// a fixed length of 3, so this must not exceed 3.
	/// </summary>
	public static int totalNumberOfRounds =3;
	public static int currentRoundIndex=0;
	public static int tricksPerformedCount = 0;
	public static int tricksPerformedInARow = 0;
	public static int numberOfTimesCrashedInARow = 0;
	public static float totalScore=0;
	public static float currentRoundTotalScore=0;
	public static float maxHeightReached=0;
	public static float landingDistance=0;
	/// <summary>
	/// Divisor for the landing score. Reset sets it back to 2, and CalculateScore floors it at 1 or
	/// 1.2 before dividing, so it never divides by zero.
	/// </summary>
	public static float landPressedHeight=2f;
	
	/// <summary>
	/// One medal per round, indexed by currentRoundIndex.
	/// </summary>
	public static Medals [] medalsAwarded = new Medals [3];


	protected override void OnAwake()
	{
		Vector3 pos = Vector3.zero;
		
		// After the first round, this branch only writes a log line and shows nothing.
		if(currentRoundIndex>0)
		{
			Debug.Log("AdColony video hook");
		}
		
		// The spawn position depends on the event; any other game type spawns at the origin.
		switch (Game.gameType)
		{
			
			case Game.GameType.SpringBoard:
			case Game.GameType.BeamBalance:
			    pos = new Vector3(2.5f ,-2.85f , 0f);
				break;		
			case Game.GameType.Trampoline:
				pos = new Vector3(0f, -2f, 0);
				break;
		}
		
		GameObject playerObject = (GameObject) Instantiate(playerPrefabs[Game.currentPlayerIndex], pos , Quaternion.identity);
		// Transform lookups return null for a missing child, so the prefab must contain
		// Empty/Image with a PackedSprite, or this line throws.
		playerImage = playerObject.transform.FindChild("Empty").FindChild("Image").GetComponent<PackedSprite>();
		playerObject.name = "Player";
	}

	protected override void OnStart()
	{
		// Reset leaves the state at Start, so the switch to Playing must come after it.
		Reset();
        Game.gameState = Game.GameState.Playing;
		
		// The thresholds are shared Constants that CalculateScore compares against. Game types not
		// listed keep whatever values were set last.
		switch (Game.gameType)
		{
			case Game.GameType.SpringBoard:
				Constants.bronzeScore = 8000;
				Constants.silverScore = 15000;
				Constants.goldScore = 22000;
				break;
			case Game.GameType.Trampoline:
				Constants.bronzeScore = 15000;
				Constants.silverScore = 30000;
				Constants.goldScore = 45000;
				break;
			case Game.GameType.BeamBalance:
				Constants.bronzeScore = 10000;
				Constants.silverScore = 18000;
				Constants.goldScore = 30000;
				break;
		}
		
		
	}

	/// <summary>
	/// Called from OnStart at the start of each round.
	/// </summary>
	void Reset()
	{
		isFootFault=false;
		jumpingScore = 0;
		landingScore = 0;
		landPressedHeight = 2f;
		tricksPerformedCount = 0;
		tricksPerformedInARow = 0;
		maxHeightReached =0;
		landingDistance = 0;
		currentRoundTotalScore = 0;
		stuntScore=0;	
		hasLandedSuccessfully=false;
		isTimeUp=false;
		Game.gameState = Game.GameState.Start;
	}

	/// <summary>
	/// Called once per finished round, from GameIsFinished.
	/// </summary>
	void CalculateScore()
	{
		print("landing: "+landingDistance);
		// Height earns 600 points per unit, e.g. maxHeightReached 5 gives 3000.
		jumpingScore = maxHeightReached*600;			
		switch (Game.gameType)
		{
			case Game.GameType.SpringBoard:
				landingScore = landingDistance*900f;										
				break;
			// Trampoline: distance × 800, divided by the press height floored at 1.2 without the
			// perfect-landing unlock and at 1 with it. For example, distance 2 and height 1 gives
			// 1600/1.2 ≈ 1333 without the unlock and 1600 with it.
			case Game.GameType.Trampoline:
				if(Game.trampolinePerfectLanding == 0)
					landingScore = landingDistance*200f*4f/Mathf.Max(1.2f, landPressedHeight);
				else
					landingScore = landingDistance*200f*4f/Mathf.Max(1f, landPressedHeight);
				break;
			// Beam uses 1000 per unit with the same two floors.
			case Game.GameType.BeamBalance:
				if(Game.beamBalancePerfectLanding == 0)
					landingScore = landingDistance*200f*5f/Mathf.Max(1.2f, landPressedHeight);
				else
					landingScore = landingDistance*200f*5f/Mathf.Max(1f, landPressedHeight);
				break;
			
			default:
				landingScore = landingDistance*200f*5f/Mathf.Max(1f, landPressedHeight);
				break;
		}
		
		// Each part is rounded before summing, so the round total is a whole number even though
		// the fields are floats.
		stuntScore = Mathf.RoundToInt(stuntScore);
		jumpingScore = Mathf.RoundToInt(jumpingScore);
		landingScore = Mathf.RoundToInt(landingScore);
		currentRoundTotalScore = (stuntScore+jumpingScore+landingScore);
		totalScore+=currentRoundTotalScore;
		
		// This runs after the total was added, so a GameOver round still adds its points to
		// totalScore. Its round total becomes zero, which gets no medal under the positive
		// thresholds from OnStart and makes GameIsFinished play the fail sound.
		if(Game.gameState == Game.GameState.GameOver) currentRoundTotalScore=0;
		
		// Checks run from the bottom up with strict greater-than at each threshold. For
		// springboard (8000/15000/22000), a total of 16000 gets Silver, and exactly 8000 gets
		// None.
		if(currentRoundTotalScore <= Constants.bronzeScore)
		{
			medalsAwarded[currentRoundIndex] = Medals.None;
			print("Nothing Awarded");
		}
		else if(currentRoundTotalScore > Constants.goldScore)
		{
			medalsAwarded[currentRoundIndex] = Medals.Gold;
			print("Gold Awarded");
		}
		else if(currentRoundTotalScore > Constants.silverScore)
		{
			medalsAwarded[currentRoundIndex] = Medals.Silver;
			print("Silver Awarded");
		}
		else if	(currentRoundTotalScore > Constants.bronzeScore)
		{
			medalsAwarded[currentRoundIndex] = Medals.Bronze;
			print("Bronze Awarded");
		}

		
		// Each per-player array holds one score per player and three medals at
		// currentPlayerIndex*3 + round. The best record and its medals are replaced only when the
		// running total beats it; the current record is always overwritten.
		switch (Game.gameType)
		{
			case Game.GameType.SpringBoard:
				if(totalScore > Game.playersBestScoreVault[Game.currentPlayerIndex])
			{
				Game.playersBestScoreVault[Game.currentPlayerIndex] = (int) totalScore;
				Game.playersBestMedalsVault[Game.currentPlayerIndex * 3] = (int) medalsAwarded[0];
				Game.playersBestMedalsVault[Game.currentPlayerIndex * 3 + 1] = (int) medalsAwarded[1];
				Game.playersBestMedalsVault[Game.currentPlayerIndex * 3 + 2] = (int) medalsAwarded[2];				
			}
							
				Game.playersCurrentScoreVault[Game.currentPlayerIndex] = (int) totalScore;
				Game.playersCurrentMedalsVault[Game.currentPlayerIndex * 3] = (int) medalsAwarded[0];
				Game.playersCurrentMedalsVault[Game.currentPlayerIndex * 3 + 1] = (int) medalsAwarded[1];
				Game.playersCurrentMedalsVault[Game.currentPlayerIndex * 3 + 2] = (int) medalsAwarded[2];
				break;
			case Game.GameType.Trampoline:
				if(totalScore > Game.playersBestScoreTrampoline[Game.currentPlayerIndex])
			{
				Game.playersBestScoreTrampoline[Game.currentPlayerIndex] = (int) totalScore;
				Game.playersBestMedalsTrampoline[Game.currentPlayerIndex * 3] = (int) medalsAwarded[0];
				Game.playersBestMedalsTrampoline[Game.currentPlayerIndex * 3 + 1] = (int) medalsAwarded[1];
				Game.playersBestMedalsTrampoline[Game.currentPlayerIndex * 3 + 2] = (int) medalsAwarded[2];				
			}
				
				Game.playersCurrentScoreTrampoline[Game.currentPlayerIndex] = (int) totalScore;
				Game.playersCurrentMedalsTrampoline[Game.currentPlayerIndex * 3] = (int) medalsAwarded[0];
				Game.playersCurrentMedalsTrampoline[Game.currentPlayerIndex * 3 + 1] = (int) medalsAwarded[1];
				Game.playersCurrentMedalsTrampoline[Game.currentPlayerIndex * 3 + 2] = (int) medalsAwarded[2];
				break;
			case Game.GameType.BeamBalance:
				if(totalScore > Game.playersBestScoreBeamBalance[Game.currentPlayerIndex])
				{
					Game.playersBestScoreBeamBalance[Game.currentPlayerIndex] = (int) totalScore;
					Game.playersBestMedalsBeamBalance[Game.currentPlayerIndex * 3] = (int) medalsAwarded[0];
					Game.playersBestMedalsBeamBalance[Game.currentPlayerIndex * 3 + 1] = (int) medalsAwarded[1];
					Game.playersBestMedalsBeamBalance[Game.currentPlayerIndex * 3 + 2] = (int) medalsAwarded[2];				
				}
				
					Game.playersCurrentScoreBeamBalance[Game.currentPlayerIndex] = (int) totalScore;
					Game.playersCurrentMedalsBeamBalance[Game.currentPlayerIndex * 3] = (int) medalsAwarded[0];
					Game.playersCurrentMedalsBeamBalance[Game.currentPlayerIndex * 3 + 1] = (int) medalsAwarded[1];
					Game.playersCurrentMedalsBeamBalance[Game.currentPlayerIndex * 3 + 2] = (int) medalsAwarded[2];
				break;
		}		
		
		// A single high score shared by all events, persisted under the PlayerPrefs key "High
		// Score".
		if(totalScore > Game.highScore)
		{
			Game.highScore = (int) totalScore;
			PlayerPrefs.SetInt("High Score", Game.highScore);
			
		}	
		
		// Only on the last round are the run's medals added to the lifetime tallies (bronze,
		// silver and gold at currentPlayerIndex*3 + 0, 1 and 2) and the top-six table updated.
		if(currentRoundIndex == totalNumberOfRounds-1)
		{
			for (int i=0;i<3;i++)
			{
				//Bronze Medal
				if(medalsAwarded[i] == Medals.Bronze)
				{
					Game.medalAwarded[Game.currentPlayerIndex* 3]++;
				}
				if(medalsAwarded[i] == Medals.Silver)
				{
					Game.medalAwarded[Game.currentPlayerIndex* 3 + 1]++;
				}
				if(medalsAwarded[i] == Medals.Gold)
				{
					Game.medalAwarded[Game.currentPlayerIndex* 3 + 2]++;
				}
				
			}
			
			UpdateTopSixScore();
			
			
		}
		
		
		
	}
	
	/// <summary>
	/// Keeps six ranked entries per event. topSixScore holds scores at 0–5 and player indices at
	/// 6–11, and topSixMedals holds three medals per entry. The new run overwrites entry 5, the
	/// lowest, and the sort then moves it up.
	/// </summary>
	void UpdateTopSixScore()
	{
		int[] topSixScore = new int[12];
		int[] topSixMedals = new int[18];
		
		switch (Game.gameType)
		{
			case Game.GameType.SpringBoard:
				topSixScore = Game.topSixScoreVault;
				topSixMedals = Game.topSixMedalsVault;
				break;
			case Game.GameType.Trampoline:
				topSixScore = Game.topSixScoreTrampoline;
				topSixMedals = Game.topSixMedalsTrampoline;
				break;
			case Game.GameType.BeamBalance:
				topSixScore = Game.topSixScoreBeamBalance;
				topSixMedals = Game.topSixMedalsBeamBalance;
				break;
		}
		
		// Returns only when the lowest entry is strictly higher, so a tie still replaces it.
		if(topSixScore[5] > totalScore) return ;
		
		topSixScore[5] = (int) totalScore;
		topSixScore[11] = Game.currentPlayerIndex;
		topSixMedals[15] = (int) medalsAwarded[0];
		topSixMedals[16] = (int) medalsAwarded[1];
		topSixMedals[17] = (int) medalsAwarded[2];
		
		
		int tempScore;
		int tempIndex;
		int temp1;
		int temp2;
		
		// Six passes of adjacent swaps sort in descending order. Score, player index and medals
		// move together, so each entry stays consistent. For example, 9000, 7000, 6000, 5000, 4000
		// plus a new 8000 in slot 5 leaves 8000 in slot 1.
		for(int i=0; i<6; i++)
		{
			for(int j=0; j<5; j++)
			{
				if(topSixScore[j] < topSixScore[j+1]) 
				{
					tempScore = topSixScore[j];
					tempIndex = topSixScore[6+j];
					temp1 = topSixMedals[j*3];
					temp2 = topSixMedals[j*3 + 1];
					int temp3 = topSixMedals[j*3 + 2];
					
					topSixScore[j] = topSixScore[j+1];
					topSixScore[6+j] = topSixScore[6+j+1];
					topSixMedals[j*3] = topSixMedals[(j+1)*3];
					topSixMedals[j*3 + 1] = topSixMedals[(j+1)*3 + 1];
					topSixMedals[j*3 + 2] = topSixMedals[(j+1)*3 + 2];
					
					topSixScore[j+1] = tempScore;
					topSixScore[6+j+1] = tempIndex;
					topSixMedals[(j+1)*3] = temp1;
					topSixMedals[(j+1)*3 + 1] = temp2;
					topSixMedals[(j+1)*3 + 2] = temp3;
				}
			}
		}
		
		// Stores the arrays back into the Game fields for the current event.
		switch (Game.gameType)
		{
			case Game.GameType.SpringBoard:
				Game.topSixScoreVault = topSixScore;
				Game.topSixMedalsVault = topSixMedals;
				break;
			case Game.GameType.Trampoline:
				Game.topSixScoreTrampoline = topSixScore;
				Game.topSixMedalsTrampoline = topSixMedals;
				break;
			case Game.GameType.BeamBalance:
				Game.topSixScoreBeamBalance = topSixScore;
				Game.topSixMedalsBeamBalance = topSixMedals;
				break;
		}
		
	}

	/// <summary>
	/// Endless-mode result: the score shown is the trick streak count, and the level restarts one
	/// second after the alert opens.
	/// </summary>
	void ShowCurrentScorePopupBeamBalance()
	{
		EtceteraAndroid.showAlert("Finished","Current Score: " + BeamBalanceGameController. numberOfTricksInARow.ToString() +"\n\n"+ "Best Score: "+ Game.endlessModeBestScoreBeamBalance.ToString() , "OK");
		
		Invoke("LoadSameLevel",1f);
	}

	void ShowCurrentScorePopupTrampoline()
	{
		EtceteraAndroid.showAlert("Finished","Current Score: " + TrampolineGameController. numberOfTricksInARow.ToString() +"\n\n"+ "Best Score: "+ Game.endlessModeBestScoreTrampoline.ToString() , "OK");
		
		Invoke("LoadSameLevel",1f);
	}

	/// <summary>
	/// Invoked by name from both endless popups.
	/// </summary>
	void LoadSameLevel()
	{
		InGameScriptRefrences.gameUIController.RestartButtonClicked();
	}

	/// <summary>
	/// Endless modes only play the clear sound and show their streak popup after 2.5 s, skipping
	/// scoring entirely. Otherwise the round is scored and saved on the last round. The Game Finish
	/// scene then loads after 1 s, followed by a popup.
	/// </summary>
	public void GameIsFinished ()
	{
		InGameScriptRefrences.gameUIController.landButton.animations[0].loopCycles = 0;
		Game.gameState = Game.GameState.Finish;
				
		if(Game.isBeamBalanceEndlessModeOn)
		{			
			InGameScriptRefrences.soundFxManager.PlayLevelClearSound();
			Invoke("ShowCurrentScorePopupBeamBalance", 2.5f);
			
			return;
		}
		if(Game.isTrampolineEndlessModeOn)
		{			
			InGameScriptRefrences.soundFxManager.PlayLevelClearSound();
			Invoke("ShowCurrentScorePopupTrampoline", 2.5f);
			
			return;
		}
		
		// A completed springboard round ends the crash streak used by the ad check; other events
		// keep their streak.
		if(Game.gameType == Game.GameType.SpringBoard) numberOfTimesCrashedInARow = 0;

		InGameScriptRefrences.gameUIController.SendBackStuntButtons();
		// Must run before the sound choice below, which reads the round total that CalculateScore
		// leaves.
		CalculateScore();
		
		if(currentRoundIndex== totalNumberOfRounds-1)
			Game.SaveGameSettings();
		
		Invoke("LoadGameFinishBack",1f);
		// With the tutorial on, the first round shows the tutorial prompt instead of the finish
		// popup.
		if(currentRoundIndex == 0 && Game.isTutorialOn==1)
			Invoke("ShowPlayOnPopup",1.8f);
			else
		Invoke("ShowFinishPopup",2f);

		if(currentRoundTotalScore == 0f)
		{
			InGameScriptRefrences.soundFxManager.PlayLevelFailSound();
		}
		else
		{
			InGameScriptRefrences.soundFxManager.PlayLevelClearSound();
		}
	}
	
	/// <summary>
	/// Marks the current event's tutorial as played, saves, then freezes time. Invoke uses scaled
	/// time, so any pending invokes stay paused until timeScale is raised again.
	/// </summary>
	void ShowPlayOnPopup()
	{
		if(Game.isTutorialOn==1)
		{
			switch (Game.gameType)
			{
				case Game.GameType.BeamBalance:
					Game.beamBalanceTutorialPlayed=1;
					break;
				case Game.GameType.SpringBoard:
					Game.springBoardTutorialPlayed=1;
					break;
				case Game.GameType.Trampoline:
					Game.trampolineTutorialPlayed=1;
					break;
			}
			Game.SaveGameSettings();
			Time.timeScale = 0;
			InGameScriptRefrences.gameUIController.ShowTurotialOnOFFInsturtion();
		}
	}
	
	void LoadGameFinishBack()
	{
		// Adds the scene on top of the current one without unloading it.
		Application.LoadLevelAdditiveAsync("Game Finish");
	}
	
	void ShowFinishPopup()
	{
		InGameScriptRefrences.gameUIController.ShowGameFinishedPopup();
	}
	
	/// <summary>
	/// Springboard and beam count a crash toward the streak only when it was not a foot fault;
	/// trampoline always counts it.
	/// </summary>
	public void GameIsOver ()
	{
		InGameScriptRefrences.gameUIController.landButton.animations[0].loopCycles = 0;
		
		if(Game.gameType==Game.GameType.SpringBoard && !isFootFault)
			numberOfTimesCrashedInARow ++;
		
		if(Game.gameType==Game.GameType.Trampoline )
			numberOfTimesCrashedInARow ++;
		
		if(Game.gameType==Game.GameType.BeamBalance && !isFootFault)
			numberOfTimesCrashedInARow ++;
		
		Game.gameState = Game.GameState.GameOver;
		InGameScriptRefrences.gameUIController.SendBackStuntButtons();
		InGameScriptRefrences.soundFxManager.PlayLevelFailSound();
		
		// Otherwise, the round scores zero with no medal, and the game-over popup follows after 2
		// s.
		if(currentRoundIndex == totalNumberOfRounds)
		{
			GameIsFinished();
		}
		else
		{
			currentRoundTotalScore=0;
			medalsAwarded[currentRoundIndex] = Medals.None;
			Invoke("ShowOverPopup",2f);
		}
		
		
	}
	
	/// <summary>
	/// Uses up one try in the beam event and in the spring board event.
	/// </summary>
	void ShowOverPopup()
	{
		if(Game.gameType==Game.GameType.BeamBalance)
			BeamBalanceGUI.numberOfTriesLeft --;
		
		if(Game.gameType == Game.GameType.SpringBoard)
		{
			InGameScriptRefrences.gameUIController.ShowGameOverPopup();
			SpringBoardGUI.numberOfTriesLeft -- ;		
		}
		else
			InGameScriptRefrences.gameUIController.ShowGameOverPopup();
		
		// The ad check runs 0.6 s after the popup.
		Invoke("CheckForChartBoostAd",0.6f);

		
	}
	
	/// <summary>
	/// Returns during the tutorial, and 20% of the time otherwise. After three or more crashes in a
	/// row, a further 50% roll gives about 0.8 × 0.5 = 40% per crash to reach a popup.
	/// </summary>
	void CheckForChartBoostAd()
	{
		if(Game.isTutorialOn==1) return ;
		
		if(Random.value<0.2f) return ;
		
		if(numberOfTimesCrashedInARow>=3 && Random.value<0.5f)
		{
			// Running out of time on the beam offers the endless unlock if it is not owned. Other
			// crashes offer the perfect-landing unlock for beam or trampoline if it is not owned
			// and the crash was not a foot fault.
			if(isTimeUp && Game.gameType == Game.GameType.BeamBalance)
			{
				if(Game.gameType == Game.GameType.BeamBalance && Game.beamBalanceEndLessMode == 0)
				{
					InGameScriptRefrences.gameUIController.ShowEndlessIApPopup();
				}
				if(Game.gameType == Game.GameType.Trampoline && Game.trampolineEndLessMode == 0)
				{
					InGameScriptRefrences.gameUIController.ShowEndlessIApPopup();
				}
			}
			else
			{
				//Perfect Landing IAP
				if(Game.gameType == Game.GameType.BeamBalance && Game.beamBalancePerfectLanding == 0 && !isFootFault)
				{
					InGameScriptRefrences.gameUIController.ShowPerfectLandingIApPopup();
				}
				if(Game.gameType == Game.GameType.Trampoline && Game.trampolinePerfectLanding == 0 && !isFootFault)
				{
					InGameScriptRefrences.gameUIController.ShowPerfectLandingIApPopup();
				}
			}
		}
	}

	/// <summary>
	/// Shows an interstitial for the sceneTransitions placement when TTCommon has an instance, and
	/// otherwise does nothing.
	/// </summary>
	public static void ShowAdColonyVideo()
	{
		if(TTCommon.Instance!=null)
		{
			TTCommon.Instance.ShowInterstitial("sceneTransitions");
		}
	}

	/// <summary>
	/// Same behaviour; called when leaving the podium.
	/// </summary>
	public static void ShowAdColonyVideoLeavePodium()
	{
		
		if(TTCommon.Instance!=null)
		{
			TTCommon.Instance.ShowInterstitial("sceneTransitions");
		}
	}
	
}
