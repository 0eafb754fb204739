// A stand-in for the Unity engine (it is not the engine): the frame loop that the host runs,
// and the static services that the game reads (time, input, screen, scene loading, saved prefs, random, maths).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string method;
			public int frame;
			public float time;
		}

		internal static float step = 0.02f;
		internal static int frameCount;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Routine> invokes = new List<Routine>();

		// A new, empty scene at time 0.
		public static void Reset() {
			objects.Clear();
			routines.Clear();
			invokes.Clear();
			frameCount = 0;
			Time.time = 0;
			Time.deltaTime = step;
			Application.loadedLevelName = null;
			Input.Clear();
		}

		// The scene is loaded: Awake of every behaviour on an active object.
		public static void Load() {
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				Awake(b);
		}

		public static void Frame() {
			frameCount++;
			Time.deltaTime = step;
			Time.time += step;
			MonoBehaviour[] live = Live<MonoBehaviour>();
			foreach (MonoBehaviour b in live)
				Awake(b);
			foreach (MonoBehaviour b in live)
				if (!b.started) {
					b.started = true;
					Call(b, "Start", null);
				}
			foreach (MonoBehaviour b in live)
				Call(b, "Update", null);
			foreach (Routine r in routines.ToArray())
				if (frameCount >= r.frame && Time.time >= r.time) {
					routines.Remove(r);
					Step(r);
				}
			foreach (Routine r in invokes.ToArray())
				if (Time.time >= r.time) {
					invokes.Remove(r);
					if (!Call(r.owner, r.method, null))
						Console.Error.WriteLine("Trying to Invoke method: " + r.owner.GetType().Name + "." + r.method + " couldn't be called.");
				}
			GUI.BeginFrame();
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				Call(b, "OnGUI", null);
			Input.Clear();
		}

		public static void Run(float seconds) {
			for (float t = 0; t < seconds - step / 2; t += step)
				Frame();
		}

		// The enabled components of that type on the objects active in the hierarchy.
		internal static T[] Live<T>() where T : Component {
			return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().Where(c => c.enabled).ToArray();
		}

		static void Awake(MonoBehaviour b) {
			if (!b.awoken) {
				b.awoken = true;
				Call(b, "Awake", null);
			}
		}

		// Calls the behaviour's method of that name, with the value when it takes one; one that returns IEnumerator runs as a coroutine.
		internal static bool Call(MonoBehaviour b, string name, object value) {
			MethodInfo m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return false;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			IEnumerator routine = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null) as IEnumerator;
			if (routine != null)
				StartCoroutine(routine);
			return true;
		}

		internal static void StartCoroutine(IEnumerator body) {
			Step(new Routine { body = body });
		}

		// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds waits that long in game time.
		static void Step(Routine r) {
			if (!r.body.MoveNext())
				return;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = frameCount + 1;
			r.time = wait == null ? 0 : Time.time + wait.seconds;
			routines.Add(r);
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	// Fed by the host a frame at a time; cleared after each frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseButtonDown;
		public static KeyCode keyDown;
		public static Touch[] touches = new Touch[0];

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseButtonDown; }
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == keyDown; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		internal static void Clear() {
			mouseButtonDown = false;
			keyDown = KeyCode.None;
			touches = new Touch[0];
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Application
	{
		// The scene asked for last; no other scene is part of this project, so nothing else is loaded.
		public static string loadedLevelName;
		public static void LoadLevel(string name) { loadedLevelName = name; }
	}

	// Kept in a plain file, key=value a line: VEGAS_SLOTS_PREFS names it, else PlayerPrefs.txt in the working folder.
	public static class PlayerPrefs
	{
		static string Path { get { return Environment.GetEnvironmentVariable("VEGAS_SLOTS_PREFS") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, string> Read() {
			Dictionary<string, string> prefs = new Dictionary<string, string>();
			if (File.Exists(Path))
				foreach (string line in File.ReadAllLines(Path)) {
					int i = line.IndexOf('=');
					prefs[line.Substring(0, i)] = line.Substring(i + 1);
				}
			return prefs;
		}

		static void Write(string key, string value) {
			Dictionary<string, string> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(Path, prefs.Select(p => p.Key + "=" + p.Value));
		}

		static string Get(string key) {
			string value;
			return Read().TryGetValue(key, out value) ? value : "0";
		}

		public static bool HasKey(string key) { return Read().ContainsKey(key); }
		public static float GetFloat(string key) { return float.Parse(Get(key), CultureInfo.InvariantCulture); }
		public static int GetInt(string key) { return int.Parse(Get(key), CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Write(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetInt(string key, int value) { Write(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Write(key, value); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		static int seedValue;

		public static int seed {
			get { return seedValue; }
			set { seedValue = value; generator = new System.Random(value); }
		}
		public static float value { get { return (float)generator.NextDouble(); } }
		public static int Range(int min, int max) { return min < max ? generator.Next(min, max) : min; }
	}

	public static class Mathf
	{
		public static float MoveTowards(float current, float target, float maxDelta) {
			if (Math.Abs(target - current) <= maxDelta)
				return target;
			return current + Math.Sign(target - current) * maxDelta;
		}

		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
	}
}
