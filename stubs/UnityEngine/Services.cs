// Stand-in for Unity's static services (PlayerPrefs, Application, Input, Screen, SystemInfo,
// QualitySettings, Resources, Time, Debug) and its web and coroutine types (WWW, WWWForm,
// WaitForSeconds, Coroutine). Saved preferences go to a file in the host's data folder; web
// requests go to the request handler that the host installs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		internal static void Open(string folder)
		{
			file = Path.Combine(folder, "PlayerPrefs.json");
			values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static string GetString(string key) { string v; return values.TryGetValue(key, out v) && v.StartsWith("s:") ? v.Substring(2) : string.Empty; }
		public static int GetInt(string key) { string v; return values.TryGetValue(key, out v) && v.StartsWith("i:") ? int.Parse(v.Substring(2)) : 0; }
		public static void SetString(string key, string value) { Set(key, "s:" + value); }
		public static void SetInt(string key, int value) { Set(key, "i:" + value); }

		static void Set(string key, string value)
		{
			values[key] = value;
			// Writes the file on every set; Unity keeps changes in memory until PlayerPrefs.Save
			// or quit.
			if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(values));
		}
	}

	public static class Application
	{
		const string blankPng = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=";

		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static string persistentDataPath { get { return Host.dataFolder; } }

		public static void LoadLevel(string name)
		{
			if (Engine.scenes.ContainsKey(name)) Engine.pendingLevel = name;
			else Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
		}

		/// <summary>
		/// Only logs the address; Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		// Writes a blank placeholder picture under that name.
		public static void CaptureScreenshot(string filename) { File.WriteAllBytes(Path.Combine(Host.dataFolder, filename), Convert.FromBase64String(blankPng)); }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		public static Vector3 acceleration { get; internal set; }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		/// <summary>
		/// Reads the same set as GetKeyDown, so a held key counts as held for one frame only; in
		/// Unity GetKey stays true every frame the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		// A key is down and held for one frame, then up for the next.
		internal static void EndFrame()
		{
			up.Clear();
			up.UnionWith(down);
			down.Clear();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes; Unity reports the actual screen.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier {
			get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + Environment.UserName))).ToLowerInvariant(); }
		}
	}

	public static class QualitySettings
	{
		static int level = 2;
		public static void SetQualityLevel(int index) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public static class Resources
	{
		// Files under the host's Resources folder, by name without extension.
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			bool found = Directory.Exists(folder) && Directory.GetFiles(folder, path + ".*").Any();
			// Any file with that name gives a Texture2D, whatever its type; Unity returns the
			// asset as its own type.
			return found ? new Texture2D { name = path } : null;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Debug
	{
		public static void Log(object message) { Write(message); }
		public static void LogError(object message) { Write("ERROR: " + message); }

		static void Write(object message)
		{
			Host.log.Add(message + string.Empty);
			if (Host.echo) Console.WriteLine(message);
		}
	}

	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
		public void AddField(string fieldName, int i) { fields[fieldName] = i.ToString(); }
	}

	// A request is answered at once by the host's request handler; a null answer is a missing page.
	public class WWW
	{
		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			Func<string, Dictionary<string, string>, string> handler = Host.requestHandler;
			text = handler == null ? null : handler(url, form == null ? new Dictionary<string, string>() : form.fields);
			if (handler == null) error = "Couldn't connect to host";
			else if (text == null) error = "404 Not Found";
			text = text ?? string.Empty;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal int frame;
		internal float until;
		internal bool done;
	}
}
