using UnityEngine;

//fades out the music playing on the "Fade" object's AudioSource while ScreenFade ends the scene
public class MusicFade : MonoBehaviour 
{
	public float FadeSpeed = 1.5f;
	bool SceneEnding;
	AudioSource music;

	void Start () 
	{
		music = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (SceneEnding)
		{
			music.volume = Mathf.MoveTowards(music.volume, 0.0f, FadeSpeed * Time.deltaTime);
		}
	}

	public void SetSceneEnding(bool sceneEnding_)
	{
		SceneEnding = sceneEnding_;
	}
}
