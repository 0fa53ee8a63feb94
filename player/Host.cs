using System;
using System.Globalization;
using UnityEngine;
using Welrotec.Core.Display;
using Welrotec.Core.Fonts;

/// <summary>
/// The host's part: builds the stage as the scene would, runs the frames, takes the player's taps
/// from standard input and prints the screen as text.
/// </summary>
public static class Host
{
	/// <summary>The scene: a 480x800 portrait screen and the GameStage object, loaded and run one frame.</summary>
	public static GameStage StartGame()
	{
		Screen.width = 480;
		Screen.height = 800;
		GameObject go = new GameObject("GameStage");
		GameStage stage = go.AddComponent<GameStage>();
		Engine.Load(go);
		Engine.Frame();
		return stage;
	}

	public static void Main()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		StartGame();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			string argument = words.Length > 1 ? words[1].Trim() : null;
			switch (words[0])
			{
				case "tap":
					if (Press(argument))
					{
						Engine.Frame();
						Engine.PointerUp();
					}
					break;
				case "down":
					Press(argument);
					break;
				case "up":
					Engine.PointerUp();
					break;
				case "wait":
					Engine.Run(float.Parse(argument ?? "1"));
					break;
				case "show":
					Show(argument);
					break;
				default:
					Console.WriteLine("commands: tap NAME, down NAME, up, wait S, show [NAME], quit");
					break;
			}
			Engine.Frame();
		}
	}

	public static GameObject Find(string name)
	{
		foreach (GameObject go in Engine.Objects)
		{
			if (go.name == name && go.activeInHierarchy)
			{
				return go;
			}
		}
		return null;
	}

	/// <summary>Moves the pointer onto the named object and presses there.</summary>
	public static bool Press(string name)
	{
		GameObject go = Find(name);
		if (go == null)
		{
			Console.WriteLine("no " + name + " on the screen");
			return false;
		}
		Input.mousePosition = CoordinateSystem.UnityToScreen(go.transform.position);
		Engine.PointerDown(go);
		return true;
	}

	/// <summary>The active objects under the named one (all without a name), one a line, indented by depth.</summary>
	public static void Show(string name)
	{
		if (name != null)
		{
			GameObject go = Find(name);
			if (go == null)
			{
				Console.WriteLine("no " + name + " on the screen");
				return;
			}
			Print(go.transform, 0);
			return;
		}
		foreach (GameObject go in Engine.Objects)
		{
			if (go.transform.parent == null && go.activeInHierarchy)
			{
				Print(go.transform, 0);
			}
		}
	}

	private static void Print(Transform t, int depth)
	{
		Vector3 p = t.position;
		string line = new string(' ', depth * 2) + t.name + " " + (int)Math.Round(CoordinateSystem.UnityToFlash(p.x)) + "," + (int)Math.Round(-CoordinateSystem.UnityToFlash(p.y));
		ImageText text = t.GetComponent<ImageText>();
		GameScoreScript number = t.GetComponent<GameScoreScript>();
		MovieClip clip = t.GetComponent<MovieClip>();
		if (text != null) line += " \"" + text.text + "\"";
		if (number != null) line += " " + number.number;
		if (clip != null) line += " frame " + clip.currentFrame;
		Console.WriteLine(line);
		foreach (Transform child in t)
		{
			if (child.gameObject.activeSelf)
			{
				Print(child, depth + 1);
			}
		}
	}
}
