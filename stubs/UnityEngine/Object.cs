// Stand-in for Unity's engine: objects, game objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o == null ? destroyed : ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) { return Copy(original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Copy(original); }

		static Object Copy(Object original)
		{
			Component c = original as Component;
			if (c != null)
				return ((GameObject)Copy(c.gameObject)).components[c.gameObject.components.IndexOf(c)];
			GameObject g = original as GameObject;
			// A null original reaches MemberwiseClone and throws NullReferenceException here,
			// whereas Unity throws ArgumentException.
			if (g == null) {
				Object o = (Object)original.MemberwiseClone();
				o.name = original.name + "(Clone)";
				return o;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(g, null, map);
			Transform t = copy.transform;
			t.localPosition = g.transform.position;
			t.localRotation = g.transform.rotation;
			copy.name = g.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			Host.Sync(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject g, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(g.name);
			copy.activeSelfValue = g.activeSelfValue;
			copy.tag = g.tag;
			map[g] = copy;
			map[g.transform] = copy.transform;
			copy.transform.Attach(parent);
			copy.transform.localPosition = g.transform.localPosition;
			copy.transform.localRotation = g.transform.localRotation;
			copy.transform.localScale = g.transform.localScale;
			foreach (Component c in g.components)
				if (!(c is Transform))
					map[c] = copy.Add(c.GetType(), false);
			foreach (Transform child in g.transform.children)
				CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		// Unity copies the serialised fields: public ones of scripts (no delegates, no dictionaries), every setting of its own components; references inside the copy point at the copy.
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			Behaviour b = from as Behaviour;
			if (b != null)
				((Behaviour)to).enabledValue = b.enabledValue;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					if ((engine || f.IsPublic) && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType) && !typeof(IDictionary).IsAssignableFrom(f.FieldType))
						f.SetValue(to, Remap(f.GetValue(from), map));
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			Object r;
			if (o != null)
				return map.TryGetValue(o, out r) ? r : o;
			Array a = v as Array;
			if (a != null) {
				Array copy = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++)
					copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			IList list = v as IList;
			if (list != null && v.GetType().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list)
					copy.Add(Remap(e, map));
				return copy;
			}
			return v;
		}

		public static void Destroy(Object obj)
		{
			// Only game objects and components wait in the host's queue. Any other object is
			// marked destroyed at once, whereas Unity delays every destruction until after the
			// current Update loop.
			if (obj is GameObject || obj is Component)
				Host.destroyQueue.Add(obj);
			else if ((object)obj != null)
				obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			Component c = target as Component;
			GameObject g = c != null ? c.gameObject : target as GameObject;
			// The whole hierarchy's root is kept here. In Unity, DontDestroyOnLoad works only for
			// root objects and just logs a warning when given a child.
			g.Root().kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfValue = true, asset, kept;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Add(typeof(Transform), false);
			Host.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get { return activeSelfValue && !asset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal GameObject Root()
		{
			Transform t = transform;
			while (t.parent != null)
				t = t.parent;
			return t.gameObject;
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value)
				return;
			activeSelfValue = value;
			Host.Sync(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) { return Add(componentType, true); }

		internal Component Add(Type type, bool wake)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (wake && b != null)
				Host.Sync(b);
			return c;
		}

		public void SendMessage(string methodName) { Host.Send(this, methodName, null); }
		public void SendMessage(string methodName, object value) { Host.Send(this, methodName, value); }
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;
		public bool enabled
		{
			get { return enabledValue; }
			set {
				if (enabledValue == value)
					return;
				enabledValue = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (b != null)
					Host.Sync(b);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, on, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName)
		{
			return Host.StartCoroutine(this, (IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null));
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Host.coroutines)
				if (c.owner == this)
					c.done = true;
		}

		// Nothing calls Invoke, so no invoke is ever pending.
		public void CancelInvoke() { }

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		Vector3 lp, ls = Vector3.one;
		Quaternion lr = Quaternion.identity;
		Transform up;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 lossyScale { get { return up == null ? ls : Vector3.Scale(up.lossyScale, ls); } }
		public Quaternion rotation
		{
			get { return up == null ? lr : up.rotation * lr; }
			set { lr = up == null ? value : Quaternion.Inverse(up.rotation) * value; }
		}
		public Vector3 position
		{
			get { return up == null ? lp : up.position + up.rotation * Vector3.Scale(up.lossyScale, lp); }
			set { lp = up == null ? value : Vector3.Scale(Quaternion.Inverse(up.rotation) * (value - up.position), Inverse(up.lossyScale)); }
		}

		static Vector3 Inverse(Vector3 s) { return new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z); }

		public Transform parent { get { return up; } set { SetParent(value); } }

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			Attach(parent);
			if (worldPositionStays) {
				position = p;
				rotation = r;
				ls = up == null ? s : Vector3.Scale(s, Inverse(up.lossyScale));
			}
			Host.Sync(gameObject);
		}

		internal void Attach(Transform parent)
		{
			if (up != null)
				up.children.Remove(this);
			up = parent;
			if (up != null)
				up.children.Add(this);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
