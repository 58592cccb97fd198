/*
 * Sets the attached TextMesh once at start to "Round " followed by the current round from the
 * object tagged RoundManager.
 */
using UnityEngine;

public class UpdateRoundNumber : MonoBehaviour {

	// Use this for initialization
	void Start () {

        TextMesh text = GetComponent<TextMesh>();

        RoundManager roundManager = GameObject.FindGameObjectWithTag("RoundManager").GetComponent<RoundManager>();

        text.text = "Round " + roundManager.GetCurrentRound();

	}
}
