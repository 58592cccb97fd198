using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Handles the assigning of random level parameters as well as generating the level setup information instance
/// </summary>
public class SlotMachineLogic : MonoBehaviour
{

    private LevelSetupManager SetupManager;

    List<Rules> PreventsTie = new List<Rules> { Rules.FreeForAll };

    /// <summary>
    /// Indicates whether the variables have been initialized
    /// </summary>
    [HideInInspector]
    public bool IsInitialized = false;
    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Initializes the variables used by the class
    /// </summary>
    public void InitializeVariables()
    {
        // No RoundManager object means there is no round history yet, so every value is drawn
        // without restriction.
        GameObject roundManager = GameObject.FindGameObjectWithTag("RoundManager");
        LevelSetupInfo info;

        Arenas levelArena;
        // The ball count is fixed at 4 whatever else is rolled.
        int numberOfBalls = 4;
        Balls type;
        Rules ruleset;
        PlayerMods playerMods;

        if (roundManager == null)
        { // This is the first round
            levelArena = RandomArena();
            type = RandomBallType();
            ruleset = RandomRuleset();
            playerMods = RandomPlayerMods();
        }
        else
        {
            RoundManager roundManagerScript = Constants.MustGetComponent<RoundManager>(roundManager) as RoundManager;
            // Each loop rerolls until it finds a value not in the round history. RoundManager
            // clears a history list before it holds every value, so an unused value stays
            // available.
            do
            {
                levelArena = RandomArena();
            } while (roundManagerScript.GetLevelsUsed().Contains(levelArena));
            do
            {
                type = RandomBallType();
            } while (roundManagerScript.GetBallsUsed().Contains(type));
            do
            {
                ruleset = RandomRuleset();
            } while (roundManagerScript.GetRulesUsed().Contains(ruleset) && roundManagerScript.GetAlmostWinners().Count < 2);
            do
            {
                playerMods = RandomPlayerMods();
            } while (roundManagerScript.GetModsUsed().Contains(playerMods));
        }

        info = new LevelSetupInfo(levelArena, numberOfBalls, type, ruleset, playerMods);
        SetupManager = CreateSetupManager(info);
        IsInitialized = true;

    }

    public void InitializeWithValues(LevelSetupInfo info_)
    {
        SetupManager = CreateSetupManager(info_);
    }

    private LevelSetupManager CreateSetupManager(LevelSetupInfo info_)
    {
        GameObject setupManagerObj = new GameObject();
        // Assigning a tag that is not defined in the project's tag list makes Unity throw, so
        // "LevelSetupManager" must exist as a tag.
        setupManagerObj.name = setupManagerObj.tag = "LevelSetupManager";
        LevelSetupManager setupManager = setupManagerObj.AddComponent<LevelSetupManager>();
        setupManager.SetLevelInfo(info_);
        // Keeps the setup manager alive through the level load. Each call creates a new object.
        GameObject.DontDestroyOnLoad(setupManagerObj);
        return setupManager;
    }

    /// <summary>
    /// Assigns a random ball type
    /// </summary>
    /// <returns>A random ball type as a BallTypes value</returns>
    public Balls RandomBallType()
    {
        // Integer Random.Range excludes its upper bound, so the results run from 1 to Number - 1.
        // The value 0 and Number itself are never picked. The same holds for the other Random
        // helpers below.
        return (Balls)Random.Range(1, (int)Balls.Number);
    }

    /// <summary>
    /// Assigns a random arena
    /// </summary>
    /// <returns>A random arena as an Arenas value</returns>
    public Arenas RandomArena()
    {
        return (Arenas)Random.Range(1, (int)Arenas.Number);
    }

    /// <summary>
    /// Assigns a random ruleset. If more than one player is one round away from winning, only rulesets that prevent a tie are chosen
    /// </summary>
    /// <returns>A random ruleset as a Rules value</returns>
    public Rules RandomRuleset()
    {
        int selection = Random.Range(1, (int)Rules.Number);
        Rules ret = (Rules)selection;
        // This hack is needed for weird compiler behaviour
        ret = (Rules)selection;

        // The RoundManager is looked up by name here, but by tag in InitializeVariables.
        GameObject roundManager = GameObject.Find("RoundManager");
        if (roundManager != null)
        {
            RoundManager RoundManagerScript = Constants.MustGetComponent<RoundManager>(roundManager) as RoundManager;
            if (RoundManagerScript.GetAlmostWinners().Count > 1)
            {
                // The loop ends only if some entry of PreventsTie lies between 1 and Number - 1.
                while (! PreventsTie.Contains(ret))
                {
                    ret = (Rules)Random.Range(1, (int)Rules.Number);
                }
            }
        }
        
        return ret;
    }

    public PlayerMods RandomPlayerMods()
    {
        return (PlayerMods)Random.Range(1, (int)PlayerMods.Number);
    }

    public LevelSetupManager GetLevelSetupManager()
    {
        return SetupManager;
    }
}
