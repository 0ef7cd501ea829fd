// Stand-in for the Unity engine's small types and static services that src/ uses: vectors, colours,
// time, screen, input, application, debug output, randomness.
using System;

namespace UnityEngine {

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	public enum KeyCode {
		Escape = 27
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0f);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf {
		public static float Abs(float f) {
			return Math.Abs(f);
		}

		public static float Clamp(float value, float min, float max) {
			return Math.Clamp(value, min, max);
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		// The upper bound is excluded.
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}

		public static float Range(float min, float max) {
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Time {
		// The frame's game time, times timeScale; set by Engine.Frame.
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	// The portrait phone that the scripts assume.
	public static class Screen {
		public static int width {
			get { return 1080; }
		}

		public static int height {
			get { return 1920; }
		}
	}

	// True for the one frame in which the host gives the touch or the key.
	public static class Input {
		internal static bool touched, back;

		// Pixels from the bottom-left of the screen.
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown(KeyCode key) {
			return key == KeyCode.Escape && back;
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && touched;
		}
	}

	public static class Application {
		public static int targetFrameRate;

		public static void OpenURL(string url) {
			Console.WriteLine("url " + url);
		}

		// Ends the host's run, not the process.
		public static void Quit() {
			Console.WriteLine("quit");
			Engine.quit = true;
		}

		public static void LoadLevel(string name) {
			SceneManagement.SceneManager.LoadScene(name);
		}
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		// At the frame's end every object not kept by DontDestroyOnLoad goes and the scene's layout builds the new ones.
		public static void LoadScene(string sceneName) {
			Engine.nextScene = sceneName;
		}
	}
}

namespace UnityEngine.UI {
}
