/*
 * Music variant of the audio base: it starts at the manager's music volume, follows its music
 * volume changes, and plays or stops the clip when music is enabled or disabled.
 */
using UnityEngine;

/// <summary>
/// Base class for music clips.
/// Extends MAudioSource
/// </summary>
public class MusicBaseScript : MAudioSource
{

    protected override void InitVolume()
    {
        base.InitVolume();

        if (SoundManager)
            AudioSource.volume = SoundManager.MusicVolume;
    }

    protected override void Subscribe()
    {
        base.Subscribe();
        // SetVolume is the base method that writes AudioSource.volume directly.
        SoundManager.MusicVolumeChange += SetVolume;
        SoundManager.EnableMusicEvent += Enable;
    }

    protected override void Unsubscribe()
    {
        base.Unsubscribe();
        SoundManager.MusicVolumeChange -= SetVolume;
        SoundManager.EnableMusicEvent -= Enable;
    }

    //enable or disable muditrack
    protected virtual void Enable(bool enable)
    {
        if (enable)
        {
            AudioSource.Play();
        }
        else
        {
            AudioSource.Stop();
        }
    }
}
