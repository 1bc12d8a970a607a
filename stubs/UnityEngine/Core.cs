// Stand-in for the engine (the host, not rebuilt): Time, Input, Application, PlayerPrefs (kept in a
// file under persistentDataPath), QualitySettings, Cursor, Debug and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;

		/// <summary>The frame's time step, scaled by timeScale (0 while paused).</summary>
		public static float deltaTime { get; internal set; }

		public static float time { get; internal set; }

		public static float timeScale
		{
			get { return scale; }
			set { scale = value < 0 ? 0 : value; }
		}
	}

	public enum KeyCode
	{
		None = 0, Return = 13, Escape = 27, A = 97, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, F5 = 286, F9 = 290
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>Input state for the current frame, set by the host before each frame.</summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> up = new HashSet<KeyCode>();
		internal static List<Touch> touches = new List<Touch>();

		public static bool GetKey(KeyCode key) { return held.Contains(key); }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		public static Vector3 mousePosition { get; internal set; }

		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		static string dataPath;

		/// <summary>Where saves and PlayerPrefs live; the host sets it.</summary>
		public static string persistentDataPath
		{
			get { return dataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".unity-standin"); }
			// Unlike Unity, whose persistentDataPath is read-only, this stub lets the host assign
			// the folder.
			set { dataPath = value; }
		}

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;

		public static string loadedLevelName { get; internal set; }

		/// <summary>Loads the scene at the end of this frame.</summary>
		public static void LoadLevel(string name) { Host.RequestLoad(name); }

		/// <summary>
		/// Unlike Unity, which returns an AsyncOperation and loads in the background, this stub
		/// returns nothing and queues the load exactly as LoadLevel does.
		/// </summary>
		public static void LoadLevelAsync(string name) { Host.RequestLoad(name); }

		public static void Quit() { Host.QuitRequested = true; }
	}

	/// <summary>Key/value settings written to a file under persistentDataPath on every change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null || loadedFrom != FilePath)
				{
					values = new Dictionary<string, string>();
					loadedFrom = FilePath;
					if (File.Exists(loadedFrom))
						foreach (string line in File.ReadAllLines(loadedFrom))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
						}
				}
				return values;
			}
		}

		/// <summary>
		/// Every set rewrites the whole file at once, whereas Unity keeps changes in memory until
		/// Save is called or the application quits.
		/// </summary>
		static void Set(string key, string value) { Values[key] = value; Save(); }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			var lines = new List<string>();
			foreach (var pair in Values) lines.Add(Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(pair.Value));
			File.WriteAllLines(FilePath, lines);
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteAll() { Values.Clear(); Save(); }

		public static void SetInt(string key, int value) { Set(key, value.ToString()); }

		/// <summary>
		/// Values are stored as text, so GetInt also parses a number saved with SetString; Unity
		/// keeps the stored type and returns the fallback on a mismatch.
		/// </summary>
		public static int GetInt(string key, int fallback = 0) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : fallback; }

		public static void SetFloat(string key, float value) { Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }

		public static float GetFloat(string key, float fallback = 0) { return Values.TryGetValue(key, out string v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : fallback; }

		public static void SetString(string key, string value) { Set(key, value); }

		public static string GetString(string key, string fallback = "") { return Values.TryGetValue(key, out string v) ? v : fallback; }
	}

	public static class QualitySettings
	{
		static int level = 3;

		public static string[] names { get; } = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };

		public static int GetQualityLevel() { return level; }

		public static void SetQualityLevel(int index) { level = Math.Max(0, Math.Min(names.Length - 1, index)); }

		public static void IncreaseLevel() { SetQualityLevel(level + 1); }

		public static void DecreaseLevel() { SetQualityLevel(level - 1); }
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}

	public static class Debug
	{
		/// <summary>
		/// Messages go to Host.Log instead of a console.
		/// </summary>
		public static void Log(object message) { Host.Log.Add(message == null ? "Null" : message.ToString()); }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	/// <summary>
	/// These constructors drop their arguments, whereas Unity's TextAreaAttribute,
	/// TooltipAttribute, HeaderAttribute and AddComponentMenu keep them in public members.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute(int minLines, int maxLines) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
