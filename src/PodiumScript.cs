/*
 * Shows a six-slot leaderboard for the current event and animates it in. OnStart caches each
 * slot's sprites and score text, hides the info board by scaling it to zero, and calls
 * RefreshPodium(false). RefreshPodium resets every slot, then starts a coroutine that ranks scores
 * and fills the slots that qualify, 0.1 s apart. It highlights the current player and scales the
 * info board in after 2 s. With best set, it shows the stored top-six table; without it, it ranks
 * the session total from LevelManager.
 */
using System.Collections;
using System.Collections.Generic;
using Prime31;
using SelterexGames.Framework.Common;
using UnityEngine;

public class PodiumScript : SGFBehaviour 
{
	/// <summary>
	/// Each cached array is rebuilt with six entries (eighteen medals), and the coroutine writes to
	/// slots 0–5, so this needs exactly six slot roots.
	/// </summary>
	public Transform[] playerObjects;
	
	public PackedSprite[] playerImages;
	public PackedSprite[] playerRankImages;
	public TextMesh[] playerBestScore;
	public PackedSprite[] playerMedals;
	
	public TextMesh infoText;
	public PackedSprite medal1;
	public PackedSprite medal2;
	public PackedSprite medal3;

	public GameObject bestPerformanceLabel;
	public Transform infoBoard;
	public AudioSource buttonTapSound;	
	
	
	private void SoundSetting ()
	{
		buttonTapSound.volume = Game.soundEffectVolume;
	}
	
	protected override void OnStart()
	{	
		SoundSetting();
		bestPerformanceLabel.SetActive(false);
		// Replaces any inspector-assigned arrays, so their contents come only from the lookups
		// below.
		playerImages = new PackedSprite[6];
		playerRankImages = new PackedSprite[6];
		playerBestScore = new TextMesh[6];
		playerMedals = new PackedSprite[18];
		
		for(int i=0;i<playerObjects.Length;i++)
		{
			playerImages[i] = playerObjects[i].FindChild("Player Image").GetComponent<PackedSprite>();
			playerRankImages[i] = playerObjects[i].FindChild("Rank Number").GetComponent<PackedSprite>();
			playerBestScore[i] = playerObjects[i].FindChild("Score Text").GetComponent<TextMesh>();
			
			playerMedals[i*3]=playerObjects[i].FindChild("Medal 1").FindChild("Medal Image").GetComponent<PackedSprite>();
			playerMedals[i*3+1]=playerObjects[i].FindChild("Medal 2").FindChild("Medal Image").GetComponent<PackedSprite>();
			playerMedals[i*3+2]=playerObjects[i].FindChild("Medal 3").FindChild("Medal Image").GetComponent<PackedSprite>();
		}
		
		// Hidden at start; ShowInfo scales it back up.
		infoText.transform.parent.localScale = Vector3.zero;
		
		RefreshPodium(false);
		
	}
	
	/// <summary>
	/// Returns every slot to its empty look before the coroutine fills it: image frame 6, a rank
	/// frame equal to the slot, and medal frame 0 (the value of Medals.None). The best view shows
	/// the extra label, moves the info board to z 0.5 and starts scores at "0". The session view
	/// shows each slot's minimum qualifying score.
	/// </summary>
	void Reset(bool best)
	{
		if(best)
		{
			bestPerformanceLabel.SetActive(true);
			infoBoard.localPosition = new Vector3(infoBoard.localPosition.x, infoBoard.localPosition.y, 0.5f);
			
		}
		else
		{
			bestPerformanceLabel.SetActive(false);
			infoBoard.localPosition = new Vector3(infoBoard.localPosition.x, infoBoard.localPosition.y, 0f);
			
		}
		
		for(int i=0;i<playerObjects.Length;i++)
		{
			playerImages[i].PlayAnim(6);
			playerRankImages[i].PlayAnim(i);
			if(best)
				playerBestScore[i].text = "0";
			else
				playerBestScore[i].text = Constants.kMinScoreForPositions[i].ToString();
			
			playerMedals[i*3].PlayAnim(0);
			playerMedals[i*3 + 1].PlayAnim(0);
			playerMedals[i*3 + 2].PlayAnim(0);
			
		}
	}
	
	public void RefreshPodium (bool best)
	{
		Reset(best);		
		StartCoroutine(_RefreshPodium(best));
		
		
	}
	
	IEnumerator _RefreshPodium (bool best)
	{
		int[] playersindex = new int[6];
		int[] scores = new int[6];
		int[] topSixScore = new int[12];
		for(int i=0;i<6;i++)
		{
			playersindex[i] = i;
			// In the best view, per-player bests feed the sort, while the top-six table, already
			// ranked by LevelManager, supplies what is displayed.
			if(best)
			{
				switch (Game.gameType)
				{
					case Game.GameType.SpringBoard:
						scores[i] = Game.playersBestScoreVault[i];
						topSixScore[i] = Game.topSixScoreVault[i]; 
						topSixScore[6+i] = Game.topSixScoreVault[6+i];
						break;
					case Game.GameType.Trampoline:
						scores[i] = Game.playersBestScoreTrampoline[i];
						topSixScore[i] = Game.topSixScoreTrampoline[i]; 
						topSixScore[6+i] = Game.topSixScoreTrampoline[6+i];
						break;
					case Game.GameType.BeamBalance:
						scores[i] = Game.playersBestScoreBeamBalance[i];
						topSixScore[i] = Game.topSixScoreBeamBalance[i]; 
						topSixScore[6+i] = Game.topSixScoreBeamBalance[6+i];
						break;
				}
			}
			else
			{
				switch (Game.gameType)
				{
					case Game.GameType.SpringBoard:
						scores[i] = Game.playersCurrentScoreVault[i];
						break;
					case Game.GameType.Trampoline:
						scores[i] = Game.playersCurrentScoreTrampoline[i];
						break;
					case Game.GameType.BeamBalance:
						scores[i] = Game.playersCurrentScoreBeamBalance[i];
						break;
				}
				
				// Whatever the switch read, only the current player keeps a score here, equal to
				// the session total; every other player gets 0.
				if(i == Game.currentPlayerIndex)
					scores[i] = (int) LevelManager.totalScore;
				else
					scores[i] = 0;
				
			}
		}
		
		
		
		// Descending bubble sort that keeps playersindex aligned. For example, player 2 with 12000
		// ends as scores[0]=12000 and playersindex[0]=2.
		for(int i=0;i<6;i++)
		{
			for(int j=0;j<5;j++)
			{
				if(scores[j] < scores[j+1])
				{
					int temp = scores[j];
					scores[j] = scores[j+1];
					scores[j+1] = temp;
					temp = playersindex[j];
					playersindex[j] = playersindex[j+1];
					playersindex[j+1] = temp;
				}
			}
		}	
		
		// count walks the ranked entries and i walks the podium slots. count advances only when a
		// slot is filled, so an entry that misses one slot's minimum is retried against the next
		// slot's minimum.
		int count = 0;
		for(int i=0;i<6;i++)
		{
			int minScoreForPos;
			float score;		
			
			if(best)
			{
				// Any stored score of 1000 or more qualifies. A table starting 30000, 800 fills
				// slot 0 and leaves the later slots in their reset state.
				minScoreForPos = 1000;
				score = topSixScore[count];
			}
			else
			{
				minScoreForPos = Constants.kMinScoreForPositions[i];
				score = scores[count];			
				
			}
			if(score >= minScoreForPos)
			{
				if(best)
				{
					playerImages[i].PlayAnim(topSixScore[6+count]);
					playerBestScore[i].text = topSixScore[count].ToString();
					
					
					if(Game.gameType == Game.GameType.SpringBoard)
					{
						playerMedals[i*3].PlayAnim(Game.topSixMedalsVault[i*3]);
						playerMedals[i*3 + 1].PlayAnim(Game.topSixMedalsVault[i*3 + 1]);
						playerMedals[i*3 + 2].PlayAnim(Game.topSixMedalsVault[i*3 + 2]);
					}
					if(Game.gameType == Game.GameType.Trampoline)
					{
						playerMedals[i*3].PlayAnim(Game.topSixMedalsTrampoline[i*3]);
						playerMedals[i*3 + 1].PlayAnim(Game.topSixMedalsTrampoline[i*3 + 1]);
						playerMedals[i*3 + 2].PlayAnim(Game.topSixMedalsTrampoline[i*3 + 2]);
					}
					if(Game.gameType == Game.GameType.BeamBalance)
					{
						playerMedals[i*3].PlayAnim(Game.topSixMedalsBeamBalance[i*3]);
						playerMedals[i*3 + 1].PlayAnim(Game.topSixMedalsBeamBalance[i*3 + 1]);
						playerMedals[i*3 + 2].PlayAnim(Game.topSixMedalsBeamBalance[i*3 + 2]);
					}
				}
				else
				{
					playerImages[i].PlayAnim(playersindex[count]);				
					playerBestScore[i].text = scores[count].ToString();
					
					if(Game.gameType == Game.GameType.SpringBoard)
					{
						playerMedals[i*3].PlayAnim(Game.playersCurrentMedalsVault[playersindex[count]*3]);
						playerMedals[i*3+1].PlayAnim(Game.playersCurrentMedalsVault[playersindex[count]*3+1]);
						playerMedals[i*3+2].PlayAnim(Game.playersCurrentMedalsVault[playersindex[count]*3+2]);
					}
					if(Game.gameType == Game.GameType.Trampoline)
					{
						playerMedals[i*3].PlayAnim(Game.playersCurrentMedalsTrampoline[playersindex[count]*3]);
						playerMedals[i*3+1].PlayAnim(Game.playersCurrentMedalsTrampoline[playersindex[count]*3+1]);
						playerMedals[i*3+2].PlayAnim(Game.playersCurrentMedalsTrampoline[playersindex[count]*3+2]);
					}
					if(Game.gameType == Game.GameType.BeamBalance)
					{
						playerMedals[i*3].PlayAnim(Game.playersCurrentMedalsBeamBalance[playersindex[count]*3]);
						playerMedals[i*3+1].PlayAnim(Game.playersCurrentMedalsBeamBalance[playersindex[count]*3+1]);
						playerMedals[i*3+2].PlayAnim(Game.playersCurrentMedalsBeamBalance[playersindex[count]*3+2]);
					}
				}
				
				// The current player's slot plays its highlight animation.
				if(playersindex[count] == Game.currentPlayerIndex)
				{
					playerObjects[i].GetComponent<PodiumPlayerObject>().Animate();
					
				}
				
				count++;
				// Only filled slots wait, so unfilled slots cost no time.
				yield return new WaitForSeconds(0.1f);
			}
			
		}
		
		// The summary always shows the last run, even in the best view.
		infoText.text = "You got a total score of " + ((int) (LevelManager.totalScore)).ToString();
		medal1.PlayAnim((int) LevelManager.medalsAwarded[0]);
		medal2.PlayAnim((int) LevelManager.medalsAwarded[1]);
		medal3.PlayAnim((int) LevelManager.medalsAwarded[2]);
		Invoke("ShowInfo",2f);
		
		
	}
	
	
	void ShowInfo()
	{
		iTween.ScaleTo( infoText.transform.parent.gameObject, new Vector3(1f,1f,1f), 1f);
	}
	
	void BestButtonClicked()
	{
		// Reset runs again first, so slots from the previous view are cleared.
		RefreshPodium(true);
		
	}
	
	void MainMenuButtonClicked()
	{
		// Shows the interstitial, then sets which screen the main menu camera opens on.
		LevelManager.ShowAdColonyVideoLeavePodium();
		UIController.mainMenuCameraPosition = UIController.CameraPosition.MainScreen;
		InGameScriptRefrences.gameUIController.MainMenuButtonClicked();
	}
	
	void RestartButtonClicked()
	{
		// Clears the round counter so the restart begins again at the first round.
		LevelManager.currentRoundIndex = 0;
		LevelManager.ShowAdColonyVideoLeavePodium();
		InGameScriptRefrences.gameUIController.RestartButtonClicked();
	}
	
	void StoreButtonClicked()
	{
		UIController.mainMenuCameraPosition = UIController.CameraPosition.ShopScreen;
		InGameScriptRefrences.gameUIController.StoreClicked();
	}
	
	void FreeAppButtonClicked()
	{
	}
}
