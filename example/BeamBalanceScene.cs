using UnityEngine;
using B = Build;

/// <summary>
/// Builds the "Beam Balance" scene: the shared in-game part, the vault's run-up (jump zone x -6 to
/// -11, board -12 to -14) up to the mount at -17, and the beam from x -16.6 to -36 with its top at
/// y -1.2. The hop from the mount (the athlete at -17.25, y -1) starts touching the beam's end,
/// which is the arrival that starts the clock; it then lands on the beam at about -18.8, past the
/// start mark (-18), and the meter runs. Legal landings lie between the start and end marks
/// (-18 to -35.5); getting up puts the athlete back at -32; a jump between -33 and the end mark
/// leaves the beam and lands on the floor about ten units on.
/// </summary>
public static class BeamBalanceScene
{
	public static void Build()
	{
		InGame game = InGameScene.Build();
		InGameScene.RunUp(-6, -11, -12, -14, -17, -1.5f);

		GameObject beam = B.Obj("Beam", null, -26.3f, -1.4f);
		beam.AddComponent<MeshRenderer>();
		BoxCollider beamBox = B.Box(beam, 19.4f, 0.4f);

		GameObject go = B.Obj("Beam Balance Game Controller");
		BeamBalanceGameController controller = go.AddComponent<BeamBalanceGameController>();
		BalanceMeter meter = go.AddComponent<BalanceMeter>();
		controller.startPos = Mark("Beam Start", beam, -18);
		controller.endPos = Mark("Beam End", beam, -35.5f);
		controller.beamJumpPos = Mark("Jump Off Mark", beam, -33);
		controller.beamEndPos = controller.endPos;
		controller.beamCollider = meter.beamCollider = beamBox;
		controller.balanceMeter = meter;
		meter.gameController = controller;

		GameObject tutorialObject = B.Obj("Beam Balance Tutorial");
		BeamBalanceTutorial tutorial = tutorialObject.AddComponent<BeamBalanceTutorial>();
		GameUIController ui = game.ui;
		tutorial.runHand = ui.runHand;
		tutorial.jumpHand = ui.jumpHand;
		tutorial.landHand = ui.landHand;
		tutorial.swipeUpArrowSign = ui.swipeUpArrowSign;
		tutorial.instructionBack = ui.instructionBack;
		tutorial.instructionText = ui.instructionText;
		controller.beamBalanceTurotial = meter.beamBalanceTutorial = tutorial;

		GameObject guiObject = B.Obj("Beam Balance GUI", game.gui);
		BeamBalanceGUI gui = ui.balanceBeamGUI = controller.beamBalanceGUI = guiObject.AddComponent<BeamBalanceGUI>();
		gui.gameController = controller;
		gui.beamBalanceTutorial = tutorial;
		gui.scoreLabel = B.Text("Score Label", guiObject, -1, 4.5f, "Score");
		gui.scoreText = B.Text("Beam Score", guiObject, 0, 4.5f);
		gui.timeText = B.Text("Beam Time", guiObject, 0, 3.5f);
		GameObject arrow = B.Obj("Jump Off Arrow", guiObject, -3, 1);
		gui.arrow = tutorial.arrow = arrow.AddComponent<MeshRenderer>();
		gui.arrow.enabled = false;
		gui.swipeUpText = B.Obj("Swipe Up Text", guiObject, 0, 1);
		gui.runButton = B.Button("Run Button", guiObject, -5.5f, -3, gui, "RunButtonClicked");
		gui.handJumpButton = B.Button("Hand Jump Button", guiObject, 4, -3, gui, "HandJumpButtonClicked");
		gui.normalJumpButton = B.Button("Normal Jump Button", guiObject, 2.5f, -3, gui, "NormalJumpButtonClicked");
		gui.jumpButton = controller.jumpButton = B.Button("Jump Button", guiObject, 2.5f, -1.5f, gui, "JumpButtonClicked");
		B.Button("Balance Button", guiObject, -4, -3, meter, "BalanceButtonClicked");
		gui.landButton = game.landButton;
		gui.lifes = new PackedSprite[3];
		for (int i = 0; i < 3; i++) { gui.lifes[i] = B.Sprite("Life " + (i + 1), guiObject, -6 + i * 0.6f, 2.5f, "Try", "Try Used"); }
	}

	/// <summary>A mark on the beam's top at world x.</summary>
	static Transform Mark(string name, GameObject beam, float x)
	{
		return B.Obj(name, beam, x - beam.transform.position.x, 0.2f).transform;
	}
}
