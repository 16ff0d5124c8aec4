/*
 * Keys holds the string names under which saved values are stored. ScrData is a small store of
 * int, bool and string values, with each type in its own dictionary keyed by these or other
 * strings.
 */
using System.Collections.Generic;

public class Keys
{
	public static string KEY_WIN = "win";
	public static string KEY_LASTLEVEL = "lastlvl";
	public static string KEY_PLAYING_LEVEL = "pllvl";
	public static string KEY_ENDLESS_SCORE = "arcscr";
	public static string KEY_ARCADE_MODE = "arcmod";
	public static string KEY_BONUS_MODE = "bnsmod";
	public static string KEY_LEVEL_PATH = "bnspth";
	public static string KEY_RATESTARS = "rtstrs";
	public static string KEY_SOCIALLOGGED = "kscialg";
	public static string KEY_ENDLESSANIM = "kendlanim";
	public static string KEY_SAVEVERSION = "keverzin";
	public static string KEY_NOT_BONUS = "kenotbns";
	public static string KEY_NOT_ARCADE = "kenotacr";
	public static string KEY_NOT_ENDLESS = "kenotend";
    public static string KEY_VERSION = "SaveVersion";
    public static string KEY_PLAYER_NAME = "Player.Name";
    public static string KEY_PLAYER_AVATAR = "Player.Avatar";
}

public class ScrData
{
    private Dictionary<string, int> ints;
    private Dictionary<string, bool> bools;
    private Dictionary<string, string> strings;

	public ScrData()
	{
		ints = new Dictionary<string, int>();
		bools = new Dictionary<string, bool>();
		strings = new Dictionary<string, string>();
	}

    /// <summary>
    /// Adds a new key or overwrites the existing value, so repeated calls keep the last value. The
    /// same key can also exist separately in the bool and string stores.
    /// </summary>
    public void AddInt(string key, int value)
	{
		if(!ints.ContainsKey(key))
			ints.Add(key, value);
		else
			ints[key] = value;
    }

    public void AddBool(string key, bool value)
    {
		if(!bools.ContainsKey(key))
			bools.Add(key, value);
		else
			bools[key] = value;
    }

    public void AddString(string key, string value)
    {
		if(!strings.ContainsKey(key))
			strings.Add(key, value);
		else
			strings[key] = value;
    }
	
	/// <summary>
	/// Uses the Dictionary indexer, so an absent key throws KeyNotFoundException. The int and bool
	/// getters behave the same way.
	/// </summary>
	public string GetString(string key)
	{
		return strings[key];
	}

	public int GetInt(string key)
	{
		return ints[key];
	}

	public bool GetBool(string key)
	{
		return bools[key];
	}
}
