using UnityEngine;

//fades the screen in from black when a scene starts, and out to black before loading the next one (on the "Fade" object's GUITexture)
public class ScreenFade : MonoBehaviour 
{
	public float FadeSpeed = 1.5f;
	bool SceneStarting = true;
	bool SceneEnding;
	string LevelToLoad;

	void Awake () 
	{
		guiTexture.pixelInset = new Rect(0.0f, 0.0f, Screen.width, Screen.height);
		guiTexture.color = Color.black;
		guiTexture.enabled = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (SceneEnding)
		{
			guiTexture.enabled = true;
			guiTexture.color = FadeTowards(1.0f);
			if (guiTexture.color.a >= 1.0f)
			{
				SceneEnding = false;
				Application.LoadLevel(LevelToLoad);
			}
		}
		else if (SceneStarting)
		{
			guiTexture.color = FadeTowards(0.0f);
			if (guiTexture.color.a <= 0.0f)
			{
				guiTexture.enabled = false;
				SceneStarting = false;
			}
		}
	}

	Color FadeTowards(float alpha_)
	{
		return new Color(0.0f, 0.0f, 0.0f, Mathf.MoveTowards(guiTexture.color.a, alpha_, FadeSpeed * Time.deltaTime));
	}

	public void SetSceneEnding(bool sceneEnding_, string levelToLoad_)
	{
		SceneEnding = sceneEnding_;
		LevelToLoad = levelToLoad_;
	}

	public bool GetSceneStarting()
	{
		return SceneStarting;
	}
}
