using System;

/// <summary>
/// The example host: starts the game, then plays one typed command a line until the input ends.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Host.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Host.Do(line);
		}
	}
}
