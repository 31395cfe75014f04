// Stand-in for the Unity engine: rendering state (Renderer, Material, Texture2D, TextMesh, Camera, immediate-mode GUI); nothing is drawn
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material shared;
		[NonSerialized] bool ownsMaterial;

		public bool enabled { get; set; } = true;

		public Material material
		{
			get
			{
				if (!ownsMaterial)
				{
					shared = shared is null ? new Material() : new Material(shared);
					ownsMaterial = true;
				}
				return shared;
			}
			set
			{
				shared = value;
				ownsMaterial = true;
			}
		}

		public Material[] materials
		{
			// Only the first material is kept, unlike Unity, which assigns the whole array to the
			// renderer.
			set
			{
				shared = value.Length > 0 ? value[0] : null;
				ownsMaterial = true;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
	}

	public class Material : Object
	{
		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureScale = source.mainTextureScale;
		}

		public Color color { get; set; } = Color.white;

		public Texture2D mainTexture { get; set; }

		public Vector2 mainTextureScale { get; set; } = Vector2.one;
	}

	public class Texture2D : Object
	{
		public Texture2D(string name)
		{
			this.name = name;
		}
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			// Returns the first enabled camera on an active object, with no check of the
			// MainCamera tag that Unity requires.
			get
			{
				foreach (GameObject go in Engine.live)
				{
					if (!go.activeInHierarchy)
					{
						continue;
					}
					foreach (Component c in go.components)
					{
						if (c is Camera camera && camera.enabled)
						{
							return camera;
						}
					}
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float w = Screen.width;
			float h = Screen.height;
			return new Vector3((position.x / w - 0.5f) * 30f, (position.y / h - 0.5f) * 30f * h / w, position.z);
		}
	}

	public static class GUI
	{
		public static bool Button(Rect position, string text)
		{
			return false;
		}
	}

	public static class GUILayout
	{
		public static bool Button(string text)
		{
			return false;
		}

		public static void Box(string text)
		{
		}

		public static void Space(float pixels)
		{
		}

		public static void BeginHorizontal()
		{
		}

		public static void EndHorizontal()
		{
		}
	}
}
