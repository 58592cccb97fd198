/*
 * Runs two-team deathmatch scoring on top of ScoreManager. SetTeams randomly picks two players for
 * team 1, puts the rest on team 2 and tints their meshes. Each kill updates team deaths and selfs,
 * awards points to the killer's team, re-sorts the teams and rewrites their standings. Team scores
 * are mirrored into the BlueScore and RedScore texts, and reaching LevelStats_.KillsToWin starts
 * the WinBehavior coroutine.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TeamDeathMatch_ScoreManager : ScoreManager
{
    protected static TeamScoreInfo[] SortedTeams;
    protected static TeamScoreInfo[] Teams;
    private Text BlueTeamScore;
    private Text RedTeamScore;

    private Canvas ScoreCanvas;
    
    /// <summary>
    /// Runs the base setup first, then marks the level as a team game, caches the score texts and
    /// shows zero for both teams.
    /// </summary>
    protected override void InitializeVariables()
    {
        base.InitializeVariables();

        #region Sets up TDM HUD Variables
        LevelStats_.IsTeamGame = true;
        HasTeams = true;
        ScoreCanvas = Constants.MustFindObject("ScoreCanvas").GetComponent<Canvas>();
        BlueTeamScore = Constants.MustFindChild(ScoreCanvas.transform, "BlueScore").GetComponent<Text>();
        RedTeamScore = Constants.MustFindChild(ScoreCanvas.transform, "RedScore").GetComponent<Text>();

        RedTeamScore.text = BlueTeamScore.text = 0.ToString();
        #endregion
    }

	/// <summary>
	/// For team numbers 1 and 2, GetIndex turns the team's position in the ascending sorted array
	/// into a standing. That standing is written both to unsorted[number - 1] and to the sorted
	/// entry it belongs to. Example with teams sorted as [team 2, team 1]: team 1 sits at index 1,
	/// so its standing is 2 - 1 = 1, stored in unsorted[0] and sorted[1].
	/// </summary>
	public void UpdateStandings(TeamScoreInfo[] sorted, TeamScoreInfo[] unsorted)
	{
        for (int i = 1; i <= 2; ++i)
        {
            int index = GetIndex(i, sorted);
            unsorted[i-1].Standing = index;
            sorted[sorted.Length - index].Standing = index;
        }
	}
    protected override void OnPlayerKilled(int KillerNumber_, int VictimNumber_)
    {

        base.OnPlayerKilled(KillerNumber_,VictimNumber_);
        // A kill between teammates or a suicide adds deaths (and selfs for a suicide) but no
        // points, since only a team holding the killer and not the victim scores.
        foreach(TeamScoreInfo Check  in Teams)
        {
            if(Check.Members.Contains(VictimNumber_))
            {
                Check.Deaths += 1;
                if (VictimNumber_ == KillerNumber_)
                {
                    Check.Selfs += 1;
                }
            }
            if(Check.Members.Contains(KillerNumber_) && (!Check.Members.Contains(VictimNumber_)))
            {
                ChangeTeamScore(Check.Number, PlayerStats_.PointsPerKill);
            }
        }

        // Sorted holds the same objects as Teams, so afterwards SortedTeams and Teams share
        // TeamScoreInfo instances and a standing written through one shows through the other.
        TeamScoreInfo[] Sorted = new TeamScoreInfo[2];
        for (int i = 0; i < Teams.Length; ++i)
        {
            Sorted[i] = Teams[i];
        }

        SortedTeams = SortTeams(Sorted);

        UpdateStandings(SortedTeams, Teams);
    }

    /// <summary>
    /// Adds deltaScore to the matching team only and refreshes that team's text. Once its score
    /// reaches KillsToWin, it starts WinBehavior with the player number from GetTopScorer.
    /// </summary>
    private void ChangeTeamScore(int teamNumber, int deltaScore)
    {
        foreach (TeamScoreInfo Team in Teams)
        {
            if (Team.Number == teamNumber)
            {
                Team.Score += deltaScore;

                /* SORRY: This is super dirty, but basically do the number conversion here, if we have 3 or 4 teams this will need to be a switch/manual assignment
                *  DEPRECATED:  Atm I don't know a clean way to do this dynamically, we would need to make the text numbers an array which would be preferable */
                if (Team.Number == 1)
                {
                    BlueTeamScore.text = Team.Score.ToString();
                }
                else if (Team.Number == 2)
                {
                    RedTeamScore.text = Team.Score.ToString();
                }

                if (Team.Score >= LevelStats_.KillsToWin)
                {
                    StartCoroutine("WinBehavior", GetTopScorer(teamNumber));
                }

                break;
            }
        }
    }

    /// <summary>
    /// Scans ScoreManager.SortedPlayers from its end toward the front and returns the number of the
    /// first player on the given team; if none matches it logs an error and returns -1.
    /// </summary>
    private int GetTopScorer(int team)
    {
        for (int i = ScoreManager.SortedPlayers.Length - 1; i > 0; --i)
        {
            if (ScoreManager.SortedPlayers[i].Team == team)
            {
                return ScoreManager.SortedPlayers[i].Number;
            }
        }
        Debug.LogError("Something went wrong while trying to find the top scorer");
        return -1;
    }

    /// <summary>
    /// Selection sort in place, ascending by IsLessThan, so the weakest team ends up first; it
    /// returns the same array it was given.
    /// </summary>
    public static TeamScoreInfo[] SortTeams(TeamScoreInfo[] array)
    {
        for (int index = 0; index < array.Length - 1; index++)
        {
            //sort the data
            int current;
            int lowest = index;
            for (current = index + 1; current < array.Length; current++)
                if (IsLessThan(array[current], array[lowest]))
                {
                    lowest = current;
                }

            //hten perform the swap
            TeamScoreInfo swap = array[index];
            array[index] = array[lowest];
            array[lowest] = swap;
        }
        return array;
    }

    /// <summary>
    /// Returns Length minus the position of the team with this number, so the last entry of an
    /// ascending array gets 1; returns -1 when the number is absent.
    /// </summary>
    public static int GetIndex(int number, TeamScoreInfo[] array)
    {
        for (int i = 0; i < array.Length; ++i)
        {
            if (number == array[i].Number)
            {
                return array.Length - i;
            }
        }
        return -1;
    }

    /// <summary>
    /// A lower score means less; on equal scores more deaths means less, and on equal deaths as
    /// well, more selfs means less.
    /// </summary>
    public static bool IsLessThan(TeamScoreInfo a, TeamScoreInfo b)
    {
        if (a.Score < b.Score)
        {
            return true;
        }

        if (a.Score == b.Score)
        {
            if (a.Deaths > b.Deaths)
            {
                return true;
            }

            if (a.Deaths == b.Deaths)
            {
                if (a.Selfs > b.Selfs)
                {
                    return true;
                }
                if (a.Selfs == b.Selfs)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public TeamScoreInfo[] GetSortedTeams()
    {
        return SortedTeams;
    }

    public TeamScoreInfo[] GetUnsortedTeams()
    {
        return Teams;
    }

    /// <summary>
    /// Picks one random player, then draws indices until index + 1 is not already chosen. This
    /// relies on each player's Number equaling its array index plus one, as Players[Member - 1]
    /// below also does, and it needs at least two players to finish. Teams and SortedTeams get
    /// separate objects built on the same member lists.
    /// </summary>
    protected override void SetTeams()
    {
        if (Teams != null)
        {
            Teams = null;
        }
        Teams = new TeamScoreInfo[2];
        SortedTeams = new TeamScoreInfo[2];

        List<int> RandomTeam = new List<int>(2);
        
        int TeamOneMember = UnityEngine.Random.Range(0, ScoreManager.Players.Length);
        RandomTeam.Add(ScoreManager.Players[TeamOneMember].Number);

        do
        {
            TeamOneMember = UnityEngine.Random.Range(0, ScoreManager.Players.Length);
        } while (RandomTeam.Contains(TeamOneMember + 1));
        RandomTeam.Add(ScoreManager.Players[TeamOneMember].Number);

        Teams[0] = new TeamScoreInfo(1, RandomTeam);
	    SortedTeams[0] = new TeamScoreInfo(1, RandomTeam);

        List<int> Team2 = new List<int>(2);
        foreach (PlayerScoreInfo player in ScoreManager.Players)
        {
            if (RandomTeam.Contains(player.Number) == false)
            {
                Team2.Add(player.Number);
            }
        }
        Teams[1] = new TeamScoreInfo(2, Team2);
        SortedTeams[1] = new TeamScoreInfo(2, Team2);
        foreach(TeamScoreInfo team in Teams)
        {
            foreach(int Member in team.Members)
            {
                ScoreManager.Players[Member - 1].Team = team.Number;
                GameObject player_ = PlayerStats_.GetPlayer(Member);
                // The body mesh is the Kid child of the player's Kid child; its material is chosen
                // by team and indexed by player number minus one.
                SkinnedMeshRenderer PlayerBodyMesh = Constants.MustFindChild(Constants.MustFindChild(player_.transform,"Kid"),"Kid").GetComponent<SkinnedMeshRenderer>();
                if (team.Number == 1)
                {
                    PlayerBodyMesh.material = PlayerStats_.BluePlayerMaterials[Member - 1];
                }
                else if (team.Number == 2)
                {
                    PlayerBodyMesh.material = PlayerStats_.RedPlayerMaterials[Member - 1];
                }
            }
        }
    }

    public override void ShowUI(bool shouldShow)
    {
        base.ShowUI(shouldShow);
        ScoreCanvas.enabled = shouldShow;
    }
}

public class TeamScoreInfo
{
    public readonly int Number;
    public int Score;
    public int Deaths;
    public int Standing;
    public int Selfs;

    public List<int> Members; 

    public TeamScoreInfo(int Number_, List<int> Members_ )
    {
        Number      = Number_;
        Members     = Members_;
        Score       = 0;
        Deaths      = 0;
        Standing    = 0;
        Selfs = 0;
    }
}
