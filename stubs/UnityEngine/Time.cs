// Stand-in for the Unity engine: Time (scaled and unscaled clocks advanced by Engine.Frame)
namespace UnityEngine
{
	public static class Time
	{
		internal static double now;

		public static float time
		{
			get { return (float)now; }
		}

		public static float deltaTime { get; internal set; }

		public static float unscaledDeltaTime { get; internal set; }

		public static float fixedDeltaTime { get; set; } = 0.02f;

		public static float timeScale { get; set; } = 1f;

		internal static void Reset()
		{
			now = 0;
			deltaTime = 0f;
			unscaledDeltaTime = 0f;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
		}
	}
}
