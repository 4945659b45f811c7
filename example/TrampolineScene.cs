/// <summary>
/// Builds the "Trampoline" scene.
/// </summary>
public static class TrampolineScene
{
	public static void Build()
	{
	}
}
