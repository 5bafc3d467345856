// The start: a console host that plays the game on the engine stand-in from typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
	public const string Help = "commands: click <button name> | tap <x> <y> | drag <x> <y> <x> <y> ... | wait <seconds> | show | quit";

	public static void Main() {
		Scenes.Register();
		Begin();
		Console.WriteLine(Help);
		string line;
		while ((line = Console.ReadLine()) != null && Run(line)) { }
	}

	/// <summary>Loads the first scene of the build list and plays its first frame.</summary>
	public static void Begin() {
		SceneManager.LoadScene("00_start");
		Engine.Frame();
		Engine.Frame();
	}

	public static bool Run(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault()) {
			case "click":
				if (!EventSystem.Click(string.Join(" ", words.Skip(1)))) {
					Console.WriteLine("no active, clickable button of that name");
				}
				// The click's frame, and the first frame of a scene that it loads.
				Engine.Frame();
				Engine.Frame();
				break;
			case "tap":
			case "drag":
				Drag(words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).Chunk(2).Select(p => new Vector3(p[0], p[1])).ToArray());
				break;
			case "wait":
				Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "show":
				Show();
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine(Help);
				break;
		}
		return true;
	}

	/// <summary>The pointer presses at the first world point, moves through the others and is
	/// released at the last, a frame each; a tap is a drag of one point.</summary>
	public static void Drag(params Vector3[] points) {
		Camera camera = Camera.main;
		if (camera == null || points.Length == 0) {
			Console.WriteLine("nothing to tap here");
			return;
		}
		for (int i = 0; i <= points.Length; i++) {
			Input.mousePosition = camera.WorldToScreenPoint(points[Math.Min(i, points.Length - 1)]);
			Input.mouseDown = i == 0;
			Input.mouseHeld = i < points.Length;
			Input.mouseUp = i == points.Length;
			Engine.Frame();
		}
		Input.mouseUp = false;
	}

	public static void Wait(float seconds) {
		for (int frame = 0; frame < Math.Round(seconds / 0.02f); frame++) {
			Engine.Frame();
		}
	}

	/// <summary>The active objects with their positions, texts, art and sounds.</summary>
	public static void Show() {
		Console.WriteLine($"scene {SceneManager.GetActiveScene().name}, time {Time.time:0.00}, time scale {Time.timeScale}");
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>()) {
			string line = "  " + t.gameObject.name + " " + (Vector2)t.position;
			if (t.GetComponent<Text>() is Text text) line += " \"" + text.text + "\"";
			if (t.GetComponent<Button>() is Button button && !button.interactable) line += " [not interactable]";
			if (t.GetComponent<Image>() is Image image) line += " image " + image.color;
			if (t.GetComponent<SpriteRenderer>() is SpriteRenderer sprite) line += " sprite " + sprite.sprite + " " + sprite.color;
			if (t.GetComponent<AudioSource>() is AudioSource audio && audio.isPlaying) line += $" playing {audio.clip} at volume {audio.volume}";
			Console.WriteLine(line);
		}
	}
}
