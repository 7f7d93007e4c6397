// The start: registers the scene builders, loads "Title Screen" and plays the game on the stand-in
// engine from typed commands read one a line from standard input (see Usage).
using System;
using System.Collections.Generic;
using UnityEngine;
using XInputDotNetPure;

public static class Program
{
	const string Usage = "commands (# starts a comment): press|hold|release KEY..., pad N press|hold|release BUTTON, wait FRAMES, status, quit";

	public static void Main(string[] args)
	{
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--seed")
			{
				UnityEngine.Random.InitState(int.Parse(args[i + 1]));
			}
		}
		Scenes.Register();
		Engine.LoadScene("Title Screen");

		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
			{
				continue;
			}
			Engine.Output("> " + line.Trim());
			if (words[0] == "quit")
			{
				break;
			}
			try
			{
				Run(words);
			}
			catch (Exception e) when (e is ArgumentException || e is FormatException)
			{
				Engine.Output("? " + e.Message + " (" + Usage + ")");
			}
		}
	}

	/// <summary>
	/// Runs one command: its words, the first being the command's name.
	/// </summary>
	public static void Run(string[] words)
	{
		switch (words[0])
		{
			case "press":
			case "hold":
				foreach (KeyCode key in Keys(words))
				{
					Engine.KeyDown(key);
				}
				if (words[0] == "press")
				{
					Wait(1);
					foreach (KeyCode key in Keys(words))
					{
						Engine.KeyUp(key);
					}
				}
				break;
			case "release":
				foreach (KeyCode key in Keys(words))
				{
					Engine.KeyUp(key);
				}
				break;
			case "pad":
				Pad(words);
				break;
			case "wait":
				Wait(words.Length > 1 ? int.Parse(words[1]) : 1);
				break;
			case "status":
				Status();
				break;
			default:
				throw new ArgumentException("unknown command " + words[0]);
		}
	}

	static List<KeyCode> Keys(string[] words)
	{
		var keys = new List<KeyCode>();
		for (int i = 1; i < words.Length; i++)
		{
			keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[i], true));
		}
		return keys;
	}

	static void Wait(int frames)
	{
		for (int i = 0; i < frames && !Application.quitRequested; i++)
		{
			Engine.Step(1);
		}
	}

	// pad N press|hold|release BUTTON: A, B, X, Y, Start, Back, LB, RB, LT, RT, Up, Down, Left, Right
	// (or any XInput button name); the pad plugs in when first used.
	static void Pad(string[] words)
	{
		if (words.Length != 4 || Array.IndexOf(new[] { "press", "hold", "release" }, words[2]) < 0)
		{
			throw new ArgumentException("pad N press|hold|release BUTTON");
		}
		int pad = int.Parse(words[1]) - 1;
		if (pad < 0 || pad > 3)
		{
			throw new ArgumentException("pads are 1 to 4");
		}
		bool down = words[2] != "release";
		string name = words[3].ToLower();
		GamePadState.RawState.GamePad state = Imports.States[pad].Gamepad;
		if (name == "lt" || name == "rt")
		{
			byte value = down ? (byte)255 : (byte)0;
			state.bLeftTrigger = name == "lt" ? value : state.bLeftTrigger;
			state.bRightTrigger = name == "rt" ? value : state.bRightTrigger;
		}
		else
		{
			var aliases = new Dictionary<string, string> { { "up", "DPadUp" }, { "down", "DPadDown" }, { "left", "DPadLeft" },
				{ "right", "DPadRight" }, { "lb", "LeftShoulder" }, { "rb", "RightShoulder" } };
			ushort bit = (ushort)(GamePadState.Button)Enum.Parse(typeof(GamePadState.Button), aliases.ContainsKey(name) ? aliases[name] : name, true);
			state.wButtons = down ? (ushort)(state.wButtons | bit) : (ushort)(state.wButtons & ~bit);
		}
		Imports.SetPad((uint)pad, true, state.wButtons, state.bLeftTrigger, state.bRightTrigger);
		if (words[2] == "press")
		{
			Wait(1);
			Pad(new[] { "pad", words[1], "release", words[3] });
		}
	}

	/// <summary>
	/// Prints the scene, pause state, time scale, scores, and each fighter's number, position,
	/// health, temporary health and animation.
	/// </summary>
	public static void Status()
	{
		string scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
		string line = "status: scene " + scene + ", frame " + Time.frameCount + ", time scale " + Time.timeScale;
		// The title and join screens leave GameController untouched, so that asking changes nothing.
		if (scene.StartsWith("Kombat") || scene == "Victory")
		{
			line += (GameController.IsPaused ? ", paused" : ", running") + ", scores";
			for (int i = 0; i < 4; i++)
			{
				line += " " + GameController.GetPlayerScore(i);
			}
			if (scene == "Victory")
			{
				line += ", winner player " + (GameController.WinningPlayer + 1);
			}
		}
		// The join screen shows a joined player's object; its slot's control scheme is in HeroController.
		foreach (UnityEngine.UI.Image image in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Image>())
		{
			if (scene == "Join Screen" && image.name.StartsWith("Player "))
			{
				line += ", " + image.name + " joined on " + HeroController.heroControlSchemes[int.Parse(image.name.Substring(7)) - 1];
			}
		}
		Engine.Output(line);
		foreach (Character hero in HeroController.heroes)
		{
			if (hero != null && hero.gameObject.activeInHierarchy)
			{
				Engine.Output(string.Format("  fighter {0}: position ({1}, {2}), health {3}, temporary health {4}, animation {5}", hero.playerNum + 1,
					hero.transform.position.x, hero.transform.position.y, hero.health, hero.tempHealth,
					hero.GetComponent<CharacterAnimator>().GetCurrentAnimationName()));
			}
		}
	}
}
