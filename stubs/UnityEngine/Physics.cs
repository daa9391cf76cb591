// Stand-in for the Unity engine: physics. Colliders are world-space bounds; Raycast hits the nearest
// one; triggers get OnTriggerEnter/Stay/Exit while bounds overlap, once a fixed step. Rigidbodies
// move by their velocity; WheelCollider and joints are plain holders of their values.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }
	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic, ContinuousSpeculative }
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
		public Vector3 relativeVelocity;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
		/// <summary>
		/// Only Default, Ignore Raycast and UI are known in this stub, and any other name gives -1.
		/// Unity also resolves its other built-in layers, such as Water (4), and the layers a
		/// project defines.
		/// </summary>
		public static int NameToLayer(string layerName) { return layerName == "Default" ? 0 : layerName == "Ignore Raycast" ? 2 : layerName == "UI" ? 5 : -1; }
		public static int GetMask(params string[] names) { return names.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (m, l) => m | 1 << l); }
	}

	public class PhysicMaterial : Object { public float dynamicFriction = 0.6f, staticFriction = 0.6f, bounciness; }

	public class Collider : Component
	{
		bool m_enabled = true;
		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public bool isTrigger;
		public PhysicMaterial material, sharedMaterial;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		/// <summary>Bounds in the collider's own space, before its transform.</summary>
		internal virtual Bounds LocalBounds { get { return new Bounds(Vector3.zero, Vector3.one); } }
		public Bounds bounds
		{
			get
			{
				var local = LocalBounds;
				var m = transform.localToWorldMatrix;
				var b = new Bounds(m.MultiplyPoint3x4(local.center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(m.MultiplyPoint3x4(local.center + Vector3.Scale(local.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
				return b;
			}
		}
		/// <summary>
		/// Works on the axis-aligned bounds in this stub, not on the collider's real shape as in
		/// Unity.
		/// </summary>
		public Vector3 ClosestPoint(Vector3 position) { return bounds.ClosestPoint(position); }
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Physics.HitTest(this, ray, maxDistance, out hitInfo); }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Bounds LocalBounds { get { return new Bounds(center, size); } }
	}
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Bounds LocalBounds { get { return new Bounds(center, Vector3.one * radius * 2f); } }
	}
	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		public int direction = 1;
		internal override Bounds LocalBounds { get { return new Bounds(center, new Vector3(radius * 2f, height, radius * 2f)); } }
	}
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		public bool convex;
		internal override Bounds LocalBounds { get { return sharedMesh != null ? sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.zero); } }
	}

	public class Rigidbody : Component
	{
		public float mass = 1f, drag, angularDrag = 0.05f, maxAngularVelocity = 7f, sleepThreshold = 0.005f, maxDepenetrationVelocity = 10f;
		public bool isKinematic, useGravity = true, freezeRotation, detectCollisions = true;
		public Vector3 velocity, angularVelocity, centerOfMass, inertiaTensor = Vector3.one;
		public int solverIterations = 6, solverVelocityIterations = 1;
		public RigidbodyInterpolation interpolation;
		public CollisionDetectionMode collisionDetectionMode;
		public RigidbodyConstraints constraints;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion r) { transform.rotation = r; }
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			float dt = Time.fixedDeltaTime;
			switch (mode)
			{
				case ForceMode.Force: velocity += force * dt / mass; break;
				case ForceMode.Acceleration: velocity += force * dt; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }
		/// <summary>
		/// The position is ignored in this stub, so an off-centre push only changes velocity. Unity
		/// would also add the torque that the offset from the centre of mass produces.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) { AddForce(force, mode); }
		/// <summary>
		/// Both torque methods do nothing in this stub, whereas Unity changes the angular velocity.
		/// </summary>
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { }
		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { }
		/// <summary>
		/// Gives the body's linear velocity for any point in this stub. Unity adds the part due to
		/// angular velocity at that point.
		/// </summary>
		public Vector3 GetPointVelocity(Vector3 worldPoint) { return velocity; }
		public void Sleep() { velocity = angularVelocity = Vector3.zero; }
		public void WakeUp() { }
		public bool IsSleeping() { return velocity == Vector3.zero; }
		public void ResetCenterOfMass() { centerOfMass = Vector3.zero; }
		public void ResetInertiaTensor() { }
	}

	public struct WheelHit
	{
		public Vector3 point, normal, forwardDir, sidewaysDir;
		public float force, forwardSlip, sidewaysSlip;
		public Collider collider;
	}
	public struct JointSpring { public float spring, damper, targetPosition; }
	public struct WheelFrictionCurve { public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness; }
	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, suspensionDistance = 0.3f, mass = 20f, wheelDampingRate = 0.25f, forceAppPointDistance, motorTorque, brakeTorque, steerAngle, rpm;
		public JointSpring suspensionSpring;
		public WheelFrictionCurve forwardFriction, sidewaysFriction;
		/// <summary>
		/// Always false in this stub, and GetGroundHit always reports no hit. Unity casts the
		/// suspension and reports real ground contact.
		/// </summary>
		public bool isGrounded { get { return false; } }
		internal override Bounds LocalBounds { get { return new Bounds(center, Vector3.one * radius * 2f); } }
		public void GetWorldPose(out Vector3 pos, out Quaternion quat) { pos = transform.TransformPoint(center); quat = transform.rotation; }
		public bool GetGroundHit(out WheelHit hit) { hit = default(WheelHit); return false; }
		public void ConfigureVehicleSubsteps(float speedThreshold, int stepsBelowThreshold, int stepsAboveThreshold) { }
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor, axis = Vector3.right, connectedAnchor;
		public bool autoConfigureConnectedAnchor = true, enableCollision, enablePreprocessing = true;
		public float breakForce = float.PositiveInfinity, breakTorque = float.PositiveInfinity, massScale = 1f, connectedMassScale = 1f;
	}
	public struct JointLimits { public float min, max, bounciness, bounceMinVelocity, contactDistance; }
	public struct JointMotor { public float targetVelocity, force; public bool freeSpin; }
	public class HingeJoint : Joint
	{
		public JointSpring spring;
		public JointLimits limits;
		public JointMotor motor;
		public bool useSpring, useLimits, useMotor;
		/// <summary>
		/// Fixed at 0 in this stub, unlike Unity, which gives the hinge's current angle.
		/// </summary>
		public float angle { get { return 0f; } }
	}
	public class FixedJoint : Joint { }
	public enum ConfigurableJointMotion { Locked, Limited, Free }
	public enum RotationDriveMode { XYAndZ, Slerp }
	public enum JointProjectionMode { None, PositionAndRotation }
	public struct SoftJointLimit { public float limit, bounciness, contactDistance; }
	public struct SoftJointLimitSpring { public float spring, damper; }
	public struct JointDrive { public float positionSpring, positionDamper, maximumForce; }
	public class ConfigurableJoint : Joint
	{
		public ConfigurableJointMotion xMotion, yMotion, zMotion, angularXMotion, angularYMotion, angularZMotion;
		public SoftJointLimit linearLimit, lowAngularXLimit, highAngularXLimit, angularYLimit, angularZLimit;
		public SoftJointLimitSpring linearLimitSpring, angularXLimitSpring, angularYZLimitSpring;
		public JointDrive xDrive, yDrive, zDrive, angularXDrive, angularYZDrive, slerpDrive;
		public RotationDriveMode rotationDriveMode;
		public JointProjectionMode projectionMode;
		public float projectionDistance = 0.1f, projectionAngle = 180f;
		public Vector3 secondaryAxis = Vector3.up, targetPosition, targetVelocity, targetAngularVelocity;
		public Quaternion targetRotation = Quaternion.identity;
		public bool configuredInWorldSpace, swapBodies;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5, AllLayers = -1, IgnoreRaycastLayer = 4;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		public static bool autoSyncTransforms, queriesHitTriggers = true;
		public static void SyncTransforms() { }
		static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
		internal static void Reset() { touching.Clear(); }

		static IEnumerable<Collider> Colliders()
		{
			return EngineHost.LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled && !(c is WheelCollider));
		}

		/// <summary>
		/// Every collider is tested as its world-space axis-aligned box in this stub. Spheres,
		/// capsules and rotated boxes can therefore be hit where Unity, which tests the real shape,
		/// would miss them.
		/// </summary>
		internal static bool HitTest(Collider c, Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			var b = c.bounds;
			if (!b.IntersectRay(ray, out float d) || d < 0f || d > maxDistance) return false;
			hit.collider = c;
			hit.distance = d;
			hit.point = ray.origin + ray.direction * d;
			var rel = hit.point - b.center;
			var e = b.extents;
			float ax = Mathf.Abs(rel.x) / Mathf.Max(e.x, 1e-6f), ay = Mathf.Abs(rel.y) / Mathf.Max(e.y, 1e-6f), az = Mathf.Abs(rel.z) / Mathf.Max(e.z, 1e-6f);
			hit.normal = ax >= ay && ax >= az ? new Vector3(Mathf.Sign(rel.x), 0, 0) : ay >= az ? new Vector3(0, Mathf.Sign(rel.y), 0) : new Vector3(0, 0, Mathf.Sign(rel.z));
			return true;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
		{
			var hits = new List<RaycastHit>();
			bool triggers = q == QueryTriggerInteraction.Collide || q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers;
			foreach (var c in Colliders())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && (triggers || !c.isTrigger) && HitTest(c, ray, maxDistance, out var h)) hits.Add(h);
			return hits.OrderBy(h => h.distance).ToArray();
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
		{
			var hits = RaycastAll(ray, maxDistance, layerMask, q);
			hitInfo = hits.FirstOrDefault();
			return hits.Length > 0;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask, q);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
		{
			return Raycast(new Ray(origin, direction), out _, maxDistance, layerMask, q);
		}
		public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
		{
			return Raycast(ray, out _, maxDistance, layerMask, q);
		}
		/// <summary>
		/// The q argument is ignored in this stub and triggers are always included, whereas in
		/// Unity Ignore leaves triggers out.
		/// </summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
		{
			return Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && (c.bounds.ClosestPoint(position) - position).sqrMagnitude <= radius * radius).ToArray();
		}

		/// <summary>One fixed step: moves the non-kinematic rigidbodies by their velocity and sends the trigger messages.</summary>
		internal static void Step(float dt)
		{
			// Rigidbodies only move by their current velocity in this stub, and only trigger
			// messages are sent. Unity's physics step also applies gravity, drag and collisions
			// with solid colliders.
			foreach (var rb in EngineHost.LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()))
				if (!rb.isKinematic && rb.velocity != Vector3.zero) rb.transform.position += rb.velocity * dt;
			var all = Colliders().ToList();
			var now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = 0; j < all.Count; j++)
				{
					var a = all[i]; var b = all[j];
					if (i == j || !b.isTrigger || a.isTrigger && i > j || a.attachedRigidbody == b.attachedRigidbody && a.attachedRigidbody != null) continue;
					if (a.bounds.Intersects(b.bounds)) now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			foreach (var pair in now)
			{
				string message = touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
				Notify(pair.Key, pair.Value, message);
			}
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
				if (pair.Key && pair.Value) Notify(pair.Key, pair.Value, "OnTriggerExit");
			touching.Clear();
			touching.UnionWith(now);
		}

		/// <summary>The trigger hears of the other collider; the other side's rigidbody (or the collider itself) hears of the trigger.</summary>
		static void Notify(Collider other, Collider trigger, string message)
		{
			foreach (var b in trigger.gameObject.GetComponents<MonoBehaviour>()) if (b.isActiveAndEnabled) EngineHost.Send(b, message, other);
			var receiver = other.attachedRigidbody != null ? other.attachedRigidbody.gameObject : other.gameObject;
			foreach (var b in receiver.GetComponents<MonoBehaviour>()) if (b.isActiveAndEnabled) EngineHost.Send(b, message, trigger);
		}
	}
}
