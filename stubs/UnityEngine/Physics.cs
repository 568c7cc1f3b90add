// Stand-in for the Unity engine's physics and camera: gravity, rays against the colliders' boxes,
// contacts declared by the host and delivered as Unity's physics would, Rigidbody, HingeJoint and
// Camera. Nothing is simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}

	/// <summary>A box of the object's scale around its position.</summary>
	public class Collider : Component {
		public bool enabled = true;
	}

	public class Collision {
		public GameObject gameObject { get; private set; }
		public Collision(GameObject gameObject) { this.gameObject = gameObject; }
	}

	[Flags]
	public enum RigidbodyConstraints {
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float drag;
		public RigidbodyConstraints constraints;

		/// <summary>Unity's rule: the force falls off linearly to the radius, applied to a mass of 1 over one physics step of 0.02 s.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) {
			Vector3 away = transform.position - explosionPosition;
			float distance = away.magnitude;
			if (distance <= explosionRadius)
				velocity = velocity + away.normalized * (explosionForce * (1f - distance / explosionRadius) * 0.02f);
		}
	}

	public struct JointMotor {
		public float targetVelocity;
		public float force;
	}

	public class HingeJoint : Component {
		public JointMotor motor;
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		static IEnumerable<RaycastHit> Hits(Vector3 origin, Vector3 direction, float maxDistance) {
			foreach (GameObject g in Engine.objects.Where(o => o.layer != 2).ToList()) {
				Collider c = g.GetComponent<Collider>();
				if (c == null || !c.enabled)
					continue;
				Vector3 center = g.transform.position, half = g.transform.lossyScale * 0.5f;
				float near = 0f, far = maxDistance;
				float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
				float[] lo = { center.x - Math.Abs(half.x), center.y - Math.Abs(half.y), center.z - Math.Abs(half.z) };
				float[] hi = { center.x + Math.Abs(half.x), center.y + Math.Abs(half.y), center.z + Math.Abs(half.z) };
				for (int i = 0; i < 3 && near <= far; i++) {
					if (Math.Abs(d[i]) < 1e-8f) {
						if (o[i] < lo[i] || o[i] > hi[i])
							far = -1f;
						continue;
					}
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far)
					yield return new RaycastHit { collider = c, distance = near };
			}
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = Hits(ray.origin, ray.direction, float.PositiveInfinity).OrderBy(h => h.distance).FirstOrDefault();
			return hit.collider != null;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) {
			return Hits(origin, direction.normalized, maxDistance).ToArray();
		}

		/// <summary>
		/// A contact that the host declares: each object's scripts hear of the other, as
		/// OnCollisionEnter/Exit or, for a trigger, OnTriggerEnter/Exit. A disabled collider takes none.
		/// </summary>
		public static bool Contact(GameObject a, GameObject b, bool trigger, bool enter) {
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			if (ca == null || cb == null || !ca.enabled || !cb.enabled)
				return false;
			string message = (trigger ? "OnTrigger" : "OnCollision") + (enter ? "Enter" : "Exit");
			a.SendMessage(message, trigger ? cb : (object)new Collision(b));
			b.SendMessage(message, trigger ? ca : (object)new Collision(a));
			return true;
		}
	}

	/// <summary>A perspective camera with a vertical field of view of 60 degrees.</summary>
	public class Camera : Behaviour {
		const float tanHalfView = 0.57735f;

		public static Camera main {
			get {
				GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}

		public Ray ScreenPointToRay(Vector3 point) {
			float aspect = (float)Screen.width / Screen.height;
			float sx = (point.x / Screen.width * 2f - 1f) * tanHalfView * aspect, sy = (point.y / Screen.height * 2f - 1f) * tanHalfView;
			return new Ray(transform.position, transform.forward + transform.right * sx + transform.up * sy);
		}

		/// <summary>The pixel where a point is seen; z is its depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 world) {
			Vector3 relative = world - transform.position;
			float depth = Vector3.Dot(relative, transform.forward);
			float aspect = (float)Screen.width / Screen.height;
			float sx = Vector3.Dot(relative, transform.right) / depth / (tanHalfView * aspect), sy = Vector3.Dot(relative, transform.up) / depth / tanHalfView;
			return new Vector3((sx + 1f) / 2f * Screen.width, (sy + 1f) / 2f * Screen.height, depth);
		}
	}
}
