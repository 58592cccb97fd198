/*
 * On awake, creates one object named and tagged RoundManager, initialized with RoundsToWin, unless
 * an object with that tag already exists.
 */
using UnityEngine;

public class CreateRoundManager : MonoBehaviour {

	public int RoundsToWin = 3;

	// Use this for initialization
	void Awake () {

		if( !GameObject.FindGameObjectWithTag("RoundManager") )
		{
			RoundManager roundManager = new GameObject().AddComponent<RoundManager>();
			roundManager.transform.tag = roundManager.transform.name = "RoundManager";
			roundManager.Initialize(RoundsToWin);
		}
	}
}
