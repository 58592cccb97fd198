/*
 * Arranges the player models on the podium by rounds won and writes the winner's message on the
 * marquee. Start gathers the podium spots and the Player1 to Player4 children. Only when a
 * RoundManager object exists does it rank and place the players, swap the winner and last-place
 * animators, and destroy that manager. The marquee is filled last from the same reference.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This class handles the players position in the podium as well as updating the results text
/// </summary>
public class SetPodiumPositions : MonoBehaviour
{
    /// <summary>
    /// Indexed by podium place minus one, taken from the first character of each tagged object's
    /// name.
    /// </summary>
    private Vector3[] PodiumPositions;

    private RoundManager RoundManager_;

    private Transform[] Players;

    [SerializeField]
    private RuntimeAnimatorController WinnerAnimator;

    [SerializeField]
    private RuntimeAnimatorController NormalAnimator;

    [SerializeField]
    private RuntimeAnimatorController LoserAnimator;

    TextMesh textmesh;


    private void Start()
    {
        
        InitializePodiumPositionsArray(GameObject.FindGameObjectsWithTag("PodiumPosition"));

        GameObject roundManager = GameObject.FindGameObjectWithTag("RoundManager");
        Players = new Transform[] 
        { 
            transform.FindChild("Player1"), 
            transform.FindChild("Player2"), 
            transform.FindChild("Player3"), 
            transform.FindChild("Player4") 
        };
        if (roundManager)
        {
            RoundManager_ = Constants.MustGetComponent<RoundManager>(roundManager) as RoundManager;
            PlacePlayers();
            // Destroy takes effect at the end of the frame, so SetMarqueeText below can still read
            // the manager's scores.
            Destroy(roundManager);
        }

        textmesh = GameObject.Find("MarqueeText").GetComponent<TextMesh>();
        SetMarqueeText();
    }

    /// <summary>
    /// Places the players in their podium positions
    /// </summary>
    private void PlacePlayers()
    {
        List<RoundPlayerScoreInfo> players = RoundManager_.GetSortedPlayers();
        for (int i = 0; i < players.Count; i++)
        {
            // The sorted list runs from most to fewest rounds won, so index 0 is first place. For
            // example, rounds won of 1, 3, 0, 2 for players 1 to 4 put player 2 on spot 0 and
            // player 3 on spot 3.
            Players[players[i].PlayerNumber - 1].position = PodiumPositions[i];
        }
        // GetCurrentWinner picks the lowest-numbered of the top scorers, which need not be sorted
        // entry 0 when scores tie.
        Players[RoundManager_.GetCurrentWinner() - 1].GetComponentInChildren<Animator>().runtimeAnimatorController = WinnerAnimator;
        Players[players[players.Count - 1].PlayerNumber - 1].GetComponentInChildren<Animator>().runtimeAnimatorController = LoserAnimator;
    }

    /// <summary>
    /// Initializes the array that stores the podium positions
    /// </summary>
    /// <param name="positions_">An array of gameobjects located at the podium positions</param>
    private void InitializePodiumPositionsArray(GameObject[] positions_)
    {
        PodiumPositions = new Vector3[positions_.Length];
        foreach (GameObject position in positions_)
        {
            // A name starting with '3' stores its spot at index 2, so each name must begin with a
            // digit from 1 up to the number of tagged objects.
            PodiumPositions[(int)char.GetNumericValue(position.name[0]) - 1] = position.transform.position;
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// Updates the marquee in the podium screen
    /// </summary>
    private void SetMarqueeText()
    {
        // With no round manager the reference is null and the switch gets 0. No case matches, so
        // the text keeps its scene value.
        switch (RoundManager_ ? RoundManager_.GetCurrentWinner() : 0)
        {
            case 1:
                textmesh.text = "Player 1 wins! Thanks for playing!                                        Press A to continue.                                        ";
                break;
            case 2:
                textmesh.text = "Player 2 wins! Thanks for playing!                                        Press A to continue.                                        ";
                break;
            case 3:
                textmesh.text = "Player 3 wins! Thanks for playing!                                        Press A to continue.                                        ";
                break;
            case 4:
                textmesh.text = "Player 4 wins! Thanks for playing!                                        Press A to continue.                                        ";
                break;
        }
    }
}
