// Plays the Unity player's part on the stand-in engine: builds the scenes, steps 30 frames a
// second of game time and turns the commands of shared/JOBS.md into input and text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public class EnginePlayer
{
	public bool Done { get; private set; }

	/// <summary>
	/// Shows the splash, whose Start runs in the first frame, before the menu scene is built at its
	/// end; the second frame draws the menu.
	/// </summary>
	public EnginePlayer(string prefsFile)
	{
		Host.Start(Scenes.All(), prefsFile);
		Scenes.MakePrefabs();
		GameObject splash = new GameObject("AdunionIns");
		splash.AddComponent<AdunionIns>();
		UnityEngine.Object.DontDestroyOnLoad(splash);
		Application.LoadLevel(Scenes.Menu);
		Host.Step();
		Host.Step();
	}

	public void Run(float seconds)
	{
		int frames = (int)Math.Round(seconds * 30);
		for (int i = 0; i < frames && !Host.HasQuit; i++) Host.Step();
	}

	/// <summary>Carries out one command and returns what it prints.</summary>
	public string Do(string command)
	{
		string[] words = command.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		float x, y;
		switch (words[0])
		{
			case "screen":
				return Screen();
			case "world":
				return World();
			case "press":
				if (words.Length < 2) break;
				int n = 1;
				if (words.Length > 2 && !int.TryParse(words[2], out n)) break;
				foreach (GUIItem item in Host.Drawn)
				{
					if (item.kind != "button" || item.text != words[1] || --n > 0) continue;
					// The frame of the click, then one that draws what it led to.
					Host.Click(item.rect.x + item.rect.width / 2, item.rect.y + item.rect.height / 2);
					return After(2);
				}
				return "no button " + words[1] + " on screen\n";
			case "hold":
				if (words.Length < 3 || !Number(words[1], out x) || !Number(words[2], out y)) break;
				Host.Hold(x, y);
				return "";
			case "release":
				Host.Release();
				return "";
			case "key":
				KeyCode key;
				if (words.Length < 2 || !Enum.TryParse(words[1], out key)) return "no key " + (words.Length < 2 ? "" : words[1]) + "\n";
				Host.Key(key);
				return After(1);
			case "run":
				if (words.Length < 2 || !Number(words[1], out x)) break;
				return After(x * 30);
			case "quit":
				Done = true;
				return "";
		}
		return "unknown command: " + command.Trim() + "\n";
	}

	static bool Number(string word, out float value)
	{
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	string After(float frames)
	{
		Run(frames / 30);
		Done |= Host.HasQuit;
		return "";
	}

	static string Screen()
	{
		StringBuilder s = new StringBuilder();
		foreach (GUIItem item in Host.Drawn)
		{
			s.Append(item.kind).Append(' ').Append(item.text);
			if (item.background != null && item.background != item.text) s.Append(" [").Append(item.background).Append(']');
			if (item.disabled) s.Append(" (disabled)");
			s.Append('\n');
		}
		return s.ToString();
	}

	/// <summary>Each active object that is a root or carries a script or collider, and where the camera sees it.</summary>
	static string World()
	{
		StringBuilder s = new StringBuilder();
		Camera eye = Camera.main;
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			if (t.parent != null && t.GetComponent<MonoBehaviour>() == null && t.GetComponent<Collider>() == null) continue;
			if (t.GetComponent<Camera>() != null) continue;
			s.Append(t.name).Append(" [").Append(t.gameObject.tag).Append("] ");
			if (eye == null) s.Append("at ").Append(t.position);
			else
			{
				Vector3 p = eye.WorldToScreenPoint(t.position);
				if (p.z <= 0) s.Append("behind the camera");
				else s.AppendFormat(CultureInfo.InvariantCulture, "on screen {0:F0} {1:F0}", p.x, p.y);
			}
			s.Append('\n');
		}
		return s.ToString();
	}
}
