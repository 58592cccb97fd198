using UnityEngine;

/// <summary>
/// Global variables.
/// </summary>
public class GlobalVariables : MonoBehaviour 
{
	// Ball weight minimum
	public static float fBallWeightMinimum = 5f; // make it more sensitive to throws

	// Fixed vars
	public static float RotateSpeed = 0.05f;
	/// <summary>
	/// Static so IsGamePaused can be read without an instance, while the pending-change flag stays
	/// per instance.
	/// </summary>
	private static bool bIsGamePaused = false;
	private bool bChangingPauseState = false;

	private int iNumberofPlayers = 0;
	// Use this for initialization
	void Start () 
	{
		iNumberofPlayers = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void LateUpdate()
	{
		if ( bChangingPauseState == true)
		{
			bChangingPauseState = false;
			if ( bIsGamePaused == true )
			{
				Time.timeScale = 0f;
				GameObject.Find("GO_SoundManager").GetComponent<SoundManager>().PauseAllSounds();
			}
			else
			{
				Time.timeScale = 1f;
				GameObject.Find("GO_SoundManager").GetComponent<SoundManager>().PlayAllPausedSounds();
			}
		}
	}

	/// <summary>
	/// Only records the request; LateUpdate applies timeScale and the sound change once, after the
	/// frame's updates.
	/// </summary>
	public void SetGamePaused( bool boolean_ )
	{
		bChangingPauseState = true;
		bIsGamePaused = boolean_;
	}

	public static bool IsGamePaused()
	{
		return bIsGamePaused;
	}

	public void IncreasePlayerCount()
	{
		iNumberofPlayers ++;
	}

	public int GetNumberofPlayers()
	{
		return iNumberofPlayers;
	}
}
