/*
 * Holds the Music and SFX volume percentages that every SoundEmitter scales by, plus mute toggles
 * that remember the level to restore. The Range attributes limit only the Inspector; the setters
 * store any int as given.
 */
using UnityEngine;

public class SoundOptions : MonoBehaviour
{
    [Range(0, 100)]
    [SerializeField]
    private int                             MusicVolume = 50;
    [Range(0, 100)]
    [SerializeField]
    private int                             SFX_Volume = 50;

    public bool                             bSFXMuted   = false;
    public bool                             bBGMMuted   = false;
    public int                              iSFXUnmuteVolume;
    public int                              iBGMUnmuteVolume;

    public void SetMusicVolume(int newVolume_)
    {
        MusicVolume                         = newVolume_;
    }
    public void SetSFXVolume(int newVolume_)
    {
        SFX_Volume                          = newVolume_;
    }

    public int GetMusicVolume()
    {
        return MusicVolume;
    }
    public int GetSFXVolume()
    {
        return SFX_Volume;
    }

    /// <summary>
    /// Toggle: muting saves the current level and sets it to 0, and unmuting restores it. For
    /// example, SFX 70 becomes 0 and then 70 again; MuteUnmuteBGM does the same for music.
    /// </summary>
    public void MuteUnmuteSFX()
    {
        if (bSFXMuted)
        {
            SFX_Volume                      = iSFXUnmuteVolume;
            bSFXMuted                       = false;
        }
        else
        {
            iSFXUnmuteVolume                = SFX_Volume;
            SFX_Volume                      = 0;
            bSFXMuted                       = true;
        }
    }
    public void MuteUnmuteBGM()
    {
        if (bBGMMuted)
        {
            MusicVolume                     = iBGMUnmuteVolume;
            bBGMMuted                       = false;
        }
        else
        {
            iBGMUnmuteVolume                = MusicVolume;
            MusicVolume                     = 0;
            bBGMMuted                       = true;
        }
    }
}
