// Stand-in for the Unity engine: audio and animation state (AudioSource, Animation, AnimationState, Animator); nothing plays
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1f;

		/// <summary>
		/// This plays nothing, while Unity starts the assigned clip.
		/// </summary>
		public void Play()
		{
		}
	}

	public class AnimationState
	{
		public float speed { get; set; } = 1f;

		public float time { get; set; }
	}

	public class Animation : Behaviour
	{
		[NonSerialized] Dictionary<string, AnimationState> states;

		public AnimationState this[string name]
		{
			get
			{
				if (states is null)
				{
					states = new Dictionary<string, AnimationState>();
				}
				if (!states.TryGetValue(name, out AnimationState state))
				{
					state = new AnimationState();
					states[name] = state;
				}
				return state;
			}
		}

		public bool Play()
		{
			return true;
		}

		/// <summary>
		/// This always returns true, while Unity returns false when no clip has that name.
		/// </summary>
		public bool Play(string animation)
		{
			this[animation].time = 0f;
			return true;
		}
	}

	public class Animator : Behaviour
	{
		public static int StringToHash(string name)
		{
			int hash = 17;
			foreach (char c in name)
			{
				hash = hash * 31 + c;
			}
			return hash;
		}

		public void SetInteger(int id, int value)
		{
		}

		public void SetBool(string name, bool value)
		{
		}
	}
}
