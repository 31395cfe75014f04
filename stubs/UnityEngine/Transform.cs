// Stand-in for the Unity engine: Transform (hierarchy, position = parent position + local position, rotation held as Euler angles)
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localEuler;

		internal Transform()
		{
			localScale = Vector3.one;
		}

		public Vector3 localPosition { get; set; }

		public Vector3 localScale { get; set; }

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 worldPosition = position;
			Vector3 worldEuler = WorldEuler;
			if (parentTransform is not null)
			{
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if (newParent is not null)
			{
				newParent.children.Add(this);
			}
			// Only world position and rotation are kept, while Unity also adjusts local scale to
			// keep the world scale.
			if (worldPositionStays)
			{
				position = worldPosition;
				WorldEuler = worldEuler;
			}
			Engine.ParentChanged(gameObject);
		}

		internal void AttachCopy(Transform newParent)
		{
			parentTransform = newParent;
			newParent.children.Add(this);
		}

		internal void Detach()
		{
			if (parentTransform is not null)
			{
				parentTransform.children.Remove(this);
				parentTransform = null;
			}
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.parentTransform is not null)
				{
					t = t.parentTransform;
				}
				return t;
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		public Transform Find(string n)
		{
			Transform current = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if (next is null)
				{
					return null;
				}
				current = next;
			}
			return current;
		}

		public Transform FindChild(string n)
		{
			return Find(n);
		}

		public Vector3 position
		{
			get
			{
				// Parent rotation and scale are ignored here, unlike Unity, which applies the full
				// parent transform to the local position.
				return parentTransform is null ? localPosition : parentTransform.position + localPosition;
			}
			set
			{
				localPosition = parentTransform is null ? value : value - parentTransform.position;
			}
		}

		Vector3 WorldEuler
		{
			get
			{
				// Euler angles are simply summed down the hierarchy, unlike Unity, which composes
				// rotations as quaternions.
				return parentTransform is null ? localEuler : parentTransform.WorldEuler + localEuler;
			}
			set
			{
				localEuler = parentTransform is null ? value : value - parentTransform.WorldEuler;
			}
		}

		public Quaternion localRotation
		{
			get { return new Quaternion(localEuler); }
			set { localEuler = value.euler; }
		}

		public Quaternion rotation
		{
			get { return new Quaternion(WorldEuler); }
			set { WorldEuler = value.euler; }
		}

		public Vector3 eulerAngles
		{
			get { return Quaternion.Normalize(WorldEuler); }
			set { WorldEuler = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return Quaternion.Normalize(localEuler); }
			set { localEuler = value; }
		}

		public void Translate(float x, float y, float z)
		{
			localPosition += new Vector3(x, y, z);
		}

		public void Rotate(Vector3 eulers)
		{
			localEuler += eulers;
		}
	}
}
