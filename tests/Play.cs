using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh, as a new start of the host would, and plays it
/// through the host's commands; what the game prints is kept in Output.</summary>
public abstract class Play : IDisposable {
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	static Play() {
		Scenes.Register();
	}

	protected Play() {
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		FB.LogOut();
		UnityEngine.Random.InitState(7);
		foreach (string setting in new[] { "STORE_CATALOG", "FB_GRAPH_FILE", "PLAYER_PREFS_FILE" }) {
			Environment.SetEnvironmentVariable(setting, null);
		}
		Environment.SetEnvironmentVariable("LANG", "C.UTF-8");
		Console.SetOut(output);
	}

	public void Dispose() => Console.SetOut(console);

	protected string Output => output.ToString();
	protected static void Start() => Program.Begin();
	protected static void Run(params string[] commands) => Array.ForEach(commands, command => Program.Run(command));
	protected static GameObject Find(string name) => GameObject.Find(name);
	protected static string Text(string name) => Find(name).GetComponent<Text>().text;
	protected static string Scene => SceneManager.GetActiveScene().name;
	protected static T One<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
	protected static Boat[] Boats => UnityEngine.Object.FindObjectsOfType<Boat>();

	protected static string TempFile(string text) {
		string path = Path.GetTempFileName();
		File.WriteAllText(path, text);
		return path;
	}

	/// <summary>From the start scene to the island's level, its help window closed.</summary>
	protected static void PlayIsland(int island) => Run("click ShowIslands", "click Island " + island, "click CloseHelpWindow");

	/// <summary>Runs frames until the condition holds, for at most the given game seconds.</summary>
	protected static bool Until(Func<bool> condition, float seconds = 60f) {
		for (float end = Time.time + seconds; !condition() && Time.time < end;) {
			Engine.Frame();
		}
		return condition();
	}

	protected static void Drag(params Vector3[] points) => Program.Drag(points);

	/// <summary>Waits for two boats and draws each a path to where the other is.</summary>
	protected static Boat[] DriveTwoBoatsTogether() {
		Assert.True(Until(() => Boats.Length == 2));
		Boat[] boats = Boats;
		Vector3 first = boats[0].transform.position, second = boats[1].transform.position;
		Drag(first, second);
		Drag(boats[1].transform.position, first);
		return boats;
	}

	protected static object Private(object target, string name, params object[] args) {
		BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
		return args.Length == 0 ? target.GetType().GetField(name, flags).GetValue(target) : target.GetType().GetMethod(name, flags).Invoke(target, args);
	}
}
