using UnityEngine;

/// <summary>
/// Stores the parameters that define a level.
/// </summary>
public class LevelSetupInfo
{
    private Arenas LevelArena;
    private int BallsNumber;
    private Balls BallsType;
    private Rules LevelRules;
    private PlayerMods LevelPlayerMods;
    private int KillsToWin;

    public LevelSetupInfo(Arenas LevelArena_, int BallsNumber_, Balls BallsType_, Rules LevelRules_, PlayerMods LevelPlayerMods_)
    {
        LevelArena = LevelArena_;
        BallsNumber = BallsNumber_;
        BallsType = BallsType_;
        LevelRules = LevelRules_;
        LevelPlayerMods = LevelPlayerMods_;
        // Must run after LevelPlayerMods and LevelRules are assigned, since the kill target is
        // computed from them once and never recomputed.
        KillsToWin = CalculateKillsToWin();
    }

    /// <summary>
    /// Gets the ArenaType of the level
    /// </summary>
    /// <returns>The level arena type</returns>
    public Arenas GetLevelArena()
    {
        return LevelArena;
    }

    /// <summary>
    /// Base target is 5 kills, or 3 with the Mini or Hyper mods, and Team Deathmatch doubles it: 5
    /// becomes 10, and 3 becomes 6.
    /// </summary>
    private int CalculateKillsToWin()
    {
        int result = 5;
        if (LevelPlayerMods == PlayerMods.Mini || LevelPlayerMods == PlayerMods.Hyper)
        {
            result = 3;
        }

        if (LevelRules == Rules.TeamDeathMatch)
        {
            result *= 2;
        }

        return result;
    }

    /// <summary>
    /// Gets the name of the level's arena
    /// </summary>
    /// <returns>The level name</returns>
    public string GetLevelName()
    {
        // Any arena without a case here gives an empty name.
        string ret = string.Empty;
        switch (LevelArena)
        {
            case Arenas.Gartatia_Level1:
                ret = "Arena";
                break;
            case Arenas.Gartatia_Level3:
                ret = "Ball Court";
                break;
            case Arenas.Gartatia_Level4:
                ret = "Hallways";
                break;
        }
        return ret;
    }

    /// <summary>
    /// Gets the type of the balls used in the level
    /// </summary>
    /// <returns>The type of the level's balls as a BallType value</returns>
    public Balls GetBallType()
    {
        return BallsType;
    }

    /// <summary>
    /// Converts this level's Balls value into the BallTypes value used by the slot machine display.
    /// </summary>
    public BallTypes GetSlotMachineBallType()
    {
        return Constants.BallsToBallType(BallsType);
    }

    /// <summary>
    /// Gets the number of balls in the level
    /// </summary>
    /// <returns>The number of balls</returns>
    public int GetNumberOfBalls()
    {
        return BallsNumber;
    }

    /// <summary>
    /// Gets the level ruleset
    /// </summary>
    /// <returns>The level ruleset as a Rules value</returns>
    public Rules GetLevelRules()
    {
        return LevelRules;
    }

    /// <summary>
    /// Gets a string of the level ruleset
    /// </summary>
    /// <returns>The level ruleset as a string where the underscores (_) have been replaced with spaces ( )</returns>
    public string GetPlayerRulesName()
    {
        return LevelRules.ToString().Replace('_',' ');
    }
    /// <summary>
    /// Gets a string of the player modifiers
    /// </summary>
    /// <returns>The player modifiers as a string where the underscores (_) have been replaced with spaces ( )</returns>
    public string GetPlayerModsName()
    {
        return LevelPlayerMods.ToString().Replace('_', ' ');
    }

    public int GetKillsToWin()
    {
        return KillsToWin;
    }

    public string GetBallsName()
    {
        return BallsType.ToString().Replace('_', ' ');
    }

    public PlayerMods GetLevelPlayerMods()
    {
        return LevelPlayerMods;
    }
}
