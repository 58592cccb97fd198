using UnityEngine;
using UnityEngine.UI;
using System.Collections;

// Shows the drawn set-up of the match, then shows the match UI and starts the round
public class IntroCanvasLogic : MonoBehaviour {

	public float IntroTime = 3.0f;

	void Start () {
		// Arena started on its own: no intro to wait for
		if (GameObject.FindGameObjectWithTag("LevelSetupManager") == null) {
			StartCoroutine("DelayInitialization", Constants.FindScoreManager());
		}
	}

	IEnumerator DelayInitialization (ScoreManager scoreManager_) {
		LevelStats LevelStats_ = GameObject.Find("LevelSettings").GetComponent<LevelStats>();

		while (!scoreManager_.IsInitialized) {
			yield return null;
		}

		if (LevelStats_.ShowIntro) {
			SetText("Arena", LevelStats_.LevelInfo.GetLevelName());
			SetText("Balls", LevelStats_.LevelInfo.GetBallsName());
			SetText("Rules", LevelStats_.LevelInfo.GetPlayerRulesName());
			SetText("Mods", LevelStats_.LevelInfo.GetPlayerModsName());
			SetText("KillsToWin", "First to " + LevelStats_.KillsToWin + " kills");
			yield return new WaitForSeconds(IntroTime);
		}

		scoreManager_.ShowUI(true);
		scoreManager_.StartRound();
		gameObject.SetActive(false);
	}

	void SetText (string childName_, string text_) {
		Constants.MustFindChild(transform, childName_).GetComponent<Text>().text = text_;
	}
}
