// Stand-in for the Unity engine: plain physics (no gravity, no collisions), colliders and ray casts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f, maxAngularVelocity = 7f;
		public RigidbodyConstraints constraints;

		public Vector3 position { get => transform.position; set => transform.position = value; }
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

		static Vector3 Change(Vector3 v, ForceMode mode, float mass) => mode switch
		{
			ForceMode.Force => v / mass * Time.fixedDeltaTime,
			ForceMode.Acceleration => v * Time.fixedDeltaTime,
			ForceMode.Impulse => v / mass,
			_ => v
		};

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += Change(force, mode, mass);
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => angularVelocity += Change(torque, mode, mass);
		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddTorque(new Vector3(x, y, z), mode);

		/// <summary>A push away from the point that fades to nothing at the radius.</summary>
		public void AddExplosionForce(float force, Vector3 explosionPosition, float radius)
		{
			Vector3 away = position - explosionPosition;
			if (away.magnitude < radius) AddForce(away.normalized * force * (1 - away.magnitude / radius));
		}

		static Vector3 Free(Vector3 v, RigidbodyConstraints c, int shift) => new Vector3(
			((int)c >> shift & 1) != 0 ? 0 : v.x, ((int)c >> shift & 2) != 0 ? 0 : v.y, ((int)c >> shift & 4) != 0 ? 0 : v.z);

		internal void Step(float dt)
		{
			velocity = Free(velocity * Mathf.Clamp01(1 - drag * dt), constraints, 1);
			angularVelocity = Free(angularVelocity * Mathf.Clamp01(1 - angularDrag * dt), constraints, 4);
			if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
			position += velocity * dt;
			float turn = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
			if (turn > 0) rotation = AngleAxis(turn, angularVelocity.normalized) * rotation;
		}

		static Quaternion AngleAxis(float degrees, Vector3 axis)
		{
			float h = degrees * Mathf.Deg2Rad / 2, s = MathF.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(h));
		}
	}

	public class ConfigurableJoint : Component { }

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents => size / 2;
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;
		public bool Contains(Vector3 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		/// <summary>An axis-aligned box: the transform's position and scale.</summary>
		public virtual Bounds bounds => new Bounds(transform.position, Abs(transform.lossyScale));
		internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		/// <summary>
		/// Rotation is ignored here and the box stays axis-aligned, while a Unity box collider
		/// turns with its transform and its bounds grow to enclose the turned box.
		/// </summary>
		public override Bounds bounds => new Bounds(transform.position + Vector3.Scale(transform.lossyScale, center), Abs(Vector3.Scale(transform.lossyScale, size)));
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform => collider.transform;
	}

	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };

		public static int NameToLayer(string layerName)
		{
			int builtIn = Array.IndexOf(new[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" }, layerName);
			if (builtIn >= 0 && layerName != "") return builtIn;
			// A name outside the built-in list gets the next number from 8 and is remembered,
			// while Unity's NameToLayer gives -1 for a name with no layer defined.
			if (!layers.TryGetValue(layerName, out int layer)) layers[layerName] = layer = 8 + layers.Count;
			return layer;
		}

		internal static void Reset() => layers.Clear();
	}

	public static class Physics
	{
		/// <summary>
		/// This does nothing in the stub, which has no collisions; in Unity it makes the physics
		/// engine ignore contacts between colliders on the two layers.
		/// </summary>
		public static void IgnoreLayerCollision(int layer1, int layer2) { }

		internal static void Step(float dt)
		{
			foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
				if (rb.gameObject.activeInHierarchy) rb.Step(dt);
		}

		internal static void Reset() => LayerMask.Reset();

		/// <summary>The nearest box of an active collider on the ray; a box that holds the ray's start is skipped.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = ~4)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				Bounds b = c.bounds;
				if (!c.enabled || !c.gameObject.activeInHierarchy || (layerMask & 1 << c.gameObject.layer) == 0 || b.Contains(origin)) continue;
				float near = 0, far = best;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z, v = i == 0 ? d.x : i == 1 ? d.y : d.z;
					float lo = i == 0 ? b.min.x : i == 1 ? b.min.y : b.min.z, hi = i == 0 ? b.max.x : i == 1 ? b.max.y : b.max.z;
					if (Math.Abs(v) < 1e-8f) { if (o < lo || o > hi) far = -1; continue; }
					float t1 = (lo - o) / v, t2 = (hi - o) / v;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near > far || near > best) continue;
				best = near;
				hitInfo = new RaycastHit { collider = c, point = origin + d * near, distance = near };
			}
			return hitInfo.collider != null;
		}
	}
}
