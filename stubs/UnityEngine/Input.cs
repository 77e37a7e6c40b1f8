// Stand-in for Unity's engine: input fed by the host, the immediate GUI, the screen and the camera.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape, Space, A, B, D, F, G, S, V, X, Z }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static List<Touch> touchList = new List<Touch>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static Click click;

		internal static void Clear()
		{
			touchList.Clear();
			keys.Clear();
			click = null;
		}

		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}

	public static class GUI
	{
		// A button is pressed when the host's click falls inside it (GUI space: origin top left).
		public static bool Button(Rect position, string text)
		{
			Click c = Input.click;
			return c != null && c.down && position.Contains(new Vector2(c.position.x, Screen.height - c.position.y));
		}

		/// <summary>
		/// Draws nothing here, whereas Unity draws the label on screen.
		/// </summary>
		public static void Label(Rect position, string text) { }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get {
				foreach (GameObject g in Host.objects)
					if (g.tag == "MainCamera" && g.activeInHierarchy) {
						Camera c = g.GetComponent<Camera>();
						if (c != null && c.enabled)
							return c;
					}
				return null;
			}
		}

		float Scale { get { return orthographicSize / (Screen.height / 2f); } }

		/// <summary>
		/// The camera is treated as orthographic and unrotated. Unity also applies the camera's
		/// rotation and, for a perspective camera, its projection.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * Scale, c.y + (p.y - Screen.height / 2f) * Scale, c.z + p.z);
		}

		internal Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / Scale + Screen.width / 2f, (p.y - c.y) / Scale + Screen.height / 2f, p.z - c.z);
		}
	}
}
