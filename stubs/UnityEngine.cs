// Stand-in for the Unity engine: only the members that the scripts in src/ call, plus what the
// example host sets (the screen, the press, the key), reads (the scene asked for, the page opened,
// quit) and calls (the coroutines' waits). Nothing is rendered or played: each draw, sound, spinner,
// URL, wait, scene load and quit writes a line to standard output, with rects in screen pixels after
// GUI.matrix.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
	public class Texture { public string name; }
	public class AudioClip { public string name; }
	public class GUIStyle { public string name; }

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum KeyCode { Escape }
	public enum AndroidActivityIndicatorStyle { Large }

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion { w = 1 };
	}

	public struct Matrix4x4 {
		// The rows that move a point: the fourth row of an affine matrix is always 0 0 0 1.
		public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23;

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) {
			Matrix4x4 m;
			m.m00 = (1 - 2 * (q.y * q.y + q.z * q.z)) * s.x; m.m01 = 2 * (q.x * q.y - q.z * q.w) * s.y; m.m02 = 2 * (q.x * q.z + q.y * q.w) * s.z; m.m03 = pos.x;
			m.m10 = 2 * (q.x * q.y + q.z * q.w) * s.x; m.m11 = (1 - 2 * (q.x * q.x + q.z * q.z)) * s.y; m.m12 = 2 * (q.y * q.z - q.x * q.w) * s.z; m.m13 = pos.y;
			m.m20 = 2 * (q.x * q.z - q.y * q.w) * s.x; m.m21 = 2 * (q.y * q.z + q.x * q.w) * s.y; m.m22 = (1 - 2 * (q.x * q.x + q.y * q.y)) * s.z; m.m23 = pos.z;
			return m;
		}

		public Vector3 MultiplyPoint3x4(Vector3 p) {
			return new Vector3(m00 * p.x + m01 * p.y + m02 * p.z + m03, m10 * p.x + m11 * p.y + m12 * p.z + m13, m20 * p.x + m21 * p.y + m22 * p.z + m23);
		}
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public bool Contains(Vector3 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2}, {3})", x, y, width, height);
		}
	}

	public static class GUI {
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));

		public static void DrawTexture(Rect position, Texture image) {
			Draw("draw " + image.name, position);
		}

		public static void Label(Rect position, string text, GUIStyle style) {
			Draw("label " + style.name + " \"" + text + "\"", position);
		}

		/// <summary>
		/// True when the frame's press lies inside the rect on screen; the first button that takes the
		/// press uses it up.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style) {
			Rect onScreen = Draw("button " + style.name, position);
			if (Input.press == null || !onScreen.Contains(Input.press.Value)) {
				return false;
			}
			Input.press = null;
			Console.WriteLine("pressed " + style.name);
			return true;
		}

		static Rect Draw(string what, Rect position) {
			Vector3 min = matrix.MultiplyPoint3x4(new Vector3(position.x, position.y, 0));
			Vector3 max = matrix.MultiplyPoint3x4(new Vector3(position.x + position.width, position.y + position.height, 0));
			Rect onScreen = new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
			Console.WriteLine(what + " " + onScreen);
			return onScreen;
		}
	}

	public static class Screen {
		public static int width = 1024, height = 768;
	}

	public static class Input {
		/// <summary>Set by the host for one frame: a press in screen pixels, and a key gone down.</summary>
		public static Vector3? press;
		public static KeyCode? keyDown;

		public static bool GetKeyDown(KeyCode key) {
			return keyDown == key;
		}
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key) {
			int value;
			return values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static void DeleteAll() {
			values.Clear();
		}
	}

	public class AudioSource {
		public void PlayOneShot(AudioClip clip) {
			Console.WriteLine("sound " + clip.name);
		}
	}

	public class MonoBehaviour {
		public readonly AudioSource audio = new AudioSource();
		/// <summary>The routines held by a wait, each with the time it ends, in seconds since this script started.</summary>
		readonly List<KeyValuePair<float, IEnumerator>> waiting = new List<KeyValuePair<float, IEnumerator>>();
		float clock;

		/// <summary>Runs the routine up to its first yield, which holds it until WaitOut.</summary>
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) {
				waiting.Add(new KeyValuePair<float, IEnumerator>(clock + ((WaitForSeconds)routine.Current).seconds, routine));
			}
		}

		/// <summary>
		/// For the host after a frame: lets the waits pass, the soonest first, and runs each routine on.
		/// A scene load asked for ends it, as the load destroys this script and its routines.
		/// </summary>
		public void WaitOut() {
			while (waiting.Count > 0 && Application.levelToLoad == null) {
				int soonest = 0;
				for (int i = 1; i < waiting.Count; i++) {
					if (waiting[i].Key < waiting[soonest].Key) {
						soonest = i;
					}
				}
				KeyValuePair<float, IEnumerator> next = waiting[soonest];
				waiting.RemoveAt(soonest);
				if (next.Key > clock) {
					Console.WriteLine("wait " + (next.Key - clock).ToString(CultureInfo.InvariantCulture));
					clock = next.Key;
				}
				StartCoroutine(next.Value);
			}
		}
	}

	public static class Handheld {
		static AndroidActivityIndicatorStyle style;

		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle value) {
			style = value;
		}

		public static void StartActivityIndicator() {
			Console.WriteLine("spinner " + style);
		}

		public static void StopActivityIndicator() {
			Console.WriteLine("spinner stopped");
		}
	}

	public static class Application {
		/// <summary>Read by the host after a frame: the scene asked for, the page opened, and whether quitting was asked.</summary>
		public static string levelToLoad, openedURL;
		public static bool quitting;

		public static void LoadLevel(string name) {
			levelToLoad = name;
			Console.WriteLine("load " + name);
		}

		public static void OpenURL(string url) {
			openedURL = url;
			Console.WriteLine("open " + url);
		}

		public static void Quit() {
			quitting = true;
			Console.WriteLine("quit");
		}
	}
}
