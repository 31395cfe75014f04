// Stand-in for the Unity engine: Application, scene management, Screen and the device services (Handheld, AndroidJavaClass)
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";

		public static int targetFrameRate { get; set; } = -1;

		public static string persistentDataPath
		{
			get
			{
				// Unity picks a platform folder; this stub instead takes GAME_DATA_PATH or
				// ./.data, and creates the folder on every read.
				string path = System.Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				path = Path.GetFullPath(string.IsNullOrEmpty(path) ? "./.data" : path);
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void LoadLevel(string name)
		{
			Engine.RequestScene(name);
		}

		public static void OpenURL(string url)
		{
			// This only logs, while Unity opens the URL in a browser.
			Debug.Log("[Engine] OpenURL " + url);
		}

		public static void Quit()
		{
			Debug.Log("[Engine] Application.Quit");
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;

		public static int height { get; set; } = 720;

		public static int sleepTimeout { get; set; }

		internal static void Reset()
		{
			width = 1280;
			height = 720;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
			Debug.Log("[Engine] Vibrate");
		}
	}

	public class AndroidJavaClass
	{
		readonly string className;

		public AndroidJavaClass(string className)
		{
			this.className = className;
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log("[Engine] AndroidJava " + className + "." + methodName);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene()
		{
			return new Scene { name = Application.loadedLevelName };
		}
	}
}

namespace UnityEngine.UI
{
	internal static class Namespace
	{
	}
}
