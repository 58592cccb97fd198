/*
 * Builds a level from the keyboard. CapsLock clears all choices and starts four digit prompts in
 * turn: balls, arena, rules, then player mods. A digit counts only if it is below that enum's
 * Number member. After the last prompt, any choice still at its No* value is replaced by a random
 * one from SlotMachineLogic. The logic is then initialized with the choices and told to load the
 * level. The state stays at PlayerMods afterwards, so another valid digit repeats setup and load.
 */
using UnityEngine;

public class InLevelSlotMachine : MonoBehaviour 
{
    private SlotMachineLogic SlotMachine;

    /// <summary>
    /// The switch has no CapsLock case, so in that state only the CapsLock key does anything.
    /// </summary>
    private enum WaitingFor
    {
        CapsLock,
        Balls,
        Levels,
        Rules,
        PlayerMods,
    }

    #region Input Variables
    private WaitingFor CurrentState;
    private Balls balls;
    private Arenas level;
    private Rules rules;
    private PlayerMods playerMods;
    #endregion

    // Use this for initialization
    void Start () 
    {
        SlotMachine = GetComponent<SlotMachineLogic>();
        CurrentState = WaitingFor.CapsLock;
    }
	
	// Update is called once per frame
	void Update () 
    {
        // The digit is read before the CapsLock check. A digit pressed on the same frame as
        // CapsLock is therefore already taken as the balls choice.
        int? numberInput = GetNumberInput();

        if (Input.GetKeyDown(KeyCode.CapsLock))
        {
            ResetValues();
            Debug.Log("NowSetting: Balls");
            CurrentState = WaitingFor.Balls;
        }

#region Switch Statement Current State
	    switch (CurrentState)
	    {
	        case WaitingFor.Balls:
                // A digit at or above Number is ignored and the state stays the same. A digit that
                // casts to NoBalls is later swapped for a random type by SetValues.
                if (numberInput.HasValue && numberInput.Value < (int)Balls.Number)
	            {
	                balls = (Balls)numberInput.Value;
                    Debug.Log("Balls set to " + (Balls)numberInput.Value);
	                CurrentState = WaitingFor.Levels;
                    Debug.Log("Now Setting: Levels");
	            }
	            break;
            case WaitingFor.Levels:
                if (numberInput.HasValue && numberInput.Value < (int)Arenas.Number)
                {
                    level = (Arenas)numberInput.Value;
                    CurrentState = WaitingFor.Rules;
                    Debug.Log("Levels set to " + (Arenas)numberInput.Value);
                    Debug.Log("Now Setting: Rules");
                }
                break;
            case WaitingFor.Rules:
                if (numberInput.HasValue && numberInput.Value < (int)Rules.Number) 
                {
	                rules = (Rules)numberInput.Value;
                    CurrentState = WaitingFor.PlayerMods;
                    Debug.Log("Rules set to " + (Rules)numberInput.Value);
                    Debug.Log("Now Setting: PlayerMods");
	            }
                break;
            case WaitingFor.PlayerMods:
                if (numberInput.HasValue && numberInput.Value < (int)PlayerMods.Number) 
	            {
	                playerMods = (PlayerMods)numberInput.Value;
                    Debug.Log("PlayerMods set to " + (PlayerMods)numberInput.Value);
                    SetValues();
                    // LevelSetupInfo receives the four choices and a fixed 4.
                    SlotMachine.InitializeWithValues(new LevelSetupInfo(level, 4, balls, rules, playerMods));
                    SlotMachine.GetLevelSetupManager().LoadLevel();
	            }
	            break;
	    }
#endregion
	}

    /// <summary>
    /// Keys "0" to "9" are checked in ascending order, and the first one pressed this frame wins.
    /// If 2 and 5 are pressed together, it returns 2. It returns null when no digit is down.
    /// </summary>
    private int? GetNumberInput()
    {
        for (int attempt = 0; attempt <= 9; attempt++) 
        {
            if (Input.GetKeyDown(attempt.ToString())) 
            {
                return attempt;
            }
        }
        return null;
    }

    /// <summary>
    /// Each placeholder is randomized on its own, so choices that were set explicitly are kept.
    /// </summary>
    private void SetValues()
    {
        if (balls == Balls.NoBalls)
        {
            balls = SlotMachine.RandomBallType();
        }
        if (level == Arenas.NoArena)
        {
            level = SlotMachine.RandomArena();
        }
        if (playerMods == PlayerMods.NoMods)
        {
            playerMods = SlotMachine.RandomPlayerMods();
        }
        if (rules == Rules.NoRules)
        {
            rules = SlotMachine.RandomRuleset();
        }
    }

    /// <summary>
    /// Resetting to the No* values makes any prompt left unanswered count as random.
    /// </summary>
    private void ResetValues()
    {
        balls = Balls.NoBalls;
        level = Arenas.NoArena;
        rules = Rules.NoRules;
        playerMods = PlayerMods.NoMods;
    }
}
