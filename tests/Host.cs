// Runs the host program (example/) as its own process with a save folder and a command script.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Xunit;

public static class Host
{
	// A fresh, empty save folder.
	public static string NewData()
	{
		string dir = Path.Combine(Path.GetTempPath(), "dotsgame-job-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	// Runs the script (one command a line) and returns what the program printed.
	public static string Run(string dir, string script, int seed = 1)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\" --seed " + seed)
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			WorkingDirectory = AppContext.BaseDirectory,
		};
		info.Environment["PERSISTENT_DATA_PATH"] = dir;
		using (Process p = Process.Start(info))
		{
			var err = p.StandardError.ReadToEndAsync();
			var output = p.StandardOutput.ReadToEndAsync();
			p.StandardInput.Write(script.Replace("; ", "\n") + "\n");
			p.StandardInput.Close();
			Assert.True(p.WaitForExit(120000), "the host did not end");
			string text = output.Result + err.Result;
			Assert.DoesNotContain("Exception", text);
			return text;
		}
	}

	// A save folder whose first run is over, so the host opens the main menu; its player changed by change.
	public static string Returning(Action<PlayerData> change = null)
	{
		string dir = NewData();
		Run(dir, "wait 0.1");
		if (change != null)
		{
			Player(dir, change);
		}
		return dir;
	}

	// The save of an earlier run (or a new player's), changed as the program changes it, e.g. Player(dir, p => p.UnlockEndless()).
	public static void Player(string dir, Action<PlayerData> change)
	{
		FieldInfo path = typeof(DataController).GetField("dataPath", BindingFlags.NonPublic | BindingFlags.Static);
		object oldPath = path.GetValue(null);
		PlayerData old = DataController.PlayerData;
		path.SetValue(null, dir);
		try
		{
			string file = Path.Combine(dir, "player.dat");
			DataController.PlayerData = new PlayerData();
			if (File.Exists(file))
			{
				using (FileStream f = File.OpenRead(file))
				{
					DataController.PlayerData = (PlayerData)new DataContractSerializer(typeof(PlayerData)).ReadObject(f);
				}
			}
			change(DataController.PlayerData);
			DataController.SavePlayer();
		}
		finally
		{
			path.SetValue(null, oldPath);
			DataController.PlayerData = old;
		}
	}

	// The text after the last occurrence of marker (e.g. the last "> show").
	public static string After(string text, string marker)
	{
		int i = text.LastIndexOf(marker);
		Assert.True(i >= 0, "no " + marker + " in output:\n" + text);
		return text.Substring(i);
	}
}
