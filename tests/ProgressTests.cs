/*
 * Each test sets progress and purchase fields on Game, saves them, disturbs the fields and loads
 * them back. Tests run one at a time, as the assembly attribute below sets, since they share
 * Game's static state and the stored preferences.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Progress and purchases round-trip through the saved preferences.</summary>
public class ProgressTests
{
	public ProgressTests()
	{
		// xUnit builds a new instance per test, so these resets run before every test.
		Engine.Reset();
		Game.Reset();
	}

	[Fact]
	public void SaveThenLoadRoundTripsScoresMedalsAndPurchases()
	{
		Game.playersBestScoreVault[2] = 21000;
		Game.playersBestMedalsVault[7] = 1;
		Game.topSixScoreBeamBalance[0] = 40000;
		Game.highScore = 33000;
		Game.trampolineEndLessMode = 1;
		Game.isplayerUnlocked[4] = 1;
		Game.playersCurrentScoreVault[2] = 9000;
		Game.playersCurrentMedalsTrampoline[7] = 2;
		Game.playersCurrentScoreBeamBalance[1] = 12000;
		Game.SaveGameSettings();

		// Clearing these three before loading means their checks pass only if LoadGameSettings
		// reads them back.
		Game.playersBestScoreVault = new int[Game.totalNumberOfPlayers];
		Game.highScore = 0;
		Game.trampolineEndLessMode = 0;
		Game.LoadGameSettings();

		Assert.Equal(21000, Game.playersBestScoreVault[2]);
		Assert.Equal(1, Game.playersBestMedalsVault[7]);
		Assert.Equal(40000, Game.topSixScoreBeamBalance[0]);
		Assert.Equal(33000, Game.highScore);
		Assert.Equal(1, Game.trampolineEndLessMode);
		Assert.Equal(new[] { 1, 1, 0, 0, 1, 0 }, Game.isplayerUnlocked);
		Assert.Equal(9000, Game.playersCurrentScoreVault[2]);
		Assert.Equal(2, Game.playersCurrentMedalsTrampoline[7]);
		Assert.Equal(12000, Game.playersCurrentScoreBeamBalance[1]);
	}

	[Fact]
	public void LoadingKeepsTheFirstTwoAthletesUnlocked()
	{
		// All six are saved as locked, yet loading still unlocks athletes 0 and 1.
		PlayerPrefsX.SetIntArray("Player Available", new int[Game.totalNumberOfPlayers]);
		Game.LoadGameSettings();
		Assert.Equal(new[] { 1, 1, 0, 0, 0, 0 }, Game.isplayerUnlocked);
	}

	[Fact]
	public void ResetClearsProgressAndPurchases()
	{
		Game.kidsMode = 1;
		Game.beamBalanceTricks = 1;
		Game.highScore = 5;
		Game.SaveGameSettings();
		// Reset sits between save and load, so the zeros checked below show it clears the saved
		// preferences, not only the fields.
		Game.Reset();
		Game.LoadGameSettings();
		Assert.Equal(0, Game.kidsMode);
		Assert.Equal(0, Game.beamBalanceTricks);
		Assert.Equal(0, Game.highScore);
		Assert.False(Game.IsEverythingPurchased());
	}
}
