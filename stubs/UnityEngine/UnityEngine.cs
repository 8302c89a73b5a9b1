// A plain stand-in of the Unity engine, which cannot be had here: only the members that the scripts in src/ call,
// and the host's part, Host (the scene and the frame loop). Its screen is standard output, one line a GUI call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		static bool Gone(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b) { return Gone(a) ? Gone(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Transform : Component {
		public Vector3 eulerAngles;
		public void Rotate(Vector3 eulers) { eulerAngles = eulerAngles + eulers; }
	}

	public class MonoBehaviour : Component {
		internal bool started;

		// Sends a message such as Awake or Update to the script's own method of that name, if it has one.
		internal void Send(string message) {
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) method.Invoke(this, null);
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string tag;
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			scene.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.name = name;
			component.gameObject = this;
			components.Add(component);
			(component as MonoBehaviour)?.Send("Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public static GameObject FindGameObjectWithTag(string tag) { return scene.FirstOrDefault(o => o.tag == tag); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString() { return string.Format("({0:F0}, {1:F0}, {2:F0}, {3:F0})", x, y, width, height); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
	}

	public enum KeyCode { None, Escape }

	public static class Input {
		internal static KeyCode keyDown;
		public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
	}

	public static class Time {
		public static float timeScale = 1f;
		// Each of the stand-in's frames is 0.02 seconds of game time at a timeScale of 1.
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	public class Texture : Object { }

	public static class Resources {
		// One Texture for each file in the Resources/<path> folder beside the program, named after it, in name order.
		public static T[] LoadAll<T>(string path) where T : Object {
			return Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path)).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => (T)(Object)new Texture { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
		}
	}

	public class GUIStyle {
		public bool stretchWidth, stretchHeight;
	}

	public static class GUI {
		public static Color color = Color.white;
		internal static float clickX, clickY;

		// Draws one line, and is true when this frame's click lies in the rect (origin top left).
		static bool Draw(string what, Rect position, string text) {
			Console.WriteLine(what + " " + text + " at " + position);
			return clickX >= position.x && clickX < position.x + position.width && clickY >= position.y && clickY < position.y + position.height;
		}

		public static void Box(Rect position, string text) { Draw("Box", position, text); }
		public static bool Button(Rect position, string text) { return Draw("Button", position, text); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Draw("Button", position, image.name); }
		public static void Label(Rect position, Texture image) { Draw("Label", position, image.name); }
	}

	public static class Screen {
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}

	public static class Application {
		// The level that LoadLevel ended the scene for (the level itself is not in these files), and whether the game quit.
		public static string loadedLevelName;
		public static bool hasQuit;

		public static void LoadLevel(string name) {
			loadedLevelName = name;
			Host.EndScene();
		}

		public static void Quit() { hasQuit = true; }
	}

	// The host's part: the scene, and the frame loop that feeds each frame its key press or click.
	public static class Host {
		// Ends the scene there is, and starts an empty one at a timeScale of 1.
		public static void NewScene() {
			EndScene();
			Time.timeScale = 1f;
			Application.loadedLevelName = null;
			Application.hasQuit = false;
		}

		internal static void EndScene() {
			foreach (GameObject o in GameObject.scene) {
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
			}
			GameObject.scene.Clear();
		}

		// Sends Start to new behaviours, then Update to all, then OnGUI to all; one added during the frame waits for the next.
		public static void Frame(KeyCode key = KeyCode.None, float clickX = -1, float clickY = -1) {
			Input.keyDown = key;
			GUI.clickX = clickX;
			GUI.clickY = clickY;
			List<MonoBehaviour> behaviours = GameObject.scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started)) {
				b.started = true;
				b.Send("Start");
			}
			foreach (string message in new[] { "Update", "OnGUI" }) {
				foreach (MonoBehaviour b in behaviours) {
					if (b != null) b.Send(message);
				}
			}
		}
	}
}
