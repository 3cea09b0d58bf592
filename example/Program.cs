using System;
using UnityEngine;

/// <summary>
/// The start: plays the scene named on the command line, reading typed commands from standard
/// input and printing what the game logs.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Scenes.Register();
		string scene = args.Length > 0 ? args[0] : "Loader";
		if (!ScenePlayer.Scenes.Contains(scene))
		{
			Console.Error.WriteLine("Unknown scene " + scene + "; scenes: " + string.Join(", ", ScenePlayer.Scenes));
			return 2;
		}
		ScenePlayer.Run(scene, Console.In, Console.Out);
		return 0;
	}
}
