/*
 * Keyboard test bench for SoundManager: starts the arena music looping and maps keys to volume,
 * pause, play, stop, pause-all and resume-all calls. The else-if chain handles at most one key per
 * frame.
 */
using UnityEngine;

public class SoundTest : MonoBehaviour
{
    public SoundManager SoundManager;

    private void Start()
    {
        SoundManager.PlaySound(Sounds.ArenaMusic, SoundType.Music, true, 1);
    }
    // Update is called once per frame
    void Update ()
    {   // Change volume
	    // Steps work on the output volume. With music at 50 and an output of 0.5, Up asks for 0.6,
	    // which SoundEmitter.SetVolume stores as a per-sound Volume of 1.2.
	    if(Input.GetKeyDown(KeyCode.UpArrow))                                                               // Volume Up
            SoundManager.SetVolume( Sounds.ArenaMusic, SoundManager.GetVolume(Sounds.ArenaMusic) + 0.1f);
        else if (Input.GetKeyDown(KeyCode.DownArrow))                                                       // Volume Down
            SoundManager.SetVolume(Sounds.ArenaMusic, SoundManager.GetVolume(Sounds.ArenaMusic) - 0.1f);

        // Quick commands
        else if (Input.GetKeyDown(KeyCode.P))                                                               // Pause
            SoundManager.PauseSound(Sounds.ArenaMusic);
        else if (Input.GetKeyDown(KeyCode.Space))                                                           // Play    
            SoundManager.PlaySound(Sounds.ArenaMusic, SoundType.Music);
        else if (Input.GetKeyDown(KeyCode.S))                                                               // Stop
            SoundManager.StopSound(Sounds.ArenaMusic);
        else if (Input.GetKeyDown(KeyCode.L))                                                               // Play lethal sound
            SoundManager.PlaySound(Sounds.Kill, SoundType.SFX);
        else if (Input.GetKeyDown(KeyCode.Q))                                                               // Pause all
            SoundManager.PauseAllSounds();
        else if (Input.GetKeyDown(KeyCode.W))                                                               // Play all
            SoundManager.PlayAllPausedSounds();
    }
}
