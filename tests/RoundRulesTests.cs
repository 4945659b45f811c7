using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The rules the rounds rest on: medal thresholds, the top-six table, the speed cap and
/// the landing score, each through a loaded vault scene's LevelManager.</summary>
public class RoundRulesTests
{
	/// <summary>The vault scene loaded, then the level manager started again as the given event
	/// (its thresholds) in the given round.</summary>
	static LevelManager Round(Game.GameType type, int round = 0)
	{
		Play.Start();
		Game.isTutorialOn = 0;
		LevelManager.currentRoundIndex = round;
		Application.LoadLevel("Spring Board");
		Play.Do("wait 0.1");
		Game.gameType = type;
		LevelManager manager = InGameScriptRefrences.levelManager;
		typeof(LevelManager).GetMethod("OnStart", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(manager, null);
		return manager;
	}

	/// <summary>A medal needs a round total strictly above its event's threshold; a total at or
	/// below bronze gets none, even where an earlier run left a medal in that round.</summary>
	[Theory]
	[InlineData(Game.GameType.SpringBoard, 8000, LevelManager.Medals.None)]
	[InlineData(Game.GameType.BeamBalance, 10001, LevelManager.Medals.Bronze)]
	[InlineData(Game.GameType.SpringBoard, 22000, LevelManager.Medals.Silver)]
	[InlineData(Game.GameType.Trampoline, 45001, LevelManager.Medals.Gold)]
	public void MedalNeedsATotalStrictlyAboveTheEventsThreshold(Game.GameType type, int total, LevelManager.Medals medal)
	{
		LevelManager manager = Round(type);
		LevelManager.medalsAwarded[0] = LevelManager.Medals.Gold;
		LevelManager.stuntScore = total;
		manager.GameIsFinished();
		Assert.Equal(medal, LevelManager.medalsAwarded[0]);
	}

	/// <summary>After the last round the run goes into the top six by score, carrying its
	/// athlete and medals; an equal score goes below the one already there, and below the
	/// lowest it stays out.</summary>
	[Theory]
	[InlineData(60000, new[] { 60000, 50000, 40000, 30000, 20000, 10000 }, new[] { 3, 5, 4, 3, 2, 1 }, 0)]
	[InlineData(30000, new[] { 50000, 40000, 30000, 30000, 20000, 10000 }, new[] { 5, 4, 3, 3, 2, 1 }, 3)]
	[InlineData(5000, new[] { 50000, 40000, 30000, 20000, 10000, 5000 }, new[] { 5, 4, 3, 2, 1, 3 }, 5)]
	[InlineData(4000, new[] { 50000, 40000, 30000, 20000, 10000, 5000 }, new[] { 5, 4, 3, 2, 1, 0 }, -1)]
	public void TopSixKeepsOrderAndPutsTiesBelow(int total, int[] scores, int[] athletes, int place)
	{
		LevelManager manager = Round(Game.GameType.SpringBoard, 2);
		Game.currentPlayerIndex = 3;
		Game.topSixScoreVault = new[] { 50000, 40000, 30000, 20000, 10000, 5000, 5, 4, 3, 2, 1, 0 };
		Game.topSixMedalsVault = Enumerable.Range(0, 6).SelectMany(i => new[] { 1, 1, 1 }).ToArray();
		LevelManager.medalsAwarded = new[] { LevelManager.Medals.Gold, LevelManager.Medals.Silver, LevelManager.Medals.None };
		LevelManager.totalScore = 0;
		LevelManager.stuntScore = total;
		manager.GameIsFinished();
		Assert.Equal(scores, Game.topSixScoreVault.Take(6));
		Assert.Equal(athletes, Game.topSixScoreVault.Skip(6));
		int[] medals = Game.topSixMedalsVault;
		for (int i = 0; i < 6; i++)
		{
			int[] expected = i == place ? new[] { 3, 2, (int)LevelManager.medalsAwarded[2] } : new[] { 1, 1, 1 };
			Assert.Equal(expected, medals.Skip(i * 3).Take(3));
		}
	}

	/// <summary>Taps raise the run speed to the athlete's cap; the speed boost adds 3 but never
	/// above the fastest athlete's cap.</summary>
	[Theory]
	[InlineData(0, 0, 10)]
	[InlineData(0, 1, 13)]
	[InlineData(2, 1, 15)]
	public void TapsRaiseTheSpeedToTheCapWithTheBoost(int athlete, int boost, float cap)
	{
		Play.Start();
		Game.currentPlayerIndex = athlete;
		Game.boostSpeed = boost;
		Game.SaveGameSettings();
		Game.isTutorialOn = 0;
		Application.LoadLevel("Spring Board");
		Play.Do(Enumerable.Repeat("tap Run Button", 10).ToArray());
		Assert.Equal(cap, Play.Find("Player").GetComponent<PlayerSpeedController>().targetSpeed);
	}

	/// <summary>The vault pays 900 a unit of distance; the trampoline 800 and the beam 1000,
	/// divided by the land height pressed at, never less than 1.2, or 1 with perfect landing.
	/// Height pays 600 a unit; each part is rounded.</summary>
	[Theory]
	[InlineData(Game.GameType.SpringBoard, 2.5f, 0.5f, 0, 2250)]
	[InlineData(Game.GameType.Trampoline, 2f, 0.5f, 0, 1333)]
	[InlineData(Game.GameType.Trampoline, 2f, 0.5f, 1, 1600)]
	[InlineData(Game.GameType.BeamBalance, 2f, 0.5f, 0, 1667)]
	[InlineData(Game.GameType.BeamBalance, 2f, 1.1f, 1, 1818)]
	public void LandingScoreFollowsEachEventsRule(Game.GameType type, float distance, float height, int perfect, int landing)
	{
		LevelManager manager = Round(type);
		Game.trampolinePerfectLanding = Game.beamBalancePerfectLanding = perfect;
		LevelManager.landingDistance = distance;
		LevelManager.landPressedHeight = height;
		LevelManager.maxHeightReached = 5.0004f;
		manager.GameIsFinished();
		Assert.Equal(landing, LevelManager.landingScore);
		Assert.Equal(3000 + landing, LevelManager.currentRoundTotalScore);
	}
}
