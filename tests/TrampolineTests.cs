using System;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>The trampoline round, its endless mode and tutorial, and the bounce rules, played through the host.</summary>
public class TrampolineTests
{
	static Transform Athlete { get { return Play.Find("Player").transform; } }
	static float Rising { get { return Athlete.GetComponent<Rigidbody>().velocity.y; } }
	static TrampolineGameController Controller { get { return UnityEngine.Object.FindObjectOfType<TrampolineGameController>(); } }
	static int Jumps { get { return TrampolineGameController.numberOfJumpDone; } }

	/// <summary>Seconds until the falling athlete is back on the bed.</summary>
	static float Airborne
	{
		get
		{
			float height = Athlete.position.y - InGameScene.FloorTop - 0.5f, fall = TrampolineScene.Fall;
			return Rising < 0 ? (Rising + (float)Math.Sqrt(Rising * Rising + 2 * fall * height)) / fall : float.MaxValue;
		}
	}

	/// <summary>A swipe for a stunt the given seconds before touchdown.</summary>
	static void StuntBefore(float seconds)
	{
		WaitFor(() => Airborne < seconds);
		Play.Do("swipe up");
	}

	/// <summary>A fresh run straight into the trampoline, tutorial off, after the purchases given.</summary>
	static void StartTrampoline(int athlete, params string[] owned)
	{
		Play.Start();
		Play.Do("wait 0.3");
		foreach (string id in owned) { Unibiller.CompletePurchaseForTest(Constants.kPurchaseKeys[id]); }
		Game.isTutorialOn = 0;
		Game.currentPlayerIndex = athlete;
		Application.LoadLevel("Trampoline");
		Play.Do("wait 1");
	}

	/// <summary>Plays on until the condition holds (at most 8 s).</summary>
	static void WaitFor(Func<bool> done)
	{
		for (int i = 0; i < 160 && !done(); i++) { Play.Do("wait 0.05"); }
	}

	/// <summary>Taps jump once the marker is green and the athlete falls or rests, as a player
	/// would at each bounce, and plays on to the jump it gives.</summary>
	static void Bounce()
	{
		int jumps = Jumps;
		WaitFor(() => Controller.jumpGreenObject.activeSelf && Rising <= 0);
		Play.Do("tap Jump Button");
		WaitFor(() => Jumps > jumps);
	}

	/// <summary>Bounces to the jump target with a stunt, the land button swapped in, a
	/// held landing scored and the finish popup.</summary>
	[Fact]
	public void BouncesToTheTargetAndAHeldLandingScores()
	{
		StartTrampoline(0);
		Assert.Null(Play.Find("Landing Button"));
		for (int i = 0; i < 30 && Jumps < 15; i++)
		{
			Bounce();
			if (Jumps == 6) { StuntBefore(0.8f); }
		}
		Play.Do("wait 0.3");
		Assert.Equal("Jump : 15/15", Play.Text("Jump Count"));
		Assert.Null(Play.Find("Jump Button"));
		Assert.NotNull(Play.Find("Landing Button"));
		WaitFor(() => Rising < 0 && Athlete.position.y < 0);
		Play.Do("press Landing Button", "wait 1", "release Landing Button");

		Assert.Equal(Game.GameState.Finish, Game.gameState);
		Assert.Equal(1000, LevelManager.stuntScore);
		Assert.True(LevelManager.jumpingScore > 0 && LevelManager.landingScore > 0);
		Assert.Equal(LevelManager.stuntScore + LevelManager.jumpingScore + LevelManager.landingScore, LevelManager.currentRoundTotalScore);
		Play.Do("wait 2");
		Assert.True(Play.Find("Game Finish Popup").GetComponent<UIPanel>().IsShown);
		Assert.NotNull(Play.Find("Next Round"));
	}

	/// <summary>Landing off the bed and a stunt held at touchdown each cost a life, the
	/// athlete gets up on the bed, and the third bad landing ends the round.</summary>
	[Fact]
	public void BadLandingsCostLivesAndTheThirdEndsTheRound()
	{
		StartTrampoline(0);
		Play.Do("tap Jump Button", "wait 0.5");
		// Carried past the start bound in the air, as the stunts' nudges may carry the athlete.
		Athlete.position += new Vector3(2.5f, 0, 0);
		WaitFor(() => TrampolineGameController.numberOfFaults == 1);
		Assert.Equal(1, Controller.lifes[2].CurAnimIndex);
		Assert.Equal(Game.GameState.Start, Game.gameState);
		Play.Do("wait 3");
		Assert.Equal(0, Athlete.position.x);
		Assert.Equal(Game.GameState.Playing, Game.gameState);

		for (int fault = 2; fault <= 3; fault++)
		{
			Play.Do("tap Jump Button");
			StuntBefore(0.3f);
			WaitFor(() => TrampolineGameController.numberOfFaults == fault);
			Assert.Equal(1, Controller.lifes[3 - fault].CurAnimIndex);
			Play.Do("wait 3");
		}
		Assert.Equal(Game.GameState.GameOver, Game.gameState);
		Assert.True(Play.Find("Bad Landing Text").activeSelf);
		Assert.NotNull(Play.Find("Over Restart"));
	}

	/// <summary>The upgrades: at the jump target a landing without the land button is a
	/// crash, or good once perfect landing is owned.</summary>
	[Theory]
	[InlineData(false, Game.GameState.GameOver)]
	[InlineData(true, Game.GameState.Finish)]
	public void PerfectLandingLandsTheTargetWithoutTheButton(bool owned, Game.GameState end)
	{
		StartTrampoline(0, owned ? new[] { "trampolinePerfectLanding" } : new string[0]);
		Controller.targetJumpCount = 1;
		Play.Do("tap Jump Button", "wait 2");
		Assert.Equal(end, Game.gameState);
		Assert.Equal(owned, LevelManager.hasLandedSuccessfully);
	}

	/// <summary>The jump force rules: the first jump is the athlete's strength (1.4 times with
	/// the boost jump), each bounce tapped in time adds a fifth, and it stops at twice the first
	/// jump or 14, whichever is lower.</summary>
	[Theory]
	[InlineData(0, false, 5f, 10f)]
	[InlineData(0, true, 7f, 14f)]
	[InlineData(5, true, 11.2f, 14f)]
	public void JumpForceGrowsToItsCap(int athlete, bool boost, float first, float cap)
	{
		StartTrampoline(athlete, boost ? new[] { "trampolineBoostJump" } : new string[0]);
		Bounce();
		Assert.Equal(first, Controller.lastJumpingForce, 3);
		Bounce();
		Assert.Equal(Math.Min(first * 1.2f, cap), Controller.lastJumpingForce, 3);
		for (int i = 0; i < 5; i++) { Bounce(); }
		Assert.Equal(cap, Controller.lastJumpingForce, 3);
	}

	/// <summary>A tap just after an untapped bounce (which counts as a jump) lifts it to a fifth
	/// above the jump before without counting again; untapped, each bounce then halves the force
	/// and counts, until it is 2 or less and the athlete stays on the bed.</summary>
	[Fact]
	public void UntappedBouncesHalveUntilTheAthleteStops()
	{
		StartTrampoline(0);
		Play.Do("tap Jump Button");
		WaitFor(() => Jumps == 2);
		Play.Do("tap Jump Button");
		Assert.Equal(2, Jumps);
		Assert.Equal(Controller.maxJumpingForce * 1.2f, Controller.lastJumpingForce, 3);
		Play.Do("wait 9");
		Assert.Equal(3, Jumps);
		Assert.Equal(1.5f, Controller.lastJumpingForce, 3);
		Assert.Equal(InGameScene.FloorTop + 0.5f, Athlete.position.y, 2);
	}

	/// <summary>The owned endless button plays with no lives or target, counts the tricks
	/// in a row and saves the best; a held landing ends with the finished alert and a restart.</summary>
	[Fact]
	public void EndlessCountsTricksInARowSavesTheBestAndRestarts()
	{
		Play.Start();
		Play.Do("wait 0.3");
		Unibiller.CompletePurchaseForTest(Constants.kPurchaseKeys["trampolineEndlessPlay"]);
		Game.trampolineTutorialPlayed = 1;
		Play.Do("tap Play", "wait 1", "tap Trampoline Endless", "wait 1", "tap Andrew", "tap Play Event", "wait 1");
		Assert.Null(Play.Find("Life 1"));
		Assert.Equal("Best", Play.Text("Score Label"));
		Bounce();
		for (int i = 0; i < 2; i++)
		{
			Bounce();
			StuntBefore(0.9f);
		}
		Play.Do("wait 0.5");
		Assert.Equal("Stunts : 2", Play.Text("Jump Count"));
		Assert.Equal(2, PlayerPrefs.GetInt("Endless Score Trampoline"));

		WaitFor(() => Rising < 0 && Athlete.position.y < -1);
		Play.Do("press Landing Button", "wait 3", "release Landing Button");
		Assert.Equal("Finished", EtceteraAndroid.OpenAlert.Title);
		Assert.Equal("Current Score: 2\n\nBest Score: 2", EtceteraAndroid.OpenAlert.Message);
		Play.Do("alert OK", "wait 3");
		Assert.True(Play.Said("[scene] Trampoline loaded"));
		Assert.Equal("Stunts : 0", Play.Text("Jump Count"));
		Assert.Equal("2", Play.Text("Trampoline Score"));
	}

	/// <summary>From the menu: the first trampoline game is the tutorial; each jump's
	/// prompt, the pause at each top for a stunt and at each landing for the next jump, to the
	/// land prompt while still in the air; landing then saves the tutorial as played.</summary>
	[Fact]
	public void TutorialPromptsAndPausesInOrderToTheLandPrompt()
	{
		Play.Start();
		Play.Do("wait 0.3", "tap Play", "wait 1", "tap Trampoline", "wait 1", "tap Andrew", "tap Play Event", "wait 1");
		Assert.Equal("Jump : 0/3", Play.Text("Jump Count"));
		string[] tops = { "When in the air swipe", "Tilt device", "Watch out for Jump" };
		for (int jump = 0; jump < 3; jump++)
		{
			Assert.StartsWith("Tap on Jump Button", Play.Text("Instruction Text"));
			Play.Do("tap Jump Button");
			WaitFor(() => Time.timeScale == 0);
			Assert.StartsWith(tops[jump], Play.Text("Instruction Text"));
			Assert.NotNull(Play.Find("Swipe Up Arrow"));
			Play.Do("swipe up");
			Assert.Equal(1, Time.timeScale);
			Assert.Equal(1000 * (jump + 1), LevelManager.stuntScore);
			WaitFor(() => Time.timeScale == 0);
		}
		Assert.StartsWith("Tap and Hold the \nLand Button", Play.Text("Instruction Text"));
		Assert.NotNull(Play.Find("Land Hand"));
		Assert.True(Athlete.position.y > -2);
		Play.Do("press Landing Button", "wait 3");
		Assert.Equal(1, Game.trampolineTutorialPlayed);
		Assert.True(Play.Said("[Alert] Tutorial Finished"));
	}
}
