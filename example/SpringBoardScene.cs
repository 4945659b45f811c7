/// <summary>
/// Builds the "SpringBoard" scene.
/// </summary>
public static class SpringBoardScene
{
	public static void Build()
	{
	}
}
