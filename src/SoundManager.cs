using UnityEngine;

/// <summary>
/// Plays the named sounds and keeps the music and sound volumes.
/// Audio components listen to its events.
/// </summary>
public class SoundManager : MonoBehaviour
{
    //names of the sounds, one audio component each
    public enum SoundName { Breath1, Hit, DamageJaw, DamageChest, DamageHead, Fall, FallBack, Getup }

    public delegate void SoundContainer(SoundName sName);
    public delegate void VolumeContainer(float volume);
    public delegate void EnableContainer(bool enable);
    public delegate void AudioContainer();

    public event SoundContainer Play; //a sound is to be played
    public event VolumeContainer MusicVolumeChange;
    public event VolumeContainer SoundVolumeChange;
    public event EnableContainer EnableMusicEvent; //music is switched on or off
    public event AudioContainer AudioPause; //the application is paused
    public event AudioContainer AudioResume; //the application is resumed

    public static SoundManager Instance;

    float _musicVolume = 1;
    float _soundVolume = 1;

    //set by the settings slider
    public float MusicVolume
    {
        get { return _musicVolume; }
        set
        {
            _musicVolume = value;
            if (MusicVolumeChange != null)
                MusicVolumeChange(value);
        }
    }

    //set by the settings slider
    public float SoundVolume
    {
        get { return _soundVolume; }
        set
        {
            _soundVolume = value;
            if (SoundVolumeChange != null)
                SoundVolumeChange(value);
        }
    }

    void Awake()
    {
        Instance = this;
    }

    public void PlaySound(SoundName sName)
    {
        if (Play != null)
            Play(sName);
    }

    public void EnableMusic(bool enable)
    {
        if (EnableMusicEvent != null)
            EnableMusicEvent(enable);
    }

    //pause or resume all audio with the application
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            if (AudioPause != null)
                AudioPause();
        }
        else if (AudioResume != null)
            AudioResume();
    }
}
