using System;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>The beam round, its endless mode and tutorial, played through the host, and the balance rules.</summary>
public class BeamTests
{
	/// <summary>Enough taps to fill the meter from any level it can be at.</summary>
	static readonly string[] Steady = Enumerable.Repeat("tap Balance Button", 40).Concat(new[] { "wait 0.2" }).ToArray();

	/// <summary>A fresh run straight into the beam, tutorial off, with the purchases given; the
	/// athlete runs up, and the hop from the mount has landed on the beam (at x -18.8).</summary>
	static void StartBeam(bool endless, params string[] owned)
	{
		Play.Start();
		foreach (string id in owned) { Unibiller.CompletePurchaseForTest(Constants.kPurchaseKeys[id]); }
		Game.isTutorialOn = 0;
		Game.isBeamBalanceEndlessModeOn = endless;
		Application.LoadLevel("Beam Balance");
		Engine.Step();
		Play.Do(Play.RunUp);
		Play.Do("tap Normal Jump Button", "wait 2.5");
	}

	static void Until(Func<bool> done)
	{
		for (int i = 0; i < 2000 && !done(); i++) { Engine.Step(); }
	}

	/// <summary>The meter drains after the hop and the balance button fills it, a jump on
	/// the beam with a stunt, tilt to the end zone, the jump off, land held: score and popup.</summary>
	[Fact]
	public void RoundBalancesTiltsToTheEndZoneJumpsOffAndScores()
	{
		StartBeam(false);
		float drained = BalanceMeter.balance;
		Assert.InRange(drained, 0.5f, 0.77f);
		Play.Do("wait 0.5");
		Assert.True(BalanceMeter.balance < drained);
		Play.Do(Steady);
		Assert.Equal(1f, BalanceMeter.balance);
		Assert.Equal("Balanced", LevelManager.playerImage.GetCurAnim().name);

		Play.Do("swipe up", "wait 0.6", "swipe right", "wait 1");
		Assert.Equal(1, BeamBalanceGameController.numberOfJumpDone);
		Assert.Equal(1000, LevelManager.stuntScore);
		Assert.InRange(BalanceMeter.balance, 0.5f, 0.7f);
		Assert.Equal("00:27", Play.Text("Beam Time"));
		Play.Do(Steady);
		Play.Do("tilt -1", "wait 4.7", "tilt 0");
		Assert.InRange(Play.Athlete().transform.position.x, -35.5f, -33f);
		Assert.Null(Play.Find("Landing Button"));

		Play.Do("swipe up", "wait 0.6", "swipe right", "wait 1", "press Landing Button", "wait 1", "release Landing Button");
		Assert.Equal(PlayerScript.PlayerState.HasJumpedFromSaddle, Play.Athlete().playerState);
		Assert.Equal(Game.GameState.Finish, Game.gameState);
		Assert.Equal(2000, LevelManager.stuntScore);
		Assert.True(LevelManager.landingScore > 0);
		Assert.True(LevelManager.currentRoundTotalScore > 2000);
		Play.Do("wait 2.5");
		Assert.True(Play.Find("Game Finish Popup").GetComponent<UIPanel>().IsShown);
	}

	/// <summary>The meter running out costs a try; the athlete gets up at -32 and plays on
	/// (landings count again); the clock warns at 10 and 5 and time up is its own game over.</summary>
	[Fact]
	public void FallCostsATryGettingUpPlaysOnAndTimeUpEndsTheRound()
	{
		StartBeam(false);
		Play.Do("wait 4");
		Assert.Equal(2, BeamBalanceGUI.numberOfTriesLeft);
		Assert.Equal(Game.GameState.Start, Game.gameState);
		Play.Do("wait 2.5");
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		Assert.Equal(-32f, Play.Athlete().transform.position.x);
		Assert.False(Play.Athlete().hasCrashed);
		Play.Do("swipe up", "wait 1.6");
		Assert.True(BalanceMeter.balance < 1f);
		Play.Do(Steady);

		BeamBalanceGUI gui = InGameScriptRefrences.gameUIController.balanceBeamGUI;
		AudioSource bell = InGameScriptRefrences.soundFxManager.warningBellSound;
		Assert.False(gui.arrow.enabled || bell.isPlaying);
		Until(() => gui.timeLeft == 10);
		Assert.True(gui.arrow.enabled && bell.isPlaying);
		Assert.Equal(Color.red, gui.timeText.GetComponent<Renderer>().material.color);
		bell.Stop();
		Until(() => gui.timeLeft == 6);
		Assert.False(bell.isPlaying);
		Assert.True(InGameScriptRefrences.soundFxManager.clockTickSound.isPlaying);
		Until(() => gui.timeLeft == 5);
		Assert.True(bell.isPlaying);
		Assert.Equal("00:05", Play.Text("Beam Time"));

		Play.Do("wait 5.1");
		Assert.Equal(Game.GameState.GameOver, Game.gameState);
		Assert.True(LevelManager.isTimeUp);
		Play.Do("wait 2.5");
		Assert.Equal("Perform stunts and jump before time runs out", Play.Text("Time Out Text"));
		Assert.Null(Play.Find("Bad Landing Text"));
		Assert.NotNull(Play.Find("Over Restart"));
		Play.Do("tap Over Restart", "wait 1");
		Assert.Equal(3, BeamBalanceGUI.numberOfTriesLeft);
	}

	/// <summary>Better balance lands every hop and jump at full balance; perfect landing
	/// lands the jump off without the land button, the height divisor at its floor of 1.</summary>
	[Fact]
	public void BetterBalanceKeepsTheMeterFullAndPerfectLandingLandsUnheld()
	{
		StartBeam(false, "beamBalanceBetterBalance", "beamBalancePerfectLand");
		Assert.Equal(1f, BalanceMeter.balance);
		Play.Do("swipe up", "wait 0.6", "swipe left", "wait 1");
		Assert.Equal(1000, LevelManager.stuntScore);
		Assert.Equal(1f, BalanceMeter.balance);
		Play.Do("tilt -1", "wait 4.7", "tilt 0", "swipe up", "wait 3");
		Assert.True(Play.Athlete().hasLandedSuccessfully);
		Assert.Equal(Game.GameState.Finish, Game.gameState);
		Assert.Equal(Mathf.RoundToInt(LevelManager.landingDistance * 1000f / 2f), LevelManager.landingScore);
	}

	/// <summary>Endless shows the tricks in a row and the best, saves a new best, gets up
	/// after a fall with the streak back at 0, and the finished alert gives current and best
	/// before the round starts again.</summary>
	[Fact]
	public void EndlessCountsTricksGetsUpAfterAFallSavesTheBestAndFinishes()
	{
		StartBeam(true, "beamBalanceEndlessPlay");
		Assert.Equal("Best", Play.Text("Score Label"));
		foreach (string stunt in new[] { "swipe right", "swipe left" })
		{
			Play.Do(Steady);
			Play.Do("swipe up", "wait 0.6", stunt, "wait 1");
		}
		Assert.Equal("Stunts : 2", Play.Text("Beam Time"));
		Assert.Equal(2, PlayerPrefs.GetInt("Endless Score Beam"));

		Play.Do("wait 6");
		Assert.Equal(3, BeamBalanceGUI.numberOfTriesLeft);
		Assert.Equal(-32f, Play.Athlete().transform.position.x);
		Assert.Equal("Stunts : 0", Play.Text("Beam Time"));
		Assert.Equal("2", Play.Text("Beam Score"));
		Play.Do(Steady);
		Play.Do("swipe up", "wait 0.6", "swipe right", "wait 1");
		Assert.Equal("Stunts : 1", Play.Text("Beam Time"));

		Play.Do(Steady);
		Play.Do("tilt -1", "wait 0.4", "tilt 0", "swipe up", "wait 1.5", "press Landing Button", "wait 1.5");
		Assert.Equal(Game.GameState.Finish, Game.gameState);
		Play.Do("wait 2.5");
		Assert.Equal("Current Score: 1\n\nBest Score: 2", EtceteraAndroid.OpenAlert.Message);
		Play.Output.Clear();
		Play.Do("alert OK", "wait 2");
		Assert.True(Play.Said("[scene] Beam Balance loaded"));
	}

	/// <summary>From the menu: the beam tutorial's prompts and pauses in order, to the
	/// finished alert, saved as played.</summary>
	[Fact]
	public void BeamTutorialPromptsAndPausesInOrder()
	{
		Play.Start();
		Play.Do("wait 0.3", "tap Play", "wait 1", "tap Beam Balance", "wait 1", "tap Andrew", "tap Play Event", "wait 1");
		Assert.StartsWith("Keep tapping the run", Play.Text("Instruction Text"));
		Play.Do(Play.RunUp);
		Assert.Equal(0, Time.timeScale);
		Assert.StartsWith("Tap the jump button", Play.Text("Instruction Text"));
		Play.Do("tap Normal Jump Button", "wait 2");
		Assert.StartsWith("Keep tapping the \nbalance", Play.Text("Instruction Text"));
		Play.Do(Steady);
		Assert.StartsWith("Tilt the device", Play.Text("Instruction Text"));
		Play.Do("wait 6");
		Assert.Equal(0, Time.timeScale);
		Assert.StartsWith("Swipe up to jump", Play.Text("Instruction Text"));
		Play.Do("swipe up", "wait 2");
		Play.Do(Steady);
		Until(() => Play.Text("Instruction Text").StartsWith("Jump Off the beam"));
		Assert.Equal(10, InGameScriptRefrences.gameUIController.balanceBeamGUI.timeLeft);
		Play.Do("wait 5.1");
		Assert.StartsWith("Move to the final", Play.Text("Instruction Text"));
		Play.Do("tilt -1", "wait 4.7", "tilt 0");
		Assert.Equal("00:05", Play.Text("Beam Time"));

		Play.Do("swipe up", "wait 1.5");
		Assert.Equal(0, Time.timeScale);
		Assert.StartsWith("When in the air swipe", Play.Text("Instruction Text"));
		Play.Do("swipe right", "wait 1.2");
		Assert.Equal(0, Time.timeScale);
		Assert.StartsWith("Tap and Hold the", Play.Text("Instruction Text"));
		Play.Do("press Landing Button", "wait 1", "release Landing Button", "wait 2");
		Assert.True(Play.Athlete().hasLandedSuccessfully);
		Assert.Equal("Tutorial Finished", EtceteraAndroid.OpenAlert.Title);
		Assert.Equal(1, PlayerPrefs.GetInt("Beam Balance Tutorial Played"));
	}

	/// <summary>A landing takes the jump's instability (0.2, and each stunt's) off the balance
	/// at take-off, at most 0.6; the meter then drains one step at once.</summary>
	[Theory]
	[InlineData("swipe left", 0f, 0.4f)]
	[InlineData("swipe right", 0.4f, 0.6f)]
	public void LandingTakesTheInstabilityOffTheTakeOffBalanceUpToTheCap(string stunt, float extra, float loss)
	{
		StartBeam(false);
		Play.Do(Steady);
		Play.Do("swipe up");
		float takeOff = BalanceMeter.lastBalance;
		Play.Do("wait 0.6", stunt);
		BeamBalanceGameController.instability += extra;
		Until(() => BalanceMeter.balance < 1f);
		Assert.Equal(takeOff - loss - 0.02f, BalanceMeter.balance, 3);
	}
}
