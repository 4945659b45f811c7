using UnityEngine;

/// <summary>
/// The scenes in build order. The first holds the global object and is never loaded again; the
/// rest are built by their own builders.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.AddScene("Start", BuildStart);
		Engine.AddScene("Main Menu", MainMenuScene.Build);
		Engine.AddScene("Spring Board", SpringBoardScene.Build);
		Engine.AddScene("Trampoline", TrampolineScene.Build);
		Engine.AddScene("Beam Balance", BeamBalanceScene.Build);
		Engine.AddScene("Game Finish", AdditiveScenes.BuildGameFinish);
		Engine.AddScene("Podium", AdditiveScenes.BuildPodium);
		Engine.AddScene("Wall Celing", AdditiveScenes.BuildWallCeling);
	}

	/// <summary>TTCommon keeps itself across loads (DontDestroyOnLoad in its Awake).</summary>
	static void BuildStart()
	{
		GameObject global = Build.Obj("Global Object");
		global.tag = "GlobalObject";
		global.AddComponent<TTCommon>();
	}
}
