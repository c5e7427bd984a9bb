/*
 * Base for audio components. Awake caches the AudioSource, and Start reads the sound manager,
 * applies the starting volume and, if a manager exists, subscribes to its pause and resume events.
 * Subclasses extend InitVolume, Subscribe and Unsubscribe and call the base versions.
 */
using UnityEngine;

/// <summary>
/// Base class for audio components in the project
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MAudioSource : MonoBehaviour
{

    protected AudioSource AudioSource;
    protected SoundManager SoundManager;
    protected bool IsPaused;
    protected bool IsSubscribed;

    protected virtual void Awake()
    {
        AudioSource = GetComponent<AudioSource>();
    }

    protected virtual void Start()
    {
        SoundManager = SoundManager.Instance;
        InitVolume();
        if (SoundManager)
            Subscribe();
    }

    protected virtual void Subscribe()
    {
        IsSubscribed = true;
        SoundManager.AudioPause += Pause;
        SoundManager.AudioResume += Resume;
    }

    protected virtual void Unsubscribe()
    {
        IsSubscribed = false;
        SoundManager.AudioPause -= Pause;
        SoundManager.AudioResume -= Resume;
    }

    //init volume lvl on start application
    protected virtual void InitVolume()
    {

    }

    //set volume of the audio clip
    protected virtual void SetVolume(float volume)
    {
        AudioSource.volume = volume;
    }

    protected virtual void Pause()
    {
        AudioSource.Pause();
        IsPaused = true;
    }

    protected virtual void Resume()
    {
        // Unpauses only after a Pause from this component, so a Resume without a prior Pause
        // changes nothing.
        if (IsPaused)
        {
            IsPaused = false;
            AudioSource.UnPause();
        }
    }

    protected virtual void OnDestroy()
    {
        // IsSubscribed is false when no manager was found at Start, so nothing is removed then.
        if (IsSubscribed && SoundManager)
            Unsubscribe();
    }
}
