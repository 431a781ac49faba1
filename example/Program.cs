// The example: plays the Unity player's part for the two scenes of src/, on the engine stand-in in
// stubs/. Start: dotnet run --project example [-- WIDTH HEIGHT]; then type commands, one a line.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Loads scenes and runs frames as the Unity player does: one script a scene, its inspector fields
/// filled with blank placeholders, Awake and Start, then Update and OnGUI once a frame. After a frame,
/// a page opened pauses the game and the user comes straight back, and the coroutines' waits pass.
/// </summary>
public class Player {
	static readonly Dictionary<string, Type> scenes = new Dictionary<string, Type> {
		{ "MainMenu", typeof(Menu_GUI) },
		{ "Levels", typeof(LevelSelect) }
	};
	MonoBehaviour script;
	/// <summary>False once quitting was asked or a scene of no script here (a gameplay level) loaded.</summary>
	public bool running = true;

	public void Load(string scene) {
		Console.WriteLine("scene " + scene);
		Type type;
		if (!scenes.TryGetValue(scene, out type)) {
			running = false;
			return;
		}
		script = (MonoBehaviour)Activator.CreateInstance(type);
		foreach (FieldInfo field in type.GetFields()) {
			if (field.FieldType == typeof(Texture) || field.FieldType == typeof(GUIStyle) || field.FieldType == typeof(AudioClip)) {
				object blank = Activator.CreateInstance(field.FieldType);
				field.FieldType.GetField("name").SetValue(blank, field.Name);
				field.SetValue(script, blank);
			}
		}
		Call("Awake");
		Call("Start");
		Frame(null, null);
	}

	/// <summary>One frame with this press or key; a scene asked for during it loads after it.</summary>
	public void Frame(Vector3? press, KeyCode? key) {
		Input.press = press;
		Input.keyDown = key;
		Call("Update");
		Call("OnGUI");
		Input.press = null;
		Input.keyDown = null;
		if (Application.openedURL != null) {
			Application.openedURL = null;
			Call("OnApplicationPause", true);
			Call("OnApplicationPause", false);
		}
		script.WaitOut();
		string next = Application.levelToLoad;
		Application.levelToLoad = null;
		if (Application.quitting) {
			running = false;
		} else if (next != null) {
			Load(next);
		}
	}

	/// <summary>click X Y, back or set KEY N, each followed by one frame.</summary>
	public void Command(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int x, y;
		if (words.Length == 3 && words[0] == "click" && int.TryParse(words[1], out x) && int.TryParse(words[2], out y)) {
			Frame(new Vector3(x, y, 0), null);
		} else if (words.Length == 1 && words[0] == "back") {
			Frame(null, KeyCode.Escape);
		} else if (words.Length == 3 && words[0] == "set" && int.TryParse(words[2], out x)) {
			PlayerPrefs.SetInt(words[1], x);
			Frame(null, null);
		} else {
			Console.WriteLine("unknown command: " + line);
		}
	}

	void Call(string method, params object[] arguments) {
		MethodInfo found = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (found != null) {
			found.Invoke(script, arguments);
		}
	}
}

public static class Program {
	public static void Main(string[] args) {
		if (args.Length == 2) {
			Screen.width = int.Parse(args[0]);
			Screen.height = int.Parse(args[1]);
		}
		Player player = new Player();
		player.Load("MainMenu");
		string line;
		while (player.running && (line = Console.ReadLine()) != null) {
			player.Command(line);
		}
	}
}
