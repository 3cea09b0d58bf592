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

	/// <summary>
	/// Plays a scene through a list of steps: a string is a typed command, an Action runs between two
	/// commands (between frames), where it can look at or set the scene's objects.
	/// </summary>
	public static string Steps(string scene, string save, params object[] steps)
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", save ?? NewSave());
		StringWriter output = new StringWriter();
		ScenePlayer.Run(scene, new StepReader(steps), output);
		return output.ToString();
	}

	class StepReader : TextReader
	{
		readonly object[] steps;
		int next;

		public StepReader(object[] steps)
		{
			this.steps = steps;
		}

		public override string ReadLine()
		{
			while (next < steps.Length)
			{
				object step = steps[next++];
				if (step is Action action) action();
				else return (string)step;
			}
			return null;
		}
	}

	public static string Saved(string save)
	{
		return File.ReadAllText(Path.Combine(save, "PlayerPrefs.json"));
	}

	/// <summary>The player's data as the game saved it in this folder.</summary>
	public static PlayerData Player(string save)
	{
		var keys = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, string>>(Saved(save));
		return JsonUtility.FromJson<PlayerData>(keys["PlayerData"]);
	}

	/// <summary>A save folder holding a new player's data changed by `change`, as a returning player has it.</summary>
	public static string Seed(Action<PlayerData> change)
	{
		string save = NewSave();
		PlayerData data = new PlayerData();
		change(data);
		var keys = new System.Collections.Generic.Dictionary<string, string> { { "PlayerData", JsonUtility.ToJson(data) } };
		File.WriteAllText(Path.Combine(save, "PlayerPrefs.json"), Newtonsoft.Json.JsonConvert.SerializeObject(keys));
		return save;
	}
}
