using UnityEngine;
using B = Build;

/// <summary>
/// Builds the "Trampoline" scene: the shared in-game part, the floor the athlete bounces on (top
/// at y -3.35, x -20 to 20), the bed between the end and start bounds (x -2 to 2, where the landing
/// score falls to 0) with its grid and stretched grid, and the jump region (the "Jump Height Collider" trigger, the bed's width,
/// from the floor to 2 units above it) whose green marker shows while the athlete is in it. The
/// athlete drops from (0, -2) onto the bed; jump taps count only inside the region, and each
/// stunt's nudge (up to 2 units/s sideways) carries it off the bed when enough of them add up in a
/// long flight.
/// </summary>
public static class TrampolineScene
{
	/// <summary>How fast the athlete falls over the bed (units/s², gravity less a steady lift): the
	/// tutorial's third jump (9 up) then stays in the air past its land prompt, 1.1 s after the
	/// swipe at the top, and the top jumps (14 up) near the height bar's 15.</summary>
	public const float Fall = 6f;

	public static void Build()
	{
		InGame game = InGameScene.Build();
		float top = InGameScene.FloorTop;
		foreach (GameObject athlete in game.athletes)
		{
			athlete.AddComponent<ConstantForce>().force = new Vector3(0, InGameScene.AthleteMass * (-Physics.gravity.y - Fall), 0);
		}

		GameObject floor = B.Obj("Floor", null, 0, top - 0.5f);
		B.Box(floor, 40, 1);
		B.Obj("Grid", null, 0, top).AddComponent<MeshRenderer>();
		GameObject stretched = B.Obj("Grid Stretched", null, 0, top - 0.2f);
		stretched.AddComponent<MeshRenderer>();
		stretched.SetActive(false);
		GameObject region = B.Obj("Jump Height Collider", null, 0, top + 1);
		B.Box(region, 4, 2).isTrigger = true;
		GameObject green = B.Obj("Jump Green", region, 0, -1);
		green.AddComponent<MeshRenderer>().material.color = Color.green;

		GameObject go = B.Obj("Trampoline Game Controller");
		TrampolineGameController controller = go.AddComponent<TrampolineGameController>();
		controller.jumpGreenObject = green;
		controller.gridStretched = stretched;
		controller.startPos = B.Obj("Start Pos", null, 2, top).transform;
		controller.endPos = B.Obj("End Pos", null, -2, top).transform;

		GameObject guiObject = B.Obj("Trampoline GUI", game.gui);
		TrampolineGUI gui = controller.trampolineGUI = guiObject.AddComponent<TrampolineGUI>();
		gui.gameController = controller;
		gui.landButton = game.landButton;
		gui.infoText = B.Text("Info Text", guiObject, 0, 1, "Tap Jump to bounce!").gameObject;
		gui.scoreLabel = B.Text("Score Label", guiObject, -1, 4.5f, "Score");
		gui.scoreText = B.Text("Trampoline Score", guiObject, 0, 4.5f);
		gui.jumpButton = controller.jumpButton = B.Button("Jump Button", guiObject, 4, -3, gui, "JumpButtonClicked");
		controller.jumpTextCount = B.Text("Jump Count", guiObject, -5.5f, 3.5f);
		controller.lifes = new PackedSprite[3];
		for (int i = 0; i < 3; i++) { controller.lifes[i] = B.Sprite("Life " + (i + 1), guiObject, -6 + i * 0.6f, 2.5f, "Life", "Life Lost"); }

		TrampolineTutorial tutorial = B.Obj("Trampoline Tutorial").AddComponent<TrampolineTutorial>();
		GameUIController ui = game.ui;
		tutorial.jumpButton = gui.jumpButton;
		tutorial.jumpHand = ui.jumpHand;
		tutorial.landHand = ui.landHand;
		tutorial.swipeUpArrowSign = ui.swipeUpArrowSign;
		tutorial.instructionBack = ui.instructionBack;
		tutorial.instructionText = ui.instructionText;
	}
}
