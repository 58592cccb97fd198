/*
 * PerformCommand ends the scene through the MusicFade and ScreenFade components on the object
 * named "Fade". The screen fade receives LevelToLoad, and Start must run before PerformCommand is
 * called.
 */
using UnityEngine;

public class CommandLevelLoad : MonoBehaviour {

	public string LevelToLoad;
	
	private ScreenFade screenFadeObject;
	private MusicFade musicFadeObject;
	// Use this for initialization
	void Start () 
	{
		screenFadeObject = GameObject.Find("Fade").GetComponent<ScreenFade>();
		musicFadeObject = GameObject.Find("Fade").GetComponent<MusicFade>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void PerformCommand() {
		musicFadeObject.SetSceneEnding(true);
		screenFadeObject.SetSceneEnding(true, LevelToLoad);
	}
}
