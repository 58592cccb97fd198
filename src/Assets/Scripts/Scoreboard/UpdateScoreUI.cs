/*
 * At start, copies each player's score from the object tagged RoundManager into the labels
 * Score_Player1 to Score_Player4 under StandingsText, except in round one, when the labels keep
 * their text.
 */
using UnityEngine;

public class UpdateScoreUI : MonoBehaviour {

	// Use this for initialization
	void Start () {

        GameObject scoreBox = GameObject.Find("StandingsText");

        RoundManager roundManager = GameObject.FindGameObjectWithTag("RoundManager").GetComponent<RoundManager>();

        if (roundManager.GetCurrentRound() == 1) return;

        for(int i = 1; i <= 4; i++ ) {
            scoreBox.transform.FindChild("Score_Player" + i).GetComponent<TextMesh>().text = roundManager.GetScore(i).ToString();
        }
	
	}
}
