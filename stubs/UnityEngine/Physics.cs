// Stand-in for the Unity engine: physics state (Rigidbody, colliders, Collision, layers); nothing is simulated
namespace UnityEngine
{
	public enum ForceMode
	{
		VelocityChange = 2
	}

	public enum RigidbodyInterpolation
	{
		None = 0,
		Interpolate = 1
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }

		public Vector3 angularVelocity { get; set; }

		public bool isKinematic { get; set; }

		public bool useGravity { get; set; } = true;

		public RigidbodyInterpolation interpolation { get; set; }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += force;
		}

		public void AddForce(float x, float y, float z, ForceMode mode)
		{
			AddForce(new Vector3(x, y, z), mode);
		}

		public void AddTorque(Vector3 torque)
		{
			angularVelocity += torque;
		}

		public void Sleep()
		{
			velocity = Vector3.zero;
			angularVelocity = Vector3.zero;
		}

		public void WakeUp()
		{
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
	}

	public struct LayerMask
	{
		static readonly System.Collections.Generic.Dictionary<string, int> layers = new System.Collections.Generic.Dictionary<string, int>
		{
			{ "Default", 0 },
			{ "UI", 5 },
			{ "MenuModel", 8 },
			{ "Keeper", 9 }
		};

		/// <summary>
		/// An unknown layer name throws KeyNotFoundException in this stub, unlike Unity, which
		/// returns -1.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			return layers[layerName];
		}
	}
}
