using System;
using System.Linq;
using UnityEngine;
using B = Build;

/// <summary>
/// The scenes loaded on top of a game: "Game Finish", "Podium" and "Wall Celing".
/// </summary>
public static class AdditiveScenes
{
	/// <summary>The backdrop behind the finish popup; it puts itself under "Game Finish Screen".</summary>
	public static void BuildGameFinish()
	{
		GameObject background = B.Obj("Game Finish Background", null, 0, 0, 1);
		background.AddComponent<MeshRenderer>();
		background.AddComponent<GameFinishBackGround>();
	}

	/// <summary>The podium where MoveCameraToPodium takes the GUI camera: six slots (best on top),
	/// the info board with the run's total and medals, and its buttons.</summary>
	public static void BuildPodium()
	{
		GameObject screen = B.Obj("Podium Screen", null, -49, 40);
		screen.layer = B.GuiLayer;
		PodiumScript podium = screen.AddComponent<PodiumScript>();
		string[] athletes = Enum.GetNames(typeof(Game.PlayerName));
		// Frames 0-5 the athletes, 6 an empty slot, 7-13 the same cheering.
		string[] images = athletes.Concat(new[] { "Nobody" }).ToArray();
		images = images.Concat(images.Select(name => name + " Cheering")).ToArray();
		podium.playerObjects = new Transform[6];
		for (int i = 0; i < 6; i++)
		{
			GameObject slot = B.Obj("Podium Slot " + (i + 1), screen, -4, 3 - i);
			B.Sprite("Player Image", slot, 0, 0, images);
			B.Sprite("Rank Number", slot, -1, 0, "1st", "2nd", "3rd", "4th", "5th", "6th");
			B.Text("Score Text", slot, 1, 0);
			for (int m = 1; m <= 3; m++) { PodiumMedal(B.Obj("Medal " + m, slot, 2 + m * 0.6f, 0)); }
			slot.AddComponent<PodiumPlayerObject>();
			podium.playerObjects[i] = slot.transform;
		}
		GameObject board = B.Obj("Info Board", screen, 3, 0);
		podium.infoBoard = board.transform;
		podium.infoText = B.Text("Info Text", board);
		podium.medal1 = PodiumMedal(B.Obj("Info Medal 1", board, -1, -1));
		podium.medal2 = PodiumMedal(B.Obj("Info Medal 2", board, 0, -1));
		podium.medal3 = PodiumMedal(B.Obj("Info Medal 3", board, 1, -1));
		podium.bestPerformanceLabel = B.Obj("Best Performance", screen, 0, 4);
		podium.buttonTapSound = B.Sound("Button Tap Sound", screen);
		B.Button("Best", screen, 5, 3, podium, "BestButtonClicked");
		B.Button("Podium Restart", screen, 5, -3, podium, "RestartButtonClicked");
		B.Button("Podium Main Menu", screen, 3, -3, podium, "MainMenuButtonClicked");
		B.Button("Podium Store", screen, 1, -3, podium, "StoreButtonClicked");
	}

	/// <summary>A medal whose frames are the Medals values.</summary>
	static PackedSprite PodiumMedal(GameObject parent)
	{
		return B.Sprite("Medal Image", parent, 0, 0, "None", "Bronze", "Silver", "Gold");
	}

	/// <summary>The hall's wall and ceiling, and the landing mat beyond the table, which presses in
	/// while the athlete is on it.</summary>
	public static void BuildWallCeling()
	{
		B.Obj("Wall", null, -60, 5, 5).AddComponent<MeshRenderer>();
		B.Obj("Celing", null, -60, 20, 5).AddComponent<MeshRenderer>();
		GameObject mat = B.Obj("Landing Mat", null, -100, InGameScene.FloorTop);
		B.Box(mat, 160, 0.2f).isTrigger = true;
		mat.AddComponent<MeshRenderer>();
		mat.AddComponent<PackedSprite>().AddAnim("PressEffect", 5, 10);
		mat.AddComponent<JumpPadScript>();
	}
}
