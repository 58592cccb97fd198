using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Manages the transition between rounds, tallies scores, stores modifiers between rounds, and provides other methods to access information
/// </summary>
public class RoundManager : MonoBehaviour
{
    /// <summary>
    /// Stores the round-specific data for each player
    /// </summary>
    private RoundPlayerScoreInfo[] PlayerScores;

    /// <summary>
    /// Indicates whether this instance has been initialized
    /// </summary>
    public bool IsInitialized;
    /// <summary>
    /// Indicates how many rounds the players will play to determine the final winner
    /// </summary>
    public int RoundsToWin;

    /// <summary>
    /// Stores the final match winner
    /// </summary>
    public RoundPlayerScoreInfo Winner;


    /// <summary>
    /// Stores the balls used so far
    /// </summary>
    private List<Balls> BallsUsed;
    /// <summary>
    /// Stores the levels used so far
    /// </summary>
    private List<Arenas> LevelsUsed;
    /// <summary>
    /// Stores the player mods used so far
    /// </summary>
    private List<PlayerMods> ModsUsed;
    /// <summary>
    /// Stores the rules used so far
    /// </summary>
    private List<Rules> RulesUsed;

    /// <summary>
    /// Stores a list of the players that won the last round. This is used to make all winners face forward on the podium screen.
    /// </summary>
    private List<RoundPlayerScoreInfo> LastRoundWinners = new List<RoundPlayerScoreInfo>(3);
    /// <summary>
    /// Stores a list of the players that are almost the winners of this match. If this list has two elements, it will limit the choice of future rule sets to ones that will break the tie in a tied game.
    /// </summary>
    private List<RoundPlayerScoreInfo> AlmostWinners = new List<RoundPlayerScoreInfo>(4);

    /// <summary>
    /// Indicates the current round number, starting from 1
    /// </summary>
    private int CurrentRound = 1;

    /// <summary>
    /// Indicates whether a player on this round used a cheat code.
    /// </summary>
    private bool HasCheated;

    public void Initialize(int roundsToWin_)
    {
        if (IsInitialized)
        {
            Debug.LogError("Attempted double initialization of RoundManager");
        }

        BallsUsed = new List<Balls>();
        RulesUsed = new List<Rules>();
        LevelsUsed = new List<Arenas>();
        ModsUsed =  new List<PlayerMods>();

        RoundsToWin = roundsToWin_;

        // Keeps scores and history alive across the level loads between rounds.
        DontDestroyOnLoad(gameObject);
        PlayerScores = new RoundPlayerScoreInfo[] { new RoundPlayerScoreInfo(1), new RoundPlayerScoreInfo(2), new RoundPlayerScoreInfo(3), new RoundPlayerScoreInfo(4) };

        // With one round to win, every player starts one win away from victory (0 == RoundsToWin -
        // 1), so all four count as almost-winners from the start.
        if (RoundsToWin == 1)
        {
            foreach (RoundPlayerScoreInfo player in PlayerScores)
            {
                AlmostWinners.Add(player);
            }
        }

        IsInitialized = true;
    }
    /// <summary>
    /// Called  when a round in the game has finished
    /// </summary>
    /// <param name="players_">An array of the players</param>
    /// <param name="winner_">The number (from 1 to 4) of the player/team that wins the round</param>
    public void RoundFinished(PlayerScoreInfo[] players_, int winner_)
    {
        LastRoundWinners.Clear();
        CurrentRound++;
        for (int i = 0; i < PlayerScores.Length; i++)
        {
            // players_ must list players in number order, matching PlayerScores. Per-round stats
            // are added to the running totals.
            PlayerScores[i].UpdateDeaths(players_[i].Deaths);
            PlayerScores[i].UpdateKills(players_[i].Score);
            PlayerScores[i].UpdateSelfs(players_[i].Selfs);
        }

        // winner_ is 1-based. The winning team is read from that player, so in team modes every
        // teammate is credited with the round.
        int winningTeam = players_[winner_ - 1].Team;

        // Add a win to the winning team or player, depending on whether it's FFA or TDM
        foreach (PlayerScoreInfo player in players_)
        {
            if (player.Team == winningTeam)
            { // This player has won
                PlayerScores[player.Number - 1].WinRound();
                LastRoundWinners.Add(PlayerScores[player.Number - 1]);
                
                // Wins grow by one per round, so this equality holds for a player only once.
                // Nothing ever removes entries from AlmostWinners.
                if (PlayerScores[player.Number - 1].GetRoundsWon() == RoundsToWin - 1)
                {
                    AlmostWinners.Add(PlayerScores[player.Number - 1]);
                }

                if (PlayerScores[player.Number - 1].GetRoundsWon() >= RoundsToWin)
                { // This player is the final winner
                    // If several teammates reach the target in the same round, the last one in
                    // players_ is kept.
                    Winner = PlayerScores[player.Number - 1];
                }
                
            }
            HasCheated = false;
        }

        // Requires a "LevelSettings" object with LevelStats in the scene that just finished.
        LevelStats stats = Constants.MustGetComponent<LevelStats>(Constants.MustFindObject("LevelSettings")) as LevelStats;
        UpdateList(ref BallsUsed, stats.LevelInfo.GetBallType());
        UpdateList(ref RulesUsed, stats.LevelInfo.GetLevelRules());
        UpdateList(ref LevelsUsed, stats.LevelInfo.GetLevelArena());
        UpdateList(ref ModsUsed, stats.LevelInfo.GetLevelPlayerMods());
    }
    /// <summary>
    /// Gets how many rounds have passed so far
    /// </summary>
    /// <returns>The current round</returns>
    public int GetCurrentRound()
    {
        return CurrentRound;
    }

    /// <summary>
    /// Gets the score of a player
    /// </summary>
    /// <param name="Player_">The number of the player (1-4)</param>
    /// <returns>The number of rounds that the player has won so far</returns>
    public int GetScore(int Player_)
    {
        if (! IsInitialized)
        {
            return 0;
        }

        if (Player_ < 1 || Player_ > 4)
        {
            Debug.LogError("'" + Player_ + "' is not a valid player number");
        }
        return PlayerScores[Player_ - 1].GetRoundsWon();
    }

    /// <summary>
    /// Gets the number of the player that has won the most matches. If there's a tie, returns the number of the first player that reached the victory count.
    /// </summary>
    /// <returns>The number of the player that is currently winning the game</returns>
    public int GetCurrentWinner()
    {
        int result = 0;
        int max = 0;

        for (int i = 0; i < PlayerScores.Length; i++)
        {
            // Strict > keeps the lowest-numbered player among those tied at the maximum. The
            // result is 0 while nobody has won a round.
            if (PlayerScores[i].GetRoundsWon() > max)
            {
                result = i + 1;
                max = PlayerScores[i].GetRoundsWon();
            }
        }

        return result;
    }

    public List<RoundPlayerScoreInfo> GetLastRoundWinners()
    {
        return LastRoundWinners;
    }

    /// <summary>
    /// The lists returned by these getters are the live ones, so callers that modify them change
    /// the stored history.
    /// </summary>
    public List<RoundPlayerScoreInfo> GetAlmostWinners()
    {
        return AlmostWinners;
    }

    public List<Balls> GetBallsUsed()
    {
        return BallsUsed;
    }

    public List<Arenas> GetLevelsUsed()
    {
        return LevelsUsed;
    }

    public List<Rules> GetRulesUsed()
    {
        return RulesUsed;
    }

    public List<PlayerMods> GetModsUsed()
    {
        return ModsUsed;
    }

    public List<RoundPlayerScoreInfo> GetSortedPlayers()
    {
        // Sorting a copy leaves PlayerScores in player-number order, which RoundFinished and
        // GetScore index into.
        List<RoundPlayerScoreInfo> result = new List<RoundPlayerScoreInfo>(PlayerScores);
        result.Sort();
        return result;
    }

    private void UpdateList<T>(ref List<T> list_, T value_)
    {
        // GetValues counts every declared enum member. An enum with 6 members gives max 4, so the
        // list is emptied when its 4th entry is added. Entries are not checked for duplicates, so
        // the count is of entries added, not of distinct values.
        int max = System.Enum.GetValues(typeof(T)).Length - 2;

        list_.Add(value_);
        if (list_.Count == max)
        {
            list_.Clear();
        }

    }
}

public class RoundPlayerScoreInfo : System.IComparable
{
    private int RoundsWon;
    private int Kills;
    private int Deaths;
    private int Selfs;
    public readonly int PlayerNumber;

    public RoundPlayerScoreInfo(int PlayerNumber_)
    {
        PlayerNumber = PlayerNumber_;
        RoundsWon = 0;
        Kills = 0;
        Deaths = 0;
        Selfs = 0;
    }

    public void UpdateKills(int modifier_)
    {
        Kills += modifier_;
    }

    public void UpdateDeaths(int modifier_)
    {
        Deaths += modifier_;
    }

    public void UpdateSelfs(int modifier_)
    {
        Selfs += modifier_;
    }

    public void WinRound()
    {
        RoundsWon++;
    }

    public int GetRoundsWon()
    {
        return RoundsWon;
    }

    public int CompareTo(object other_)
    {
        // Other types make the cast throw. Returning 1 when the other player has more wins sorts
        // by rounds won, highest first.
        RoundPlayerScoreInfo otherInfo = (RoundPlayerScoreInfo)other_;
        if (otherInfo.RoundsWon > RoundsWon)
        {
            return 1;
        }
        else if (otherInfo.RoundsWon < RoundsWon)
        {
            return -1;
        }
        return 0;
    }
}
