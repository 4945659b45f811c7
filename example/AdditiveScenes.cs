/// <summary>
/// The scenes loaded on top of a game: "Game Finish", "Podium" and "Wall Celing".
/// </summary>
public static class AdditiveScenes
{
	public static void BuildGameFinish()
	{
	}

	public static void BuildPodium()
	{
	}

	public static void BuildWallCeling()
	{
	}
}
