// The host: plays the Unity engine's part for the game's scripts on the stand-ins. It installs the
// game-servers stand-in as the web's request handler, loads MainMenu and turns the commands typed
// on standard input, one a line, into taps, keys, tilt, trigger entries and time.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public const string Commands = "click NAME | send NAME METHOD [TEXT] | key NAME | tilt X | enter NAME | wait SECONDS | pref KEY VALUE [int] | load SCENE | show | quit";

	public static void Main(string[] args)
	{
		Host.Reset(Path.Combine(AppContext.BaseDirectory, "data"));
		Host.echo = args.Contains("--log");
		Host.requestHandler = new GameServers().Answer;
		Scenes.Register();
		Host.Load("MainMenu");
		Console.WriteLine("Scene MainMenu. Commands: " + Commands);
		for (string line = Console.ReadLine(); line != null && line.Trim() != "quit"; line = Console.ReadLine()) {
			int seen = Host.log.Count;
			string scene = Application.loadedLevelName;
			try {
				Console.Write(Run(line));
			} catch (Exception e) {
				Console.WriteLine(e.Message);
			}
			// Without --log, only what a player would notice: errors, opened pages, Play Games.
			if (!Host.echo)
				foreach (string message in Host.log.Skip(seen).Where(m => m.StartsWith("ERROR") || m.StartsWith("OpenURL") || m.StartsWith("PlayGameServices")))
					Console.WriteLine(message.Split('\n')[0]);
			if (scene != Application.loadedLevelName) Console.WriteLine("Scene " + Application.loadedLevelName);
		}
	}

	static GameObject Active(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) throw new ArgumentException("No active object " + name);
		return go;
	}

	// Runs one command; returns what it prints.
	public static string Run(string line)
	{
		string[] w = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
		switch (w.Length == 0 ? string.Empty : w[0]) {
		case "click":
			Host.Tap(Active(w[1]));
			break;
		case "send":
			// A scene-wired widget tells the scene's receiver: its text, or itself.
			GameObject widget = Active(w[1]);
			object value = w.Length > 3 ? (object)w[3] : widget;
			GameObject.FindGameObjectWithTag("GameController").SendMessage(w[2], value, SendMessageOptions.DontRequireReceiver);
			Host.Step();
			break;
		case "key":
			Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
			break;
		case "tilt":
			Host.Tilt(float.Parse(w[1], CultureInfo.InvariantCulture));
			Host.Step();
			break;
		case "enter":
			Host.Enter(GameObject.FindGameObjectWithTag("PlayerTrigger").GetComponent<Collider>(), Active(w[1]));
			break;
		case "wait":
			Host.Wait(float.Parse(w[1], CultureInfo.InvariantCulture));
			break;
		case "pref":
			string prefValue = w.Length > 2 ? line.Trim().Split(' ', 3)[2] : string.Empty;
			if (w.Length > 3 && w[3] == "int") PlayerPrefs.SetInt(w[1], int.Parse(w[2]));
			else PlayerPrefs.SetString(w[1], prefValue);
			break;
		case "load":
			Host.Load(w[1]);
			break;
		case "show":
			return Show();
		default:
			return "Commands: " + Commands + "\n";
		}
		return string.Empty;
	}

	// The active labels with their text, the buttons, and the ridden horse.
	public static string Show()
	{
		string text = string.Empty;
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.text != string.Empty))
			text += label.name + ": " + label.text.Replace("\n", " / ").Replace("\r", string.Empty) + "\n";
		text += "Buttons: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType<BBUIButtonMessage>().Select(b => b.name).Distinct()) + "\n";
		GameObject horse = GameObject.FindGameObjectWithTag("Player");
		if (horse != null) {
			BBNewHorseController rider = horse.GetComponent<BBNewHorseController>();
			text += "Horse " + horse.name + " at " + horse.transform.position + ", " + rider.horseState + (rider.isJumping ? ", jumping" : string.Empty) + "\n";
		}
		return text;
	}
}
