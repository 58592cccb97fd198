/*
 * Drives a four-reel slot-machine screen: each reel cycles randomly through its icon list, slows
 * down and stops in turn, then lands on the value the level setup already chose. Start validates
 * and patches the Inspector lists, caches the per-reel text, shadow and icon renderers, then
 * starts one coroutine per reel plus a stopper coroutine that raises the IsStopping flags on a
 * timer. A separate coroutine waits for SlotMachineLogic to initialise and fetches the
 * LevelSetupInfo that every reel waits on before showing its final result. Once the stopper sets
 * FinishedShuffling, Update loads the level on a player's A or Start press.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SlotMachineUIManager : MonoBehaviour
{
    /// <summary>
    /// One Inspector entry pairing a display name and sprite with an enum value; the shuffle
    /// coroutines find entries by casting type to int and comparing it with the drawn number.
    /// </summary>
    [System.Serializable]
    public class SlotElementIcon<T>
    {
        public string                           Name;
        public T                                type;
        public Sprite                           sprite;
    }
    /// <summary>
    /// Concrete subclasses fix the generic parameter, so each list has a plain element type of its
    /// own for the Inspector.
    /// </summary>
    [System.Serializable]
    public class BallIcon : SlotElementIcon<Balls> { }
    [System.Serializable]
    public class LevelIcon: SlotElementIcon<Arenas> { }
    [System.Serializable]
    public class RulesIcon: SlotElementIcon<Rules> { }
    [System.Serializable]
    public class PlayerModsIcon: SlotElementIcon<PlayerMods> { }
    /// <summary>
    /// Reel indices: each value indexes ShouldShuffle, IsStopping, StoppingSlowdown and the three
    /// display lists, and StopShuffling stops the reels in this order.
    /// </summary>
    private enum SlotMachineSlots
    {
        Balls       = 0,
        Levels      = 1,
        Rules       = 2,
        PlayerMods  = 3,
    }

    /// <summary>
    /// CheckIcons copies this into any entry that has no sprite; if it is missing, the editor is
    /// paused at startup.
    /// </summary>
    public Sprite                               DefaultIcon;
    public Sounds                               ShuffleStopFeedback;
    public Sounds                               ShufflingSound;

    private BallIcon                            CurrentBall;
    private LevelIcon                           CurrentLevel;
    private RulesIcon                           CurrentRules;
    private PlayerModsIcon                      CurrentPlayerMods;

    public List<BallIcon>                       BallIcons;
    public List<LevelIcon>                      LevelIcons;
    public List<RulesIcon>                      RulesIcons;
    public List<PlayerModsIcon>                 PlayerModsIcons;

    private List<TextMesh>                      TextDisplayObjects;
    private List<TextMesh>                      TextDisplayObjectShadows;
    private List<SpriteRenderer>                IconDisplayObjects;

    /// <summary>
    /// Each spin step waits a random time between MinShuffleTime and MaxShuffleTime plus that
    /// reel's current slowdown.
    /// </summary>
    public  float                               MinShuffleTime              = 0.1f;
    public  float                               MaxShuffleTime              = 0.2f;
    /// <summary>
    /// Cap on a stopping reel's extra delay; once the delay, grown in 0.05 s steps, reaches this
    /// value, the reel's loop ends.
    /// </summary>
    public  float                               MaxStoppingSlowdown         = 0.25f;

    /// <summary>
    /// Seconds before the first reel starts stopping; each later reel starts StopShuffleDelay
    /// seconds after the previous one.
    /// </summary>
    public  float                               InitialStopShuffleDelay     = 3f;
    public  float                               StopShuffleDelay            = 1f;
    /// <summary>
    /// Per reel, indexed by SlotMachineSlots: the spin loop runs while its ShouldShuffle entry is
    /// true, and IsStopping, raised by StopShuffling, makes the loop grow StoppingSlowdown until
    /// the loop clears ShouldShuffle itself.
    /// </summary>
    private bool[]                              ShouldShuffle               = new bool[4];
    private bool[]                              IsStopping                  = new bool[4];
    
    private float[]                             StoppingSlowdown            = new float[4];
    private bool[]                              PlayersConfirmed            = new bool[4];

    /// <summary>
    /// Null until InitializeSetupManager fetches it; a reel that has finished spinning holds its
    /// last random icon until then.
    /// </summary>
    private LevelSetupInfo                      SetupInfo;
    /// <summary>
    /// Set only by StopShuffling; gates the pad confirmation in Update.
    /// </summary>
    private bool                                FinishedShuffling;

    private SoundManager                        SoundManager_;
    private SlotMachineLogic                    SlotMachine;
    private LevelSetupManager                   SetupManager;

    private void Start()
    {
        SoundManager_                           = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
        // Loops the Interlude clip at full per-sound volume for the whole screen.
        SoundManager_.PlaySound(Sounds.Interlude, SoundType.SFX, true, 1);

        SlotMachine                             = GetComponent<SlotMachineLogic>();
        SlotMachine.InitializeVariables();

        // Validation runs first, so defaulted names and sprites are in place before any reel shows
        // an entry.
        ErrorCheck();
        // Must come before StartShuffling: each shuffle coroutine runs synchronously up to its
        // first yield and writes to the display lists at once.
        StoreDisplayObjects();

        StartShuffling();
        // Runs alongside the reels; their final step waits for the SetupInfo this coroutine fills
        // in.
        StartCoroutine("InitializeSetupManager");
    }
    /// <summary>
    /// Return loads the level as soon as the setup manager exists, even while the reels still spin;
    /// the pad check only opens after FinishedShuffling.
    /// </summary>
    private void Update()
    {
        // PRESS ENTER to load level
        if(Input.GetKeyDown(KeyCode.Return) && SetupManager != null)
            SetupManager.LoadLevel();

        //if all player have confirmed load level
        if (FinishedShuffling)
        {
            // A single A or Start press from any one of players 1 to 4 is enough to load the
            // level.
            if (
                InputManager.Instance.IsButtonPressed(InputNames.A, 1) ||
                InputManager.Instance.IsButtonPressed(InputNames.Start, 1) ||

                InputManager.Instance.IsButtonPressed(InputNames.A, 2) ||
                InputManager.Instance.IsButtonPressed(InputNames.Start, 2) ||

                InputManager.Instance.IsButtonPressed(InputNames.A, 3) ||
                InputManager.Instance.IsButtonPressed(InputNames.Start, 3) ||


                InputManager.Instance.IsButtonPressed(InputNames.A, 4) ||
                InputManager.Instance.IsButtonPressed(InputNames.Start, 4)
                )
                SetupManager.LoadLevel();
        }
    }
    /// <summary>
    /// Polls once per frame until SlotMachineLogic reports it is initialised, then caches its setup
    /// manager and the chosen setup.
    /// </summary>
    private IEnumerator InitializeSetupManager()
    {
        while (!SlotMachine.IsInitialized)
            yield return null;
        SetupManager                            = SlotMachine.GetLevelSetupManager();
        SetupInfo                               = SetupManager.GetLevelSetupInfo();
    }

    private void StoreDisplayObjects()
    {
        // Lists to store the Text object for each slot's info display.
        TextDisplayObjects = new List<TextMesh>(4);
        TextDisplayObjectShadows = new List<TextMesh>(4);
        IconDisplayObjects = new List<SpriteRenderer>(4);

        GameObject uiParent = GameObject.Find("UIParent");

        // Reel i reads its objects from child P(i+1)Slot of UIParent, so Balls uses P1Slot, Levels
        // P2Slot, Rules P3Slot and PlayerMods P4Slot; the add order keeps list indices equal to
        // the SlotMachineSlots values.
        for (int i = 0; i < 4; i++)
        {
            string slot                         = "P" + (i + 1).ToString() + "Slot";
            Transform slotTransform             = uiParent.transform.FindChild(slot);

            TextDisplayObjects.Add(slotTransform.transform.FindChild("TypeText").GetComponent<TextMesh>());
            IconDisplayObjects.Add(slotTransform.transform.FindChild("TypeIcon").GetComponent<SpriteRenderer>());
            // The shadow text is a child named Shadow under the type text and is given the same
            // string each time, so both stay in step.
            TextDisplayObjectShadows.Add(Constants.MustGetComponent<TextMesh>(Constants.MustFindChild(TextDisplayObjects[i].transform, "Shadow")) as TextMesh);
        }
    }

    /// <summary>
    /// All four reels start in the same frame; StopShuffling alone decides when each one begins to
    /// stop.
    /// </summary>
    private void StartShuffling()
    {
        StartCoroutine("ShuffleBalls");
        StartCoroutine("ShuffleLevels");
        StartCoroutine("ShuffleRules");
        StartCoroutine("ShufflePlayerMods");

        StartCoroutine("StopShuffling");
    }
    /// <summary>
    /// Spins the ball reel: each step picks a random ball type other than the one shown, displays
    /// its entry and waits. Once stopping, each step adds 0.05 s to the wait until
    /// MaxStoppingSlowdown is reached, then the loop ends and the reel lands on SetupInfo's ball
    /// type. The other three reels follow the same pattern.
    /// </summary>
    private IEnumerator ShuffleBalls()
    {
        ShouldShuffle[(int)SlotMachineSlots.Balls] = true;
        // Seeds the 'different from current' check, so the first draw must differ from entry 0's
        // type.
        CurrentBall                             = BallIcons[0];

        while (ShouldShuffle[(int)SlotMachineSlots.Balls])
        {
            // Change to a random ball 
            int ballType                        = Random.Range(1, (int)Balls.Number);
            // Random.Range with int bounds excludes the upper bound, so draws run from 1 to
            // Balls.Number - 1 and 0 never appears; redrawing until the value differs from the
            // shown one makes the icon change on every step.
            while (ballType == (int)CurrentBall.type)
                ballType                        = Random.Range(1, (int)Balls.Number);
            // Linear search by enum value; if no entry has the drawn type, nothing changes on this
            // step and CurrentBall keeps excluding the shown type.
            foreach (BallIcon slot in BallIcons)
            {
                if ((int)slot.type == ballType)
                {
                    CurrentBall                 = slot;

                    IconDisplayObjects[(int)SlotMachineSlots.Balls].sprite = slot.sprite;
                    TextDisplayObjects[(int)SlotMachineSlots.Balls].text = slot.Name;
                    TextDisplayObjectShadows[(int)SlotMachineSlots.Balls].text = slot.Name;
                    break;
                }
            }

            // Slow down balls per each row feedback
            if (IsStopping[(int)SlotMachineSlots.Balls])
            {
                // With the defaults, each stopping step adds 0.05 until the delay reaches about
                // 0.25 s, which takes roughly five slower steps; on the following step the else
                // branch clears ShouldShuffle, so the reel still shows one more random icon and
                // waits once more before landing.
                if (StoppingSlowdown[(int)SlotMachineSlots.Balls] < MaxStoppingSlowdown)
                    StoppingSlowdown[(int)SlotMachineSlots.Balls] += 0.05f;
                else                            // Terminate shuffling
                    ShouldShuffle[(int)SlotMachineSlots.Balls] = false;
            }

            // With the defaults, a normal step waits 0.1 to 0.2 s and a fully slowed step about
            // 0.35 to 0.45 s.
            yield return new WaitForSeconds(Random.Range(MinShuffleTime, MaxShuffleTime) + StoppingSlowdown[(int)SlotMachineSlots.Balls]);
        }

        //Last appears result
        while (SetupInfo == null)
            yield return null;
        // Landing step: shows the entry matching the setup's ball type and plays the stop sound;
        // with no matching entry the reel stays on its last random icon and plays no sound.
        foreach (BallIcon slot in BallIcons)
        {
            if (slot.type == SetupInfo.GetBallType())
            {
                CurrentBall                     = slot;

                IconDisplayObjects[(int)SlotMachineSlots.Balls].sprite = slot.sprite;
                TextDisplayObjects[(int)SlotMachineSlots.Balls].text = slot.Name;
                TextDisplayObjectShadows[(int)SlotMachineSlots.Balls].text = slot.Name;

                SoundManager_.PlaySound(ShuffleStopFeedback, SoundType.SFX, false, -1);

                break;
            }
        }
        
    }
    /// <summary>
    /// Same spin, slowdown and landing sequence as ShuffleBalls, for the level reel and the setup's
    /// arena.
    /// </summary>
    private IEnumerator ShuffleLevels()
    {
        ShouldShuffle[(int)SlotMachineSlots.Levels]         = true;
        CurrentLevel                            = LevelIcons[0];

        while (ShouldShuffle[(int)SlotMachineSlots.Levels])
        {
            // Change to a random level (other level than the current one)
            int levelType                       = Random.Range(1, (int)Arenas.Number);
            // Draws run from 1 to Arenas.Number - 1; CheckListElements expects three LevelIcons
            // entries.
            while(levelType == (int)CurrentLevel.type)
                levelType                       = Random.Range(1, (int)Arenas.Number);
            foreach (LevelIcon slot in LevelIcons)
            {
                if ((int)slot.type == levelType)
                {
                    CurrentLevel                = slot;

                    IconDisplayObjects[(int)SlotMachineSlots.Levels].sprite = slot.sprite;
                    TextDisplayObjects[(int)SlotMachineSlots.Levels].text = slot.Name;
                    TextDisplayObjectShadows[(int)SlotMachineSlots.Levels].text = slot.Name;
                    break;
                }
            }
            
            // Slow down levels per each row feedback
            if (IsStopping[(int)SlotMachineSlots.Levels])
            {
                if (StoppingSlowdown[(int)SlotMachineSlots.Levels] < MaxStoppingSlowdown)
                    StoppingSlowdown[(int)SlotMachineSlots.Levels] += 0.05f;
                else                            // Terminate shuffling
                    ShouldShuffle[(int)SlotMachineSlots.Levels] = false;
            }

            yield return new WaitForSeconds(Random.Range(MinShuffleTime, MaxShuffleTime) + StoppingSlowdown[(int)SlotMachineSlots.Levels]);
        }

        //Last appears result
        while (SetupInfo == null)
            yield return null;
        foreach (LevelIcon slot in LevelIcons)
        {
            // Lands on the arena chosen by the level setup, not on the last random draw.
            if (slot.type == SetupInfo.GetLevelArena())
            {
                CurrentLevel                    = slot;

                IconDisplayObjects[(int)SlotMachineSlots.Levels].sprite = slot.sprite;
                TextDisplayObjects[(int)SlotMachineSlots.Levels].text = slot.Name;
                TextDisplayObjectShadows[(int)SlotMachineSlots.Levels].text = slot.Name;

                SoundManager_.PlaySound(ShuffleStopFeedback, SoundType.SFX, false, -1);

                break;
            }
        }
    }
    /// <summary>
    /// Same sequence for the rules reel, ending on the setup's rules.
    /// </summary>
    private IEnumerator ShuffleRules()
    {
        ShouldShuffle[(int)SlotMachineSlots.Rules]          = true;
        CurrentRules                            = RulesIcons[0];

        while (ShouldShuffle[(int)SlotMachineSlots.Rules])
        {
            // Change to a random rule lvl (other level than the current one)
            int ruleType                        = Random.Range(1, (int)Rules.Number);
            while (ruleType == (int)CurrentRules.type)
                ruleType                        = Random.Range(1, (int)Rules.Number);
            foreach (RulesIcon slot in RulesIcons)
            {
                if ((int)slot.type == ruleType)
                {
                    CurrentRules                = slot;

                    IconDisplayObjects[(int)SlotMachineSlots.Rules].sprite = slot.sprite;
                    TextDisplayObjects[(int)SlotMachineSlots.Rules].text = slot.Name;
                    TextDisplayObjectShadows[(int)SlotMachineSlots.Rules].text = slot.Name;
                    break;
                }
            }
            
            // Slow down rules per each row feedback
            if (IsStopping[(int)SlotMachineSlots.Rules])
            {
                if (StoppingSlowdown[(int)SlotMachineSlots.Rules] < MaxStoppingSlowdown)
                    StoppingSlowdown[(int)SlotMachineSlots.Rules] += 0.05f;
                else                            // Terminate shuffling
                    ShouldShuffle[(int)SlotMachineSlots.Rules] = false;
            }

            yield return new WaitForSeconds(Random.Range(MinShuffleTime, MaxShuffleTime) + StoppingSlowdown[(int)SlotMachineSlots.Rules]);
        }

        //Last appears result
        while (SetupInfo == null)
            yield return null;
        foreach (RulesIcon slot in RulesIcons)
        {
            if (slot.type == SetupInfo.GetLevelRules())
            {
                CurrentRules                    = slot;

                IconDisplayObjects[(int)SlotMachineSlots.Rules].sprite = slot.sprite;
                TextDisplayObjects[(int)SlotMachineSlots.Rules].text = slot.Name;
                TextDisplayObjectShadows[(int)SlotMachineSlots.Rules].text = slot.Name;

                SoundManager_.PlaySound(ShuffleStopFeedback, SoundType.SFX, false, -1);

                break;
            }
        }
    }
    /// <summary>
    /// Same sequence for the player-mods reel, which stops last.
    /// </summary>
    private IEnumerator ShufflePlayerMods()
    {
        ShouldShuffle[(int)SlotMachineSlots.PlayerMods] = true;
        CurrentPlayerMods                            = PlayerModsIcons[0];

        while (ShouldShuffle[(int)SlotMachineSlots.PlayerMods])
        {
            // Change to a random player mods lvl (other level than the current one)
            int playerModsType                  = Random.Range(1, (int)PlayerMods.Number);
            while (playerModsType == (int)CurrentPlayerMods.type)
                playerModsType                  = Random.Range(1, (int)PlayerMods.Number);
            foreach (PlayerModsIcon slot in PlayerModsIcons)
            {
                if ((int)slot.type == playerModsType)
                {
                    CurrentPlayerMods           = slot;

                    IconDisplayObjects[(int)SlotMachineSlots.PlayerMods].sprite = slot.sprite;
                    TextDisplayObjects[(int)SlotMachineSlots.PlayerMods].text = slot.Name;
                    TextDisplayObjectShadows[(int)SlotMachineSlots.PlayerMods].text = slot.Name;

                    // Of the four reels, only this one plays ShufflingSound, at 0.1 volume on each
                    // step, so the ticking lasts until this last reel ends its loop.
                    SoundManager_.PlaySound(ShufflingSound, SoundType.SFX, false, .1f);

                    break;
                }
            }

            // Slow down player mods per each row feedback
            if (IsStopping[(int)SlotMachineSlots.PlayerMods])
            {
                if (StoppingSlowdown[(int)SlotMachineSlots.PlayerMods] < MaxStoppingSlowdown)
                    StoppingSlowdown[(int)SlotMachineSlots.PlayerMods] += 0.05f;
                else                            // Terminate shuffling
                    ShouldShuffle[(int)SlotMachineSlots.PlayerMods] = false;
            }

            yield return new WaitForSeconds(Random.Range(MinShuffleTime, MaxShuffleTime) + StoppingSlowdown[(int)SlotMachineSlots.PlayerMods]);
        }

        //Last appears result
        while (SetupInfo == null)
            yield return null;
        foreach (PlayerModsIcon slot in PlayerModsIcons)
        {
            if (slot.type == SetupInfo.GetLevelPlayerMods())
            {
                CurrentPlayerMods               = slot;

                IconDisplayObjects[(int)SlotMachineSlots.PlayerMods].sprite = slot.sprite;
                TextDisplayObjects[(int)SlotMachineSlots.PlayerMods].text = slot.Name;
                TextDisplayObjectShadows[(int)SlotMachineSlots.PlayerMods].text = slot.Name;

                SoundManager_.PlaySound(ShuffleStopFeedback, SoundType.SFX, false, -1);

                break;
            }
        }
    }

    /// <summary>
    /// Timeline with the defaults: reel 0 starts stopping at 4 s, reel 1 at 5 s, reel 2 at 6 s and
    /// reel 3 at 7 s (3 s plus one 1 s step per reel), and FinishedShuffling is set at 9 s.
    /// </summary>
    private IEnumerator StopShuffling()
    {
        yield return new WaitForSeconds(InitialStopShuffleDelay);
        for (int i = 0; i < ShouldShuffle.Length; i ++)
        {
            yield return new WaitForSeconds(StopShuffleDelay);
            // Only requests the stop; the reel's own loop slows down and ends itself afterwards.
            IsStopping[i]                       = true;
        }

        //wait for last stop animation 
        yield return new WaitForSeconds(2);
        // The fixed 2 s wait covers the last reel's slowdown; raising MaxStoppingSlowdown or the
        // shuffle times lengthens that slowdown without moving this flag.
        FinishedShuffling = true;
    }

    /// <summary>
    /// The default icon is checked first because CheckIcons copies DefaultIcon into entries that
    /// have no sprite.
    /// </summary>
    private void ErrorCheck()
    {
        CheckDefaultIcon();
        CheckListElements();
        CheckUnsetFields();
    }

    private void CheckDefaultIcon()
    {
        // Debug.Break pauses play in the editor, so the setup error is seen before the scene goes
        // on.
        if (!DefaultIcon)
        {
            Debug.LogError("DefaultIcon not set in Editor");
            Debug.Break();
        }
    }
    private void CheckListElements()
    {
        // The counts are fixed here and must be changed together with the enums and the Inspector
        // lists: 5 balls, 3 levels, 2 rules, 6 player mods.
        if (BallIcons.Count != 5)
        {
            Debug.LogError("Number of elements in 'BallIcons' list does not match the 'Balls' enum");
            Debug.Break();
        }
        if (LevelIcons.Count != 3)
        {
            Debug.LogError("Number of elements in 'LevelIcons' list does not match the 'Arenas' enum");
            Debug.Break();
        }
        if (RulesIcons.Count != 2)
        {
            Debug.LogError("Number of elements in 'RulesIcons' list does not match the 'Rules' enum");
            Debug.Break();
        }
        if (PlayerModsIcons.Count != 6)
        {
            Debug.LogError("Number of elements in 'PlayerModsIcons' list does not match the 'PlayerMods' enum");
            Debug.Break();
        }
    }

    private void CheckUnsetFields()
    {
        CheckTypes();
        CheckNames();
        CheckIcons();
    }
    /// <summary>
    /// Type 0 or below is flagged because the reels draw only values of 1 and above, so such an
    /// entry can never be shown; these checks only log and do not pause.
    /// </summary>
    private void CheckTypes()
    {
        foreach (BallIcon element in BallIcons)
        {
            if ((int)element.type <= 0)
                Debug.LogError("Not all 'type' fields are set in 'BallIcons' list");
        }
        foreach (LevelIcon element in LevelIcons)
        {
            if ((int)element.type <= 0)
                Debug.LogError("Not all 'type' fields are set in 'LevelIcons' list");
        }
        foreach (RulesIcon element in RulesIcons)
        {
            if ((int)element.type <= 0)
                Debug.LogError("Not all 'type' fields are set in 'RulesIcons' list");
        }
        foreach (PlayerModsIcon element in PlayerModsIcons)
        {
            if ((int)element.type <= 0)
                Debug.LogError("Not all 'type' fields are set in 'PlayerModsIcons' list");
        }
    }
    /// <summary>
    /// Empty names are replaced in place on the list entries, so the default text is what the reels
    /// display.
    /// </summary>
    private void CheckNames()
    {
        foreach (BallIcon element in BallIcons)
        {
            if(element.Name == string.Empty)
            {
                Debug.LogWarning("'name' field not set for 'BallIcons' list. Using default");
                element.Name                    = "Ball";
            }
        }
        foreach (LevelIcon element in LevelIcons)
        {
            if (element.Name == string.Empty)
            {
                Debug.LogWarning("'name' field not set for 'LevelIcons' list element '" + element.Name + "'. Using default");
                element.Name                    = "Level";
            }
        }
        foreach (RulesIcon element in RulesIcons)
        {
            if (element.Name == string.Empty)
            {
                Debug.LogWarning("'name' field not set for 'RulesIcons' list element '" + element.Name + "'. Using default");
                element.Name                    = "Rules";
            }
        }
        foreach (PlayerModsIcon element in PlayerModsIcons)
        {
            if (element.Name == string.Empty)
            {
                Debug.LogWarning("'name' field not set for 'PlayerModsIcons' list element '" + element.Name + "'. Using default");
                element.Name                    = "PlayerMod";
            }
        }
    }
    /// <summary>
    /// Entries with no sprite get DefaultIcon; CheckNames runs before this, so each warning carries
    /// the defaulted name.
    /// </summary>
    private void CheckIcons()
    {
        foreach (BallIcon element in BallIcons)
        {
            if (!element.sprite)
            {
                Debug.LogWarning("'icon' field not set for 'BallIcons' list element '" + element.Name + "'. Using default");
                element.sprite                = DefaultIcon;
            }
        }
        foreach (LevelIcon element in LevelIcons)
        {
            if (!element.sprite)
            {
                Debug.LogWarning("'icon' field not set for 'LevelIcons' list element '" + element.Name + "'. Using default");
                element.sprite                = DefaultIcon;
            }
        }
        foreach (RulesIcon element in RulesIcons)
        {
            if (!element.sprite)
            {
                Debug.LogWarning("'icon' field not set for 'RulesIcons' list element '" + element.Name + "'. Using default");
                element.sprite                = DefaultIcon;
            }
        }
        foreach (PlayerModsIcon element in PlayerModsIcons)
        {
            if (!element.sprite)
            {
                Debug.LogWarning("'icon' field not set for 'PlayerModsIcons' list element '" + element.Name + "'. Using default");
                element.sprite                = DefaultIcon;
            }
        }
    }
}
