// Stand-in for the engine's physics (UnityEngine), plain and in the x-y plane: gravity, impulses,
// steady pushes (ConstantForce), boxes that a moving body rests on, OnCollisionEnter once per
// contact, trigger enter/exit and raycasts against boxes. Written for this build from the game's
// calls; not the engine's source.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public float mass = 1f;

		public void AddForce(Vector3 f, ForceMode mode)
		{
			velocity += mode == ForceMode.Impulse ? f / mass : f;
		}
	}

	/// <summary>Adds its force to its object's body at every physics step, as a steady push.</summary>
	public class ConstantForce : Behaviour
	{
		public Vector3 force;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

		/// <summary>World box: min and max corners, scaled by the object's scale.</summary>
		internal void Bounds(Vector3 at, out Vector3 min, out Vector3 max)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 half = Vector3.Scale(size, scale) * 0.5f;
			half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
			min = at - half;
			max = at + half;
		}
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		const float Touching = 0.002f;
		const float Friction = 0.6f;
		static readonly HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>>();
		static readonly HashSet<Tuple<Collider, Collider>> inside = new HashSet<Tuple<Collider, Collider>>();

		internal static void Clear()
		{
			contacts.Clear();
			inside.Clear();
		}

		static List<BoxCollider> Boxes()
		{
			return Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<BoxCollider>()).Where(b => b.Live).ToList();
		}

		/// <summary>Boxes meet in x and y (with the slack) only where their depths along z overlap too:
		/// the HUD's controls, in front of the world, are never in its way.</summary>
		static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax, float slack)
		{
			return amin.x < bmax.x + slack && amax.x > bmin.x - slack && amin.y < bmax.y + slack && amax.y > bmin.y - slack
				&& amin.z < bmax.z && amax.z > bmin.z;
		}

		internal static void Step(float dt)
		{
			List<BoxCollider> boxes = Boxes();
			foreach (Rigidbody body in Engine.SceneObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null).ToList())
			{
				if (!body || !body.gameObject.activeInHierarchy) { continue; }
				BoxCollider own = body.GetComponent<BoxCollider>();
				bool solid = own != null && own.Live && !own.isTrigger;
				if (!body.isKinematic)
				{
					body.velocity += gravity * dt;
					ConstantForce push = body.GetComponent<ConstantForce>();
					if (push != null && push.enabled) { body.velocity += push.force / body.mass * dt; }
					Vector3 pos = body.transform.position;
					Vector3 target = pos + body.velocity * dt;
					if (solid)
					{
						target = Move(own, boxes, pos, new Vector3(target.x, pos.y, pos.z), 0, body);
						target = Move(own, boxes, target, new Vector3(target.x, pos.y + body.velocity.y * dt, target.z), 1, body);
					}
					body.transform.position = target;
				}
				if (own != null) { Touch(body, own, boxes, solid); }
			}
		}

		/// <summary>Moves the body's box along one axis, stopping it against the first solid box in the
		/// way.</summary>
		static Vector3 Move(BoxCollider own, List<BoxCollider> boxes, Vector3 from, Vector3 to, int axis, Rigidbody body)
		{
			Vector3 min, max;
			own.Bounds(to, out min, out max);
			foreach (BoxCollider other in boxes)
			{
				if (other == own || other.isTrigger || other.gameObject == own.gameObject) { continue; }
				Vector3 omin, omax;
				other.Bounds(other.transform.position, out omin, out omax);
				// Sliding along a box it rests on (within the touching distance) is no hit.
				if (!Overlap(min, max, omin, omax, -Touching)) { continue; }
				Vector3 fmin, fmax;
				own.Bounds(from, out fmin, out fmax);
				if (Overlap(fmin, fmax, omin, omax, -Touching)) { continue; }
				float delta = axis == 0 ? to.x - from.x : to.y - from.y;
				float push = delta > 0 ? (axis == 0 ? omin.x - max.x : omin.y - max.y) : (axis == 0 ? omax.x - min.x : omax.y - min.y);
				if (axis == 0) { to.x += push; body.velocity.x = 0; }
				else
				{
					to.y += push;
					// Friction of the box below (the default material's 0.6): the stop takes up to
					// 0.6 of the vertical speed off the sliding speed, so a landed body comes to rest.
					if (delta < 0) { body.velocity.x = Math.Sign(body.velocity.x) * Math.Max(0, Math.Abs(body.velocity.x) + Friction * body.velocity.y); }
					body.velocity.y = 0;
				}
				own.Bounds(to, out min, out max);
			}
			return to;
		}

		/// <summary>New solid contacts get OnCollisionEnter once on both sides; trigger overlaps get
		/// OnTriggerEnter and OnTriggerExit on both sides.</summary>
		static void Touch(Rigidbody body, BoxCollider own, List<BoxCollider> boxes, bool solid)
		{
			Vector3 min, max;
			own.Bounds(body.transform.position, out min, out max);
			foreach (BoxCollider other in boxes)
			{
				if (other == own || other.gameObject == own.gameObject) { continue; }
				Vector3 omin, omax;
				other.Bounds(other.transform.position, out omin, out omax);
				Tuple<Collider, Collider> pair = Tuple.Create<Collider, Collider>(own, other);
				if (own.isTrigger || other.isTrigger)
				{
					bool now = own.Live && Overlap(min, max, omin, omax, 0);
					if (now && inside.Add(pair))
					{
						body.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
						other.gameObject.SendMessage("OnTriggerEnter", own, SendMessageOptions.DontRequireReceiver);
					}
					else if (!now && inside.Remove(pair))
					{
						body.gameObject.SendMessage("OnTriggerExit", other, SendMessageOptions.DontRequireReceiver);
						other.gameObject.SendMessage("OnTriggerExit", own, SendMessageOptions.DontRequireReceiver);
					}
					continue;
				}
				bool touching = solid && !body.isKinematic && Overlap(min, max, omin, omax, Touching);
				if (touching && contacts.Add(pair))
				{
					body.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = other }, SendMessageOptions.DontRequireReceiver);
					other.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = own }, SendMessageOptions.DontRequireReceiver);
				}
				else if (!touching) { contacts.Remove(pair); }
			}
			inside.RemoveWhere(p => !p.Item1 || !p.Item2 || !((BoxCollider)p.Item2).Live);
			// A contact ends when a collider is switched off, so switched on again it is met anew.
			contacts.RemoveWhere(p => !p.Item1 || !p.Item2 || !((BoxCollider)p.Item2).Live);
		}

		/// <summary>Hits the nearest live box whose x-y extent holds the ray's point (rays here run along
		/// z, from an orthographic camera).</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (BoxCollider box in Boxes())
			{
				Vector3 min, max;
				box.Bounds(box.transform.position, out min, out max);
				Vector3 p = ray.origin;
				if (p.x < min.x || p.x > max.x || p.y < min.y || p.y > max.y) { continue; }
				float d = Math.Abs(box.transform.position.z - p.z);
				if (d < best)
				{
					best = d;
					hit = new RaycastHit { collider = box };
				}
			}
			return hit.collider != null;
		}
	}
}
