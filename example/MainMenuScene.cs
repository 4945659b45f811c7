using System;
using System.Linq;
using UnityEngine;
using B = Build;

/// <summary>
/// Builds the "Main Menu" scene: the GUI camera and the screens it moves between (root objects
/// 20 units apart, so the camera's x tells the screen), the store's list items, the settings
/// toggles, the shared references, sounds, the notification script and the decorations.
/// </summary>
public static class MainMenuScene
{
	static readonly string[] Athletes = Enum.GetNames(typeof(Game.PlayerName));

	public static void Build()
	{
		GameObject camera = B.Obj("GUI Camera", null, 0, 0, -10);
		camera.AddComponent<Camera>();
		MainMenuCameraMovement movement = camera.AddComponent<MainMenuCameraMovement>();
		movement.faderPanel = B.Panel("Fader", camera, 0, 0, true);

		GameObject main = B.Obj("Main Screen");
		main.AddComponent<UIController>();
		B.Button("Play", main, 0, -1, movement, "GoToEventSelectScreen");
		B.Button("Store", main, -3, -3, movement, "GoToStoreScreen");
		B.Button("Settings", main, 3, -3, movement, "GoToSettingsScreen");
		GameObject moreGames = B.Obj("More Games", main, 0, -4);
		B.Box(moreGames);
		moreGames.AddComponent<EasyButtonMoreGames>();
		BuildDecorations(main);

		BuildEventScreen(B.Obj("Event Selection Screen", null, 20));
		BuildPlayerScreen(B.Obj("Player Select Screen", null, 40));
		BuildStore(B.Obj("Store Screen", null, 60));

		GameObject settings = B.Obj("Settings Screen", null, 80);
		settings.AddComponent<OptionsScreenScript>();
		AudioSettings audio = settings.AddComponent<AudioSettings>();
		audio.soundButton = B.Control<UIStateToggleBtn>("Sound", settings, -2, 0, audio, "SoundONOFFButtonClicked");
		audio.musicButton = B.Control<UIStateToggleBtn>("Music", settings, 2, 0, audio, "MusicONOFFButtonClicked");
		B.Button("Settings Back", settings, -4, 3, movement, "GoToPreviousScreen");

		B.Obj("UIManager").AddComponent<UIManager>();
		B.Obj("Script Refrences").AddComponent<MainMenuScriptRefrences>();
		B.Sound("Button Tap Sound", null);
		B.Sound("Menu Music", null).gameObject.tag = "Music";
		B.Obj("Scoroid").AddComponent<ScoroidScript>();
	}

	static void BuildEventScreen(GameObject screen)
	{
		EventSelectionScreenScript script = screen.AddComponent<EventSelectionScreenScript>();
		script.springBoardButton = B.Button("Vault", screen, -4, 0, script, "SpringBoardButtonClicked").gameObject;
		script.trampolineButton = B.Button("Trampoline", screen, 0, 0, script, "TrampolineButtonClicked").gameObject;
		script.beamBalanceButton = B.Button("Beam Balance", screen, 4, 0, script, "BeamBalanceButtonClicked").gameObject;
		script.trampolineEndlessButton = B.Button("Trampoline Endless", screen, 0, -2, script, "TrampolineEndlessButtonClicked").gameObject;
		script.beamBalanceEndlessButton = B.Button("Beam Balance Endless", screen, 4, -2, script, "BeamBalanceEndlessButtonClicked").gameObject;
		script.trampolineLock = B.Obj("Trampoline Lock", screen, 0, -2, -1);
		script.beamBalanceLock = B.Obj("Beam Balance Lock", screen, 4, -2, -1);
		B.Button("Event Back", screen, -4, 3, script, "BackButtonClicked");
	}

	/// <summary>Athlete buttons in Game.PlayerName order, each with its lock; the on-mark sits
	/// under the kids mode button, so it hides with it.</summary>
	static void BuildPlayerScreen(GameObject screen)
	{
		PlayerSelectionScreenScript script = screen.AddComponent<PlayerSelectionScreenScript>();
		script.playerButtons = Athletes.Select((name, i) => B.Button(name, screen, 2 * i - 5, 0, script, name + "ButtonClicked").gameObject).ToArray();
		script.playerLocks = Athletes.Select((name, i) => B.Obj(name + " Lock", screen, 2 * i - 5, 0, -1)).ToArray();
		script.selectionMark = B.Obj("Selection Mark", screen, 0, 0, -2);
		script.kidsModeButton = B.Button("Kids Mode", screen, -4, -3, script, "KidsModeButtonClicked").gameObject;
		script.kidsModeOnMark = B.Obj("Kids Mode On", script.kidsModeButton, 0, 0, -1);
		B.Button("Player Back", screen, -4, 3, script, "BackButtonClicked");
		B.Button("Play Event", screen, 4, -3, script, "PlayButtonClicked");
	}

	/// <summary>The store screen with its tabs, the item list and a list item prefab for each
	/// purchase, in the tab of its event (all athletes with the vault's).</summary>
	static void BuildStore(GameObject screen)
	{
		InAppScreenScript inApp = screen.AddComponent<InAppScreenScript>();
		inApp.restoreButton = B.Obj("Restore", screen, 4, 3);

		GameObject storeObject = B.Obj("Store Script", screen);
		StoreScript store = storeObject.AddComponent<StoreScript>();
		store.vaultButton = B.Button("Vault Tab", storeObject, -4, 2, store, "VaultButtonClicked").gameObject;
		store.trampolineButton = B.Button("Trampoline Tab", storeObject, 0, 2, store, "TrampolineButtonClicked").gameObject;
		store.beamBalanceButton = B.Button("Beam Balance Tab", storeObject, 4, 2, store, "BeamBalanceButtonClicked").gameObject;
		store.itemScrollList = B.Obj("Item List", storeObject).AddComponent<UIScrollList>();
		InAppType[] all = (InAppType[])Enum.GetValues(typeof(InAppType));
		store.vaultIAPSPrefabs = all.Where(t => t == InAppType.UnlockAllPlayers || t.ToString().StartsWith("Vault")).Select(ItemPrefab).ToArray();
		store.trampolineIAPSPrefabs = all.Where(t => t.ToString().StartsWith("Trampoline")).Select(ItemPrefab).ToArray();
		store.beamBalanceIAPSPrefabs = all.Where(t => t.ToString().StartsWith("BeamBalance")).Select(ItemPrefab).ToArray();
		B.Button("Store Back", screen, -4, 3, store, "BackButtonClicked");

		ParallexBackGroundScript background = B.Obj("Store Background", storeObject, 0, 0, 1).AddComponent<ParallexBackGroundScript>();
		background.scrollList = store.itemScrollList;
		background.maxX = 2;
		background.minX = -2;
	}

	/// <summary>A list button named after its InAppType whose tap calls the purchase method of
	/// the StoreItemScript child (named after the stunts where the type says moves), with its buy
	/// icon (buy, bought) and a label so the shown list tells the tab.</summary>
	static GameObject ItemPrefab(InAppType type)
	{
		GameObject prefab = Engine.Prefab(type.ToString());
		B.Box(prefab);
		prefab.AddComponent<MeshRenderer>();
		StoreItemScript item = B.Obj("StoreItemScript", prefab).AddComponent<StoreItemScript>();
		item.inAppType = type;
		UIListButton button = prefab.AddComponent<UIListButton>();
		button.scriptWithMethodToInvoke = item;
		button.methodToInvoke = type.ToString().Replace("UnlockAllMoves", "UnlockAllStunts");
		B.Sprite("Buy", prefab, 2, 0, "Buy", "Bought");
		B.Text("Label", prefab, 0, 0, type.ToString());
		return prefab;
	}

	static void BuildDecorations(GameObject main)
	{
		GameObject sky = B.Obj("Sky", main, 0, 0, 5);
		sky.AddComponent<MeshRenderer>();
		sky.AddComponent<MyMath>();

		GameObject cloud = B.Obj("Cloud", sky, -6, 3);
		cloud.AddComponent<MeshRenderer>();
		MoveToScript move = cloud.AddComponent<MoveToScript>();
		move.movementVector = new Vector3(12, 0, 0);
		move.movementDuration = 4;
		move.easeType = iTween.EaseType.linear;

		B.Obj("Floating Athlete", main, 4, 1).AddComponent<SmoothRandomPosition>();
	}
}
