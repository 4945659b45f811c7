using System.Linq;
using Prime31;
using TabTale.Plugins.PSDK;
using UnityEngine;
using Xunit;

/// <summary>Vault rounds, faults, stunts, pause, podium, ads, tutorial, kids mode and decorations, played through the host.</summary>
public class VaultTests
{
	/// <summary>Jump, two stunts once off the table, land held before the floor.</summary>
	static readonly string[] GoodVault = Play.RunUp.Concat(new[] { "tap Normal Jump Button", "wait 1.6", "swipe up", "wait 0.7",
		"swipe down", "wait 0.5", "press Landing Button", "wait 2", "release Landing Button" }).ToArray();

	/// <summary>A fresh run straight into the vault, tutorial off, after the purchases given
	/// (completed in the menu's store); the menu's own way in is played in the tutorial test.</summary>
	static void StartVault(params string[] owned)
	{
		Play.Start();
		Play.Do("wait 0.3");
		foreach (string id in owned) { Unibiller.CompletePurchaseForTest(Constants.kPurchaseKeys[id]); }
		Game.isTutorialOn = 0;
		Application.LoadLevel("Spring Board");
		Play.Do("wait 0.5");
	}

	/// <summary>A whole round, its points popup, score, medal and the finish
	/// popup counting up; the hall's mat and the finish backdrop on the way.</summary>
	[Fact]
	public void VaultRoundScoresCountsUpAndAwardsTheMedal()
	{
		StartVault();
		Play.Do(Play.RunUp);
		Play.Do("tap Normal Jump Button", "wait 1.6", "swipe up", "wait 0.25", "show");
		Assert.True(Play.Said("text Points: +1000"));
		Play.Do("touch Landing Button began", "touch Landing Button ended");
		Assert.Equal(0, InGameScriptRefrences.gameUIController.landButton.animations[0].loopCycles);
		Play.Do("wait 0.35", "swipe down", "wait 0.6", "press Landing Button", "wait 2", "release Landing Button");

		Assert.Equal(Game.GameState.Finish, Game.gameState);
		Assert.Equal(2500, LevelManager.stuntScore);
		float round = LevelManager.currentRoundTotalScore;
		Assert.Equal(LevelManager.stuntScore + LevelManager.jumpingScore + LevelManager.landingScore, round);
		LevelManager.Medals medal = round > 22000 ? LevelManager.Medals.Gold : round > 15000 ? LevelManager.Medals.Silver : LevelManager.Medals.Bronze;
		Assert.True(round > 8000);
		Assert.Equal(medal, LevelManager.medalsAwarded[0]);
		Assert.Equal(0, Play.Find("Landing Mat").GetComponent<PackedSprite>().CurAnimIndex);

		Play.Do("wait 6");
		int total = int.Parse(Play.Text("Total Score"));
		Assert.InRange(total, 1, (int)round - 1);
		Play.Do("wait 4");
		Assert.Equal(((int)round).ToString(), Play.Text("Total Score"));
		Assert.Equal(((int)LevelManager.landingScore).ToString(), Play.Text("Landing Points"));
		Assert.Equal("2500", Play.Text("Stunt Points"));
		Assert.Equal("2", Play.Text("Stunts Count"));
		PackedSprite shown = InGameScriptRefrences.gameUIController.gameFinishPopupScript.medalImages[0];
		Assert.Equal((int)medal - 1, shown.CurAnimIndex);
		Assert.Equal(0.4f, shown.transform.parent.localScale.x, 3);
		Assert.Equal("Game Finish Screen", Play.Find("Game Finish Background").transform.parent.name);
		Assert.NotNull(Play.Find("Next Round"));
		Assert.Null(Play.Find("Podium"));
	}

	/// <summary>A foot fault, a crash without land held, one mid-stunt, the tries and
	/// the popup's cause and buttons; Restart starts the run over.</summary>
	[Fact]
	public void FaultsCostTriesAndRestartStartsOver()
	{
		StartVault();
		Play.Do(Play.RunUp);
		Play.Do("wait 3");
		Assert.True(LevelManager.isFootFault);
		Assert.Equal(2, SpringBoardGUI.numberOfTriesLeft);
		Assert.True(Play.Find("Foot Fault Text").activeSelf);
		Assert.Null(Play.Find("Over Restart"));

		Play.Do("tap Over Continue", "wait 1");
		Play.Do(Play.RunUp);
		Play.Do("tap Normal Jump Button", "wait 7");
		Assert.True(Play.Athlete().hasCrashed);
		Assert.True(Play.Find("Bad Landing Text").activeSelf);
		Assert.Null(Play.Find("Foot Fault Text"));
		Assert.Equal(1, SpringBoardGUI.numberOfTriesLeft);

		Play.Do("tap Over Continue", "wait 1");
		Play.Do(Play.RunUp);
		Play.Do("tap Normal Jump Button", "wait 3", "press Landing Button", "wait 0.2", "swipe right", "wait 4");
		Assert.True(Play.Athlete().hasCrashed);
		Assert.Equal(0, SpringBoardGUI.numberOfTriesLeft);
		Assert.Null(Play.Find("Over Continue"));
		Assert.Null(EtceteraAndroid.OpenAlert);

		Play.Do("tap Over Restart", "wait 1");
		Assert.Equal(3, SpringBoardGUI.numberOfTriesLeft);
		Assert.Equal(0, LevelManager.currentRoundIndex);
	}

	/// <summary>Locked stunts, shown in the air, lie disabled under the lock, whose alert
	/// leads to the store; with the moves bought the flips perform.</summary>
	[Fact]
	public void LockedStuntsLeadToTheStoreAndOwnedFlipsPerform()
	{
		StartVault();
		Play.Do("tap Stunts Lock");
		Assert.True(Play.Said("(Stunts Lock is not on screen)"));
		Play.Do(Play.RunUp);
		Play.Do("tap Hand Jump Button", "wait 1.6", "tap Tuck Flip");
		Assert.True(Play.Said("(Tuck Flip did not take the tap)"));
		Play.Do("tap Stunts Lock", "alert Buy", "wait 1");
		Assert.Equal("Store Screen", Play.Screen());

		StartVault("unlockAllMoves");
		Assert.Null(Play.Find("Stunts Lock"));
		Play.Do(Play.RunUp);
		Play.Do("tap Hand Jump Button", "wait 1.6", "tap Tuck Flip", "wait 0.7", "tap Wide Leg Flip");
		Assert.Equal(2000 + 3000, LevelManager.stuntScore);
		Assert.Equal(2, LevelManager.tricksPerformedCount);
	}

	/// <summary>Pause holds the game; continue, restart, main menu and store.</summary>
	[Fact]
	public void PauseMenuHoldsContinuesRestartsAndLeaves()
	{
		StartVault();
		Play.Do("tap Run Button", "wait 0.3", "tap Pause Button");
		float x = Play.Find("Player").transform.position.x;
		Play.Do("wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Play.Find("Pause Screen").GetComponent<UIPanel>().IsShown);
		Assert.Equal(x, Play.Find("Player").transform.position.x);

		Play.Do("tap Pause Continue", "wait 0.2");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Play.Find("Pause Screen").GetComponent<UIPanel>().IsShown);
		Assert.True(Play.Find("Player").transform.position.x < x);

		Play.Do("tap Pause Button", "tap Pause Restart", "wait 1");
		Assert.Equal(2.5f, Play.Find("Player").transform.position.x);
		Play.Do("tap Pause Button", "tap Pause Main Menu", "wait 1");
		Assert.Equal("Main Screen", Play.Screen());

		StartVault();
		Play.Do("tap Pause Button", "tap Pause Store", "wait 1");
		Assert.Equal("Store Screen", Play.Screen());
	}

	/// <summary>Three rounds with an interstitial between them (sound muted
	/// while it shows), the podium's standings and best, and the interstitial on leaving.</summary>
	[Fact]
	public void ThreeRoundsEndOnThePodiumWithAdsBetween()
	{
		StartVault();
		Play.Do(GoodVault);
		Play.Do("wait 10", "tap Next Round");
		Assert.True(Play.Said("[Ad] sceneTransitions shown"));
		Assert.Equal(0, Game.soundStatus);
		Assert.Equal(0, InGameScriptRefrences.soundFxManager.levelClearSound.volume);
		Play.Do("ad close");
		Assert.Equal(1, Game.soundStatus);
		Assert.Equal(1, InGameScriptRefrences.soundFxManager.levelClearSound.volume);
		Play.Do("wait 1");
		Play.Do(GoodVault);
		Play.Do("wait 10", "tap Next Round", "ad close", "wait 1");
		Play.Do(GoodVault);
		Play.Do("wait 10");

		int total = (int)LevelManager.totalScore;
		Assert.Equal(3, LevelManager.medalsAwarded.Count(m => m != LevelManager.Medals.None));
		Assert.Equal(total, Game.playersBestScoreVault[0]);
		Assert.Equal(total, PlayerPrefsX.GetIntArray("Top Six Score Vault", 0, 12)[0]);
		Assert.Null(Play.Find("Next Round"));
		Play.Do("tap Podium", "wait 6");
		Assert.Equal("Podium Screen", Play.Screen());
		Assert.True(Play.Said("text Info Text: You got a total score of " + total));
		int slot = Constants.kMinScoreForPositions.TakeWhile(min => total < min).Count();
		Assert.Equal(total.ToString(), Play.Find("Podium Slot " + (slot + 1)).transform.FindChild("Score Text").GetComponent<TextMesh>().text);
		Assert.Equal(Constants.kMinScoreForPositions[0].ToString(), Play.Find("Podium Slot 1").transform.FindChild("Score Text").GetComponent<TextMesh>().text);

		Play.Do("tap Best", "wait 6");
		Assert.True(Play.Find("Best Performance").activeSelf);
		Assert.Equal(total.ToString(), Play.Find("Podium Slot 1").transform.FindChild("Score Text").GetComponent<TextMesh>().text);
		Play.Output.Clear();
		Play.Do("tap Podium Main Menu", "wait 1");
		Assert.True(Play.Said("[Ad] sceneTransitions shown"));
		Assert.True(Play.Said("[scene] Main Menu loaded"));
	}

	/// <summary>After a game over the rewarded video restores the tries and replays the
	/// same round; without the reward the run starts over.</summary>
	[Fact]
	public void RewardedVideoAfterGameOverRestoresTriesAndReplaysTheRound()
	{
		Play.Start();
		Game.isTutorialOn = 0;
		LevelManager.currentRoundIndex = 1;
		SpringBoardGUI.numberOfTriesLeft = 2;
		Application.LoadLevel("Spring Board");
		Play.Do("wait 0.5");
		Play.Do(Play.RunUp);
		Play.Do("wait 3", "tap Over Video");
		Assert.True(PSDKMgr.RewardedAdOpen);
		Play.Do("ad reward yes", "wait 1");
		Assert.Equal(3, SpringBoardGUI.numberOfTriesLeft);
		Assert.Equal(1, LevelManager.currentRoundIndex);
		Assert.Equal(Game.GameState.Playing, Game.gameState);

		Play.Do(Play.RunUp);
		Play.Do("wait 3", "tap Over Video", "ad reward no", "wait 1");
		Assert.Equal(0, LevelManager.currentRoundIndex);
		Assert.Equal(3, SpringBoardGUI.numberOfTriesLeft);
	}

	/// <summary>From the menu: the vault tutorial's prompts and pauses, then turning it
	/// off (alert, restart, saved as played) and on again.</summary>
	[Fact]
	public void VaultTutorialPromptsPausesAndTurnsOffAndOn()
	{
		Play.Start();
		Play.Do("wait 0.3", "tap Play", "wait 1", "tap Vault", "wait 1", "tap Andrew", "tap Play Event", "wait 1.5");
		Assert.Equal(1, Game.isTutorialOn);
		Assert.StartsWith("Keep tapping the run", Play.Text("Instruction Text"));
		Play.Do(Play.RunUp);
		Play.Do("wait 0.3");
		Assert.Equal(0, Time.timeScale);
		Assert.StartsWith("Tap one of the jump", Play.Text("Instruction Text"));
		Play.Do("tap Hand Jump Button", "wait 3");
		Assert.Equal(0, Time.timeScale);
		Assert.StartsWith("When in the air swipe", Play.Text("Instruction Text"));
		Play.Do("swipe up", "wait 1.3");
		Assert.Equal(1000, LevelManager.stuntScore);
		Assert.Equal(0, Time.timeScale);
		Assert.StartsWith("After you perform", Play.Text("Instruction Text"));
		Play.Do("press Landing Button", "wait 1", "release Landing Button", "wait 2");
		Assert.True(Play.Athlete().hasLandedSuccessfully);
		Assert.Equal("Tutorial Finished", EtceteraAndroid.OpenAlert.Title);
		Assert.Equal(1, PlayerPrefs.GetInt("Spring Tutorial Played"));

		Play.Do("alert Play Now", "tap Tutorial Button", "alert OK", "wait 1");
		Assert.Equal(0, Game.isTutorialOn);
		Assert.Equal(string.Empty, Play.Text("Instruction Text"));
		Assert.True(Play.Find("Tutorial Off 1").activeSelf);
		Play.Do("tap Tutorial Button", "wait 1");
		Assert.Equal(1, Game.isTutorialOn);
		Assert.StartsWith("Keep tapping the run", Play.Text("Instruction Text"));
	}

	/// <summary>Kids mode widens the jump area, fixes the speed, hides the land button,
	/// launches harder and lands every time; owned but off, the land button stays.</summary>
	[Fact]
	public void KidsModeRunsFixedAndLandsWithoutTheLandButton()
	{
		StartVault("kidsMode");
		Assert.True(InGameScriptRefrences.gameUIController.landButton.GetComponent<MeshRenderer>().enabled);
		Game.springBoardTutorialPlayed = 1;
		Play.Do("tap Pause Button", "tap Pause Main Menu", "wait 1", "tap Play", "wait 1", "tap Vault", "wait 1", "tap Kids Mode", "tap Play Event", "wait 1.5");
		Assert.True(Game.isKidsModeOn);
		Assert.Equal(-2.75f, Play.Find("Jump Start").transform.position.x, 3);
		Assert.Equal(-10.25f, Play.Find("Jump End").transform.position.x, 3);
		Assert.False(InGameScriptRefrences.gameUIController.landButton.controlIsEnabled);

		Play.Do("tap Run Button", "wait 0.5");
		Assert.Equal(7, Play.Find("Player").GetComponent<PlayerSpeedController>().currentSpeed);
		Play.Do("wait 0.8", "tap Normal Jump Button", "wait 9");
		Assert.True(LevelManager.maxHeightReached > 15);
		Assert.True(Play.Athlete().hasLandedSuccessfully);
		Assert.Equal(Game.GameState.Finish, Game.gameState);
	}
}
