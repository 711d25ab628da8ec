using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The player's settings, kept in a file in the game's folder so that they survive a restart.
/// </summary>
public class Preferences
{
	public enum Difficulty { EASY, MEDIUM, HARD }

	public static Preferences _instance = new Preferences();

	public Difficulty _difficulty = Difficulty.MEDIUM;
	public bool _musicOn = true;
	public bool _isSavedGameAvailable = false;

	private static string getPath()
	{
		return Path.Combine(Application.persistentDataPath, "preferences.txt");
	}

	/// <summary>
	/// Reads the settings back; without a file the current values stay.
	/// </summary>
	public void load()
	{
		if (!File.Exists(getPath()))
		{
			return;
		}
		foreach (string line in File.ReadAllLines(getPath()))
		{
			string[] pair = line.Split('=');
			if (pair.Length != 2)
			{
				continue;
			}
			switch (pair[0])
			{
			case "difficulty":
				Enum.TryParse(pair[1], out _difficulty);
				break;
			case "musicOn":
				bool.TryParse(pair[1], out _musicOn);
				break;
			case "savedGameAvailable":
				bool.TryParse(pair[1], out _isSavedGameAvailable);
				break;
			}
		}
	}

	/// <summary>
	/// Writes the settings. The flag does not change what is written.
	/// </summary>
	public void save(bool flag)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllLines(getPath(), new string[] {
			"difficulty=" + _difficulty,
			"musicOn=" + _musicOn,
			"savedGameAvailable=" + _isSavedGameAvailable
		});
	}
}
