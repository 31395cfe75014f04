// Stand-in for the Unity engine: physics state (Rigidbody, colliders, Collision, layers); nothing is simulated
namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Impulse = 1,
		VelocityChange = 2,
		Acceleration = 5
	}

	public enum RigidbodyInterpolation
	{
		None = 0,
		Interpolate = 1,
		Extrapolate = 2
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }

		public Vector3 angularVelocity { get; set; }

		public bool isKinematic { get; set; }

		public bool useGravity { get; set; } = true;

		public RigidbodyInterpolation interpolation { get; set; }

		internal bool sleeping;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration)
			{
				force = force * Time.fixedDeltaTime;
			}
			velocity += force;
			sleeping = false;
		}

		public void AddForce(float x, float y, float z, ForceMode mode)
		{
			AddForce(new Vector3(x, y, z), mode);
		}

		public void AddTorque(Vector3 torque)
		{
			angularVelocity += torque;
			sleeping = false;
		}

		public void Sleep()
		{
			velocity = Vector3.zero;
			angularVelocity = Vector3.zero;
			sleeping = true;
		}

		public void WakeUp()
		{
			sleeping = false;
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class SphereCollider : Collider
	{
	}

	public class Collision
	{
		public Collision(Collider collider)
		{
			this.collider = collider;
		}

		public Collider collider { get; }

		public GameObject gameObject
		{
			get { return collider.gameObject; }
		}

		public Transform transform
		{
			get { return collider.transform; }
		}
	}

	public struct LayerMask
	{
		static readonly System.Collections.Generic.Dictionary<string, int> layers = new System.Collections.Generic.Dictionary<string, int>
		{
			{ "Default", 0 },
			{ "TransparentFX", 1 },
			{ "Ignore Raycast", 2 },
			{ "Water", 4 },
			{ "UI", 5 },
			{ "MenuModel", 8 },
			{ "Keeper", 9 }
		};

		public static int NameToLayer(string layerName)
		{
			if (!layers.TryGetValue(layerName, out int layer))
			{
				layer = 10 + layers.Count - 7;
				layers[layerName] = layer;
			}
			return layer;
		}
	}
}
