/*
 * Sets up a post-match standings table of four entries. On start it reads the players from the
 * PostMatchReport object and ranks them through ScoreManager. It then gives each entry's ICON
 * child a sprite matching that player's rank and flags every entry ready, so each one slides into
 * place by itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class StandingsTable : MonoBehaviour 
{
    public TableEntry P1Standings;
    public TableEntry P2Standings;
    public TableEntry P3Standings;
    public TableEntry P4Standings;

    /// <summary>
    /// Found by object name in Start; its Players array is what gets ranked.
    /// </summary>
    private PostMatchReportObject PostMatchReport;
    private PlayerScoreInfo[] SortedPlayers;

    /// <summary>
    /// Each of these lists is indexed by player number minus one, so it needs an entry for players
    /// 1 to 4.
    /// </summary>
    public List<Sprite> NeutralPlayerStandingIcons = new List<Sprite>();
    public List<Sprite> WinningPlayerStandingIcons = new List<Sprite>();
    public List<Sprite> LosingPlayerStandingIcons = new List<Sprite>();
    private Vector3 FirstPlaceInitialPos = new Vector3(30.0f, 4.6f, 0.0f);
    private Vector3 SecondPlaceInitialPos = new Vector3(45.0f, 1.6f, 0.0f);
    private Vector3 ThirdPlaceInitialPos = new Vector3(60.0f, -1.4f, 0.0f);
    private Vector3 FourthPlaceInitialPos = new Vector3(75.0f, -4.4f, 0.0f);
    private Vector3 FirstPlaceTargetPos = new Vector3(0.0f, 4.6f, 0.0f);
    private Vector3 SecondPlaceTargetPos = new Vector3(0.0f, 1.6f, 0.0f);
    private Vector3 ThirdPlaceTargetPos = new Vector3(0.0f, -1.4f, 0.0f);
    private Vector3 FourthPlaceTargetPos = new Vector3(0.0f, -4.4f, 0.0f);

    void Start()
    {
        PostMatchReport = GameObject.Find("PostMatchReport").GetComponent<PostMatchReportObject>();
        FillData(PostMatchReport.Players);
        SortedPlayers = ScoreManager.SortPlayers(PostMatchReport.Players);
        // The ranking passed to getIconByRanking is ScoreManager.GetIndex for that player number
        // within the sorted array; the player number then picks the sprite within the chosen list.
        P1Standings.transform.FindChild("ICON").GetComponent<SpriteRenderer>().sprite = getIconByRanking(ScoreManager.GetIndex(1, SortedPlayers), 1);
        P2Standings.transform.FindChild("ICON").GetComponent<SpriteRenderer>().sprite = getIconByRanking(ScoreManager.GetIndex(2, SortedPlayers), 2);
        P3Standings.transform.FindChild("ICON").GetComponent<SpriteRenderer>().sprite = getIconByRanking(ScoreManager.GetIndex(3, SortedPlayers), 3);
        P4Standings.transform.FindChild("ICON").GetComponent<SpriteRenderer>().sprite = getIconByRanking(ScoreManager.GetIndex(4, SortedPlayers), 4);
        //automatically set to ready to move
        P1Standings.bReady = true;
        P2Standings.bReady = true;
        P3Standings.bReady = true;
        P4Standings.bReady = true;
    }
    public void FillData(PlayerScoreInfo[] array)
    {
    }
    /// <summary>
    /// Picks the list by rank (1 winning, 2 or 3 neutral, 4 losing) and the sprite by player
    /// number. For example, player 3 ranked 4 gets LosingPlayerStandingIcons[2]. Any other rank
    /// returns null, leaving the renderer without a sprite.
    /// </summary>
    public Sprite getIconByRanking(int Ranking, int PlayerNumber)
    {
        Debug.Log("Player Number: " + PlayerNumber + "Ranking: " + Ranking);
        switch (Ranking)
        {
            case 1:
                return WinningPlayerStandingIcons[PlayerNumber -1];
            case 2:
                return NeutralPlayerStandingIcons[PlayerNumber - 1];
            case 3:
                return NeutralPlayerStandingIcons[PlayerNumber - 1];
            case 4:
                return LosingPlayerStandingIcons[PlayerNumber - 1];
        }
        return null;
    }
}
