using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Welrotec.Core.Display;
using Welrotec.Core.Fonts;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the player does, on a fresh scene, fresh game data and an empty prefs file,
/// and drives it as a player would.
/// </summary>
public static class TestGame
{
	public static StringWriter Output;

	/// <summary>A new start; with keepPrefs the prefs file of the last start is read again.</summary>
	public static GameStage Start(bool keepPrefs = false, Action beforeStart = null)
	{
		Engine.Reset();
		Stage.instance = null;
		typeof(GameData).GetField("single", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		if (!keepPrefs)
		{
			string path = Path.Combine(Path.GetTempPath(), "game-test-" + Environment.ProcessId + ".prefs");
			File.Delete(path);
			PlayerPrefs.FilePath = path;
		}
		else
		{
			PlayerPrefs.FilePath = PlayerPrefs.FilePath;
		}
		Output = new StringWriter();
		Console.SetOut(Output);
		// Icons come from this machine, where nothing answers unless a test serves them.
		GameData.getInstance().ImageServiceHost = "http://127.0.0.1:1/";
		if (beforeStart != null)
		{
			beforeStart();
		}
		return Host.StartGame();
	}

	public static GameObject Find(string name)
	{
		return Host.Find(name);
	}

	public static T Get<T>(string name)
	{
		GameObject go = Host.Find(name);
		Assert.True(go != null, name + " is not on the screen");
		return go.GetComponent<T>();
	}

	public static void Tap(string name)
	{
		Assert.True(Host.Press(name), name + " is not on the screen");
		Engine.Frame();
		Engine.PointerUp();
		Engine.Frame();
	}

	/// <summary>What the game printed since the start, and forgets it.</summary>
	public static string Printed()
	{
		string text = Output.ToString();
		Output.GetStringBuilder().Clear();
		return text;
	}

	/// <summary>The texts shown under the named object, top to bottom of its tree.</summary>
	public static List<string> Texts(string under)
	{
		List<string> texts = new List<string>();
		Collect(Find(under).transform, texts);
		return texts;
	}

	private static void Collect(Transform t, List<string> texts)
	{
		ImageText text = t.GetComponent<ImageText>();
		if (text != null && t.gameObject.activeInHierarchy)
		{
			texts.Add(text.text);
		}
		foreach (Transform child in t)
		{
			Collect(child, texts);
		}
	}
}
