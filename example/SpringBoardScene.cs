using UnityEngine;
using B = Build;

/// <summary>
/// Builds the "Spring Board" scene (the vault): the shared in-game part, the run-up with the jump
/// zone from x -6 to -11 (the tutorial's jump prompt comes 2.8 past its start), the board from
/// -12 to -14, the table at -17, and the vault's controls.
/// </summary>
public static class SpringBoardScene
{
	public static void Build()
	{
		InGame game = InGameScene.Build();
		InGameScene.RunUp(-6, -11, -12, -14, -17, -2.3f);

		GameObject go = B.Obj("Spring Board GUI", game.gui);
		SpringBoardGUI vault = game.ui.springBoardGUI = go.AddComponent<SpringBoardGUI>();
		vault.scoreText = B.Text("Stunt Score", go, 0, 4.5f);
		vault.runButton = B.Button("Run Button", go, -5.5f, -3, game.ui, "RunButtonClicked");
		vault.handJumpButton = B.Button("Hand Jump Button", go, 4, -3, vault, "HandJumpButtonClicked");
		vault.normalJumpButton = B.Button("Normal Jump Button", go, 2.5f, -3, vault, "NormalJumpButtonClicked");
		vault.landButton = game.landButton;
		vault.lifes = new PackedSprite[3];
		for (int i = 0; i < 3; i++) { vault.lifes[i] = B.Sprite("Life " + (i + 1), go, -6 + i * 0.6f, 2.5f, "Try", "Try Used"); }
	}
}
