// Part of the stand-in for the Unity engine: the frame loop that Unity runs, and the calls with which
// a host program plays Unity's part (levels, prefabs, screen, mouse, frames, a fresh start).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Host {
		internal class Invoke { internal MonoBehaviour owner; internal string method; internal float next, rate; }
		internal class Routine { internal MonoBehaviour owner; internal IEnumerator body; internal float resume; }
		public struct Drawing { public string kind, text; public Rect rect; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroying = new List<GameObject>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static readonly List<Invoke> invokes = new List<Invoke>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static int? loading;
		static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// What OnGUI drew in the last frame.
		public static readonly List<Drawing> Drawn = new List<Drawing>();

		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => o.activeInHierarchy); } }

		// No objects, levels, prefabs or stored values; time starts at 0 and random numbers repeat.
		public static void Reset() {
			objects.Clear(); destroying.Clear(); prefabs.Clear(); invokes.Clear(); routines.Clear();
			levels.Clear(); started.Clear(); touching.Clear(); Drawn.Clear(); PlayerPrefs.values.Clear();
			loading = null;
			Time.time = 0;
			Time.timeScale = 1;
			Random.generator = new System.Random(0);
			SetMouse(new Vector3(0, 0, 0), false, false);
		}

		// build makes the level's objects with new GameObject; it runs each time the level loads.
		public static void Level(int index, Action build) { levels[index] = build; }

		// Takes the object out of the level; Resources.Load(its name) returns it.
		public static void Prefab(GameObject prefab) {
			objects.Remove(prefab);
			prefabs[prefab.name] = prefab;
		}

		public static void SetScreen(int width, int height) {
			Screen.width = width;
			Screen.height = height;
		}

		// The mouse for the next frame.
		public static void SetMouse(Vector3 position, bool down, bool up) {
			Input.mousePosition = position;
			Input.down = down;
			Input.up = up;
		}

		public static void Frame(float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour b in live)
				if (b.gameObject.activeInHierarchy && started.Add(b))
					Call(b, "Start");
			foreach (MonoBehaviour b in live)
				if (b && b.gameObject.activeInHierarchy && started.Contains(b))
					Call(b, "Update");
			foreach (Invoke i in invokes.ToList())
				if (i.owner && Time.time >= i.next) {
					i.next += i.rate;
					Call(i.owner, i.method);
				}
			foreach (Routine r in routines.ToList())
				if (r.owner && Time.time >= r.resume)
					Step(r);
			Triggers();
			Drawn.Clear();
			foreach (MonoBehaviour b in Behaviours())
				if (started.Contains(b))
					Call(b, "OnGUI");
			EndFrame();
			SetMouse(Input.mousePosition, false, false);
		}

		static List<MonoBehaviour> Behaviours() {
			return Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		// Calls the method where the behaviour has it, and runs it as a coroutine when it returns one.
		static void Call(MonoBehaviour b, string method, params object[] args) {
			MethodInfo found = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			IEnumerator routine = found == null ? null : found.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null) as IEnumerator;
			if (routine != null)
				b.StartCoroutine(routine);
		}

		internal static void Send(GameObject target, string method, params object[] args) {
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
				Call(b, method, args);
		}

		internal static void Awake(GameObject created) {
			Send(created, "Awake");
		}

		internal static void Step(Routine r) {
			if (!r.body.MoveNext()) {
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.resume = Time.time + (wait == null ? 0 : wait.seconds);
		}

		// OnTriggerEnter goes to both objects when two active boxes begin to overlap.
		static void Triggers() {
			List<Collider> boxes = Objects.Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
					if (boxes[i].Overlaps(boxes[j]) && now.Add((boxes[i], boxes[j])) && !touching.Contains((boxes[i], boxes[j]))) {
						Send(boxes[i].gameObject, "OnTriggerEnter", boxes[j]);
						Send(boxes[j].gameObject, "OnTriggerEnter", boxes[i]);
					}
			touching = now;
		}

		static void EndFrame() {
			foreach (GameObject o in destroying)
				Remove(o);
			destroying.Clear();
			if (loading != null) {
				foreach (GameObject o in objects.Where(o => !o.kept).ToList())
					Remove(o);
				Application.loadedLevel = loading.Value;
				Drawn.Clear();
				loading = null;
				int before = objects.Count;
				levels[Application.loadedLevel]();
				foreach (GameObject o in objects.Skip(before).ToList())
					Awake(o);
			}
			invokes.RemoveAll(i => !i.owner);
			routines.RemoveAll(r => !r.owner);
		}

		static void Remove(GameObject o) {
			o.destroyed = true;
			objects.Remove(o);
			foreach (GameObject child in objects.Where(c => c.transform.parent == o.transform).ToList())
				Remove(child);
		}
	}
}
