/*
 * Wraps one AudioSource on its own child GameObject, pooled by SoundManager. Its output volume is
 * the per-sound Volume scaled by the Music or SFX percentage from SoundOptions, chosen by the
 * clip's SoundType; UpdateTypeVolume refreshes that percentage and SetVolume converts an output
 * volume back. Paused records pauses made through this wrapper, so the manager can tell a paused
 * emitter from a free one.
 */
using UnityEngine;

internal class SoundEmitter
{
    private GameObject                      Object;
    private AudioSource                     Emitter;
    private bool                            Paused;

    private SoundOptions                    SoundOptions_;
    private SoundType                       Type;

    private float                           Volume;
    private int                             TypeVolume;

    // Constructor
    public SoundEmitter(Transform parent_, SoundOptions soundOptions_)
    {
        Object                              = new GameObject("SoundEmitter");
        Object.transform.parent             = parent_;
        Emitter                             = Object.AddComponent("AudioSource") as AudioSource;

        SoundOptions_                       = soundOptions_;
        Emitter.volume = Volume             = 0.5f;
        TypeVolume                          = 50;
    }

    public bool IsPlaying()
    {
        return Emitter.isPlaying;
    }

    /// <summary>
    /// A null clip resumes the current clip, keeping its type and loop setting, and volume_ -1
    /// keeps the previous Volume. Example: Volume 1 with SFX at 50 gives an AudioSource volume of
    /// 0.5.
    /// </summary>
    public void Play(AudioClip clip_ = null, SoundType type_ = SoundType.NotSet, bool looping_ = false, float volume_ = -1)
    {
        if (volume_ >= 0)
            Volume                          = volume_;
        if (clip_ != null)
        {
            if(clip_ != Emitter.clip)
                Emitter.clip                = clip_;

            Type                            = type_;
            UpdateTypeVolume();

            Emitter.loop                    = looping_;
        }
        Paused                              = false;
        
        Emitter.volume                      = Volume * (TypeVolume / 100f);

        Emitter.Play();
    }

    public void UpdateTypeVolume()
    {
        // Any type other than Music, NotSet included, follows the SFX volume. SoundManager calls
        // this every frame, so slider changes reach sounds that are already playing.
        int CurrentTypeVolume               = (Type == SoundType.Music) ? SoundOptions_.GetMusicVolume() : SoundOptions_.GetSFXVolume();

        if( CurrentTypeVolume != TypeVolume)
        {
            TypeVolume                      = CurrentTypeVolume;
            Emitter.volume                  = Volume * (TypeVolume / 100f);
        }
    }

    public void Stop()
    {
        Paused                              = false;
        Emitter.Stop();
    }
    public void Pause()
    {
        Paused                              = true;
        Emitter.Pause();
    }

    public AudioClip GetClip()
    {
        return Emitter.clip;
    }
    public bool IsPaused()
    {
        return Paused;
    }

    public float GetVolume()
    {
        return Emitter.volume;
    }
    /// <summary>
    /// Takes an output volume and derives Volume from it: with the type at 50, SetVolume(0.3)
    /// stores 0.6. At 0 percent, Volume is left as it is to avoid dividing by zero.
    /// </summary>
    public void SetVolume(float volume_)
    {
        Emitter.volume                      = volume_;
        if (TypeVolume > 0)
            Volume                          = volume_ * 100f / TypeVolume;
    }

    public void Destroy()
    {
        UnityEngine.Object.Destroy(Object);
    }
}
