/*
 * The example host: does Unity's part on the stand-in engine. It loads scene 0, runs a second of
 * frames, then reads one command a line from standard input until the input ends or the game quits.
 * The first argument, when given, is the path of the saved-data file.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// One simulated frame at 60 frames per second. Each command that moves time forward steps the
	/// engine by this amount.
	/// </summary>
	const float Frame = 1f / 60f;

	public static void Main(string[] args)
	{
		// This is set before the first scene loads, so any PlayerPrefs read while scene 0 is built
		// uses this file.
		Engine.PrefsPath = args.Length > 0 ? args[0] : "player.prefs";
		Scenes.Register();
		Engine.Load(0);
		Wait(1);
		string line;
		// Reading stops at the end of input or once the game has quit. The quit flag is checked
		// before each line is read, so no command runs after a quit.
		while (!Engine.QuitCalled && (line = Console.ReadLine()) != null)
		{
			// Runs of spaces give no empty words, so "key  Space" still has two words. A line of
			// only spaces gives none and is skipped.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			// Only bad-input exceptions are caught and echoed after a question mark. For example,
			// "wait" with no number throws IndexOutOfRangeException here. Any other exception ends
			// Main.
			try { Run(words); }
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is InvalidCastException)
			{
				Console.WriteLine("? " + line);
			}
		}
		if (Engine.QuitCalled) Console.WriteLine("[quit]");
	}

	static void Wait(float seconds)
	{
		// The time is rounded to whole frames: 0.5 seconds is 30 frames, and 0.01 seconds is 0.6,
		// which rounds to 1. The loop also stops early once a frame makes the game quit.
		for (int i = 0; i < Math.Round(seconds / Frame) && !Engine.QuitCalled; i++) Engine.Frame(Frame);
	}

	/// <summary>
	/// A missing object becomes an ArgumentException, so Main reports the line instead of failing
	/// later on null.
	/// </summary>
	static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException(name);

	/// <summary>
	/// The invariant culture makes "0.5" parse the same way whatever the machine's locale.
	/// </summary>
	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	static void Run(string[] w)
	{
		switch (w[0])
		{
			case "wait": Wait(Number(w[1])); break;
			case "key":
				// A tap: the press and the release each get their own frame.
				Engine.Press(Enum.Parse<KeyCode>(w[1]));
				Engine.Frame(Frame);
				Engine.Release(Enum.Parse<KeyCode>(w[1]));
				Engine.Frame(Frame);
				break;
			// Hold and release advance no frame; a later wait or key lets scripts see the change.
			case "hold": Engine.Press(Enum.Parse<KeyCode>(w[1])); break;
			case "release": Engine.Release(Enum.Parse<KeyCode>(w[1])); break;
			case "mouse": Engine.MousePosition = new Vector3(Number(w[1]), Number(w[2]), 0); break;
			case "send":
				// The argument depends on the word count. Six words send a Vector3, four send one
				// float, and three send null. Five words read w[5] past the end and are reported
				// as bad input.
				Find(w[1]).SendMessage(w[2], w.Length > 4 ? new Vector3(Number(w[3]), Number(w[4]), Number(w[5])) : w.Length > 3 ? Number(w[3]) : null);
				break;
			case "enter":
			// The contact is between the two named objects; the first word chooses entry or exit.
			case "exit": Engine.Contact(Find(w[1]), Find(w[2]), w[0] == "enter"); break;
			case "load":
				// A number loads by build index, and anything else loads by name. One frame then
				// passes in the new scene.
				if (int.TryParse(w[1], out int index)) Application.LoadLevel(index);
				else Application.LoadLevel(w[1]);
				Engine.Frame(Frame);
				break;
			case "show":
				Console.WriteLine(Application.loadedLevelName);
				foreach (GameObject root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject)) Show(root, 1);
				break;
			case "look": Look(Find(w[1])); break;
			default: throw new ArgumentException(w[0]);
		}
	}

	static void Show(GameObject go, int depth)
	{
		if (!go.activeInHierarchy) return;
		// Only the first of label, slider or button found is shown, in that order. An object with
		// none of them prints only its name.
		string state = go.GetComponent<UILabel>() is UILabel label ? " \"" + label.text + "\""
			: go.GetComponent<UISlider>() is UISlider slider ? " = " + slider.value
			: go.GetComponent<UIButton>() is UIButton button ? (button.isEnabled ? " [enabled]" : " [disabled]") : "";
		// Indentation is two spaces per level, so roots at depth 1 get two spaces.
		Console.WriteLine(new string(' ', depth * 2) + go.name + state);
		foreach (Transform child in go.transform) Show(child.gameObject, depth + 1);
	}

	/// <summary>
	/// These are the types printed straight through ToString. References and arrays are left out,
	/// except Material fields, which Look allows separately.
	/// </summary>
	static bool Plain(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Vector3) || t == typeof(Vector2) || t == typeof(Color);

	static void Look(GameObject go)
	{
		Transform t = go.transform;
		Console.WriteLine($"{go.name} active={go.activeInHierarchy} position={t.position} rotation={t.eulerAngles} scale={t.localScale} tag={go.tag}");
		foreach (Component c in go.GetComponents<Component>())
		{
			Type type = c.GetType();
			// A renderer's material shows from its shared field: reading `material` would make a copy.
			var fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => Plain(f.FieldType) || f.FieldType == typeof(Material))
				.Select(f => f.Name + "=" + (f.GetValue(c) switch { Material m => m.name + " offset=" + m.mainTextureOffset, var v => v }));
			// Members declared on Component and Object are dropped, and so are indexers, since
			// GetValue would need an index for them.
			var props = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
				.Where(p => Plain(p.PropertyType) && p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object) && p.GetIndexParameters().Length == 0)
				.Select(p => p.Name + "=" + p.GetValue(c));
			// Each component gets one line, with its fields before its properties.
			Console.WriteLine("  " + type.Name + ": " + string.Join(" ", fields.Concat(props)));
		}
	}
}
