/*
 * Shows the end-of-round results table and carries the match scores into it. PostMatchReportObject
 * survives the scene change, holding the four players' PlayerScoreInfo in player order.
 * ResultsTable reads it in Start and writes each player's kills, deaths and self counts. It then
 * ranks the players, gives each row a start position, a target position and a rank icon, and marks
 * the rows ready. When the table is destroyed it removes the report object as well.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResultsTable : MonoBehaviour {
    
    public TableEntry P1Stats;
    public TableEntry P2Stats;
    public TableEntry P3Stats;
    public TableEntry P4Stats;

    PostMatchReportObject PostMatchReport;
    private PlayerScoreInfo[] SortedPlayers;

    /// <summary>
    /// Start positions share the target rows' heights but sit further right with each rank (x 30,
    /// 45, 60, 75), while every target sits at x 0. The rows are 3 units apart, from 4.6 down to
    /// -4.4.
    /// </summary>
    Vector3 FirstPlaceInitialPos = new Vector3(30f, 4.6f, 0f);
    Vector3 SecondPlaceInitialPos = new Vector3(45f, 1.6f, 0f);
    Vector3 ThirdPlaceInitialPos = new Vector3(60f, -1.4f, 0f);
    Vector3 FourthPlaceInitialPos = new Vector3(75f, -4.4f, 0f);
    
    Vector3 FirstPlaceTargetPos = new Vector3(0f, 4.6f, 0f);
    Vector3 SecondPlaceTargetPos = new Vector3(0f, 1.6f, 0f);
    Vector3 ThirdPlaceTargetPos = new Vector3(0f, -1.4f, 0f);
    Vector3 FourthPlaceTargetPos = new Vector3(0f, -4.4f, 0f);

    /// <summary>
    /// Each list is indexed by player number minus one, so each needs one sprite per player, in
    /// player order.
    /// </summary>
    public List<Sprite> NeutralPlayerStandingIcons = new List<Sprite>();
    public List<Sprite> WinningPlayerStandingIcons = new List<Sprite>();
    public List<Sprite> LosingPlayerStandingIcons = new List<Sprite>();

	// Use this for initialization
	void Start () {
		PostMatchReport = GameObject.Find("PostMatchReport").GetComponent<PostMatchReportObject>();

        // Fills from the unsorted array, where index 0 is player 1, so the stats stay on each
        // player's own row whatever the ranking.
        FillData(PostMatchReport.Players);

        
		SortedPlayers = ScoreManager.SortPlayers(PostMatchReport.Players);


		// The rank from GetIndex feeds the 1-to-4 switches below. Any other value gives
		// Vector3.zero for the positions and a null sprite.
		P1Stats.StartPosition = getStartingPositionByRanking(ScoreManager.GetIndex(1,SortedPlayers));
        P1Stats.TargetPosition = getTargetPositionByRanking(ScoreManager.GetIndex(1, SortedPlayers));
        P1Stats.transform.FindChild("ICON").GetComponent<SpriteRenderer>().sprite = getIconByRanking(ScoreManager.GetIndex(1,SortedPlayers),1);


        P2Stats.StartPosition = getStartingPositionByRanking(ScoreManager.GetIndex(2,SortedPlayers));
        P2Stats.TargetPosition = getTargetPositionByRanking(ScoreManager.GetIndex(2, SortedPlayers));

        P2Stats.transform.FindChild("ICON").GetComponent<SpriteRenderer>().sprite = getIconByRanking(ScoreManager.GetIndex(2,SortedPlayers), 2);

        P3Stats.StartPosition = getStartingPositionByRanking(ScoreManager.GetIndex(3,SortedPlayers));
        P3Stats.TargetPosition = getTargetPositionByRanking(ScoreManager.GetIndex(3, SortedPlayers));

        P3Stats.transform.FindChild("ICON").GetComponent<SpriteRenderer>().sprite = getIconByRanking(ScoreManager.GetIndex(3,SortedPlayers),3);

        P4Stats.StartPosition = getStartingPositionByRanking(ScoreManager.GetIndex(4,SortedPlayers));
        P4Stats.TargetPosition = getTargetPositionByRanking(ScoreManager.GetIndex(4, SortedPlayers));

        P4Stats.transform.FindChild("ICON").GetComponent<SpriteRenderer>().sprite = getIconByRanking(ScoreManager.GetIndex(4,SortedPlayers),4);

        // Set only after both positions and the icon have been assigned on every row.
        P1Stats.bReady = true;
        P2Stats.bReady = true;
        P3Stats.bReady = true;
        P4Stats.bReady = true;

        GameObject RoundManagerObject = GameObject.Find("RoundManager");
        // Finds the manager by object name. A non-null Winner means the match is over, so the
        // timed change loads the Podium scene instead of whatever LevelToLoad held.
        if (RoundManagerObject != null && RoundManagerObject.GetComponent<RoundManager>().Winner != null)
            GetComponent<TimedLevelChange>().LevelToLoad = "Podium";
    }




    public void FillData(PlayerScoreInfo[] array)
    {
        P1Stats.tmKills.text =   "" + array[0].Score;
        P1Stats.tmDeaths.text =  "" + array[0].Deaths;
        P1Stats.tmSelfs.text =   "" + array[0].Selfs;

        P2Stats.tmKills.text =   "" + array[1].Score;
        P2Stats.tmDeaths.text =  "" + array[1].Deaths;
        P2Stats.tmSelfs.text =   "" + array[1].Selfs;

        P3Stats.tmKills.text =   "" + array[2].Score;
        P3Stats.tmDeaths.text =  "" + array[2].Deaths;
        P3Stats.tmSelfs.text =   "" + array[2].Selfs;

        P4Stats.tmKills.text = "" + array[3].Score;
        P4Stats.tmDeaths.text = "" + array[3].Deaths;
        P4Stats.tmSelfs.text = "" + array[3].Selfs;
    }


    public Vector3 getStartingPositionByRanking(int Ranking)
    {
        switch (Ranking)
        {
            case 1:
                return FirstPlaceInitialPos;
            case 2:
                return SecondPlaceInitialPos;
            case 3:
                return ThirdPlaceInitialPos;
            case 4:
                return FourthPlaceInitialPos;
            default:
                return Vector3.zero;
        }
    }

    public Vector3 getTargetPositionByRanking(int Ranking)
    {
        switch (Ranking)
        {
            case 1:
                return FirstPlaceTargetPos;
            case 2:
                return SecondPlaceTargetPos;
            case 3:
                return ThirdPlaceTargetPos;
            case 4:
                return FourthPlaceTargetPos;
            default:
                return Vector3.zero;
        }
    }

    public Sprite getIconByRanking(int Ranking, int PlayerNumber)
    {

        switch(Ranking)
        {

            case 1:
                return WinningPlayerStandingIcons[PlayerNumber - 1];
            case 2:
                return NeutralPlayerStandingIcons[PlayerNumber - 1];
            case 3:
                return NeutralPlayerStandingIcons[PlayerNumber - 1];
            case 4:
                return LosingPlayerStandingIcons[PlayerNumber - 1];
            default:
                return null;
        }

    }

    void OnDestroy()
    {
        // The report object survives scene loads, so it is removed here once the table no longer
        // needs it.
        Destroy(GameObject.Find("PostMatchReport"));
    }
}

// Holds the scores of the match just won, from the arena into the EndScreen
public class PostMatchReportObject : MonoBehaviour {

    public PlayerScoreInfo[] Players;

    void Awake () {
        // Keeps the report, and the scores it holds, alive when the arena scene unloads.
        DontDestroyOnLoad(gameObject);
    }

    public void SaveScore(PlayerScoreInfo p1_, PlayerScoreInfo p2_, PlayerScoreInfo p3_, PlayerScoreInfo p4_)
    {
        // The order p1 to p4 is what FillData's fixed indices and the 1-based player numbers rely
        // on.
        Players = new PlayerScoreInfo[] { p1_, p2_, p3_, p4_ };
    }
}
