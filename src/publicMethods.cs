using System;
using UnityEngine;

/// <summary>
/// Saved values with defaults, and the clock that the daily checks count in.
/// </summary>
public class publicMethods
{
	public static int ReadIntPrefs(string key, int defaultValue)
	{
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : defaultValue;
	}

	public static string ReadStringPrefs(string key, string defaultValue)
	{
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : defaultValue;
	}

	/// <summary>Whole hours since 1 January 1970, UTC.</summary>
	public static int GetTimes()
	{
		return (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 3600);
	}

	/// <summary>True while gems may be earned: GameConfig.canEarn.</summary>
	public static bool CheckEarnTime()
	{
		return GameConfig.canEarn;
	}
}
