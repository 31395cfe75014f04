/*
 * Keeps player settings in PlayerPrefs behind static properties. Every setter writes the value,
 * saves at once and logs it, and the two volume setters also raise their change event so listeners
 * can apply the new value. Getters read from PlayerPrefs on each access, defaulting to full
 * volume, vibrations on and audio connection off.
 */
using System;
using UnityEngine;

public static class Options
{
	/// <summary>
	/// PlayerPrefs keys; under a different key, values saved earlier would no longer be read.
	/// </summary>
	const string MUSIC_VOLUME = "MusicVolume";
	const string SOUND_VOLUME = "SoundVolume";
	const string VIBRATIONS_ENABLED = "VibrationsEnabled";
	const string WANTS_AUDIO_CONNECTION = "WantsAudioConnection";

	public static event Action<float> MusicVolumeChangedEvent;
	public static event Action<float> SoundVolumeChangedEvent;

	public static float musicVolume
	{
		get { return PlayerPrefs.GetFloat(MUSIC_VOLUME, 1f); }
		set
		{
			PlayerPrefs.SetFloat(MUSIC_VOLUME, value);
			PlayerPrefs.Save();
			Debug.Log("[Options] Music volume: " + value);
			// The event fires only after the value is saved, and only when it has subscribers.
			if (MusicVolumeChangedEvent != null)
				MusicVolumeChangedEvent(value);
		}
	}

	public static float soundVolume
	{
		get { return PlayerPrefs.GetFloat(SOUND_VOLUME, 1f); }
		set
		{
			PlayerPrefs.SetFloat(SOUND_VOLUME, value);
			PlayerPrefs.Save();
			Debug.Log("[Options] Sound volume: " + value);
			if (SoundVolumeChangedEvent != null)
				SoundVolumeChangedEvent(value);
		}
	}

	public static bool vibrationsEnabled
	{
		get { return PlayerPrefs.GetInt(VIBRATIONS_ENABLED, 1) == 1; }
		set
		{
			// Booleans are stored as ints, and the getter treats only 1 as true.
			PlayerPrefs.SetInt(VIBRATIONS_ENABLED, value.ToBit());
			PlayerPrefs.Save();
			Debug.Log("[Options] Vibrations: " + value);
		}
	}

	public static bool wantsAudioConnection
	{
		get { return PlayerPrefs.GetInt(WANTS_AUDIO_CONNECTION, 0) == 1; }
		set
		{
			PlayerPrefs.SetInt(WANTS_AUDIO_CONNECTION, value.ToBit());
			PlayerPrefs.Save();
			Debug.Log("[Options] Auto audio: " + value);
		}
	}
}
