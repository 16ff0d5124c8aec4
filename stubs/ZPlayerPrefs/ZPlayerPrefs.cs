// Stand-in for ZPlayerPrefs (encrypted PlayerPrefs): values are kept as they are in UnityEngine.PlayerPrefs.
using UnityEngine;

public static class ZPlayerPrefs
{
	public static void Initialize(string newPassword, string newSalt)
	{
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}
}
