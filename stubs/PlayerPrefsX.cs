// Stand-in for the PlayerPrefsX helper (int arrays on PlayerPrefs), written from the game's calls,
// not from the library's source. An array is kept as a comma-separated string.
using System;
using UnityEngine;

public static class PlayerPrefsX
{
	/// <summary>
	/// The stored array, as long as asked (missing entries take defaultValue); when the key is
	/// absent, an array of that length filled with defaultValue.
	/// </summary>
	public static int[] GetIntArray(string key, int defaultValue, int length)
	{
		var result = new int[length];
		for (int i = 0; i < length; i++)
			result[i] = defaultValue;
		if (!PlayerPrefs.HasKey(key))
			return result;
		string stored = PlayerPrefs.GetString(key);
		if (string.IsNullOrEmpty(stored))
			return result;
		string[] parts = stored.Split(',');
		for (int i = 0; i < length && i < parts.Length; i++)
			result[i] = int.Parse(parts[i], System.Globalization.CultureInfo.InvariantCulture);
		return result;
	}

	public static void SetIntArray(string key, int[] value)
	{
		var parts = new string[value.Length];
		for (int i = 0; i < value.Length; i++)
			parts[i] = value[i].ToString(System.Globalization.CultureInfo.InvariantCulture);
		PlayerPrefs.SetString(key, string.Join(",", parts));
	}
}
