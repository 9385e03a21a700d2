using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on the example's scenes with empty saved preferences, an empty server and the
// game's statics as at launch.
public abstract class GameTest : IDisposable
{
	protected readonly GameServers server = new GameServers();
	readonly string folder = Path.Combine(Path.GetTempPath(), "horse-jumping-test-" + Guid.NewGuid().ToString("N"));

	// The game's statics as the first test finds them, at launch.
	static readonly Dictionary<FieldInfo, object> launch = new[] { typeof(BBStaticVariable), typeof(BBStaticVariableTorneo) }
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public)).Where(f => !f.IsLiteral).ToDictionary(f => f, f => f.GetValue(null));

	protected GameTest()
	{
		Host.Reset(folder);
		foreach (KeyValuePair<FieldInfo, object> f in launch) f.Key.SetValue(null, f.Value);
		Host.requestHandler = server.Answer;
		Scenes.Register();
	}

	public void Dispose() { Directory.Delete(folder, true); }

	protected static void Do(params string[] commands) { foreach (string c in commands) Program.Run(c); }
	protected static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }
	protected static bool Shown(string name) { return GameObject.Find(name) != null; }
	protected static BBNewHorseController Horse() { return GameObject.FindGameObjectWithTag("Player").GetComponent<BBNewHorseController>(); }
	protected static bool Logged(string start) { return Host.log.Any(m => m.StartsWith(start)); }
	protected string Uid { get { return PlayerPrefs.GetString("MY_UNIQUE_IDENTIFIER"); } }

	// The menu with a nickname, then a level button and a course button, up to the level scene.
	protected static void ToCourse(string level, int course, string nick = "Alice")
	{
		PlayerPrefs.SetString("PlayerNickName", nick);
		Do("load MainMenu", "click " + level, "click " + course, "wait 0.1");
	}

	// From the level scene: start button and start trigger.
	protected static void Begin() { Do("wait 6", "click ButtonSTART_RACE", "enter StartTrigger"); }

	// Every control jumped in order (or the ones given), the seconds, then the finish.
	protected static void Finish(int course, float seconds, params int[] controls)
	{
		foreach (int k in controls.Length > 0 ? controls : Enumerable.Range(1, Scenes.ControlsOf(course)).ToArray())
			Do("key Space", "enter control_" + k);
		Do("wait " + seconds, "enter FinishTrigger", "wait 3");
	}

	protected static void Ride(int course, float seconds) { Begin(); Finish(course, seconds); }
}
