// Stand-in for Unity's engine: 2D boxes, bodies moving at their velocity, trigger contacts and point casts.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour { }

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		internal bool Live { get { return enabled && gameObject.activeInHierarchy; } }

		// World box: offset and size scaled by the lossy scale, at the transform's position.
		internal void Box(out Vector2 min, out Vector2 max)
		{
			Vector3 s = transform.lossyScale, p = transform.position;
			float hx = System.Math.Abs(size.x * s.x) / 2, hy = System.Math.Abs(size.y * s.y) / 2;
			float cx = p.x + offset.x * s.x, cy = p.y + offset.y * s.y;
			min = new Vector2(cx - hx, cy - hy);
			max = new Vector2(cx + hx, cy + hy);
		}

		internal bool Holds(Vector2 p)
		{
			Vector2 min, max;
			Box(out min, out max);
			return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
		}

		internal bool Overlaps(BoxCollider2D o)
		{
			Vector2 a, b, c, d;
			Box(out a, out b);
			o.Box(out c, out d);
			return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y;
		}
	}

	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public struct Ray2D { }

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		static List<BoxCollider2D> Boxes()
		{
			List<BoxCollider2D> list = new List<BoxCollider2D>();
			foreach (GameObject g in Host.objects)
				foreach (Component c in g.components)
					if (c is BoxCollider2D && ((BoxCollider2D)c).Live)
						list.Add((BoxCollider2D)c);
			return list;
		}

		// Every caller casts with a zero direction: the hit is the box holding the point nearest the camera (the newest on a tie).
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			BoxCollider2D best = null;
			foreach (BoxCollider2D b in Boxes())
				if (b.Holds(origin) && (best == null || b.transform.position.z <= best.transform.position.z))
					best = b;
			return new RaycastHit2D { collider = best };
		}

		internal static void Step(HashSet<(Collider2D, Collider2D)> touching)
		{
			foreach (GameObject g in Host.objects.ToArray())
				if (g.activeInHierarchy) {
					Rigidbody2D body = g.GetComponent<Rigidbody2D>();
					if (body != null)
						g.transform.position += (Vector3)(body.velocity * Time.deltaTime);
				}
			List<BoxCollider2D> boxes = Boxes();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider2D a = boxes[i], b = boxes[j];
					// Any overlapping pair in which at least one box has a body counts as a
					// contact here, and boxes never push each other apart. Unity sends
					// OnTriggerEnter2D only when one collider of the pair is a trigger.
					if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null || !a.Overlaps(b))
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)) || touching.Contains((b, a)))
						continue;
					Host.Send(a.gameObject, "OnTriggerEnter2D", b);
					Host.Send(b.gameObject, "OnTriggerEnter2D", a);
				}
			touching.Clear();
			touching.UnionWith(now);
		}
	}
}
