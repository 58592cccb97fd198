/*
 * Draws each player's standing icon and score with immediate-mode GUI. Unless an object tagged
 * LevelSetupManager exists, Start launches a coroutine that waits for LevelStats and then the
 * score manager to finish initializing. Initialize then computes icon and screen measurements and
 * subscribes to ScoreManager.OnEndGame. Each OnGUI call first recomputes positions from the score
 * manager's standings and ties, then, when not paused and bDrawGUI is set, draws one icon and
 * score label per unsorted player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TeamUIStandingsManager : MonoBehaviour
{
    private PlayerStats Stats_;
    public Texture2D Background;
    public List<Texture2D> NeutralPlayerStandingIcons = new List<Texture2D>();
    public List<Texture2D> WinningPlayerStandingIcons = new List<Texture2D>();
    public List<Texture2D> LosingPlayerStandingIcons = new List<Texture2D>();
    public Vector2 ScoreOffset;

    private Vector2[] StandingsIconsLocation;
    /// <summary>
    /// Per-player multipliers applied on top of the character UI scale when drawing; Initialize
    /// sets each to 1.
    /// </summary>
    private Vector2[] StandingsIconsScalar;
    /// <summary>
    /// Texture drawn for each player slot, switched among the neutral, winning and losing lists by
    /// UpdateUILocations.
    /// </summary>
    private Texture2D[] CurrentStandingsIcons;
    /// <summary>
    /// Players found tied by FindTies, kept unique by player number.
    /// </summary>
    private List<PlayerScoreInfo> CurrentTotalTies = new List<PlayerScoreInfo>();

    [HideInInspector]
    public bool bDrawGUI = false;
    public int SortLayerNumber;

    public GUIStyle customLabel;

    private float VerticalCenter;
    private float HorizontalCenter;
    private float HalfScreenWidth;
    private float HalfScreenHeight;

    private float FlushTopSplit;
    private float FlushBottomSplit;
    private float FlushLeftSplit;
    private float FlushRightSplit;

    private float SecondPlaceVertical;
    private float ThirdPlaceVertical;

    private float IconWidth;
    private float IconHeight;

    private float HalfIconWidth;
    private float HalfIconHeight;

    private float QuarterIconWidth;
    private float QuarterIconHeight;

    private float OffsetTop;
    private float OffsetBottom;

    private bool RankingsUIOffset;
    private bool AllPlayersTied;

    // The purpose of this enum is to record what kind of tie is occuring:
    // NoTie - There are no ties (this state is not utilized)
    // AllTied - All players are tied for a flush scoreboard!
    private enum TieState
    {
        NoTie,
        AllTied
    };

    /// <summary>
    /// Initialize sets this to AllTied and nothing here changes it, so UpdateUILocations lays out
    /// every tie as the flush row.
    /// </summary>
    private TieState TieSituation;
    private bool Initialized;
    private LevelStats LevelStats_;
    private TeamDeathMatch_ScoreManager TeamDeathMatch_ScoreManager_;
    
   
    void Start()
    {
        GameObject LevelSetupManager = GameObject.FindGameObjectWithTag("LevelSetupManager");
        if (LevelSetupManager == null)
        {
            StartCoroutine("DelayInitialization", Constants.FindScoreManager());
        }
    }
    /// <summary>
    /// Caches the level settings components, then polls once per frame until LevelStats_ is
    /// initialized. A team game keeps bDrawGUI false, while a free-for-all destroys ScoreCanvas.
    /// Once the score manager also reports initialized, Initialize runs.
    /// </summary>
    IEnumerator DelayInitialization(TeamDeathMatch_ScoreManager TDMscoreManager_)
    {
         GameObject levelsettings = GameObject.Find("LevelSettings");
        GlobalVariables globalvariabes = levelsettings.GetComponent<GlobalVariables>();
        LevelStats_ = levelsettings.GetComponent<LevelStats>();
        Stats_ = levelsettings.GetComponent<PlayerStats>();
        TeamDeathMatch_ScoreManager_ = TDMscoreManager_;

        //Wait while the level stats prepare themselves
        while (LevelStats_.IsInitialized == false)
        {
            yield return null;
        }
        //Disable if we're FFA
        switch(LevelStats_.IsTeamGame)
        {
            case true:
                bDrawGUI = false;
                break;
            case false:
                Constants.FindAndDestroy("ScoreCanvas");
                break;
        }
        //wait while the scoremanager prepares itself
        while (TeamDeathMatch_ScoreManager_.IsInitialized == false)
        {
            yield return null;
        }
        Initialize();
    }

    /// <summary>
    /// A second call logs an error and pauses the editor through Debug.Break but still carries on.
    /// Arrays are sized by the number of objects tagged Player, and icon measurements come from the
    /// first neutral icon, so every icon is taken to share its size.
    /// </summary>
    public void Initialize()
    {
        if (Initialized)
        {
            Debug.LogError("Attempted double initialization of UIStandingsManager");
            Debug.Break();
        }
        //initialize standing icon locations, so we have one for each player

        int NumberOfPlayers = GameObject.FindGameObjectsWithTag("Player").Length;
        StandingsIconsLocation = new Vector2[NumberOfPlayers];
        StandingsIconsScalar = new Vector2[NumberOfPlayers];
        CurrentStandingsIcons = new Texture2D[NumberOfPlayers];
        IconWidth = NeutralPlayerStandingIcons[0].width;
        IconHeight = NeutralPlayerStandingIcons[0].height;

        HalfIconWidth = IconWidth * 0.5f;
        HalfIconHeight = IconHeight * 0.5f;

        QuarterIconWidth = IconWidth * 0.25f;
        QuarterIconHeight = IconHeight * 0.25f;

        HalfScreenWidth = Screen.width * 0.5f;
        // Screen size is read once here, so later resolution changes do not move the layout.
        HalfScreenHeight = Screen.height * 0.5f;

        OffsetTop = HalfScreenHeight - (HalfIconWidth * 3.0f);
        OffsetBottom = HalfScreenHeight + (HalfIconWidth * 3.0f);

        HorizontalCenter = HalfScreenWidth - QuarterIconWidth;
        VerticalCenter = HalfScreenHeight - QuarterIconHeight;

        FlushTopSplit = VerticalCenter - QuarterIconWidth;
        FlushBottomSplit = VerticalCenter + QuarterIconWidth;
        FlushLeftSplit = HorizontalCenter - QuarterIconWidth;
        FlushRightSplit = HorizontalCenter + QuarterIconWidth;

        SecondPlaceVertical = HalfScreenHeight - HalfIconWidth;
        ThirdPlaceVertical = HalfScreenHeight;

        RankingsUIOffset = false;

        // The tie state starts as AllTied for rankings (not a huge deal since it'll be exactly the same).
        TieSituation = TieState.AllTied;

        //orient all icons centered above the middle
        for (int i = 0; i < LevelStats_.NumberOfPlayers; ++i)
        {
            // Icons step by half an icon width around the centre. With a 64-pixel icon, players 0,
            // 1 and 2 get offsets -32, 0 and 32 before the -32 centring term. The loop runs to
            // LevelStats_.NumberOfPlayers, which must not exceed the Player-tagged count used to
            // size the arrays.
            float Offset = (i - 1) * HalfIconWidth;
            StandingsIconsLocation[i] = new Vector2(HalfScreenWidth - HalfIconWidth + Offset, HalfScreenHeight - QuarterIconWidth);
            StandingsIconsScalar[i] = new Vector2(1, 1);
            CurrentStandingsIcons[i] = NeutralPlayerStandingIcons[i];
        }
        // The subscription is undone in OnDestroy, since the static event would otherwise keep
        // calling into a destroyed component.
        ConnectToEvents();

        Initialized = true;
    }
    
    private void ConnectToEvents()
    {
        ScoreManager.OnEndGame += DisableGUI;
    }

    /// <summary>
    /// Handler for ScoreManager.OnEndGame; it stops the drawing in OnGUI.
    /// </summary>
    public void DisableGUI(int winnernumber)
    {
        bDrawGUI = false;
    }
    void OnDestroy()
    {
        ScoreManager.OnEndGame -= DisableGUI;
    }
  
    // Update is called once per frame
    void Update()
    {
    }

    void OnGUI()
    {
        if (Initialized == false)
            return;

        // Positions are recomputed on every GUI event, before the pause and bDrawGUI checks.
        UpdateUILocations();
        if (!GlobalVariables.IsGamePaused() && bDrawGUI)
        {
            GUI.depth = SortLayerNumber;

            PlayerScoreInfo[] Players_ = TeamDeathMatch_ScoreManager_.GetUnsortedPlayers();
            for (int i = 0; i < Players_.Length; ++i)
            {
                    // Slot i pairs with the i-th unsorted player, so the location, scalar and icon
                    // arrays must be at least as long as the player array. The size is the texture
                    // size times CharacterUIScale times the per-slot scalar.
                    GUI.Label(new Rect(StandingsIconsLocation[i].x, StandingsIconsLocation[i].y, CurrentStandingsIcons[i].width * Stats_.CharacterUIScale.x * StandingsIconsScalar[i].x, CurrentStandingsIcons[i].height * Stats_.CharacterUIScale.y * StandingsIconsScalar[i].y), CurrentStandingsIcons[i]);

					string Score = Players_[i].Score.ToString();
                    // The score is drawn in a fixed 100 by 100 box at the icon's top-left corner
                    // using customLabel.
                    GUI.Label(new Rect(StandingsIconsLocation[i].x, StandingsIconsLocation[i].y, 100, 100), Score, customLabel);
            }
        }
    }

    //Set locations of the UI.The left center will represent the end at center, when moving from left to right for the locations.
    //The vertical center will represent the lowest postion so far at center(highest position if flush), when moving from 
    //top to bottom for the locations.

    private void UpdateUILocations()
    {
        float horiz = 0;
        float vert = 0;
        // Without ties, all icons share one x column and their y comes from each player's
        // Standing.
        if (!FindTies())
        {
            PlayerScoreInfo[] players = TeamDeathMatch_ScoreManager_.GetUnsortedPlayers();

            for (int i = players.Length - 1; i >= 0; --i)
            {
                // Standings 1 and 2 share SecondPlaceVertical, and 3 and 4 share
                // ThirdPlaceVertical, so each pair is drawn at the same spot. Only the icon set
                // differs: winning for 1 and losing for 4.
                switch (players[i].Standing)
                {
                    case 1:
                        vert = SecondPlaceVertical;
                        CurrentStandingsIcons[i] = WinningPlayerStandingIcons[i];
                        break;
                    case 2:
                        vert = SecondPlaceVertical;
                        CurrentStandingsIcons[i] = NeutralPlayerStandingIcons[i];
                        break;
                    case 3:
                        vert = ThirdPlaceVertical;
                        CurrentStandingsIcons[i] = NeutralPlayerStandingIcons[i];
                        break;
                    case 4:
                        vert = ThirdPlaceVertical;
                        CurrentStandingsIcons[i] = LosingPlayerStandingIcons[i];
                        break;
                    default:
                        Debug.Log("Error in UpdateUILocations(), FindTies() == false switch statement");
                        break;
                }
                // HalfScreenWidth minus a quarter icon width, the same x for every player in this
                // branch.
                StandingsIconsLocation[i] = new Vector2(HalfScreenWidth - QuarterIconWidth, vert);
            }
        }
        else if (FindTies())
        {
            PlayerScoreInfo[] players = TeamDeathMatch_ScoreManager_.GetUnsortedPlayers();

            /*
             * Breaks: 
             * 0 1 - 2 3    -- Ties: 0 1, 2 3
             * 0 - 1 2 3    -- Tie: 1 2 3
             * 0 1 2 - 3    -- Tie: 0 1 2
             * 0 1 2 3      -- Ties: 0 1 2 3.
             */

            if (TieSituation == TieState.AllTied)
            {
                vert = VerticalCenter;
                for (int i = 0; i < players.Length; ++i)
                {
                    // Flush row, one icon width apart, starting one width left of FlushLeftSplit.
                    // Example: a 1280-pixel screen and a 64-pixel icon give HorizontalCenter 624
                    // and FlushLeftSplit 608, so players 0 to 3 get x values 544, 608, 672 and
                    // 736.
                    horiz = FlushLeftSplit - IconWidth + (IconWidth * i);
                    CurrentStandingsIcons[i] = NeutralPlayerStandingIcons[i];
                    StandingsIconsLocation[i] = new Vector2(horiz, vert);
                }
            }
        }
    }
    /// <summary>
    /// Compares each pair of neighbours in the sorted player list and returns true if any pair ties
    /// on score, deaths and selfs. Both players of a tied pair are added to CurrentTotalTies unless
    /// a player with that number is already there.
    /// </summary>
    private bool FindTies()
    {
        //isolate the first tie for resolution
        bool FoundSetofTies = false;
        PlayerScoreInfo[] SortedPlayers = TeamDeathMatch_ScoreManager_.GetSortedPlayers();

        for (int i = 0; i < SortedPlayers.Length - 1; ++i)
        {
            if (CheckTieBetweenTwoPlayers(SortedPlayers[i], SortedPlayers[i + 1]))
            {
                FoundSetofTies = true;

                bool found = true;
                for (int j = 0; j < CurrentTotalTies.Count; ++j)
                {
                    if (SortedPlayers[i].Number == CurrentTotalTies[j].Number)
                    {
                        found = false;
                    }
                }
                if (found)
                    CurrentTotalTies.Add(SortedPlayers[i]);

                found = true;
                for (int j = 0; j < CurrentTotalTies.Count; ++j)
                {
                    if (SortedPlayers[i + 1].Number == CurrentTotalTies[j].Number)
                    {
                        found = false;
                    }
                }
                if (found)
                    CurrentTotalTies.Add(SortedPlayers[i + 1]);
            }
        }
        return FoundSetofTies;
    }

    private bool CheckTieBetweenTwoPlayers(PlayerScoreInfo firstplayer, PlayerScoreInfo secondplayer)
    {
        if (firstplayer.Score == secondplayer.Score &&
            firstplayer.Deaths == secondplayer.Deaths &&
            firstplayer.Selfs == secondplayer.Selfs)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the highest Standing value in the list, or 0 for an empty list.
    /// </summary>
    private int FindLowestPosition(List<PlayerScoreInfo> playerlist)
    {
        int lowestpos = 0;
        for (int i = 0; i < playerlist.Count; ++i)
        {
            if (lowestpos < playerlist[i].Standing)
            {
                lowestpos = playerlist[i].Standing;
            }
        }
        return lowestpos;
    }

    /// <summary>
    /// Returns the index of the last entry with the player's number, or -1 when absent.
    /// </summary>
    private int FindPlayerLocationInList(PlayerScoreInfo player, List<PlayerScoreInfo> listtocheck)
    {
        int location = -1;
        for (int i = 0; i < listtocheck.Count; ++i)
        {
            if (listtocheck[i].Number == player.Number)
            {
                location = i;
            }
        }
        return location;
    }
}
