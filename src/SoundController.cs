/*
 * Caches the master, music and sound-effects FMOD buses in Awake and pushes the three volume
 * fields to them every frame, so the setter methods take effect on the next Update.
 */
using UnityEngine;
using FMOD.Studio;

public class SoundController : MonoBehaviour
{
    //FMOD
    private FMOD.Studio.EventInstance seTestEvent;
    [Header("KEEP IN MIND FLOAT VALUES ARE HARDCODED ON EDITOR")]
    FMOD.Studio.Bus Master;
    FMOD.Studio.Bus Music;
    FMOD.Studio.Bus SoundEffects;

    /// <summary>
    /// These defaults hold until a setter is called; an FMOD bus volume of 1 is full level and 0 is
    /// silent.
    /// </summary>
    public float volume_music = 0.5f;
    public float volume_master = 1f;
    public float volume_soundEffects = 0.5f;

    private void Awake()
    {
        Music = FMODUnity.RuntimeManager.GetBus("bus:/Music");
        SoundEffects = FMODUnity.RuntimeManager.GetBus("bus:/SoundEffects");
        Master = FMODUnity.RuntimeManager.GetBus("bus:/");
    }

    private void Update()
    {
        Master.setVolume(volume_master);
        Music.setVolume(volume_music);
        SoundEffects.setVolume(volume_soundEffects);
    }

    public void SetVolume_master(float newMasterVolume)
    {
        volume_master = newMasterVolume;
    }

    public void SetVolume_music(float newmusicvolume)
    {
        volume_music = newmusicvolume;        
    }

    public void SetVolume_soundEffects(float newsoundeffvolume)
    {
        volume_soundEffects = newsoundeffvolume;
    }
}
