// Stand-in for the Unity engine: time, input, application, saved preferences, logging and attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		static float frameDelta;
		internal static bool inFixed;
		public static float time;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float unscaledDeltaTime { get; internal set; }
		public static float deltaTime { get => inFixed ? fixedDeltaTime : frameDelta; internal set => frameDelta = value; }
		internal static void Reset() { frameDelta = time = unscaledDeltaTime = 0; timeScale = 1; inFixed = false; }
	}

	/// <summary>
	/// Only these keys exist here, and their numbers differ from Unity's, where Space is 32 and A
	/// is 97.
	/// </summary>
	public enum KeyCode
	{
		None, Space, Escape, Return, UpArrow, DownArrow, LeftArrow, RightArrow,
		A, B, C, D, J, K, L, R, S, W, X, Z, Keypad1, Keypad2, Keypad3
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		internal static void Press(KeyCode key) { if (held.Add(key)) down.Add(key); }
		internal static void Release(KeyCode key) { if (held.Remove(key)) up.Add(key); }
		internal static void EndFrame() { down.Clear(); up.Clear(); }
		internal static void Reset() { held.Clear(); EndFrame(); mousePosition = Vector3.zero; }
	}

	public static class Application
	{
		public static int loadedLevel => Engine.loadedScene;
		public static string loadedLevelName => Engine.SceneName(Engine.loadedScene);
		public static void LoadLevel(int index) => Engine.Load(index);
		public static void LoadLevel(string name) => Engine.Load(Engine.SceneIndex(name));
		/// <summary>
		/// Only sets Engine.QuitCalled here, and frames and scripts go on; a Unity player shuts
		/// down.
		/// </summary>
		public static void Quit() { Engine.QuitCalled = true; }
	}

	/// <summary>Saved values in a plain text file, one "key TAB value" a line.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(Engine.PrefsPath))
					foreach (string[] parts in File.ReadAllLines(Engine.PrefsPath).Select(l => l.Split('\t', 2)).Where(p => p.Length == 2))
						values[parts[0]] = parts[1];
				return values;
			}
		}

		static string Get(string key) => Values.TryGetValue(key, out string v) ? v : null;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => Get(key) is string v ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Get(key) is string v ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Get(key) ?? defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);
		public static void SetFloat(string key, float value) => Values[key] = value.ToString("R", CultureInfo.InvariantCulture);
		public static void SetString(string key, string value) => Values[key] = value;
		public static void Save() => File.WriteAllLines(Engine.PrefsPath, Values.Select(p => p.Key + "\t" + p.Value));
		internal static void Reset() => values = null;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		/// <summary>
		/// Draws nothing here; Unity shows the line in the editor's Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		internal float until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		/// <summary>
		/// Both bounds are dropped here; Unity keeps them in the attribute's min and max fields.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}

namespace UnityEngine.SocialPlatforms
{
	/// <summary>Nothing of this namespace is used; two scripts only import it.</summary>
	public interface ISocialPlatform { }
}
