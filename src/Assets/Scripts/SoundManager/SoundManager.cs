/*
 * Owns a fixed pool of SoundEmitters, created in Awake under this object, and plays clips from
 * GameSounds, which is indexed by Sounds enum values. A sound is found by comparing an emitter's
 * current clip with GameSounds[(int)sound], so a stopped emitter keeps answering for its last clip
 * until it is reused. PausedEmitters lists the emitters paused through PauseSound or
 * PauseAllSounds, and PlaySound resumes one of those before it takes a free emitter. A
 * SoundOptions object, found by tag or created and kept across scene loads, supplies the Music and
 * SFX percentages every emitter reads.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{
    public int                              EmitterListSize = 20;

    public AudioClip[]                      GameSounds;
    private List<SoundEmitter>              Emitters;
    private List<SoundEmitter>              PausedEmitters;
    private SoundOptions                    SoundOptions_;

    public void Awake()
    {
        // The pool size is read once here; changing EmitterListSize later has no effect on this
        // instance.
        Emitters                            = new List<SoundEmitter>(EmitterListSize);
        PausedEmitters                      = new List<SoundEmitter>(EmitterListSize);

        GameObject soundOptionsObject       = GameObject.FindGameObjectWithTag("SoundOptions");
        if (soundOptionsObject == null)
        {
            soundOptionsObject              = new GameObject();
            soundOptionsObject.AddComponent<SoundOptions>();
            soundOptionsObject.tag          = soundOptionsObject.name = "SoundOptions";

            DontDestroyOnLoad(soundOptionsObject);
        }
        SoundOptions_                       = Constants.MustGetComponent<SoundOptions>(soundOptionsObject) as SoundOptions;

        // Capacity equals EmitterListSize at this point, so this fills the pool exactly.
        for (int i = 0; i < Emitters.Capacity; i++)
            Emitters.Add(new SoundEmitter(this.transform, SoundOptions_));
    }
    
    private void Update()
    {
        foreach (SoundEmitter emitter in Emitters)
            emitter.UpdateTypeVolume();
    }

    public void PlaySound(Sounds sound_, SoundType soundType_, bool looping_ = false, float volume_ = -1)
    {
        if (sound_ == Sounds.NoSound)
            return;

        // A paused emitter with the same clip is resumed as it was, ignoring the new type, loop
        // and volume arguments; the return right after Remove ends the loop before the changed
        // list is read again.
        foreach(SoundEmitter emitter in PausedEmitters)
        {
            if (GameSounds[(int)sound_] == emitter.GetClip())
            {
                emitter.Play();                                                                                             //play already added (paused) emitter
                PausedEmitters.Remove(emitter);
                return;
            }
        }

        // The first emitter that is neither paused nor playing takes the clip; if every emitter is
        // busy, the request is dropped without notice.
        foreach (SoundEmitter emitter in Emitters)
        {
            if (emitter.IsPaused());
            else if (emitter.IsPlaying()) ;
            else
            {
                emitter.Play(GameSounds[(int)sound_], soundType_, looping_, volume_);                                       //play an empty emitter
                break;
            }
        }
    }

    /// <summary>
    /// Stops every emitter holding the clip, paused ones included, and takes them off the paused
    /// list.
    /// </summary>
    public void StopSound(Sounds sound_)
    {
        foreach (SoundEmitter emitter in Emitters)
        {
            if (GameSounds[(int)sound_] == emitter.GetClip())
            {
                emitter.Stop();
                PausedEmitters.Remove(emitter);
            }
        }
    }
    public void PauseSound(Sounds sound_)
    {
        foreach (SoundEmitter emitter in Emitters)
        {
            if (GameSounds[(int)sound_] == emitter.GetClip() && emitter.IsPlaying())
            {
                emitter.Pause();
                PausedEmitters.Add(emitter);
            }
        }
    }

    public bool IsPlaying(Sounds sound_)
    {
        foreach (SoundEmitter emitter in Emitters)
        {
            if (GameSounds[(int)sound_] == emitter.GetClip() && emitter.IsPlaying())
                return true;
        }

        return false;
    }
    /// <summary>
    /// Reports the AudioSource volume of the first emitter holding the clip, whether it is playing
    /// or not, or 0 if there is none; SetVolume below likewise changes only that first match.
    /// </summary>
    public float GetVolume(Sounds sound_)
    {
        foreach (SoundEmitter emitter in Emitters)
        {
            if (GameSounds[(int)sound_] == emitter.GetClip())
                return emitter.GetVolume();
        }

        return 0;
    }

    public bool SetVolume(Sounds sound_, float volume_)
    {
        foreach (SoundEmitter emitter in Emitters)
        {
            if (GameSounds[(int)sound_] == emitter.GetClip())
            {
                emitter.SetVolume(volume_);
                return true;
            }                
        }

        return false;
    }

    /// <summary>
    /// Only playing emitters are paused, so an emitter that is already paused is not added twice.
    /// </summary>
    public void PauseAllSounds()
    {
        foreach (SoundEmitter emitter in Emitters)
        {
            if (emitter.IsPlaying())
            {
                emitter.Pause();
                PausedEmitters.Add(emitter);
            }
        }
    }
    public void StopAllSounds()
    {
        foreach (SoundEmitter emitter in Emitters)
        {
            if (emitter.IsPlaying())
                emitter.Stop();
        }

        foreach (SoundEmitter emitter in PausedEmitters)
            emitter.Stop();
        PausedEmitters.Clear();
    }
    public void PlayAllPausedSounds()
    {
        foreach (SoundEmitter emitter in PausedEmitters)
            emitter.Play();
        PausedEmitters.Clear();
    }

    /// <summary>
    /// Destroys the pooled emitter GameObjects and drops both lists.
    /// </summary>
    public void OnDestroy()
    {
        MyDestroy();
    }
    private void MyDestroy()
    {
        foreach (SoundEmitter emitter in Emitters)
            emitter.Destroy();
        Emitters.Clear();
        Emitters                            = null;

        if (PausedEmitters.GetType() == typeof(List<SoundEmitter>))
            PausedEmitters.Clear();
        PausedEmitters                      = null;
    }
}
