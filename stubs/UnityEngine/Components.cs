// Stand-in for the Unity engine's built-in components that src/ uses: trigger boxes, audio, the
// camera and the stored preferences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public class Collider2D : Behaviour {
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1f, 1f);
		public Vector2 offset;

		// Boxes at position plus offset, sized by the absolute scale.
		internal bool Overlaps(BoxCollider2D other) {
			return Math.Abs(X() - other.X()) * 2f < Width() + other.Width() && Math.Abs(Y() - other.Y()) * 2f < Height() + other.Height();
		}

		float X() {
			return transform.position.x + offset.x;
		}

		float Y() {
			return transform.position.y + offset.y;
		}

		float Width() {
			return size.x * Math.Abs(transform.localScale.x);
		}

		float Height() {
			return size.y * Math.Abs(transform.localScale.y);
		}
	}

	public class AudioClip : Object {
	}

	// Prints each sound it plays while the listener can hear.
	public class AudioSource : Behaviour {
		public void PlayOneShot(AudioClip clip) {
			if (clip && AudioListener.volume > 0f) {
				Console.WriteLine("sound " + clip.name);
			}
		}

		public void Stop() {
		}
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	public class Camera : Behaviour {
		// The active camera on an object tagged "MainCamera".
		public static Camera main {
			get {
				var o = Engine.objects.Find(g => g.active && g.tag == "MainCamera");
				return o == null ? null : o.GetComponent<Camera>();
			}
		}
	}

	// Kept as key=value lines in the file that Engine.NewWorld names.
	public static class PlayerPrefs {
		internal static string file;

		public static int GetInt(string key) {
			Load().TryGetValue(key, out var value);
			return value;
		}

		public static void SetInt(string key, int value) {
			var prefs = Load();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}

		static Dictionary<string, int> Load() {
			var prefs = new Dictionary<string, int>();
			if (File.Exists(file)) {
				foreach (var line in File.ReadAllLines(file)) {
					var parts = line.Split('=');
					prefs[parts[0]] = int.Parse(parts[1]);
				}
			}
			return prefs;
		}
	}
}
