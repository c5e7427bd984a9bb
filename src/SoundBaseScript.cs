using UnityEngine;

/// <summary>
/// Controlls sounds from the sound manager and response
/// with volume lvl on sound event
/// </summary>
public class SoundBaseScript : MAudioSource
{

    //choose sound name in
    //each prefab which extands this class
    [SerializeField]
    protected SoundManager.SoundName SoundName;

    //init audio source volume
    protected override void InitVolume()
    {
        base.InitVolume();

        if (SoundManager)
            AudioSource.volume = SoundManager.SoundVolume;
    }

    //subscribes on events of soundManager
    protected override void Subscribe()
    {
        // Adds sound volume and play events on top of pause and resume.
        base.Subscribe();
        SoundManager.SoundVolumeChange += SetVolume;
        SoundManager.Play += OnPlayEvent;
    }

    protected override void Unsubscribe()
    {
        base.Unsubscribe();
        SoundManager.SoundVolumeChange -= SetVolume;
        SoundManager.Play -= OnPlayEvent;
    }

    //latis up current clip
    protected virtual void OnPlayEvent(SoundManager.SoundName sName)
    {
        // Every sound component hears every play event and reacts only to its own SoundName.
        if (SoundName == sName)
        {
            // Stopping first makes a repeated request restart the clip instead of being ignored.
            if (AudioSource.isPlaying)
                AudioSource.Stop();
            AudioSource.Play();
        }
    }
}
