// A stand-in for the Unity engine, not Unity itself: the objects, components and frame loop that the
// game's scripts call, kept plain (no rendering, audio or physics beyond boxes), and the Host calls
// with which a program plays Unity's part: levels, prefabs, screen, mouse and frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		// False once the object is destroyed, as Unity's objects are.
		public static implicit operator bool(Object exists) {
			return exists != null && !exists.Gone;
		}

		internal virtual bool Gone { get { return destroyed; } }

		/// <summary>
		/// Only a GameObject can be copied here, and only its own components; child objects are
		/// left out. Unity's Instantiate accepts any Object and copies the whole hierarchy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject prefab = (GameObject)original;
			GameObject copy = new GameObject(prefab.name + "(Clone)");
			copy.components.Clear();
			foreach (Component component in prefab.components)
				copy.components.Add(component.CopyFor(copy));
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Awake(copy);
			return copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) {
			// Accepts only GameObjects, so a component passed here fails the cast, whereas Unity's
			// Destroy removes just that component.
			Host.destroying.Add((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool kept;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public bool activeInHierarchy {
			get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		// For the host, which builds the levels and prefabs.
		public T AddComponent<T>() where T : Component, new() {
			// Unlike Unity, adding a component here does not run its Awake; Host sends Awake only
			// after a level is built or an object is instantiated.
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public static GameObject Find(string name) {
			return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>
		/// A message that no component answers is silently dropped here, while Unity's SendMessage
		/// by default logs an error when there is no receiver.
		/// </summary>
		public void SendMessage(string methodName) {
			Host.Send(this, methodName);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool Gone { get { return gameObject.destroyed; } }

		internal Component CopyFor(GameObject copy) {
			Component component = (Component)MemberwiseClone();
			component.gameObject = copy;
			return component;
		}
	}

	public class Behaviour : Component {}

	public class MonoBehaviour : Behaviour {
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Host.invokes.Add(new Host.Invoke { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
		}

		public void StartCoroutine(IEnumerator routine) {
			Host.Routine started = new Host.Routine { owner = this, body = routine };
			Host.routines.Add(started);
			Host.Step(started);
		}
	}

	public class Transform : Component {
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; }
		public Transform parent { get; set; }
	}

	public class Renderer : Component {
		public Material sharedMaterial = new Material();
		public int sortingOrder;
	}

	public class Material : Object {
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string propertyName, Vector2 offset) {
			offsets[propertyName] = offset;
		}

		public Vector2 GetTextureOffset(string propertyName) {
			Vector2 offset;
			offsets.TryGetValue(propertyName, out offset);
			return offset;
		}
	}

	// Plays from its start, as with play on awake, until Stop.
	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; } = true;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class TextMesh : Component {
		public string text;
	}

	// A box of the given size around its object's position.
	public class Collider : Component {
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Holds(float x, float y) {
			Vector3 p = transform.position;
			return Math.Abs(x - p.x) <= size.x / 2 && Math.Abs(y - p.y) <= size.y / 2;
		}

		internal bool Overlaps(Collider other) {
			Vector3 a = transform.position, b = other.transform.position;
			return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2
				&& Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2
				&& Math.Abs(a.z - b.z) < (size.z + other.size.z) / 2;
		}
	}

	public class Camera : Behaviour {
		/// <summary>
		/// Finds the camera by the object name Main Camera, where Unity looks for the MainCamera
		/// tag.
		/// </summary>
		public static Camera main {
			get { return Host.objects.Where(o => o.name == "Main Camera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(); }
		}

		// Screen pixels stand as world x and y; the ray starts at the camera's z and runs along +z.
		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1));
		}
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public static class Physics {
		// The nearest active box that holds the ray's x and y, within the distance along +z.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			float nearest = distance;
			foreach (GameObject o in Host.Objects) {
				Collider box = o.GetComponent<Collider>();
				if (box == null || !box.Holds(ray.origin.x, ray.origin.y))
					continue;
				float along = Math.Max(0, o.transform.position.z - box.size.z / 2 - ray.origin.z);
				if (along <= nearest && (hitInfo.transform == null || along < nearest)) {
					nearest = along;
					hitInfo.transform = o.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static float Distance(Vector3 a, Vector3 b) {
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		internal bool Contains(float px, float py) { return px >= x && px < x + width && py >= y && py < y + height; }
	}

	public static class Random {
		internal static System.Random generator;

		// The upper bound is excluded.
		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	public static class Mathf {
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Repeat(float t, float length) { return t - (float)Math.Floor(t / length) * length; }
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	// Kept in memory for the run; a missing key reads 0.
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) { int value; values.TryGetValue(key, out value); return value; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		// Takes effect at the end of the frame.
		public static void LoadLevel(int index) { Host.loading = index; }
	}

	public static class Resources {
		public static Object Load(string path) {
			GameObject prefab;
			Host.prefabs.TryGetValue(path, out prefab);
			return prefab;
		}
	}

	public static class Input {
		internal static bool down, up;
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only button 0 can ever read as pressed, and only on the frames Host sets, whereas Unity
		/// also reports the other mouse buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	}

	public static class Screen {
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	// Draws nothing: each call is recorded in Host.Drawn for the frame, with GUI y counting from the top.
	public static class GUI {
		public static void Label(Rect position, string text, GUIStyle style) {
			Host.Drawn.Add(new Host.Drawing { kind = "label", rect = position, text = text });
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) {
			Host.Drawn.Add(new Host.Drawing { kind = "picture", rect = position, text = image.name });
		}

		// True on the frame the mouse button comes up inside the rect; mouse y counts from the bottom.
		public static bool Button(Rect position, string text, GUIStyle style) {
			Host.Drawn.Add(new Host.Drawing { kind = "button", rect = position, text = text });
			return Input.up && position.Contains(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		}
	}

	public class GUIStyle {}

	public class Texture : Object {
		public Texture(string name) { this.name = name; }
	}

	public enum ScaleMode { ScaleToFit }

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}

namespace UnityScript.Lang {
	// UnityScript's growing array, with the members Gallery calls.
	public class Array {
		readonly List<object> items = new List<object>();
		public void Push(object value) { items.Add(value); }
		public object this[int index] { get { return items[index]; } }
	}
}
