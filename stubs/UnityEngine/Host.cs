// Stand-in for the engine (the host, not rebuilt): the one entry that the example and the tests
// drive. It registers scene builders, loads scenes, runs frames (Awake/Start, trigger and
// collision messages, Update, Invokes and coroutines, LateUpdate, then Destroys) and sets the
// input state (keys, mouse, touches, drags).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static HashSet<KeyCode> nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> tapped = new HashSet<KeyCode>();
		static List<Touch> nextTouches = new List<Touch>();
		static bool building;
		static string levelToLoad;

		/// <summary>Frames run since the last Reset.</summary>
		public static int FrameCount { get; private set; }

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>Exceptions thrown by scripts: logged, and the frame goes on, as in the engine.</summary>
		public static List<string> Errors { get; } = new List<string>();

		internal static void Guard(string what, Action call)
		{
			try { call(); }
			catch (Exception e)
			{
				while (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Errors.Add(e.GetType().Name + " in " + what + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
			}
		}

		/// <summary>Messages passed to Debug.Log.</summary>
		public static List<string> Log { get; } = new List<string>();

		/// <summary>The live objects of the loaded scenes, for the host's own listing.</summary>
		public static IEnumerable<GameObject> SceneObjects { get { return objects.Where(go => go && go.InScene).ToList(); } }

		/// <summary>Forgets every object, scene, input and clock, as a fresh start of the engine.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			scenes.Clear();
			destroyQueue.Clear();
			contacts.Clear();
			nextDown.Clear(); nextUp.Clear(); tapped.Clear(); nextTouches.Clear();
			Input.held.Clear(); Input.down.Clear(); Input.up.Clear(); Input.touches.Clear();
			Input.mousePosition = Vector3.zero;
			Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1;
			FrameCount = 0;
			levelToLoad = null;
			QuitRequested = false;
			Log.Clear();
			Errors.Clear();
			Application.loadedLevelName = null;
			Application.platform = RuntimePlatform.WindowsPlayer;
			Physics.gravity = new Vector3(0, -9.81f, 0);
		}

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		/// <summary>Builds an object outside every scene: it is never found, run or unloaded, only instantiated.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.prefab = true;
			return go;
		}

		/// <summary>Loads a scene now (the program's first scene).</summary>
		public static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out Action builder)) throw new ArgumentException("No scene named " + name);
			foreach (GameObject go in objects.ToArray())
				if (go.InScene && go.transform.parent is null && !go.dontDestroyOnLoad) DestroyNow(go);
			destroyQueue.RemoveAll(p => !p.Key);
			Application.loadedLevelName = name;
			building = true;
			try { builder(); }
			finally { building = false; }
			AwakePending();
		}

		internal static void RequestLoad(string name) { levelToLoad = name; }

		/// <summary>Runs one frame of dt seconds (scaled by Time.timeScale).</summary>
		public static void Frame(float dt = 1f / 60f)
		{
			FrameCount++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.down = nextDown; Input.up = nextUp;
			nextDown = new HashSet<KeyCode>(); nextUp = new HashSet<KeyCode>();
			Input.held.UnionWith(Input.down);
			Input.held.ExceptWith(Input.up);
			foreach (KeyCode k in Input.down) if (tapped.Remove(k)) nextUp.Add(k);
			Input.touches = nextTouches;
			nextTouches = new List<Touch>();

			AwakePending();
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.awoken && !mb.started && Runs(mb)) { mb.started = true; mb.Call("Start"); }
			SendContacts();
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.started && Runs(mb)) mb.Call("Update");
			RunInvokesAndCoroutines();
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.started && Runs(mb)) mb.Call("LateUpdate");

			DestroyDue();
			if (levelToLoad != null)
			{
				string name = levelToLoad;
				levelToLoad = null;
				LoadScene(name);
				DestroyDue();
			}
		}

		static void DestroyDue()
		{
			foreach (var pending in destroyQueue.ToArray())
				if (pending.Value <= Time.time) { destroyQueue.Remove(pending); if (pending.Key) DestroyNow(pending.Key); }
		}

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.InScene && mb.gameObject.activeInHierarchy; }

		/// <summary>Calls Awake on every active scene script that has not had it; not while a scene is being built.</summary>
		internal static void AwakePending()
		{
			if (building) return;
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.awoken && !mb.destroyed && mb.gameObject.InScene && mb.gameObject.activeInHierarchy)
				{
					mb.awoken = true;
					mb.Call("Awake");
				}
		}

		static void RunInvokesAndCoroutines()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.destroyed || !mb.awoken) continue;
				foreach (MonoBehaviour.Pending p in mb.invokes.ToArray())
				{
					if (p.due > Time.time + 1e-5f || mb.destroyed || !mb.invokes.Contains(p)) continue;
					if (p.repeat > 0) p.due += p.repeat; else mb.invokes.Remove(p);
					mb.Call(p.method);
				}
				if (!mb.gameObject.activeInHierarchy) { mb.routines.Clear(); continue; }
				foreach (Coroutine r in mb.routines.ToArray())
					if (!mb.destroyed && FrameCount >= r.resumeFrame && Time.time + 1e-5f >= r.resumeAt && mb.routines.Contains(r) && !Step(r))
						mb.routines.Remove(r);
			}
		}

		/// <summary>Runs a coroutine to its next yield; false when it has finished.</summary>
		internal static bool Step(Coroutine r)
		{
			if (!r.body.MoveNext()) return false;
			r.resumeFrame = FrameCount + 1;
			r.resumeAt = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
			return true;
		}

		internal static void QueueDestroy(Object obj, float t) { destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components) Kill(c);
				go.transform.AttachTo(null);
				objects.Remove(go);
				go.destroyed = true;
			}
			else if (obj is Component c && !(c is Transform)) { Kill(c); c.gameObject.components.Remove(c); }
			else obj.destroyed = true;
		}

		static void Kill(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour mb) behaviours.Remove(mb);
		}

		internal static IEnumerable<Collider> LiveColliders()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.InScene && go.activeInHierarchy)
					foreach (Collider c in go.GetComponents<Collider>())
						if (c.enabled) yield return c;
		}

		/// <summary>Sends OnTrigger*/OnCollision* Enter, Stay and Exit to both sides of each pair of
		/// boxes that start, keep or stop overlapping (one side needs a Rigidbody).</summary>
		static void SendContacts()
		{
			Collider[] all = LiveColliders().ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
			{
				if (!all[i].GetBounds(out Vector3 amin, out Vector3 amax)) continue;
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || (a.attachedRigidbody is null && b.attachedRigidbody is null)) continue;
					if (!b.GetBounds(out Vector3 bmin, out Vector3 bmax)) continue;
					if (amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z)
						now.Add(Key(a, b));
				}
			}
			foreach (var pair in now) Contact(pair, contacts.Contains(pair) ? "Stay" : "Enter");
			foreach (var pair in contacts)
				if (!now.Contains(pair) && pair.Item1 && pair.Item2 && pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy)
					Contact(pair, "Exit");
			contacts = now;
		}

		static (Collider, Collider) Key(Collider a, Collider b)
		{
			return a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
		}

		static void Contact((Collider, Collider) pair, string phase)
		{
			bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
			Message(pair.Item1, pair.Item2, trigger, phase);
			Message(pair.Item2, pair.Item1, trigger, phase);
		}

		static void Message(Collider self, Collider other, bool trigger, string phase)
		{
			if (!self) return;
			string name = (trigger ? "OnTrigger" : "OnCollision") + phase;
			object argument = trigger ? (object)other : new Collision { collider = other };
			foreach (MonoBehaviour mb in self.gameObject.GetComponents<MonoBehaviour>())
			{
				if (mb.destroyed || !self) continue;
				var m = mb.GetType().GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new[] { argument.GetType() == typeof(Collision) ? typeof(Collision) : typeof(Collider) }, null);
				if (m != null) Guard(name, () => m.Invoke(mb, new[] { argument }));
				else mb.Call(name);
			}
		}

		/// <summary>Presses a key for the next frame only (down, then up the frame after).</summary>
		public static void Press(KeyCode key) { nextDown.Add(key); tapped.Add(key); }

		/// <summary>Holds a key down from the next frame until Release.</summary>
		public static void Hold(KeyCode key) { nextDown.Add(key); }

		public static void Release(KeyCode key) { nextUp.Add(key); }

		public static void SetMouse(Vector3 position) { Input.mousePosition = position; }

		/// <summary>Touches seen during the next frame.</summary>
		public static void SetTouches(params Touch[] touches) { nextTouches = touches.ToList(); }

		/// <summary>What the UI event system does for a drag: begin on the source, drag and end over the target.</summary>
		public static void Drag(GameObject source, GameObject target)
		{
			var data = new PointerEventData { pointerDrag = source, pointerEnter = source, position = source.transform.position };
			SetMouse(source.transform.position);
			foreach (IBeginDragHandler h in source.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
			data.pointerEnter = target;
			data.position = target == null ? new Vector2(-1000, -1000) : (Vector2)target.transform.position;
			SetMouse(data.position);
			foreach (IDragHandler h in source.GetComponents<IDragHandler>()) h.OnDrag(data);
			foreach (IEndDragHandler h in source.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
		}
	}
}
