using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays a scene as example/ does, with its own save folder, and returns what it printed.
/// </summary>
public static class Play
{
	static Play()
	{
		Scenes.Register();
	}

	public static string NewSave()
	{
		string path = Path.Combine(Path.GetTempPath(), "fit-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(path);
		return path;
	}

	public static string Run(string scene, string commands, string save = null)
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", save ?? NewSave());
		StringWriter output = new StringWriter();
		ScenePlayer.Run(scene, new StringReader(commands), output);
		return output.ToString();
	}

	public static string Saved(string save)
	{
		return File.ReadAllText(Path.Combine(save, "PlayerPrefs.json"));
	}
}
