// A stand-in for the Unity engine, not the engine: input, time, screen, GUI, sound, animation,
// settings and physics at their plainest. It draws and plays nothing and finds no contacts: the
// host reads back what was drawn and played, and delivers the contacts itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public enum KeyCode { None, A, D, S, W, Space, Escape, UpArrow, LeftArrow, RightArrow, LeftShift }
	public enum SendMessageOptions { DontRequireReceiver }
	public enum WrapMode { Once, Loop, ClampForever }
	public enum ScaleMode { StretchToFill, ScaleToFit }
	public enum CollisionFlags { None = 0, Below = 4 }
	[Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionZ = 8 }

	// Fed by the host each frame. The knight's keys: the arrows for Horizontal, Up for Jump and
	// Left Shift for Fire2.
	public static class Input {
		static HashSet<KeyCode> previous = new HashSet<KeyCode>();
		static bool previousMouse;

		public static Vector3 mousePosition { get { return Host.mouse; } }
		public static bool GetKey(KeyCode key) { return Host.keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return GetKey(key) && !previous.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !GetKey(key) && previous.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && Host.mouseButton; }
		public static bool GetMouseButtonDown(int button) { return GetMouseButton(button) && !previousMouse; }
		public static bool GetButton(string name) { return GetKey(ButtonKey(name)); }
		public static bool GetButtonDown(string name) { return GetKeyDown(ButtonKey(name)); }

		public static float GetAxis(string name) {
			return name != "Horizontal" ? 0 : (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
		}

		static KeyCode ButtonKey(string name) {
			return name == "Jump" ? KeyCode.UpArrow : name == "Fire2" ? KeyCode.LeftShift : KeyCode.None;
		}

		internal static void Advance() {
			previous = new HashSet<KeyCode>(Host.keys);
			previousMouse = Host.mouseButton;
		}
	}

	public static class Time {
		public static float deltaTime { get { return 1 / 60f; } }
		public static float time { get { return Host.frames / 60f; } }
	}

	public static class Screen {
		public static int width = 960;
		public static int height = 640;
	}

	public static class Application {
		public static int loadedLevel { get { return 0; } }
		public static void Quit() { Host.quit = true; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// Kept in a plain text file, a key=value a line.
	public static class PlayerPrefs {
		static Dictionary<string, int> values;

		internal static void Reload() {
			values = null;
		}

		static Dictionary<string, int> Values() {
			if (values == null) {
				values = new Dictionary<string, int>();
				if (File.Exists(Host.prefsFile))
					foreach (string line in File.ReadAllLines(Host.prefsFile))
						values[line.Substring(0, line.LastIndexOf('='))] = int.Parse(line.Substring(line.LastIndexOf('=') + 1));
			}
			return values;
		}

		public static int GetInt(string key, int defaultValue = 0) {
			int value;
			return Values().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Values()[key] = value;
			File.WriteAllLines(Host.prefsFile, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	// Records each call of the frame in Host.gui; a button is pressed in the frame the left button
	// goes down inside it (GUI y counts from the top).
	public static class GUI {
		public static bool enabled = true;
		public static Color color = new Color(1, 1, 1, 1);
		public static Color contentColor = new Color(1, 1, 1, 1);
		public static GUISkin skin;

		static void Record(string kind, Rect rect, string text) {
			Host.gui.Add(new GUICall { kind = kind, rect = rect, text = text });
		}

		public static bool Button(Rect rect, string text) {
			Record("Button", rect, text);
			return enabled && Input.GetMouseButtonDown(0) && rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}

		public static void Label(Rect rect, string text) { Record("Label", rect, text); }
		public static void Box(Rect rect, string text) { Record("Box", rect, text); }
		public static void DrawTexture(Rect rect, Texture image, ScaleMode mode = ScaleMode.StretchToFill) { Record("Texture", rect, image.name); }
	}

	public class GUISkin : Object {
	}

	// Blank placeholder art.
	public class Texture : Object {
		public int width, height;

		public Texture(string name, int width, int height) {
			this.name = name;
			this.width = width;
			this.height = height;
		}
	}

	public class Material : Object {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Color GetColor(string property) { return colors[property]; }
		public void SetColor(string property, Color color) { colors[property] = color; }
	}

	public static class RenderSettings {
		public static Material skybox;
	}

	public class AudioClip : Object {
		public AudioClip(string name) {
			this.name = name;
		}
	}

	// A speaker stand-in: what starts playing is written to the console and kept in Host.sounds.
	public class AudioSource : Component {
		public AudioClip clip;
		public bool mute;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
			if (!mute && clip != null) {
				Host.sounds.Add(clip.name);
				Console.WriteLine("sound: " + clip.name + " (" + name + ")");
			}
		}

		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public class AnimationState {
		public int layer;
		public float speed = 1;
		public WrapMode wrapMode;
	}

	// Remembers the clip playing on each layer; clips have no length here.
	public class Animation : Component {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		readonly SortedDictionary<int, string> layers = new SortedDictionary<int, string>();
		public WrapMode wrapMode;

		public AnimationState this[string name] {
			get {
				if (!states.ContainsKey(name))
					states[name] = new AnimationState();
				return states[name];
			}
		}

		// The clip on the highest layer that plays.
		public string playing { get { return layers.Count > 0 ? layers.Last().Value : null; } }

		public void Play(string name) { layers[this[name].layer] = name; }
		public void CrossFade(string name, float fadeLength = 0.3f) { Play(name); }
		public void Stop() { layers.Clear(); }

		public void Stop(string name) {
			if (playing != null && layers.GetValueOrDefault(this[name].layer) == name)
				layers.Remove(this[name].layer);
		}

		// A clip queued after a one-shot one never starts, since no clip ends here.
		public void PlayQueued(string name) {
		}

		public void Blend(string name, float targetWeight) {
			if (targetWeight <= 0)
				Stop(name);
		}
	}

	// Each frame a body that is not kinematic falls at 9.81 and comes to rest on the ground plane
	// y = 0; frozen axes hold.
	public class Rigidbody : Component {
		public bool isKinematic;
		public bool useGravity = true;
		public bool freezeRotation;
		public Vector3 velocity;
		public RigidbodyConstraints constraints;

		internal void Step() {
			if (isKinematic)
				return;
			if (useGravity)
				velocity.y -= 9.81f * Time.deltaTime;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0)
				velocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0)
				velocity.z = 0;
			Vector3 next = transform.position + velocity * Time.deltaTime;
			if (next.y <= 0) {
				next.y = 0;
				velocity = Vector3.zero;
			}
			transform.position = next;
		}
	}

	// Moves and rests on the ground plane y = 0.
	public class CharacterController : Component {
		public CollisionFlags Move(Vector3 motion) {
			Vector3 next = transform.position + motion;
			CollisionFlags flags = next.y <= 0 ? CollisionFlags.Below : CollisionFlags.None;
			next.y = Math.Max(next.y, 0);
			transform.position = next;
			return flags;
		}
	}

	public class Collider : Component {
		// The rigidbody on this object or the nearest one above it.
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() != null)
						return t.GetComponent<Rigidbody>();
				return null;
			}
		}
	}

	public struct ContactPoint {
		public Vector3 point;
	}

	public class Collision {
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}
}
