// Stand-in for the SmoothRandom helper, written from the game's calls, not from the library's
// source. Each axis is a weighted sum of three sines with fixed frequencies and phases, so it
// moves smoothly within -1..1 as Time.time goes on.
using System;
using UnityEngine;

public static class SmoothRandom
{
	public static Vector3 GetVector3(float speed)
	{
		float t = Time.time * speed;
		return new Vector3(Wave(t, 1.0f, 0.3f), Wave(t, 0.83f, 2.1f), Wave(t, 1.21f, 4.4f));
	}

	// Weights 0.5 + 0.3 + 0.2 keep the sum within -1..1.
	static float Wave(float t, float frequency, float phase)
	{
		return (float)(0.5 * Math.Sin(t * frequency + phase)
					 + 0.3 * Math.Sin(t * frequency * 2.37 + phase * 1.7)
					 + 0.2 * Math.Sin(t * frequency * 4.11 + phase * 2.9));
	}
}
