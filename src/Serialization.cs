using UnityEngine;
using System;
using System.IO;
using System.Linq;

/// <summary>
/// The worlds on disk: one folder per world under saveFolderName, relative to the working folder.
/// </summary>
public static class Serialization
{
	public static string saveFolderName = "saves";

	/// <summary>
	/// World names in name order; empty, never null, when there are none.
	/// </summary>
	public static string[] getSaves()
	{
		if (!Directory.Exists(saveFolderName))
		{
			return new string[0];
		}
		return Directory.GetDirectories(saveFolderName).Select(Path.GetFileName).OrderBy(name => name, StringComparer.Ordinal).ToArray();
	}

	/// <summary>
	/// Creates the world's folder, then labels the five slots.
	/// </summary>
	public static void CreateNewWorld(string worldName)
	{
		Directory.CreateDirectory(saveFolderName + "/" + worldName);
		LabelSaves();
	}

	/// <summary>
	/// Labels the five slots: Save{i} names getSaves()[i], empty past the last world.
	/// </summary>
	public static void LabelSaves()
	{
		string[] saves = getSaves();
		for (int i = 0; i < 5; i++)
		{
			PlayerPrefs.SetString("Save" + i, i < saves.Length ? saves[i] : null);
		}
	}
}
