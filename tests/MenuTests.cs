/*
 * Tests the main menu by feeding scripted commands (tap, wait, alert, ad close, back, notify,
 * send) to the host through Play.Do, then reading the shown screen, static game fields, saved
 * preferences and logged output. Each test begins with StartMenu, which starts a fresh run and
 * waits out the opening fade. Reload loads the menu scene again without a fresh start, so fields
 * set just before it show what the menu does with them when it starts. Purchases are finished with
 * Unibiller.CompletePurchaseForTest, because tapping a store item on its own only logs that it was
 * not paid.
 */
using System.Linq;
using Prime31;
using TabTale.Plugins.PSDK;
using UnityEngine;
using Xunit;

/// <summary>The main menu's screens, store, settings, ads, notification and decorations, played through the host.</summary>
public class MenuTests
{
	/// <summary>A fresh run on the main screen, the opening fade over.</summary>
	static void StartMenu()
	{
		Play.Start();
		Play.Do("wait 0.3");
	}

	/// <summary>
	/// Unlike StartMenu, keeps the static game fields and saved preferences, so the new scene
	/// starts from whatever the test left in them; the short wait lets its first frames run.
	/// </summary>
	static void Reload()
	{
		Application.LoadLevel("Main Menu");
		Play.Do("wait 0.1");
	}

	[Fact]
	public void ButtonsMoveTheCameraBetweenScreensAndAGamesStoreButtonOpensTheStore()
	{
		StartMenu();
		// The tap on Store from the event screen only logs that the store is not on screen, and
		// the camera stays put; after going back, the same button opens the store.
		Play.Do("tap Play", "wait 0.5", "tap Store");
		Assert.True(Play.Said("(Store is not on screen)"));
		Assert.Equal("Event Selection Screen", Play.Screen());
		Play.Do("tap Event Back", "wait 0.5", "tap Store", "wait 0.5");
		Assert.Equal("Store Screen", Play.Screen());
		Play.Do("tap Store Back", "wait 0.5", "tap Settings", "wait 0.5");
		Assert.Equal("Settings Screen", Play.Screen());
		Play.Do("tap Settings Back", "wait 0.5");
		Assert.Equal("Main Screen", Play.Screen());

		// Checks that the menu opens on the screen this field names and then sets the field back
		// to MainScreen, so the next load starts on the main screen.
		UIController.mainMenuCameraPosition = UIController.CameraPosition.ShopScreen;
		Reload();
		Play.Do("wait 0.4");
		Assert.Equal("Store Screen", Play.Screen());
		Assert.Equal(UIController.CameraPosition.MainScreen, UIController.mainMenuCameraPosition);
	}

	[Fact]
	public void EventsLeadToAthleteChoiceAndEndlessButtonsOfferThePurchase()
	{
		StartMenu();
		Play.Do("tap Play", "wait 0.5", "tap Vault", "wait 1");
		Assert.Equal("Player Select Screen", Play.Screen());
		Assert.Equal(Game.GameType.SpringBoard, Game.gameType);
		Assert.Equal(1, Game.isTutorialOn);
		Assert.NotNull(Play.Find("Kids Mode"));
		Play.Do("tap Player Back", "wait 0.5", "tap Beam Balance", "wait 1");
		Assert.Equal(Game.GameType.BeamBalance, Game.gameType);
		Assert.Null(Play.Find("Kids Mode"));

		// Without the purchase, an endless button opens a buy alert; Not Now stays on the event
		// screen, while Buy goes to the store with the beam endless item listed, yet endless mode
		// stays off until a purchase completes.
		Play.Do("tap Player Back", "wait 0.5", "tap Trampoline Endless");
		Assert.True(Play.Said("[Alert] Endless Mode: Play as long as you want!  [Buy] [Not Now]"));
		Play.Do("alert Not Now", "wait 0.5");
		Assert.Equal("Event Selection Screen", Play.Screen());
		Play.Do("tap Beam Balance Endless", "alert Buy", "wait 0.5");
		Assert.Equal("Store Screen", Play.Screen());
		Assert.NotNull(Play.Find("BeamBalanceEndlessMode(Clone)"));
		Assert.False(Game.isBeamBalanceEndlessModeOn);

		// A completed trampoline purchase takes effect as soon as the menu is back: its lock is
		// gone while the beam lock stays.
		Unibiller.CompletePurchaseForTest(Constants.kPurchaseKeys["trampolineEndlessPlay"]);
		Play.Do("tap Store Back", "wait 0.5");
		Assert.Null(Play.Find("Trampoline Lock"));
		Assert.NotNull(Play.Find("Beam Balance Lock"));
		Play.Do("tap Trampoline Endless", "wait 1");
		Assert.Equal("Player Select Screen", Play.Screen());
		Assert.True(Game.isTrampolineEndlessModeOn);
		Assert.Equal(Game.GameType.Trampoline, Game.gameType);
	}

	[Fact]
	public void UnlockedAthleteAndOwnedKidsModeAreChosenThenPlayLoadsTheEvent()
	{
		StartMenu();
		// Bridget is locked, so tapping her leaves the index at 0; tapping Audry picks her. Kids
		// Mode only switches on once its purchase is owned.
		Play.Do("tap Play", "wait 0.5", "tap Vault", "wait 1", "tap Bridget");
		Assert.Equal(0, Game.currentPlayerIndex);
		Assert.NotNull(Play.Find("Bridget Lock"));
		Play.Do("tap Audry");
		Assert.Equal((int)Game.PlayerName.Audry, Game.currentPlayerIndex);
		Play.Do("tap Kids Mode");
		Assert.False(Game.isKidsModeOn);

		Unibiller.CompletePurchaseForTest(Constants.kPurchaseKeys["kidsMode"]);
		Play.Do("tap Kids Mode");
		Assert.True(Game.isKidsModeOn);
		Assert.NotNull(Play.Find("Kids Mode On"));
		Play.Do("tap Play Event", "wait 0.5");
		Assert.True(Play.Said("[scene] Spring Board loaded"));
		Assert.Equal("Spring Board", Application.loadedLevelName);
	}

	[Fact]
	public void StoreTabsFillTheListAndOnlyACompletedPurchaseUnlocks()
	{
		StartMenu();
		Play.Do("tap Store", "wait 0.5");
		Assert.NotNull(Play.Find("VaultBoostJump(Clone)"));
		Play.Do("tap Trampoline Tab");
		Assert.Null(Play.Find("VaultBoostJump(Clone)"));
		// An unpaid tap logs "not paid" and the count stays 0; a completed purchase sets the game
		// field and the saved preference together.
		Play.Do("tap TrampolineBoostJump(Clone)", "wait 1");
		Assert.True(Play.Said("[Store] purchase of " + Constants.kPurchaseKeys["trampolineBoostJump"] + " ($0.99) not paid"));
		Assert.Equal(0, Game.trampolineBoostJump);

		Unibiller.CompletePurchaseForTest(Constants.kPurchaseKeys["trampolineBoostJump"]);
		Assert.Equal(1, Game.trampolineBoostJump);
		Assert.Equal(1, PlayerPrefs.GetInt("Tramp Boost Jump"));
		// Switching tabs away and back rebuilds the list, so the bought item shows frame 1 and has
		// a zero-size collider that no longer takes taps, while an unbought item shows frame -1.
		Play.Do("tap Vault Tab", "tap Trampoline Tab");
		GameObject item = Play.Find("TrampolineBoostJump(Clone)");
		Assert.Equal(1, item.transform.FindChild("Buy").GetComponent<PackedSprite>().CurAnimIndex);
		Assert.Equal(Vector3.zero, item.GetComponent<BoxCollider>().size);
		Assert.Equal(-1, Play.Find("TrampolineAutoCenter(Clone)").transform.FindChild("Buy").GetComponent<PackedSprite>().CurAnimIndex);
		Play.Output.Clear();
		Play.Do("tap TrampolineBoostJump(Clone)");
		Assert.True(Play.Said("did not take the tap"));
		Assert.False(Play.Said("not paid"));
	}

	[Fact]
	public void SoundAndMusicTogglesSaveAndAreAppliedSoonAfterTheMenuStarts()
	{
		StartMenu();
		Play.Do("tap Settings", "wait 0.5", "tap Sound", "tap Music");
		Assert.Equal(0, Game.soundStatus + Game.musicStatus);
		Assert.Equal(0, PlayerPrefs.GetInt("Sound Status"));
		Assert.Equal(0, PlayerPrefs.GetInt("Music Status"));
		Assert.Equal(0f, Play.Find("Menu Music").GetComponent<AudioSource>().volume);
		Play.Do("tap Music");
		Assert.Equal(1, Game.musicStatus);
		Assert.Equal(1, PlayerPrefs.GetInt("Music Status"));
		Assert.Equal(0.7f, Play.Find("Menu Music").GetComponent<AudioSource>().volume);
		Assert.Equal(0f, Play.Find("Button Tap Sound").GetComponent<AudioSource>().volume);

		// Reload overwrites these fields from the saved preferences (sound 0, music 1); the music
		// volume starts at 0 and is 0.7 after 0.2 s, while the tap sound stays at 0.
		Game.soundStatus = 1;
		Game.musicStatus = 0;
		Reload();
		Assert.Equal(0, Game.soundStatus);
		Assert.Equal(1, Game.musicStatus);
		Assert.Equal(0f, Play.Find("Menu Music").GetComponent<AudioSource>().volume);
		Play.Do("wait 0.2");
		Assert.Equal(0f, Play.Find("Button Tap Sound").GetComponent<AudioSource>().volume);
		Assert.Equal(0.7f, Play.Find("Menu Music").GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void MoreGamesShelfMutesUntilClosedBackClosesItOrQuitsAndPurchasesAreReported()
	{
		StartMenu();
		Assert.True(Play.Said("PSDK is Ready"));
		// The first toggle turns both off, so closing the shelf leaves them at 0; the second turns
		// both on, so the shelf muting them to 0 while open and restoring 2 on close can be seen.
		string[] toggleBoth = { "tap Settings", "wait 0.5", "tap Sound", "tap Music", "tap Settings Back", "wait 0.5" };
		Play.Do(toggleBoth);
		Play.Do("tap More Games", "ad close");
		Assert.Equal(0, Game.soundStatus + Game.musicStatus);
		Play.Do(toggleBoth);
		Play.Do("tap More Games");
		Assert.Equal("moreApps", PSDKMgr.OpenAd);
		Assert.Equal(0, Game.soundStatus + Game.musicStatus);
		Assert.Equal(0f, Play.Find("Menu Music").GetComponent<AudioSource>().volume);
		Play.Do("ad close");
		Assert.Equal(2, Game.soundStatus + Game.musicStatus);
		Assert.Equal(0.7f, Play.Find("Menu Music").GetComponent<AudioSource>().volume);

		// With the shelf open, back closes it without quitting and leaves the statuses alone; a
		// second back on the main screen quits.
		Play.Do("tap More Games", "back");
		Assert.Null(PSDKMgr.OpenAd);
		Assert.Equal(2, Game.soundStatus + Game.musicStatus);
		Assert.False(Play.Said("[quit]"));
		Play.Do("back");
		Assert.True(Play.Said("[quit]"));

		// A completed purchase is reported in a line ending with its price, " 0.99 USD".
		Unibiller.CompletePurchaseForTest(Constants.kPurchaseKeys["kidsMode"]);
		Assert.Contains(Play.Output, line => line.StartsWith("AppsFlyer::ReportPurchase") && line.EndsWith(" 0.99 USD"));
	}

	[Fact]
	public void ServerNotificationShowsAnAlertOrOpensTheLinkOfANoPopupOne()
	{
		StartMenu();
		// A notice is "title|text", optionally followed by "#" and a link. A "nopopup" title opens
		// the link with no alert; a titled notice with a link shows the alert and opens the link
		// as well. StartMenu before each case clears the previous alert.
		Play.Do("notify News|Three new athletes", "send Scoroid GetNotification", "wait 0.1");
		Assert.Contains("News", EtceteraAndroid.OpenAlert.Title);
		Assert.Contains("Three new athletes", EtceteraAndroid.OpenAlert.Message);

		StartMenu();
		Play.Do("notify nopopup|Update#http://example.com/app", "send Scoroid GetNotification", "wait 0.1");
		Assert.True(Play.Said("[open url] http://example.com/app"));
		Assert.Null(EtceteraAndroid.OpenAlert);

		StartMenu();
		Play.Do("notify News|Get the update#http://example.com/app", "send Scoroid GetNotification", "wait 0.1");
		Assert.EndsWith("Get the update", EtceteraAndroid.OpenAlert.Message);
		Assert.True(Play.Said("[open url] http://example.com/app"));
	}

	[Fact]
	public void MenuDecorationsMoveScrollAndFollowTheStoreList()
	{
		StartMenu();
		// At the end of the list the background is at x -2 within 0.1 s; back at the start, after
		// 1.6 s it is at 2.
		UIScrollList list = Play.Find("Item List").GetComponent<UIScrollList>();
		Transform background = Play.Find("Store Background").transform;
		list.ScrollPosition = 1;
		Play.Do("wait 0.1");
		Assert.Equal(-2f, background.localPosition.x, 3);
		list.ScrollPosition = 0;
		Play.Do("wait 1.6");
		Assert.Equal(2f, background.localPosition.x, 3);

		// The cloud starts hidden, between x -0.5 and 0.5 at z 5; the floating athlete is not at
		// (4, 1, 0); the sky's texture offset in y equals time times 0.1.
		GameObject cloud = Play.Find("Cloud");
		Assert.False(cloud.GetComponent<Renderer>().enabled);
		Assert.InRange(cloud.transform.position.x, -0.5f, 0.5f);
		Assert.Equal(5f, cloud.transform.position.z);
		Vector3 floating = Play.Find("Floating Athlete").transform.position;
		Assert.NotEqual(new Vector3(4, 1, 0), floating);
		Assert.Equal(Time.time * 0.1f, Play.Find("Sky").GetComponent<Renderer>().material.mainTextureOffset.y, 4);
	}
}
