// Stand-in for Unity's engine: the player loop, run by the host a frame at a time, and the host's input and records.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static Action<string> SceneLoader;
		public static List<string> Log = new List<string>();
		public static List<string> OpenedURLs = new List<string>();
		public static List<string> Played = new List<string>();
		public static List<string> SharedTexts = new List<string>();
		public static string AndroidId = "4f3c2a1b0d9e8f76";
		public static bool quitCalled;

		internal static int frame;
		internal static bool loading;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Action> later = new List<Action>();
		static List<KeyValuePair<int, object>> input = new List<KeyValuePair<int, object>>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static GameObject pressed;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Reset()
		{
			foreach (GameObject g in objects) {
				g.destroyed = true;
				foreach (Component c in g.components)
					c.destroyed = true;
			}
			objects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			later.Clear();
			input.Clear();
			touching.Clear();
			Input.Clear();
			pressed = null;
			loading = false;
			frame = 0;
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Log.Clear();
			OpenedURLs.Clear();
			Played.Clear();
			SharedTexts.Clear();
			quitCalled = false;
			Application.loadedLevelName = "";
			PlayerPrefs.HostReset();
			Resources.HostReset();
			Social.HostReset();
			Analytics.Analytics.HostReset();
		}

		// Takes a game object out of the scene: it is then an asset (a prefab) that only its copies bring to life.
		public static T Asset<T>(T prefab) where T : Object
		{
			GameObject g = prefab as GameObject;
			if (g != null)
				foreach (GameObject o in Tree(g))
					o.asset = true;
			return prefab;
		}

		public static void Later(Action a) { later.Add(a); }

		public static void Touch(Vector2 screenPos, TouchPhase phase) { Queue(1, new Touch { position = screenPos, phase = phase }); }

		public static void Tap(Vector2 screenPos)
		{
			Queue(1, new Touch { position = screenPos, phase = TouchPhase.Began });
			Queue(2, new Touch { position = screenPos, phase = TouchPhase.Ended });
		}

		public static void Tap(GameObject go) { Tap(ScreenPoint(go)); }
		public static void Key(KeyCode k) { Queue(1, k); }

		public static void Click(Vector2 screenPos)
		{
			Queue(1, new Click { position = screenPos, down = true });
			Queue(2, new Click { position = screenPos });
		}

		public static void Click(GameObject go) { Click(ScreenPoint(go)); }

		static Vector2 ScreenPoint(GameObject go) { return Camera.main.WorldToScreenPoint(go.transform.position); }
		static void Queue(int frames, object e) { input.Add(new KeyValuePair<int, object>(frame + frames, e)); }

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in Behaviours(false))
				Call(b, "OnApplicationPause", paused);
		}

		internal static void Quit()
		{
			quitCalled = true;
			foreach (MonoBehaviour b in Behaviours(false))
				Call(b, "OnApplicationQuit", null);
		}

		public static void Run(float seconds, float dt = 1f / 30f)
		{
			for (float t = 0; t < seconds - dt / 2; t += dt)
				Step(dt);
		}

		public static void Step(float dt = 1f / 30f)
		{
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.Clear();
			foreach (KeyValuePair<int, object> e in input) {
				if (e.Key > frame)
					continue;
				if (e.Value is Touch)
					Input.touchList.Add((Touch)e.Value);
				else if (e.Value is KeyCode)
					Input.keys.Add((KeyCode)e.Value);
				else
					Input.click = (Click)e.Value;
			}
			input.RemoveAll(e => e.Key <= frame);
			List<Action> now = later;
			later = new List<Action>();
			foreach (Action a in now)
				Guard(a);
			Physics2D.Step(touching);
			if (Input.click != null)
				Mouse(Input.click);
			foreach (MonoBehaviour b in Behaviours(true))
				if (!b.started && b.on) {
					b.started = true;
					IEnumerator routine = Call(b, "Start", null) as IEnumerator;
					if (routine != null)
						StartCoroutine(b, routine);
				}
			foreach (MonoBehaviour b in Behaviours(true))
				if (b.started && b.on)
					Call(b, "Update", null);
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.Ready())
					Advance(c);
			coroutines.RemoveAll(c => c.done);
			// Unity calls OnGUI once per GUI event, often more than once a frame, and calls
			// LateUpdate after the coroutines. This step runs OnGUI once and calls no LateUpdate.
			foreach (MonoBehaviour b in Behaviours(true))
				if (b.started && b.on)
					Call(b, "OnGUI", null);
			foreach (Object o in destroyQueue.ToArray())
				DestroyNow(o);
			destroyQueue.Clear();
		}

		/// <summary>
		/// Only the 2D collider hit at the press point gets messages here, and only OnMouseDown and
		/// OnMouseUp are sent. Unity also sends OnMouseUpAsButton, OnMouseDrag and the mouse enter,
		/// over and exit messages.
		/// </summary>
		static void Mouse(Click click)
		{
			if (click.down) {
				RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(click.position), Vector2.zero);
				pressed = hit ? hit.collider.gameObject : null;
				if (pressed != null)
					Send(pressed, "OnMouseDown", null);
			} else if (pressed) {
				Send(pressed, "OnMouseUp", null);
				pressed = null;
			}
		}

		// Behaviours of the scene's active objects; only the enabled ones when asked.
		static List<MonoBehaviour> Behaviours(bool enabledOnly)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is MonoBehaviour && (!enabledOnly || ((MonoBehaviour)c).on))
							list.Add((MonoBehaviour)c);
			return list;
		}

		internal static IEnumerable<GameObject> Tree(GameObject g)
		{
			yield return g;
			foreach (Transform t in g.transform.children.ToArray())
				foreach (GameObject o in Tree(t.gameObject))
					yield return o;
		}

		// Brings a behaviour's Awake, OnEnable and OnDisable in line with its object's state.
		internal static void Sync(MonoBehaviour b)
		{
			if (b.destroyed || loading)
				return;
			bool active = b.gameObject.activeInHierarchy;
			if (active && !b.awoken) {
				b.awoken = true;
				Call(b, "Awake", null);
			}
			if (!active)
				StopCoroutines(b);
			bool on = b.enabled && b.gameObject.activeInHierarchy;
			if (on != b.on) {
				b.on = on;
				Call(b, on ? "OnEnable" : "OnDisable", null);
			}
		}

		internal static void Sync(GameObject g)
		{
			foreach (GameObject o in Tree(g))
				foreach (Component c in o.components.ToArray())
					if (c is MonoBehaviour)
						Sync((MonoBehaviour)c);
		}

		static void StopCoroutines(MonoBehaviour b)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == b)
					c.done = true;
		}

		// Destroys the scene's objects but the kept ones; the loader then builds the next scene, whose scripts wake once it is built.
		internal static void Load(string scene)
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.parent == null && !g.kept && !g.asset)
					DestroyNow(g);
			if (SceneLoader == null)
				return;
			loading = true;
			try {
				SceneLoader(scene);
			} finally {
				loading = false;
			}
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null)
					Sync(g);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed)
				return;
			GameObject g = o as GameObject;
			if (g == null) {
				Component c = (Component)o;
				Gone(c);
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (GameObject t in Tree(g))
				foreach (Component c in t.components)
					Gone(c);
			foreach (GameObject t in Tree(g)) {
				t.destroyed = true;
				objects.Remove(t);
			}
			g.transform.Attach(null);
		}

		static void Gone(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null) {
				StopCoroutines(b);
				if (b.on) {
					b.on = false;
					Call(b, "OnDisable", null);
				}
				if (b.awoken)
					Call(b, "OnDestroy", null);
			}
			c.destroyed = true;
		}

		internal static MethodInfo Method(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found))
				return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1)
						found = m;
			return methods[(type, name)] = found;
		}

		internal static object Call(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null)
				return null;
			try {
				return m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { arg });
			} catch (Exception e) {
				Exception(e);
				return null;
			}
		}

		internal static void Send(GameObject g, string name, object arg)
		{
			if (!g.activeInHierarchy)
				return;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour)
					Call((MonoBehaviour)c, name, arg);
		}

		static void Guard(Action a)
		{
			try {
				a();
			} catch (Exception e) {
				Exception(e);
			}
		}

		internal static void Exception(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			Debug.Write("Exception: " + e.Message, e.GetType().Name + "\n" + e.StackTrace, LogType.Exception);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
		{
			if (!b.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = b };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			c.frame = frame;
			try {
				while (true) {
					IEnumerator top = c.stack.Peek();
					if (!top.MoveNext()) {
						c.stack.Pop();
						if (c.stack.Count == 0) {
							c.done = true;
							return;
						}
						continue;
					}
					object y = top.Current;
					if (y is IEnumerator && !(y is CustomYieldInstruction)) {
						c.stack.Push((IEnumerator)y);
						continue;
					}
					if (y is WaitForSeconds)
						c.until = Time.time + ((WaitForSeconds)y).seconds;
					c.wait = y;
					return;
				}
			} catch (Exception e) {
				c.done = true;
				Exception(e);
			}
		}
	}

	internal class Click
	{
		public Vector2 position;
		public bool down;
	}
}
