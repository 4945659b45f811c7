using System;
using System.Linq;
using UnityEngine;
using B = Build;

/// <summary>
/// What an event builder gets back from InGameScene.Build: the shared objects it wires its own
/// event objects to.
/// </summary>
public class InGame
{
	/// <summary>"GUI Stuffs", the HUD root (at the GUI camera, z -2).</summary>
	public GameObject gui;
	public GameUIController ui;
	public LevelManager levelManager;
	/// <summary>One per athlete, in Game.PlayerName order (LevelManager.playerPrefabs).</summary>
	public GameObject[] athletes;
	/// <summary>"Landing Button", which each event GUI takes as its landButton.</summary>
	public UIButton landButton;
	public SoundFxManager sounds;
	public Camera mainCamera;
}

/// <summary>
/// The in-game part the three event scenes share: the HUD with GameUIController and every field it
/// reads, the script references, Level Manager with the athlete prefabs, the prefabs and sounds,
/// both cameras, the touch area, the landing button, and the pause, game-over and finish popups.
/// The HUD sits at the GUI camera (around the origin, z -2 to -4), in front of the world (z 0)
/// for its raycasts, on the GUI layer that only the GUI camera shows (the main camera shows the
/// rest); the podium scene is where MoveCameraToPodium takes the GUI camera.
/// </summary>
public static class InGameScene
{
	/// <summary>The athlete's mass. Impulses are divided by it: with 0.4 the tutorial's fixed
	/// launch rises high enough that its landing prompt (1.2 s after the swipe at the top) comes
	/// before the athlete reaches the floor.</summary>
	public const float AthleteMass = 0.4f;

	/// <summary>The athlete's box (1 by 1) stands on a floor whose top is at this height when the
	/// athlete is at the start height of -2.85.</summary>
	public const float FloorTop = -3.35f;

	/// <summary>Call first in an event builder, so the HUD starts before the event's GUI (which
	/// hides the landing button in its Start).</summary>
	public static InGame Build()
	{
		InGame game = new InGame();
		GameObject gui = game.gui = B.Obj("GUI Stuffs", null, 0, 0, -2);
		gui.layer = B.GuiLayer;
		GameUIController ui = game.ui = gui.AddComponent<GameUIController>();
		gui.AddComponent<InGameScriptRefrences>();
		Hud(game);
		PausePopup(ui);
		GameOverPopup(ui);
		FinishPopup(ui);

		game.levelManager = B.Obj("Level Manager").AddComponent<LevelManager>();
		game.athletes = game.levelManager.playerPrefabs = Enum.GetNames(typeof(Game.PlayerName)).Select(Athlete).ToArray();
		GamePrefabs prefabs = B.Obj("Game Prefabs").AddComponent<GamePrefabs>();
		prefabs.oneShotSparkParticle = Engine.Prefab("Spark");
		prefabs.oneShotSparkParticleGUI = Engine.Prefab("GUI Spark");
		prefabs.GUISparkParticle = Engine.Prefab("Medal Spark");
		game.sounds = Sounds();

		GameObject main = B.Obj("Main Camera", null, 0, 0, -10);
		main.tag = "MainCamera";
		Camera camera = game.mainCamera = main.AddComponent<Camera>();
		camera.orthographicSize = 3;
		camera.cullingMask = ~(1 << B.GuiLayer);
		main.AddComponent<CameraFollowScript>().followSpeed = 5;
		ZoomCameraScript zoom = main.AddComponent<ZoomCameraScript>();
		zoom.zoomSpeed = 2;
		zoom.zoomFactor = 1;
		// An older follower: it would push the camera right at the run speed against
		// CameraFollowScript, so it stays switched off as a leftover.
		main.AddComponent<SmoothFollowScript>().enabled = false;
		main.AddComponent<MainCameraScript>();

		GameObject cameraObject = B.Obj("GUI Camera Object");
		cameraObject.AddComponent<InGameIPadSettings>();
		GameObject guiCamera = B.Obj("GUI Camera", cameraObject, 0, 0, -10);
		guiCamera.AddComponent<Camera>().cullingMask = 1 << B.GuiLayer;
		guiCamera.AddComponent<GUICameraScript>();
		B.Obj("UIManager").AddComponent<UIManager>();
		return game;
	}

	static void Hud(InGame game)
	{
		GameObject gui = game.gui;
		GameUIController ui = game.ui;
		ui.faderPanel = B.Panel("Fader", gui, 0, 0, true);
		ui.timeText = B.Text("Time Text", gui, -6, 4.5f);
		ui.instructionText = B.Text("Instruction Text", B.Obj("Instruction", gui, -2.7f, -0.4f, -0.5f));
		ui.instructionBack = B.Obj("Instruction Back", gui, -2.7f, -0.4f, -0.4f);
		ui.runHand = B.Obj("Run Hand", gui, -5, -3, -1.5f);
		ui.jumpHand = B.Obj("Jump Hand", gui, 5, -3, -1.5f);
		ui.landHand = B.Obj("Land Hand", gui, 5, -1, -1.5f);
		ui.swipeUpArrowSign = B.Obj("Swipe Up Arrow", gui, 2, 1, -1.5f);
		ui.tutorialBackImage = B.Obj("Tutorial Back Image", gui, 5.5f, 4.5f);
		ui.tutorialText = B.Obj("Tutorial Label", gui, 5.5f, 4.5f, -0.1f);
		ui.speedBar = B.Obj("Speed Bar", gui, -6, 3.5f).AddComponent<UISlider>();
		ui.roundPackedSprite = B.Sprite("Round Title", gui, 0, 2, "Round 1", "Round 2", "Round 3");
		ui.roundTitleAudio = B.Sound("Round Title Sound", gui);
		ui.medalContainer = B.Obj("Medal Container", gui, 3, 4.5f);
		ui.medalImages = new PackedSprite[3];
		ui.ribbonImages = new PackedSprite[3];
		for (int i = 0; i < 3; i++)
		{
			Medal(ui.medalContainer, "Medal " + (i + 1), i, 0.4f, out ui.medalImages[i], out ui.ribbonImages[i]);
		}
		ui.scoreItemPrefab = Engine.Prefab("Score Popup");
		ui.scoreItemPrefab.AddComponent<ScorePopupItem>();
		B.Text("Points", ui.scoreItemPrefab);

		ui.tutorialButton1 = B.Button("Tutorial Button", gui, 6.5f, 4.5f, ui, "TutorialButtonClicked").gameObject;
		ui.tutorialOnIndicator1 = B.Obj("Tutorial On 1", ui.tutorialButton1, 0, 0, -0.1f);
		ui.tutorialOffIndicator1 = B.Obj("Tutorial Off 1", ui.tutorialButton1, 0, 0, -0.1f);
		B.Button("Pause Button", gui, 6.5f, 3.5f, ui, "PauseButtonClicked");

		// Five stunt buttons in a panel that fades in on the jump; locked, they lie disabled
		// under the lock button.
		ui.stuntButtonPanel = B.Panel("Stunt Buttons", gui, 4, 0, false);
		GameObject panel = ui.stuntButtonPanel.gameObject;
		string[] stunts = { "Tuck Flip", "Stretch Flip", "Wide Leg Flip", "Twist Flip", "Rotate" };
		ui.stuntButtons = stunts.Select((name, i) => B.Button(name, panel, 2, 2 - i, ui, name.Replace(" ", "") + "ButtonClicked")).ToArray();
		ui.twistFlipButton = ui.stuntButtons[3].gameObject;
		ui.rotateButton = ui.stuntButtons[4].gameObject;
		ui.stuntsLockButton = B.Button("Stunts Lock", panel, 2, 0, ui, "UnlockStuntsButtonClicked").gameObject;
		ui.stuntsLockButton.transform.localPosition = new Vector3(2, 0, -0.5f);

		// The touch area for swipes covers the screen behind the controls; the landing button lies
		// in front of it for the GUI camera's raycast.
		GameObject input = B.Obj("InputScript", gui, 0, 0, 1);
		B.Box(input, 15, 10);
		input.AddComponent<SwipeDetector>();
		ui.inputScriptCollider = input.GetComponent<BoxCollider>();
		UIButton land = game.landButton = B.Button("Landing Button", gui, 5.5f, -3, null, null);
		land.transform.localPosition = new Vector3(5.5f, -3, -1);
		land.gameObject.AddComponent<LandButtonScript>();
		ui.landButton = land;
	}

	/// <summary>A round's medal slot: the slot is scaled, its medal plays 0 bronze, 1 silver, 2
	/// gold or 3 none, and its ribbon 1 for none.</summary>
	static void Medal(GameObject parent, string name, int index, float scale, out PackedSprite medal, out PackedSprite ribbon)
	{
		GameObject slot = B.Obj(name, parent, index, 0);
		slot.transform.localScale = new Vector3(scale, scale, scale);
		medal = B.Sprite("Medal Image", slot, 0, 0, "Bronze", "Silver", "Gold", "None");
		ribbon = B.Sprite("Ribbon", slot, 0, -0.5f / scale, "Ribbon", "No Medal Ribbon");
	}

	static void PausePopup(GameUIController ui)
	{
		GameObject screen = B.Obj("Pause Screen", ui.gameObject, 0, 0, -3);
		PauseScreenScript pause = ui.pauseScreenPopupScript = screen.AddComponent<PauseScreenScript>();
		pause.myPanel = screen.AddComponent<UIPanel>();
		pause.myPanel.IsShown = false;
		B.Button("Pause Continue", screen, 0, 1.5f, pause, "ContinueButtonClicked");
		B.Button("Pause Restart", screen, 0, 0.5f, pause, "RestartButtonClicked");
		B.Button("Pause Main Menu", screen, 0, -0.5f, pause, "MainMenuButtonClicked");
		B.Button("Pause Store", screen, 0, -1.5f, pause, "StoreButtonClicked");
		ui.tutorialButton2 = B.Button("Pause Tutorial", screen, 0, -2.5f, pause, "TutorialButtonClicked").gameObject;
		ui.tutorialOnIndicator2 = B.Obj("Tutorial On 2", ui.tutorialButton2, 0, 0, -0.1f);
		ui.tutorialOffIndicator2 = B.Obj("Tutorial Off 2", ui.tutorialButton2, 0, 0, -0.1f);
		// The HUD's shop button goes the store way of the pause menu, which sets the store screen.
		ui.shopButton = B.Button("Shop Button", ui.gameObject, 6.5f, 2.5f, pause, "StoreButtonClicked").gameObject;
	}

	static void GameOverPopup(GameUIController ui)
	{
		GameObject screen = B.Obj("Game Over Screen", ui.gameObject, 0, 0, -3);
		GameObject popup = B.Obj("Game Over Popup", screen);
		GameOverPopupScript over = ui.gameOverPopupScript = popup.AddComponent<GameOverPopupScript>();
		over.myUIPanel = popup.AddComponent<UIPanel>();
		over.myUIPanel.IsShown = false;
		over.badLandingText = B.Text("Bad Landing Text", popup, 0, 2, "Bad Landing!").gameObject;
		over.footFaultText = B.Text("Foot Fault Text", popup, 0, 2, "Foot Fault!").gameObject;
		over.timeOutText = B.Text("Time Out Text", popup, 0, 1.5f);
		over.badLandingImagePrefab = CauseImage("Bad Landing Image");
		over.footFaultImagePrefab = CauseImage("Foot Fault Image");
		over.timeUpImagePrefab = CauseImage("Time Up Image");
		over.nextRoundButton = B.Obj("Over Next Round Sign", popup, 0, -1);
		over.continueButton = Labelled(B.Button("Over Continue", popup, -1, -2, over, "RestartButtonClicked"), "Continue");
		over.restartButton = Labelled(B.Button("Over Restart", popup, -1, -2, over, "RestartButtonClicked"), "Restart");
		over.retryButton = over.continueButton.transform.parent.gameObject;
		B.Button("Over Main Menu", popup, 1, -2, over, "MainMenuButtonClicked");
		B.Button("Over Store", popup, 1, -3, over, "StoreButtonClicked");
		B.Button("Over Video", popup, -1, -3, over, "FreeAppButtonClicked");
	}

	/// <summary>A button the popup shows or hides, with its label, so the host's show tells which
	/// is offered.</summary>
	static GameObject Labelled(UIButton button, string label)
	{
		button.gameObject.AddComponent<TextMesh>().text = label;
		return button.gameObject;
	}

	static GameObject CauseImage(string name)
	{
		GameObject prefab = Engine.Prefab(name);
		prefab.AddComponent<MeshRenderer>();
		return prefab;
	}

	static void FinishPopup(GameUIController ui)
	{
		GameObject screen = B.Obj("Game Finish Screen", ui.gameObject, 0, 0, -3);
		GameObject popup = B.Obj("Game Finish Popup", screen);
		GameFinishPopupScript finish = ui.gameFinishPopupScript = popup.AddComponent<GameFinishPopupScript>();
		finish.myUIPanel = popup.AddComponent<UIPanel>();
		finish.myUIPanel.IsShown = false;
		finish.jumpingPoints = B.Text("Jumping Points", popup, 2, 2);
		finish.noOfStuntsText = B.Text("Stunts Count", popup, 2, 1.5f);
		finish.stuntPoints = B.Text("Stunt Points", popup, 2, 1);
		finish.landingPoints = B.Text("Landing Points", popup, 2, 0.5f);
		finish.totalScoreText = B.Text("Total Score", popup, 2, 0);
		finish.highScoreText = B.Text("High Score", popup, 2, -0.5f);
		finish.highScoreSound = B.Sound("High Score Sound", popup);
		finish.pointClickSound = B.Sound("Point Click Sound", popup);
		finish.medalSound = B.Sound("Medal Sound", popup);
		finish.noMedalSound = B.Sound("No Medal Sound", popup);
		finish.title = B.Sprite("Finish Title", popup, 0, 3, "Title");
		finish.roundText = B.Sprite("Finish Round", popup, -2, 3, "Round 1", "Round 2", "Round 3");
		finish.scoreBoard = B.Obj("Score Board", popup);
		finish.freeAppOfTheDay = B.Obj("Free App Of The Day", popup, 0, -3);
		finish.medalImages = new PackedSprite[3];
		finish.ribbonImages = new PackedSprite[3];
		for (int i = 0; i < 3; i++)
		{
			Medal(popup, "Finish Medal " + (i + 1), i - 3, 0.4f, out finish.medalImages[i], out finish.ribbonImages[i]);
		}
		finish.nextRoundButton = Labelled(B.Button("Next Round", popup, 3, -2, finish, "NextRoundButtonClicked"), "Next Round");
		finish.podiumButton = Labelled(B.Button("Podium", popup, 3, -2, finish, "PodiumButtonClicked"), "Podium");
		B.Button("Finish Restart", popup, 1, -2, finish, "RestartButtonClicked");
		B.Button("Finish Main Menu", popup, -1, -2, finish, "MainMenuButtonClicked");
		finish.storeGameObject = B.Button("Finish Store", popup, -3, -2, finish, "StoreButtonClicked").gameObject;
	}

	/// <summary>The athlete, copied in by LevelManager and renamed "Player": a kinematic body with
	/// a 1 by 1 box, the scripts, and the Empty/Image sprite whose animation 0 is the run (the
	/// speed controller's) and 10 and 11 are the jump and free fall that the trampoline and beam
	/// let an athlete land in.</summary>
	static GameObject Athlete(string name)
	{
		GameObject athlete = Engine.Prefab(name);
		Rigidbody body = athlete.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.mass = AthleteMass;
		B.Box(athlete);
		athlete.AddComponent<PlayerScript>();
		athlete.AddComponent<PlayerSpeedController>().testingConstantSpeed = 0;
		athlete.AddComponent<JumpScript>().timeForInitialRotation = 0.3f;
		athlete.AddComponent<StuntScript>();
		athlete.AddComponent<PlayerKidModeScript>();
		athlete.AddComponent<MovementOnBeam>();
		PackedSprite image = B.Sprite("Image", B.Obj("Empty", athlete), 0, 0, "Run", "Long Jump", "Spring Standing", "Jump",
			"Rotate", "Tuck", "Twist", "Stretch", "Wide Leg", "Crash Landing", "Jump Trampoline");
		image.AddAnim("Free Fall", 1, 10);
		foreach (string pose in new[] { "Landing", "Balance", "Balanced" }) { image.AddAnim(pose, 5, 10); }
		// The run cycle loops, and is the sprite's animation from the start as if played on start:
		// the speed controller stops it and then reads its frame.
		image.animations[0].loopCycles = -1;
		image.PlayAnim(0);
		return athlete;
	}

	static SoundFxManager Sounds()
	{
		GameObject go = B.Obj("Sound Fx Manager");
		SoundFxManager fx = go.AddComponent<SoundFxManager>();
		fx.springBoardSound = B.Sound("Spring Board Sound", go);
		fx.saddleSound = B.Sound("Saddle Sound", go);
		fx.landingSound = B.Sound("Landing Sound", go);
		fx.starSound = B.Sound("Star Sound", go);
		fx.pointClickSound = B.Sound("Point Click", go);
		fx.collisionSound = B.Sound("Collision Sound", go);
		fx.levelClearSound = B.Sound("Level Clear Sound", go);
		fx.levelFailSound = B.Sound("Level Fail Sound", go);
		fx.finalScoreSound = B.Sound("Final Score Sound", go);
		fx.levelAdvanceSound = B.Sound("Level Advance Sound", go);
		fx.bounceSound = B.Sound("Bounce Sound", go);
		fx.clockTickSound = B.Sound("Clock Tick Sound", go);
		fx.warningBellSound = B.Sound("Warning Bell Sound", go);
		fx.landButtonActiveSound = B.Sound("Land Button Sound", go);
		fx.normalStuntSounds = new[] { B.Sound("Stunt Sound", go) };
		fx.flipStuntSounds = new[] { B.Sound("Flip Sound", go) };
		return fx;
	}

	/// <summary>The run-up the vault and the beam share, in the world at z 0: the floor, the green
	/// jump zone holding Jump Start and Jump End at its ends (in its local units), the board between
	/// Spring Start and Spring End and the saddle (the vault's table; the beam's mount). The athlete
	/// runs left from x 2.5.</summary>
	public static GameObject RunUp(float jumpStart, float jumpEnd, float springStart, float springEnd, float saddleX, float saddleY)
	{
		GameObject floor = B.Obj("Floor", null, -95, FloorTop - 0.5f);
		B.Box(floor, 210, 1);
		GameObject area = B.Obj("Jumping Area", null, (jumpStart + jumpEnd) / 2, FloorTop + 0.01f);
		area.transform.localScale = new Vector3(jumpStart - jumpEnd, 1, 1);
		area.AddComponent<MeshRenderer>();
		B.Obj("Jump Start", area, 0.5f, 0);
		B.Obj("Jump End", area, -0.5f, 0);
		B.Obj("Spring Start", null, springStart, FloorTop);
		B.Obj("Spring End", null, springEnd, FloorTop);
		B.Sprite("Spring Board Image", null, (springStart + springEnd) / 2, FloorTop + 0.2f, "Spring");
		GameObject saddle = B.Obj("Saddle", null, saddleX, saddleY);
		saddle.AddComponent<MeshRenderer>();
		return saddle;
	}
}
