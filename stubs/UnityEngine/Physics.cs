// Stand-in for the Unity engine: plain box physics (2D triggers, box casts, 3D rigidbodies and collisions).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity physics with axis-aligned boxes: Step moves rigidbodies, pushes them out of
	/// solid colliders and sends only enter messages, once per new pair.
	/// </summary>
	public struct RaycastHit2D
	{
		internal Collider2D collider;
	}

	public static class Physics2D
	{
		public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance)
		{
			return BoxCastAll(origin, size, angle, direction, distance, ~0);
		}
		// Colliders the box already overlaps at the origin are not hits (queries do not start in colliders).
		public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
		{
			// Unlike Unity, angle is ignored, so the box is never rotated.
			Vector3 end = origin + ((Vector3)direction).normalized * distance;
			var start = new Bounds(origin, size);
			var swept = new Bounds((origin + end) / 2, new Vector3(size.x + Mathf.Abs(end.x - origin.x), size.y + Mathf.Abs(end.y - origin.y)));
			return Colliders2D().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && Physics.Overlap2D(c.Box, swept) && !Physics.Overlap2D(c.Box, start))
				.Select(c => new RaycastHit2D { collider = c }).ToArray();
		}
		internal static IEnumerable<Collider2D> Colliders2D() { return Host.Live().SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.enabled); }
	}

	static class Physics
	{
		static HashSet<(Object, Object)> triggers = new HashSet<(Object, Object)>(), contacts = new HashSet<(Object, Object)>();

		internal static bool Overlap2D(Bounds a, Bounds b) { return a.Gap(0, b) < 0 && a.Gap(1, b) < 0; }
		static (Object, Object) Pair(Object a, Object b) { return a.id < b.id ? (a, b) : (b, a); }

		internal static void Clear() { triggers.Clear(); contacts.Clear(); }

		internal static void Step(float dt)
		{
			var now = new HashSet<(Object, Object)>();
			var colliders = Host.Live().SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled && !c.isTrigger).ToList();
			foreach (Rigidbody r in Host.Live().SelectMany(g => g.components).OfType<Rigidbody>().ToList())
			{
				Transform t = r.transform;
				// Unlike Unity, no gravity is applied here; only the set velocity moves the body.
				t.position += r.velocity * dt;
				Vector3 turn = r.angularVelocity * (dt / Mathf.Deg2Rad);
				t.Rotate(turn.x, turn.y, turn.z);
				Collider me = r.GetComponent<Collider>();
				if (me == null || !colliders.Contains(me)) continue;
				foreach (Collider o in colliders)
				{
					if (o.gameObject == r.gameObject || !me.bounds.Intersects(o.bounds)) continue;
					PushOut(r, me.bounds, o.bounds);
					var p = Pair(me, o);
					if (!now.Add(p) || contacts.Contains(p)) continue;
					Host.SendAll(r.gameObject, "OnCollisionEnter", new Collision(o));
					Host.SendAll(o.gameObject, "OnCollisionEnter", new Collision(me));
				}
			}
			contacts = now;

			now = new HashSet<(Object, Object)>();
			var c2 = Physics2D.Colliders2D().Select(c => (c, box: c.Box)).ToList();
			for (int i = 0; i < c2.Count; i++)
				for (int j = i + 1; j < c2.Count; j++)
				{
					Collider2D a = c2[i].c, b = c2[j].c;
					// Unlike Unity, which needs a Rigidbody2D on one of the two objects before it
					// sends trigger messages, here any overlapping pair that includes a trigger
					// gets them.
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || !Overlap2D(c2[i].box, c2[j].box)) continue;
					var p = Pair(a, b);
					now.Add(p);
					if (triggers.Contains(p)) continue;
					Host.SendAll(a.gameObject, "OnTriggerEnter2D", b);
					Host.SendAll(b.gameObject, "OnTriggerEnter2D", a);
				}
			triggers = now;
		}

		// Moves the body out along the axis of least penetration and stops its motion on that axis.
		static void PushOut(Rigidbody r, Bounds a, Bounds b)
		{
			int axis = 0;
			for (int k = 1; k < 3; k++) if (a.Gap(k, b) > a.Gap(axis, b)) axis = k;
			float depth = -a.Gap(axis, b);
			if (depth <= 0) return;
			float[] v = { r.velocity.x, r.velocity.y, r.velocity.z }, d = { a.center.x - b.center.x, a.center.y - b.center.y, a.center.z - b.center.z };
			float sign = v[axis] != 0 ? -System.Math.Sign(v[axis]) : d[axis] < 0 ? -1 : 1;
			var shift = new Vector3(axis == 0 ? sign * depth : 0, axis == 1 ? sign * depth : 0, axis == 2 ? sign * depth : 0);
			r.transform.position += shift;
			r.velocity = new Vector3(axis == 0 ? 0 : r.velocity.x, axis == 1 ? 0 : r.velocity.y, axis == 2 ? 0 : r.velocity.z);
		}
	}
}
