using System;
using System.IO;
using System.Runtime.Serialization;
using UnityEngine;
using SmartLocalization;

/// <summary>
/// Holds the loaded game data. Assets come from Resources; PlayerData and AnalyticsData are saved
/// whole to files in the data path.
/// </summary>
public static class DataController
{
	const string PLAYER_FILE = "player.dat";
	const string ANALYTICS_FILE = "analytics.dat";

	static string dataPath;

	public static ColorsController GameColors;
	public static GameSettings GameSettings;
	public static PlayerData PlayerData;
	public static AnalyticsData AnalyticsData;
	public static Tutorial Tutorials;

	public static void LoadColors()
	{
		GameColors = new ColorsController(Resources.Load<GameColor>("GameColors").colors);
	}

	public static void SetDataPath()
	{
		dataPath = Application.persistentDataPath;
		Directory.CreateDirectory(dataPath);
	}

	static string FilePath(string file)
	{
		if (dataPath == null)
		{
			SetDataPath();
		}
		return Path.Combine(dataPath, file);
	}

	public static GameSettings LoadGameSettings()
	{
		return Resources.Load<GameSettings>("GameSettings");
	}

	public static Tutorial LoadTutorials()
	{
		return Resources.Load<Tutorial>("Tutorials");
	}

	/// <summary>
	/// Level asset Levels/path+level, e.g. Load(5, "bonus_1/") gives Levels/bonus_1/5.
	/// </summary>
	public static Level Load(int level, string path)
	{
		return Resources.Load<Level>("Levels/" + path + level);
	}

	/// <summary>
	/// A new player when there is no save; a save of an older version is upgraded and saved. Then
	/// the current version is stored and the player's language applied.
	/// </summary>
	public static void LoadPlayer()
	{
		PlayerData = Read<PlayerData>(PLAYER_FILE);
		if (PlayerData == null)
		{
			PlayerData = new PlayerData();
		}
		else
		{
			int oldVersion = PlayerPrefs.GetInt(Keys.KEY_SAVEVERSION, 0);
			if (oldVersion < Common.BundleVersion)
			{
				PlayerData.Upgrade(oldVersion);
				SavePlayer();
			}
		}
		PlayerPrefs.SetInt(Keys.KEY_SAVEVERSION, Common.BundleVersion);
		LanguageManager.Instance.ChangeLanguage(PlayerData.GetLanguage());
	}

	public static void SavePlayer()
	{
		Write(PLAYER_FILE, PlayerData);
	}

	public static void LoadAnalytics()
	{
		AnalyticsData = Read<AnalyticsData>(ANALYTICS_FILE) ?? new AnalyticsData();
	}

	public static void SaveAnalytics()
	{
		Write(ANALYTICS_FILE, AnalyticsData);
	}

	/// <summary>
	/// Null when the file is missing or cannot be read.
	/// </summary>
	static T Read<T>(string file) where T : class
	{
		string path = FilePath(file);
		if (!File.Exists(path))
		{
			return null;
		}
		try
		{
			using (FileStream stream = File.OpenRead(path))
			{
				return (T)new DataContractSerializer(typeof(T)).ReadObject(stream);
			}
		}
		catch (Exception e)
		{
			Debug.LogError("Cannot read " + file + ": " + e.Message);
			return null;
		}
	}

	static void Write<T>(string file, T data)
	{
		using (FileStream stream = File.Create(FilePath(file)))
		{
			new DataContractSerializer(typeof(T)).WriteObject(stream, data);
		}
	}
}
