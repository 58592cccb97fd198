/*
 * Sets the attached TextMesh once at start to a "FIRST TO n WINS!" line, using RoundsToWin from
 * the object tagged RoundManager.
 */
using UnityEngine;

public class UpdateRoundsRemaining : MonoBehaviour {

	// Use this for initialization
	void Start () {

        TextMesh text = GetComponent<TextMesh>();

        RoundManager roundManager = GameObject.FindGameObjectWithTag("RoundManager").GetComponent<RoundManager>();

        text.text = "FIRST TO " + roundManager.RoundsToWin + " WINS!";
	
	}
}
