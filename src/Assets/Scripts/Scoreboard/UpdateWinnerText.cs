/*
 * At start, writes "Player n Wins!" on the attached TextMesh from the RoundManager's current
 * winner, then destroys the RoundManager object after reading it.
 */
using UnityEngine;

public class UpdateWinnerText : MonoBehaviour {

	// Use this for initialization
	void Start () {

        RoundManager RoundManager_ = Constants.MustGetComponent<RoundManager>(
            Constants.MustFindObject("RoundManager")) as RoundManager;
        
            
        GetComponent<TextMesh>().text = "Player " + RoundManager_.GetCurrentWinner() + " Wins!";

        Destroy(RoundManager_.gameObject);
	}
}
