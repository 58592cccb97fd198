using UnityEngine;

public class TimedLevelChange : MonoBehaviour {

    // Holds amount of time before moving to next scene
    public float TimeUntilLevelLoad;

    // Counter to count downwards at each upkeep
    private float LevelSwitchTimer;

    // Name of level to load
    public string LevelToLoad;

    private ScreenFade screenFadeObject;
    private MusicFade musicFadeObject;
    private bool bActive;

    private void Start() {
        // Both faders live on the "Fade" object. MusicFade may be absent, but ScreenFade is
        // required.
        screenFadeObject = GameObject.Find("Fade").GetComponent<ScreenFade>();
        musicFadeObject = GameObject.Find("Fade").GetComponent<MusicFade>();
        LevelSwitchTimer = TimeUntilLevelLoad;
        bActive = true;
    }

    private void Update() {
        if (!GlobalVariables.IsGamePaused() && bActive) {
            // Counts down in game time only while unpaused. A TimeUntilLevelLoad of zero or less
            // fires on the first unpaused frame.
            if (LevelSwitchTimer > 0) {
                LevelSwitchTimer -= Time.deltaTime;
            } else if (LevelSwitchTimer <= 0) {
                if (musicFadeObject != null) {
                    musicFadeObject.SetSceneEnding(true);
                }
                screenFadeObject.SetSceneEnding(true,LevelToLoad);
                // Clearing bActive makes the scene-ending calls happen only once.
                bActive = false;
            }
        }
    }
}
