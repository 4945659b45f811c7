/// <summary>
/// Builds the "BeamBalance" scene.
/// </summary>
public static class BeamBalanceScene
{
	public static void Build()
	{
	}
}
