/*
 * Holds game-wide tuning values and lookup tables: medal score thresholds, ad and purchase
 * identifier maps keyed by short names, six-entry stat arrays, stunt values, and one helper that
 * finds an array's largest element. Everything is static, so all callers share one copy, and
 * fields not marked const or readonly can be reassigned at runtime.
 */
using System.Collections.Generic;

public static class Constants
{
    public const float kKidsModeSpeed = 7.0f;

	/// <summary>
	/// Medal thresholds rise from 8000 to 32000; they are plain static fields, so any code can
	/// change them, unlike the readonly tables below.
	/// </summary>
	public static int bronzeScore = 8000;
	public static int silverScore = 18000;
    
	public static int goldScore = 32000;

	public static string kAppStoreLink = "http://itunes.apple.com/us/app/gymnastics-vault/id552005128?ls=1&mt=8";

	public static readonly string kBurstlyAppID =
	"YOUR_BURSTLY_APP_ID";

	public static readonly string kAdColonyAppID =
		"YOUR_ADCOLONY_APP_ID";


	public static readonly string kUnlockAllKey = "kUnlockAll";
	
	/// <summary>
	/// Readonly fixes only the field's reference, so entries in this and the other maps can still
	/// be added, removed or replaced at runtime.
	/// </summary>
	public static readonly Dictionary<string, string> kAdLocationZones =
		new Dictionary<string, string>()
	{
		{"Bootup", "YOUR_BURSTLY_ZONE_ID_BOOTUP"},
		{"FreeApp", "YOUR_BURSTLY_ZONE_ID_FREEAPP"},
		{"Podium", "YOUR_BURSTLY_ZONE_ID_PODIUM"},
		{"Round1", "YOUR_BURSTLY_ZONE_ID_ROUND1"},
		{"Round2", "YOUR_BURSTLY_ZONE_ID_ROUND2"}
	};
	
	public static readonly Dictionary<string, string> kAdColonyZones =
		new Dictionary<string, string>()
	{
		{"Round1", "YOUR_ADCOLONY_ZONE_ID_ROUND1"},
		{"Round2", "YOUR_ADCOLONY_ZONE_ID_ROUND2"},
		{"LeavePodium","YOUR_ADCOLONY_ZONE_ID_LEAVEPODIUM"}
	};

	/// <summary>
	/// The initializer calls Add for each pair, so a repeated key would throw while the class first
	/// loads and leave every member unusable.
	/// </summary>
	public static readonly Dictionary<string, string> kPurchaseKeys =
	new Dictionary<string, string>()
	{
		//package up all players
		{"unlockAllPlayers", "com.selterex.gv.unlockallplayers"},

		//package up all moves
		{"unlockAllMoves", "com.selterex.gv.unlockallmoves"},
		
		//kids mode
		{"kidsMode", "com.selterex.gv.kidsmode"},

		
		//speed boost
		{"speedBoost", "com.selterex.gv.speedboost"},
		//jump boost
		{"jumpBoost", "com.selterex.gv.jumpboost"},
		//land boost
		{"landBoost", "com.selterex.gv.landboost"},		
		//flip boost
		{"flipBoost", "com.selterex.gv.flipboost"},

		//trampoline tricks
		{"trampolineTricks", 
		"com.selterex.gv.tramptricks"},
			//trampoline perfect landing
			{"trampolinePerfectLanding",
			"com.selterex.gv.tramplanding"},
			//trampoline boost jump
			{"trampolineBoostJump",
			"com.selterex.gv.trampjump"},
			//trampoline auto center
			{"trampolineAutoCenter",
			"com.selterex.gv.trampcenter"},
			//trampoline endless play
			{"trampolineEndlessPlay",
			"com.selterex.gv.trampendless"},

		//beam balance tricks
		{"beamBalanceTricks", 
		"com.selterex.gv.beammoves"},
			//beam balance perfect landing
			{"beamBalancePerfectLand",
			"com.selterex.gv.beamlanding"},
			//beam balance better balance	
			{"beamBalanceBetterBalance",
			"com.selterex.gv.beambalance"},

		//beam balance endless play
		{"beamBalanceEndlessPlay", 
		"com.selterex.gv.beamendless"}
	};

	/// <summary>
	/// Each stat array holds six entries, so one index reads a matching value from each; GetMax
	/// over this array returns 15.
	/// </summary>
	public static readonly float[] kPlayerMaxSpeed = 
		new float[] {10, 11, 15, 10, 14, 13};
	public static readonly float[] kPlayerStrength = 
		new float[] {13, 14, 12, 20, 16, 17};
    public static readonly float[] kPlayerJumpStrength = 
        new float[] { 5.0f, 5.5f, 6.0f, 6.5f, 7.5f, 8.0f };
    public static readonly float[] kPlayerJumpStrengthBeam =
        new float[] { 6.5f, 7.0f, 7.5f, 8.0f, 8.5f, 8.75f };
    
    public static readonly float[] kPlayerMaxSpeedDummy =  
        new float[] { 8, 12, 20, 15, 18, 20 };
    public static readonly float[] kPlayerStrengthDummy =  
        new float[]{ 10,8,10,20,22,25};
	public static readonly float[] kPlayerSkill = 
		new float[] {4, 5, 6, 7, 8, 10};
	public static readonly float[] kPlayerForm = 
		new float[] {3, 4, 6, 5, 8, 9};
	
	/// <summary>
	/// Thresholds fall from 100000 to 1000, highest first.
	/// </summary>
	public static readonly int[] kMinScoreForPositions =
		new int[] {100000, 80000, 60000, 40000, 30000, 1000};

	/// <summary>
	/// Plain stunts share the value 1000 and flip stunts 2000, so stunts within a group compare
	/// equal once cast or compared.
	/// </summary>
	public enum StuntType
	{
		Tuck = 1000,
		Stretch = 1000,
		WideLeg = 1000,
		Twist = 1000,
		TuckFlip = 2000,
		StretchFlip = 2000,
		TwistFlip = 2000,
		WideLegFlip = 2000
	}

	/// <summary>
	/// Scans every element and keeps the largest, so {5, 9, 7} moves ret from 5 to 9 and returns 9;
	/// an empty array throws IndexOutOfRangeException at arr[0], a null one NullReferenceException.
	/// </summary>
	public static float GetMax(float[] arr)
	{
		float ret = arr[0];
		for (int i = 0; i < arr.Length; i++)
		{
			if (ret < arr[i])
			{
				ret = arr[i];
			}
		}

		return ret;
	}
}
