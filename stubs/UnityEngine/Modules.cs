// Stand-in for the engine's scripting API (UnityEngine and UnityEngine.UI): input, camera,
// rendering, 2D physics, animation, audio, GUI and level loading, with only the members this
// project calls. Nothing is drawn or heard: the host reads the state. These machines have no engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public enum KeyCode { None, Space, Escape, A, D, E, I, J, K, L, O, Q, S, U, W, Mouse0 }

	/// The host sets the state: the keys held, and those that went down this frame.
	public static class Input {
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static Vector3 mousePosition;

		/// Holds exactly these keys, down in the next frame.
		public static void Hold(params KeyCode[] keys) {
			held.Clear();
			held.UnionWith(keys);
			down.Clear();
			down.UnionWith(keys);
		}

		public static bool GetKey(KeyCode key) {
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key) {
			return down.Contains(key);
		}

		public static bool GetMouseButton(int button) {
			return GetKey(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonDown(int button) {
			return GetKeyDown(KeyCode.Mouse0 + button);
		}
	}

	/// Orthographic, looking along z from its transform's position.
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main {
			get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(); }
		}

		public float aspect {
			get { return (float) Screen.width / Screen.height; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x * 2 / Screen.width - 1) * orthographicSize * aspect, c.y + (p.y * 2 / Screen.height - 1) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (orthographicSize * aspect) + 1) * Screen.width / 2, ((p.y - c.y) / orthographicSize + 1) * Screen.height / 2, p.z - c.z);
		}
	}

	/// A sprite one unit wide at scale 1.
	public class Renderer : Component {
		public bool enabled = true;
		internal Color tint = Color.white;

		public Material material {
			get { return new Material(this); }
		}

		public Bounds bounds {
			get { return new Bounds(transform.position, transform.localScale); }
		}
	}

	/// The renderer's own material: its colour is the renderer's tint.
	public class Material {
		readonly Renderer owner;

		internal Material(Renderer owner) {
			this.owner = owner;
		}

		public Color color {
			get { return owner.tint; }
			set { owner.tint = value; }
		}
	}

	public class SpriteRenderer : Renderer {
		public Color color {
			get { return tint; }
			set { tint = value; }
		}
	}

	/// A box the size of the object's scale.
	public class Collider2D : Behaviour {
		public Bounds bounds {
			get { return new Bounds(transform.position, transform.localScale); }
		}
	}

	public static class Physics2D {
		public static int OverlapPointNonAlloc(Vector2 point, Collider2D[] results) {
			int found = 0;
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
				if (found < results.Length && c.enabled && c.bounds.overlaps(new Bounds(point, new Vector3(0, 0))))
					results[found++] = c;
			return found;
		}
	}

	/// Keeps the parameters set, for the host to read.
	public class Animator : Behaviour {
		public readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public void SetTrigger(string name) {
			values[name] = true;
		}

		public void SetInteger(string name, int value) {
			values[name] = value;
		}

		public void SetBool(string name, bool value) {
			values[name] = value;
		}
	}

	public class AudioClip : Object {
		public AudioClip(string name) {
			this.name = name;
		}
	}

	public class AudioSource : Behaviour {
		/// The clips started since the host last cleared it.
		public static readonly List<string> played = new List<string>();
		public AudioClip clip;
		public bool loop;
		public float volume = 1;

		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = clip != null;
			if (isPlaying)
				played.Add(clip.name);
		}

		public void Stop() {
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale) {
			if (clip != null)
				played.Add(clip.name);
		}
	}

	public enum TextAnchor { UpperLeft, UpperCenter }

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();

		public GUIStyle() {
		}

		public GUIStyle(GUIStyle other) {
			alignment = other.alignment;
			fontSize = other.fontSize;
			normal.textColor = other.normal.textColor;
		}
	}

	/// One style, the label's.
	public class GUISkin {
		public GUIStyle label = new GUIStyle();

		public GUIStyle GetStyle(string styleName) {
			return label;
		}
	}

	public static class GUI {
		public static GUISkin skin = new GUISkin();
		/// The texts drawn in the current frame, for the host to read.
		public static readonly List<string> labels = new List<string>();

		public static void Label(Rect position, string text, GUIStyle style) {
			labels.Add(text);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public readonly Type type;

		public RequireComponent(Type type) {
			this.type = type;
		}
	}

	public class HideInInspector : Attribute {
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		/// Loads at the end of the frame.
		public static void LoadLevel(int index) {
			Engine.pendingLevel = index;
		}

		public static void Quit() {
			Engine.quit = true;
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
	}

	public class Slider : Behaviour {
		public float value;
	}

	public class Button : Behaviour {
	}
}
