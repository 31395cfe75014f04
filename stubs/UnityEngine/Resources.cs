// Stand-in for the Unity engine: Resources (answers from what the layouts register; missing textures are blank placeholders)
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> entries = new Dictionary<string, Object>();

		public static void Register(string path, Object asset)
		{
			if (asset is GameObject go)
			{
				Engine.MakeAsset(go);
			}
			entries[path] = asset;
		}

		public static Object Load(string path)
		{
			return Load<Object>(path);
		}

		public static T Load<T>(string path) where T : Object
		{
			if (entries.TryGetValue(path, out Object asset))
			{
				return asset as T;
			}
			// A missing texture gives a new blank Texture2D in this stub; Unity returns null.
			if (typeof(T) == typeof(Texture2D) || path.StartsWith("Textures/"))
			{
				return new Texture2D(path) as T;
			}
			return null;
		}

		public static void UnloadUnusedAssets()
		{
		}

		internal static void Reset()
		{
			entries.Clear();
		}
	}
}
