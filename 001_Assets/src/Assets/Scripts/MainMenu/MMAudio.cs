/*
 * Plays one random track among the first three bgms. Every track's volume stays at its Awake
 * volume times the music option, following Options.MusicVolumeChangedEvent until destroyed.
 */
using UnityEngine;

public class MMAudio : MonoBehaviour
{
    public AudioSource[] bgms;
    
    private float[] initialVolumes;
    
    void Awake()
    {
        initialVolumes = System.Array.ConvertAll(bgms, v => v.volume);
    }
    
    void Start()
    {
        ChangeVolume(Options.musicVolume);
        Options.MusicVolumeChangedEvent += ChangeVolume;
        
        bgms[Random.Range(0,3)].Play();
    }
    
    void OnDestroy()
    {
        Options.MusicVolumeChangedEvent -= ChangeVolume;
    }
    
    void ChangeVolume(float newVolume)
    {
        for( var i = 0; i < bgms.Length; i++)
        {
            bgms[i].volume = initialVolumes[i] * newVolume;
        }
    }
}
