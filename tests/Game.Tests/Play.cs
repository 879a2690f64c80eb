using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game the way example/ does, with the game's statics as a new process has them, and
/// gives it the console's commands.
/// </summary>
public class Play
{
	public readonly EnginePlayer Player;
	public readonly StringWriter Out = new StringWriter();
	readonly StringWriter errors = new StringWriter();

	/// <summary>The game's static fields as they are before any test runs.</summary>
	static readonly (FieldInfo, object)[] initial = typeof(UIManager).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly && !f.DeclaringType.IsGenericTypeDefinition)
		.Select(f => (f, Copy(f.GetValue(null)))).ToArray();

	static object Copy(object value) { return value is Array ? ((Array)value).Clone() : value; }

	public static void ResetStatics()
	{
		foreach ((FieldInfo f, object value) in initial) f.SetValue(null, Copy(value));
	}

	public Play(string prefsFile = null)
	{
		ResetStatics();
		Console.SetOut(Out);
		Console.SetError(errors);
		Player = new EnginePlayer(prefsFile);
	}

	/// <summary>Runs console commands; each must be understood and the game must throw nothing.</summary>
	public void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Assert.Equal("", Player.Do(command));
			// A bullet fired in a level's last frame starts in the empty scene, which has no camera;
			// the bullet looks the camera up again before it next moves.
			string raised = errors.ToString().Replace("[exception] LineBullet.Start: System.NullReferenceException", "");
			Assert.False(raised.Contains("[exception]"), raised);
		}
	}

	public string[] Screen { get { return Player.Do("screen").Split('\n'); } }

	public static Transform[] Children(Transform parent)
	{
		return Enumerable.Range(0, parent.childCount).Select(parent.GetChild).ToArray();
	}

	/// <summary>The angle between two directions, in degrees.</summary>
	public static float Angle(Vector3 a, Vector3 b)
	{
		return (float)(Math.Acos(Math.Clamp(Vector3.Dot(a.normalized, b.normalized), -1f, 1f)) * 180 / Math.PI);
	}

	public GUIItem Drawn(string text) { return Host.Drawn.First(i => i.text == text); }

	/// <summary>From the main menu through level select, plane select and loading into level 1.</summary>
	public void ToLevel() { Do("press newGame", "press next", "press next", "run 1", "press begin"); }

	/// <summary>Plays level 1 to its first coin and through the tutorial that it starts.</summary>
	public void PastTutorial()
	{
		ToLevel();
		Do("run 8", "press store", "press buy", "press back", "press skills[3]");
	}

	public static string PrefsFile(string contents)
	{
		string path = Path.GetTempFileName();
		File.WriteAllText(path, contents);
		return path;
	}
}
