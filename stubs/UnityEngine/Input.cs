// Stand-in for the Unity engine: Input (mouse and keys, fed by the host between frames)
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		static bool pendingHeld;
		static bool pendingDown;
		static bool pendingUp;
		static bool buttonDown;
		static bool buttonUp;
		static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; set; }

		public static void SetMouseButton(bool down)
		{
			if (down && !pendingHeld)
			{
				pendingDown = true;
			}
			if (!down && pendingHeld)
			{
				pendingUp = true;
			}
			pendingHeld = down;
		}

		public static void PressKey(KeyCode key)
		{
			pendingKeys.Add(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			// Buttons other than 0 always give false here, while Unity also reports the right and
			// middle buttons.
			return button == 0 && buttonDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && buttonUp;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		internal static void BeginFrame()
		{
			buttonDown = pendingDown;
			buttonUp = pendingUp;
			pendingDown = false;
			pendingUp = false;
			keysDown.Clear();
			keysDown.UnionWith(pendingKeys);
			pendingKeys.Clear();
		}

		internal static void Reset()
		{
			mousePosition = Vector3.zero;
			pendingHeld = pendingDown = pendingUp = buttonDown = buttonUp = false;
			pendingKeys.Clear();
			keysDown.Clear();
		}
	}
}
