/*
 * Plays the match sound effects and keeps their volumes, and the ambient track's, scaled by the
 * global sound and music levels from Options. Awake records each source's starting volume as its
 * base. Each level event then sets the volume to base times level, so base 0.8 at level 0.5 gives
 * 0.4, and repeated changes never compound.
 */
using UnityEngine;

public class AudioControl : MonoBehaviour
{
	public AudioSource
		kick,
		whistle,
		save,
		gateHit,
		ambient;
	
	//Initial Volumes
	float
		initialVolumeKick,
		initialVolumeWhistle,
		initialVolumeSave,
		initialVolumeGate,
		initialVolumeAmbient;
	
	void Awake()
	{
		Options.SoundVolumeChangedEvent += SoundVolumeChanged;
		Options.MusicVolumeChangedEvent += MusicVolumeChanged;
		
		initialVolumeKick = kick.volume;
		initialVolumeWhistle = whistle.volume;
		initialVolumeSave = save.volume;
		initialVolumeGate = gateHit.volume;
		SoundVolumeChanged(Options.soundVolume);
		
		initialVolumeAmbient = ambient.volume;
		MusicVolumeChanged(Options.musicVolume);
	}
	
	/// <summary>
	/// Options' events are static and outlive this object, so the handlers are removed here.
	/// </summary>
	void OnDestroy()
	{
		Options.SoundVolumeChangedEvent -= SoundVolumeChanged;
		Options.MusicVolumeChangedEvent -= MusicVolumeChanged;
	}
	
	void SoundVolumeChanged(float soundVolume)
	{
		kick.volume = initialVolumeKick * soundVolume;
		whistle.volume = initialVolumeWhistle * soundVolume;
		save.volume = initialVolumeSave * soundVolume;
		gateHit.volume = initialVolumeGate * soundVolume;
	}
	
	void MusicVolumeChanged(float musicVolume)
	{
		ambient.volume = initialVolumeAmbient * musicVolume;
	}
	
	
	
	public void PlayKick()
	{
		kick.Play();
	}
	
	public void PlayWhistle()
	{
		whistle.Play();
	}
	
	public void PlaySave()
	{
		save.Play();
	}
	
	public void PlayGateHit()
	{
		gateHit.Play();
	}
}
