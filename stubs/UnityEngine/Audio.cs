// Stand-in for the Unity engine: audio and animation state (AudioSource, AudioClip, Animation, AnimationState, Animator); nothing plays
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1f;

		public AudioClip clip { get; set; }

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class AnimationState
	{
		public string name { get; internal set; }

		public float speed { get; set; } = 1f;

		public float time { get; set; }
	}

	public class Animation : Behaviour
	{
		[NonSerialized] Dictionary<string, AnimationState> states;
		[NonSerialized] string playing;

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
					state = new AnimationState { name = name };
					states[name] = state;
				}
				return state;
			}
		}

		public bool Play()
		{
			return true;
		}

		public bool Play(string animation)
		{
			playing = animation;
			this[animation].time = 0f;
			return true;
		}

		public bool IsPlaying(string name)
		{
			return playing == name;
		}
	}

	public class Animator : Behaviour
	{
		[NonSerialized] readonly Dictionary<int, object> parameters = new Dictionary<int, object>();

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
			parameters[id] = value;
		}

		public void SetInteger(string name, int value)
		{
			SetInteger(StringToHash(name), value);
		}

		public void SetBool(string name, bool value)
		{
			parameters[StringToHash(name)] = value;
		}

		public void SetTrigger(string name)
		{
			parameters[StringToHash(name)] = true;
		}
	}
}
