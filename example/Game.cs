using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host, doing the engine's part: registers the scenes in build order, loads the first, and runs
/// one frame of 0.02 s a line of input. A line "N: words" holds the words for N frames.
/// </summary>
public class Game
{
	public Game(string scene)
	{
		Engine.Reset();
		Register("LevelSelectMenu", Scenes.LevelSelect);
		Register("PlayerSelectMenu", Scenes.PlayerSelect);
		Register("LevelRiver", () => Scenes.Level("River"));
		Register("LevelRapids", () => Scenes.Level("Rapids"));
		Register("Level_Falls", () => Scenes.Level("Falls"));
		Register("GameOver", Scenes.AudioCheck);
		Register("AudioTest", Scenes.AudioTest);
		SceneManager.LoadScene(scene);
		Engine.Flush();
	}

	static void Register(string name, Action build) => Engine.AddScene(name, () =>
	{
		Console.WriteLine("scene: " + name);
		build();
	});

	public void Play(string line)
	{
		int frames = 1, colon = line.IndexOf(':');
		if (colon > 0 && int.TryParse(line.Substring(0, colon), out int held))
		{
			frames = held;
			line = line.Substring(colon + 1);
		}
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < frames; i++)
		{
			Input.Hold(words);
			Engine.Frame();
		}
	}

	static void Main(string[] args)
	{
		var game = new Game(args.Length > 0 ? args[0] : "LevelSelectMenu");
		for (string line; (line = Console.ReadLine()) != null;)
			game.Play(line);
	}
}
