using UnityEngine;

public class UpdateScoreUI : MonoBehaviour {

	// Use this for initialization
	void Start () {

        GameObject scoreBox = GameObject.Find("StandingsText");

        string st;

        Transform transform;

        RoundManager roundManager = GameObject.FindGameObjectWithTag("RoundManager").GetComponent<RoundManager>();

        if (roundManager.GetCurrentRound() == 1) return;

        for(int i = 1; i <= 4; i++ ) {
            st = "Score_Player" + i;
            transform = scoreBox.transform.FindChild(st);
            transform.GetComponent<TextMesh>().text = roundManager.GetScore(i).ToString();
        }
	
	}
}
