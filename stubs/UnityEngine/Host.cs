// The host's side of the Unity engine stand-in: what the engine's editor, player and physics do
// for the scripts (register and load scenes, step frames, feed keys, tilt, taps and trigger
// entries, keep the data folder, install the web request handler). Only the host calls these.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		public const float frameTime = 0.02f;
		public static string dataFolder = Path.GetTempPath();
		public static Func<string, Dictionary<string, string>, string> requestHandler;
		public static readonly List<string> log = new List<string>();
		public static bool echo;

		// A fresh engine: no scene, time zero, saved preferences from this folder.
		public static void Reset(string folder)
		{
			Engine.Unload();
			Time.time = 0;
			Time.timeScale = 1;
			Input.down.Clear();
			Input.up.Clear();
			Input.acceleration = Vector3.zero;
			UICamera.hoveredObject = null;
			PlayGameServices.Reset();
			log.Clear();
			dataFolder = folder;
			Directory.CreateDirectory(folder);
			PlayerPrefs.Open(folder);
		}

		public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }

		// Loads the scene at the end of one frame, as Application.LoadLevel does, and runs its first frame.
		public static void Load(string name)
		{
			Application.LoadLevel(name);
			Step();
			Step();
		}

		public static void Step() { Engine.Step(frameTime); }

		public static void Wait(float seconds)
		{
			for (float t = 0; t < seconds - 0.0001f; t += frameTime) Step();
		}

		// Marks a laid-out object as an asset: out of the scene, only for Instantiate.
		public static GameObject Prefab(GameObject go)
		{
			Engine.roots.Remove(go);
			go.isAsset = true;
			return go;
		}

		public static void Key(KeyCode key)
		{
			Input.down.Add(key);
			Step();
			Step();
		}

		public static void Tilt(float x) { Input.acceleration = new Vector3(x, 0, 0); }

		// A finger on the object: press, release, click, as NGUI's camera sends them.
		public static void Tap(GameObject go)
		{
			go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			Step();
		}

		// The physics' part: the collider walks into the trigger object.
		public static void Enter(Collider other, GameObject trigger)
		{
			other.transform.parent.position = trigger.transform.position;
			trigger.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
			Step();
		}
	}
}
