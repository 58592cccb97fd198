using UnityEngine;
using System.Collections;

/// <summary>
/// This class handles the functionality of the scoreboard in the level select screen
/// </summary>
public class ScoreboardLogic : MonoBehaviour
{
    /// <summary>
    /// Stores a reference to all the text meshes that show the player scores
    /// </summary>
    private TextMesh[] PlayerScoreTexts;

    /// <summary>
    /// Stores a reference to the managers
    /// </summary>
    private ScoreManager ScoreManager_;

    /// <summary>
    /// Indicates whether the variables have been initialized
    /// </summary>
    private bool IsInitialized;

    // Use this for initialization
    void Start()
    {
        // Started by name, so renaming DelayInitialization breaks this without a compile error.
        StartCoroutine("DelayInitialization");
    }

    private IEnumerator DelayInitialization()
    {
        ScoreManager_ = Constants.FindScoreManager();
		// Checks every frame until the ScoreManager exists and reports itself initialized. Update
		// does nothing until then.
		while (ScoreManager_ == null || !ScoreManager_.IsInitialized)
		{
            if (ScoreManager_ == null)
            {
                ScoreManager_ = Constants.FindScoreManager();
            }
			yield return null;
		}

		InitializeVariables();
    }

    // Update is called once per frame
    void Update()
    {
        if (! IsInitialized)
        {
            return;
        }

        // Update the tallies
        PlayerScoreInfo[] playerInfo = ScoreManager_.GetUnsortedPlayers();
        // Exactly four players are read from GetUnsortedPlayers.
        for (int i = 0; i < 4; i++)
        {
            int score = playerInfo[i].Score;
            // Scores below 10 get a leading zero: 7 shows as "07", 12 as "12".
            PlayerScoreTexts[i].text = (score < 10 ? "0" + score : score.ToString());
        }
    }

    /// <summary>
    /// Initializes the variables used by the class
    /// </summary>
    private void InitializeVariables()
    {
        InitializeScoreArray();
        IsInitialized = true;
    }
    /// <summary>
    /// Initializes the array that stores references to every text mesh showing a player score
    /// </summary>
    private void InitializeScoreArray()
    {
        PlayerScoreTexts = new TextMesh[4];
        for (int i = 1; i <= 4; i++)
        {
            // Children must be named ScorePlayer1 to ScorePlayer4, and each is stored at its
            // number minus one.
            PlayerScoreTexts[i - 1] = Constants.MustGetComponent<TextMesh>(Constants.MustFindChild(transform, "ScorePlayer" + i.ToString())) as TextMesh;
        }
    }
}
