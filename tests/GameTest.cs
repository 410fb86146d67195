/*
 * Base class for the game tests. Its constructor sends console output into a buffer that tests
 * search, resets the engine and the game's static fields, points saved data at a temporary file
 * for this test and seeds the random generator with 7. The helpers drive the engine at 60 frames a
 * second and look objects up by name or tag. Active is true whenever a lookup by name finds an
 * object. Dispose puts the console back, deletes the file and fails the test if the engine
 * recorded any error.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test: a reset engine, fresh statics, an empty saved-data file of its own, the example's scenes.</summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter output = new StringWriter();
	/// <summary>
	/// The file name is random and belongs to this test instance; Restart keeps it, which lets a
	/// test check data that outlives a simulated restart.
	/// </summary>
	protected readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

	protected GameTest()
	{
		Console.SetOut(output);
		Restart();
		UnityEngine.Random.InitState(7);
	}

	/// <summary>A fresh program run on the same saved data.</summary>
	protected void Restart()
	{
		Engine.Reset();
		// Every static field in the assembly that holds VehicleController, unless it is const or
		// readonly, goes back to its type's default (0, false or null), so globals set by an
		// earlier test or run don't leak in.
		foreach (FieldInfo f in typeof(VehicleController).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
			if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		// The path is set after the engine and static reset, so the same file is reused by each
		// Restart in a test.
		Engine.PrefsPath = prefs;
		Scenes.Register();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
		Assert.Empty(Engine.Errors);
	}

	protected static void Run(float seconds)
	{
		// The frame count is seconds times 60, rounded: Run(0.05f) gives 3 frames, Run(3.3f) gives
		// 198, and Run(0.02f) rounds 1.2 down to 1 frame.
		for (int i = 0; i < Math.Round(seconds * 60); i++) Engine.Frame(1f / 60f);
	}

	/// <summary>From the splash to the main menu, as the program starts.</summary>
	protected static void Start()
	{
		Engine.Load(0);
		Run(0.1f);
	}

	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Run(0.05f);
	}

	/// <summary>A level after its countdown, with the race started.</summary>
	protected static void Race(int level = 1)
	{
		Start();
		Load("Level" + level);
		Run(3.3f);
	}

	protected static void Key(KeyCode key)
	{
		// The key is held for one frame and released for the next, so each call advances the game
		// by two frames (1/30 s).
		Engine.Press(key);
		Engine.Frame(1f / 60f);
		Engine.Release(key);
		Engine.Frame(1f / 60f);
	}

	protected static GameObject Find(string name) => GameObject.Find(name);
	protected static T Get<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();
	protected static bool Active(string name) => GameObject.Find(name) != null;
	protected static string Text(string name) => Get<UILabel>(name).text;
	protected static void Send(string name, string method, object value = null) => Find(name).SendMessage(method, value);
	protected static void Enter(string a, string b) => Engine.Contact(Find(a), Find(b), true);
	protected static PlayerPrefsData Data => GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>();
	protected static SoundEffects Sound => GameObject.FindGameObjectWithTag("Sound").GetComponent<SoundEffects>();
	protected static InGameScript Game => GameObject.FindGameObjectWithTag("GameController").GetComponent<InGameScript>();
	protected static VehicleController Player => GameObject.FindGameObjectWithTag("Player").GetComponent<VehicleController>();
	/// <summary>
	/// This reads a non-public instance or static field by reflection; a wrong field name makes
	/// GetField return null, and GetValue then throws.
	/// </summary>
	protected static T Private<T>(object target, string field) =>
		(T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic).GetValue(target);
}
