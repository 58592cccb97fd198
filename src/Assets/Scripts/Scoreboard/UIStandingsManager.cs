/*
 * Lays out and draws a per-player standings display with Unity's immediate-mode GUI: one icon per
 * player, with that player's score drawn over it. Start begins a coroutine that waits for the
 * level stats and the score manager. Only then does Initialize compute screen-relative rows and
 * columns from the first neutral icon's size. On every OnGUI pass, UpdateUILocations asks FindTies
 * for tied players in sorted order, lets CheckTieTypes pick a TieState, and writes each player's
 * position and icon. ClearTieLists then empties the shared tie lists so the next pass starts
 * fresh. Icons are drawn only while bDrawGUI is set and the game is not paused, and the
 * end-of-game event clears that flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIStandingsManager : MonoBehaviour {

    // ENUMS
    private enum TieState
    {
        NoTie,
        /// <summary>
        /// Chosen when all four players are tied in two separate pairs; each pair gets its own row.
        /// </summary>
        TwoTies,
        /// <summary>
        /// Two tied players whose larger standing is 2, so the tie involves the top two places.
        /// </summary>
        TopTieWithTwoPlayers,
        /// <summary>
        /// Three tied players whose largest standing is 3, covering places one to three.
        /// </summary>
        TopTieWithThreePlayers,
        /// <summary>
        /// Two tied players whose larger standing is 3.
        /// </summary>
        MiddleTie,
        /// <summary>
        /// Two tied players whose larger standing is 4, sharing the bottom row.
        /// </summary>
        BottomTieWithTwoPlayers,
        /// <summary>
        /// Three tied players whose largest standing is 4, covering places two to four.
        /// </summary>
        BottomTieWithThreePlayers,
        /// <summary>
        /// Four players with identical score, deaths and selfs; also the starting value set by
        /// Initialize.
        /// </summary>
        AllTied,

    }

    // PRIVATE VARIABLES

    // Player Stats
    private PlayerStats Stats_;

    // The texture to use for the background of the scoreboard GUI
    public Texture2D Background;

    // Player Scores
    private List<PlayerScoreInfo> CurrentTotalTies = new List<PlayerScoreInfo>();
    /// <summary>
    /// Filled by CheckTieTypes with the tied players for the matching tie kind; like every tie list
    /// here, it is emptied after each layout pass by ClearTieLists.
    /// </summary>
    private List<PlayerScoreInfo> SecondPlaceTies = new List<PlayerScoreInfo>();
    private List<PlayerScoreInfo> ThirdPlaceTies = new List<PlayerScoreInfo>();
    private List<PlayerScoreInfo> LastPlaceTies = new List<PlayerScoreInfo>();

    /// <summary>
    /// When four players form two tied pairs, the pair containing the first tied player found goes
    /// here and the other pair goes into SecondSetofTies.
    /// </summary>
    private List<PlayerScoreInfo> FirstSetofTies = new List<PlayerScoreInfo>();
    private List<PlayerScoreInfo> SecondSetofTies = new List<PlayerScoreInfo>();

    public Vector2 ScoreOffset;

    // The Icons for the player standings GUI (Can eventually be changed to just player icons, just had to rewrite alot of things in order to use those.)
    public List<Texture2D> NeutralPlayerStandingIcons = new List<Texture2D>();
    /// <summary>
    /// The three icon lists are indexed by player slot, so each needs an entry for every player.
    /// Winning icons go to a first-place player outside any tie, and losing icons to players on the
    /// bottom row.
    /// </summary>
    public List<Texture2D> WinningPlayerStandingIcons = new List<Texture2D>();
    public List<Texture2D> LosingPlayerStandingIcons = new List<Texture2D>();

    // Locations of the icons in the GUI. Should be in size order of amount of players
    private Vector2[] StandingsIconsLocation;
    /// <summary>
    /// Per-slot size multiplier applied on top of CharacterUIScale when drawing; Initialize sets
    /// every entry to (1, 1).
    /// </summary>
    private Vector2[] StandingsIconsScalar;
    /// <summary>
    /// Icon chosen for each slot by the latest layout pass; OnGUI draws these.
    /// </summary>
    private Texture2D[] CurrentStandingsIcons;

    // Where abouts in the layering order this should be drawn.
    public int SortLayerNumber;
    public GUIStyle customLabel;
    /// <summary>
    /// OnGUI draws only while this is true; the shown code only ever clears it, on team games and
    /// at game end.
    /// </summary>
    [HideInInspector]
    public bool bDrawGUI;

    //Positions
    private float VerticalCenter;
    /// <summary>
    /// Screen-centred anchors, computed once in Initialize from the screen size at that time.
    /// </summary>
    private float HorizontalCenter;
    private float HalfScreenWidth;
    private float HalfScreenHeight;

    /// <summary>
    /// Positions a quarter icon width either side of the centre anchors, used to split tied players
    /// into two rows or two columns.
    /// </summary>
    private float FlushTopSplit;
    private float FlushBottomSplit;
    private float FlushLeftSplit;
    private float FlushRightSplit;

    /// <summary>
    /// Rows for the untied layout, stepping down by half an icon width from first to last place.
    /// </summary>
    private float FirstPlaceVertical;
    private float SecondPlaceVertical;
    private float ThirdPlaceVertical;
    private float LastPlaceVertical;

    //Scalars
    private float IconWidth;
    /// <summary>
    /// Taken from the first neutral icon, so all icons are laid out as if they share its size.
    /// </summary>
    private float IconHeight;
    private float HalfIconWidth;
    private float HalfIconHeight;
    private float QuarterIconWidth;
    private float QuarterIconHeight;

    //Offsets
    private float OffsetTop;
    private float OffsetBottom;

    private bool RankingsUIOffset;
    private bool AllPlayersTied;

    /// <summary>
    /// Kept between passes; a pass that matches no tie kind leaves the previous value in place.
    /// </summary>
    TieState TieSituation;


    /// <summary>
    /// Set in DelayInitialization from the LevelSettings object and from the score manager passed
    /// to the coroutine.
    /// </summary>
    private LevelStats LevelStats_;
    private ScoreManager ScoreManager_;

    /// <summary>
    /// Holds OnGUI back until Initialize has run, and lets Initialize detect a second call.
    /// </summary>
    private bool Initialized;

    // Use this for initialization
	void Start () 
    {
        // Deferred setup runs only when no object carries the LevelSetupManager tag; otherwise the
        // public Initialize must be called from elsewhere before anything is drawn.
        GameObject levelSetupManager = GameObject.FindGameObjectWithTag("LevelSetupManager");
        if (levelSetupManager == null)
        {
            StartCoroutine("DelayInitialization", Constants.FindScoreManager());
        }
	}

    /// <summary>
    /// Collects the level, player and score components, then yields one frame at a time until
    /// LevelStats and the ScoreManager both report ready, and only then calls Initialize.
    /// </summary>
    IEnumerator DelayInitialization(ScoreManager scoreManager_)
    {
        GameObject levelsettings = GameObject.Find("LevelSettings");
        GlobalVariables globalVariables = levelsettings.GetComponent<GlobalVariables>();
        LevelStats_ = levelsettings.GetComponent<LevelStats>();
        Stats_ = levelsettings.GetComponent<PlayerStats>();
        ScoreManager_ = scoreManager_;

        // Polls once per frame, because the team check below needs IsTeamGame to be set.
        while (!LevelStats_.IsInitialized)
        {
            yield return null;
        }

        if (LevelStats_.IsTeamGame)
        {
            // Team games hide this standings display.
            bDrawGUI = false;
        }
        else
        {
            // Free-for-all games keep this display and remove the object named ScoreCanvas
            // instead.
            Constants.FindAndDestroy("ScoreCanvas");
        }

        // OnGUI reads standings from ScoreManager_ as soon as Initialize sets Initialized, so this
        // also waits for the manager to be ready.
        while (!ScoreManager_.IsInitialized)
        {
            yield return null;
        }

        Initialize();
    }
	
    public void Initialize() {
        // A repeat call logs an error and pauses the editor through Debug.Break. Execution still
        // continues: the layout is rebuilt and DisableGUI is subscribed again.
        if(Initialized) {
            Debug.LogError("Attempted double initialization of UIStandingsManager");
            Debug.Break();
        }
        
        // Arrays are sized by the count of objects tagged Player, while the loop below fills
        // entries up to LevelStats_.NumberOfPlayers, so that number must not exceed this count.
        int NumPlayers = GameObject.FindGameObjectsWithTag("Player").Length;

        StandingsIconsLocation  = new Vector2[NumPlayers];
        StandingsIconsScalar    = new Vector2[NumPlayers];
        CurrentStandingsIcons   = new Texture2D[NumPlayers];

        // The first neutral icon sets the size used for every position, so the list must not be
        // empty.
        IconWidth           = NeutralPlayerStandingIcons[0].width;
        IconHeight          = NeutralPlayerStandingIcons[0].height;
        HalfIconWidth       = IconWidth * 0.5f;
        HalfIconHeight      = IconHeight * 0.5f;
        QuarterIconWidth    = IconWidth * 0.25f;
        QuarterIconHeight   = IconHeight * 0.25f;

        HalfScreenWidth = Screen.width * 0.5f;
        HalfScreenHeight = Screen.height * 0.5f;
        OffsetTop = HalfScreenHeight - (HalfIconWidth * 3);
        OffsetBottom = HalfScreenHeight + (HalfIconWidth * 3);

        // Example with a 1280x720 screen and 64x64 icons: HorizontalCenter = 640 - 16 = 624 and
        // VerticalCenter = 360 - 16 = 344.
        HorizontalCenter          = HalfScreenWidth - QuarterIconWidth;
        VerticalCenter              = HalfScreenHeight - QuarterIconHeight;

        // With the same numbers the splits are 328 and 360 vertically and 608 and 640
        // horizontally; the vertical splits also use the icon width.
        FlushTopSplit             = VerticalCenter - QuarterIconWidth;
        FlushBottomSplit          = VerticalCenter + QuarterIconWidth;
        FlushLeftSplit            = HorizontalCenter - QuarterIconWidth;
        FlushRightSplit           = HorizontalCenter + QuarterIconWidth;


        // Vertical spacing here also uses the icon width: with a 720 pixel high screen and 64
        // pixel wide icons, the rows are 296, 328, 360 and 392, half an icon width apart.
        FirstPlaceVertical = HalfScreenHeight - IconWidth;
        SecondPlaceVertical = HalfScreenHeight - HalfIconWidth;
        ThirdPlaceVertical = HalfScreenHeight;
        LastPlaceVertical = HalfScreenHeight + (IconWidth / 2);

        RankingsUIOffset = false;

        // Starting state before any layout pass; UpdateUILocations overwrites it once ties are
        // classified.
        TieSituation = TieState.AllTied;

        // Starting layout puts everyone in one row, each slot half an icon width right of the
        // last. With HalfScreenWidth 640 and HalfIconWidth 32, slots 0 to 3 get x = 576, 608, 640
        // and 672, all at y = 360 - 16 = 344.
        for(int i = 0; i < LevelStats_.NumberOfPlayers; i++) {
            float Offset = (i - 1) * HalfIconWidth;
            StandingsIconsLocation[i] = new Vector2(HalfScreenWidth - HalfIconWidth + Offset, HalfScreenHeight - QuarterIconWidth);
            StandingsIconsScalar[i] = new Vector2(1.0f, 1.0f);
            CurrentStandingsIcons[i] = NeutralPlayerStandingIcons[i];
        }
                
        ConnectToEvents();

        Initialized = true;
    }

	
	/// <summary>
	/// ScoreManager.OnEndGame is static, so the handler stays attached until OnDestroy removes it.
	/// </summary>
	void ConnectToEvents() {
		ScoreManager.OnEndGame += DisableGUI;
    }

    /// <summary>
    /// Hides the display when the game ends; the winner number is ignored.
    /// </summary>
    public void DisableGUI(int winnernumber)
    {
        bDrawGUI = false;
    }

    /// <summary>
    /// Removing a handler that was never added does nothing for C# delegates, so this also works
    /// when Initialize never ran.
    /// </summary>
    void OnDestroy() {
        ScoreManager.OnEndGame -= DisableGUI;
    }
	
	// Update is called once per frame
	void Update () 
    {

	}

    /// <summary>
    /// Unity may call OnGUI several times per frame, once per GUI event, so layout and tie
    /// detection run on each call.
    /// </summary>
    void OnGUI()
    {
        if(!Initialized) {
            return;
        }

        // Layout runs even while paused or hidden, so positions stay current. ClearTieLists must
        // follow it so that the next call's FindTies starts from empty lists.
        UpdateUILocations();
        ClearTieLists();

        if (!GlobalVariables.IsGamePaused() && bDrawGUI)
        {
            // Unity draws GUI behaviours with a lower depth on top of those with a higher depth.
            GUI.depth = SortLayerNumber;

            // Slot i of the location and icon arrays is drawn for the player at index i, so this
            // array must not be longer than the arrays sized in Initialize.
            PlayerScoreInfo[] Players = ScoreManager_.GetUnsortedPlayers();
            string text;
            for (int i = 0; i < Players.Length; i++)
            {
                // Icon size is the texture size scaled by the player stats' CharacterUIScale and
                // by this slot's StandingsIconsScalar. For example, a 64 pixel icon with scale 1.5
                // and scalar 1 is drawn 96 pixels wide.
                GUI.Label(new Rect(
                    StandingsIconsLocation[i].x,
                    StandingsIconsLocation[i].y,
                    (CurrentStandingsIcons[i].width * Stats_.CharacterUIScale.x) * StandingsIconsScalar[i].x,
                    (CurrentStandingsIcons[i].height * Stats_.CharacterUIScale.y) * StandingsIconsScalar[i].y),
                    CurrentStandingsIcons[i]);

                text = Players[i].Score.ToString();

                // The score label shares the icon's top-left corner, in a fixed 100x100 box styled
                // by customLabel.
                GUI.Label(new Rect(
                     StandingsIconsLocation[i].x,
                     StandingsIconsLocation[i].y,
                     100.0f,
                     100.0f),
                 text, customLabel);
            }
        }
    }

    /// <summary>
    /// Places every player's icon slot for the current standings. With no ties the players stack in
    /// one column by standing; otherwise CheckTieTypes picks a TieState and the matching branch
    /// places tied players side by side. Width and Height carry over between iterations, so a
    /// player whose standing or counter matches no case reuses the previous player's coordinates.
    /// </summary>
    void UpdateUILocations()
    {
        float Width = 0;
        float Height = 0;

        // No Ties in the Player Rankings. Yay!
        if (!FindTies())
        {
            // Untied players share one column at HalfScreenWidth - QuarterIconWidth and take the
            // row for their standing. Standing 1 gets a winning icon and standing 4 a losing one;
            // any other value only logs and keeps the last Height.
            PlayerScoreInfo[] Players = ScoreManager_.GetUnsortedPlayers();
            for (int i = Players.Length - 1; i >= 0; i--)
            {
                switch (Players[i].Standing)
                {
                    case 1:
                        Height = FirstPlaceVertical;
						CurrentStandingsIcons[i] = WinningPlayerStandingIcons[i];
                        break;
                    case 2:
                        Height = SecondPlaceVertical;
						CurrentStandingsIcons[i] = NeutralPlayerStandingIcons[i];
                        break;
                    case 3:
                        Height = ThirdPlaceVertical;
						CurrentStandingsIcons[i] = NeutralPlayerStandingIcons[i];
                        break;
                    case 4:
                        Height = LastPlaceVertical;
						CurrentStandingsIcons[i] = LosingPlayerStandingIcons[i];
                        break;
                    default:
                        Debug.Log("Error in UpdateUILocations(), FindTies() == false switch statement");
                        break;
                }

                // This branch uses the array index i as the slot, unlike the tie branches below.
                StandingsIconsLocation[i] = new Vector2(HalfScreenWidth - QuarterIconWidth, Height);
            }
        }

        // Ties
        else if (FindTies())
        {
            // FindTies also ran in the condition above; its uniqueness checks keep
            // CurrentTotalTies free of repeats, so CheckTieTypes sees each tied player once.
            CheckTieTypes();

            // Tie branches write locations at Number - 1, but OnGUI reads them by array index. The
            // layout therefore matches only while GetUnsortedPlayers keeps the player with Number
            // n at index n - 1.
            PlayerScoreInfo[] Players = ScoreManager_.GetUnsortedPlayers();
            if (TieSituation == TieState.TopTieWithTwoPlayers)
            {
                // I only care about the two people that are tied for second since the first place position is obvious in this case.
                // I must also move the other STandings icons out of the way for the people tied for second. 
                int counter = 0;
				// The top two standings share the row half an icon height above centre, left then
				// right in the order they appear in Players. Standing 3 sits at the centre, and
				// standing 4 half an icon below it with a losing icon. With the example screen
				// that shared row is y = 312, at x = 608 and 640.
				for (int i = 0; i < Players.Length; i++) {

                    switch (Players[i].Standing)
                    {
                        case 1:
                            Height = VerticalCenter - HalfIconHeight;

                            // counter counts players already placed in the shared row; a third one
                            // would keep the previous Width.
                            switch (counter)
                            {
                                case 0:
                                    Width = FlushLeftSplit;
                                    break;
                                case 1:
                                    Width = FlushRightSplit;
                                    break;
                            }
                            counter++;

                            CurrentStandingsIcons[i] = NeutralPlayerStandingIcons[i];
                            break;
                        case 2:
                            Height = VerticalCenter - HalfIconHeight;

                            switch (counter)
                            {
                                case 0:
                                    Width = FlushLeftSplit;
                                    break;
                                case 1:
                                    Width = FlushRightSplit;
                                    break;
                            }
                            counter++;

                            CurrentStandingsIcons[i] = NeutralPlayerStandingIcons[i];
                            break;
                        case 3:
                            Height = VerticalCenter;
                            Width = HorizontalCenter;

                            CurrentStandingsIcons[i] = NeutralPlayerStandingIcons[i];
                            break;
                        case 4:
                            Height = VerticalCenter + HalfIconHeight;
                            Width = HorizontalCenter;

                            CurrentStandingsIcons[i] = LosingPlayerStandingIcons[i];
                            break;
                        default:
                            Debug.Log("Error in FindTies() switch statement (TopTieWithTwoPlayers)");
                            break;
                    }

                    StandingsIconsLocation[Players[i].Number - 1].x = Width;
                    StandingsIconsLocation[Players[i].Number - 1].y = Height;

                }
            }
            else if (TieSituation == TieState.MiddleTie)
            {
                int counter = 0;
				// Standing 1 sits above centre with a winning icon, and standings 2 and 3 split
				// the centre row left and right. Standing 4 goes below with a losing icon.
				for (int i = 0; i < Players.Length; i++) {

                    switch (Players[i].Standing)
                    {
                        case 1:
                            Height = VerticalCenter - HalfIconHeight;
                            Width = HorizontalCenter;

                            CurrentStandingsIcons[i] = WinningPlayerStandingIcons[i];
                            break;
                        case 2:
                            Height = VerticalCenter;
                            switch (counter)
                            {
                                case 0:
                                    Width = FlushLeftSplit;
                                    break;
                                case 1:
                                    Width = FlushRightSplit;
                                    break;
                            }
                            counter++;

                            CurrentStandingsIcons[i] = NeutralPlayerStandingIcons[i];
                            break;
                        case 3:
                            Height = VerticalCenter;
                            switch (counter)
                            {
                                case 0:
                                    Width = FlushLeftSplit;
                                    break;
                                case 1:
                                    Width = FlushRightSplit;
                                    break;
                            }
                            counter++;

                            CurrentStandingsIcons[i] = NeutralPlayerStandingIcons[i];
                            break;
                        case 4:
                            Height = VerticalCenter + HalfIconHeight;
                            Width = HorizontalCenter;

                            CurrentStandingsIcons[i] = LosingPlayerStandingIcons[i];
                            break;
                        default:
                            Debug.Log("Error in FindTies() switch statement, Switch case: " + Players[i].Standing);
                            break;
                    }

                    StandingsIconsLocation[Players[i].Number - 1].x = Width;
                    StandingsIconsLocation[Players[i].Number - 1].y = Height;

                }
            }
            else if (TieSituation == TieState.BottomTieWithTwoPlayers)
            {
                int counter = 0;
				// Standings 1 and 2 stack in the centre column, and standings 3 and 4 share the
				// row below, left then right, both with losing icons.
				for (int i = 0; i < Players.Length; i++) {

                    switch (Players[i].Standing)
                    {
                        case 1:
                            Height = VerticalCenter - HalfIconHeight;
                            Width = HorizontalCenter;

                            CurrentStandingsIcons[i] = WinningPlayerStandingIcons[i];
                            break;
                        case 2:
                            Height = VerticalCenter;
                            Width = HorizontalCenter;

                            CurrentStandingsIcons[i] = NeutralPlayerStandingIcons[i];
                            break;
                        case 3:
                            Height = VerticalCenter + HalfIconHeight;
                            switch (counter)
                            {
                                case 0:
                                    Width = FlushLeftSplit;
                                    break;
                                case 1:
                                    Width = FlushRightSplit;
                                    break;
                            }
                            counter++;

                            CurrentStandingsIcons[i] = LosingPlayerStandingIcons[i];
                            break;
                        case 4:
                            Height = VerticalCenter + HalfIconHeight;
                            switch (counter)
                            {
                                case 0:
                                    Width = FlushLeftSplit;
                                    break;
                                case 1:
                                    Width = FlushRightSplit;
                                    break;
                            }
                            counter++;

                            CurrentStandingsIcons[i] = LosingPlayerStandingIcons[i];
                            break;
                        default:
                            Debug.Log("Error in FindTies() switch statement (TopTieWithTwoPlayers)");
                            break;
                    }

                    StandingsIconsLocation[Players[i].Number - 1].x = Width;
                    StandingsIconsLocation[Players[i].Number - 1].y = Height;

                }

            }
            else if (TieSituation == TieState.TopTieWithThreePlayers)
            {
                // Standings 1 to 3 share the upper split row in three columns half an icon width
                // apart, and standing 4 sits alone on the lower split row. With the example screen
                // the columns are x = 592, 624 and 656.
                int counter = 0;

				for (int i = 0; i < Players.Length; i++) {

                    switch (Players[i].Standing)
                    {
                        case 1:
                            Height = FlushTopSplit;
                            switch (counter)
                            {
                                case 0:
                                    Width = HorizontalCenter - HalfIconWidth;
                                    break;
                                case 1:
                                    Width = HorizontalCenter;
                                    break;
                                case 2:
                                    Width = HorizontalCenter + HalfIconWidth;
                                    break;
                            }
                            counter++;

                            CurrentStandingsIcons[i] = NeutralPlayerStandingIcons[i];
                            break;
                        case 2:
                            Height = FlushTopSplit;
                            switch (counter)
                            {
                                case 0:
                                    Width = HorizontalCenter - HalfIconWidth;
                                    break;
                                case 1:
                                    Width = HorizontalCenter;
                                    break;
                                case 2:
                                    Width = HorizontalCenter + HalfIconWidth;
                                    break;
                            }
                            counter++;

                            CurrentStandingsIcons[i] = NeutralPlayerStandingIcons[i];
                            break;
                        case 3:
                            Height = FlushTopSplit;
                            switch (counter)
                            {
                                case 0:
                                    Width = HorizontalCenter - HalfIconWidth;
                                    break;
                                case 1:
                                    Width = HorizontalCenter;
                                    break;
                                case 2:
                                    Width = HorizontalCenter + HalfIconWidth;
                                    break;
                            }
                            counter++;

                            CurrentStandingsIcons[i] = NeutralPlayerStandingIcons[i];
                            break;
                        case 4:
                            Height = FlushBottomSplit;
                            Width = HorizontalCenter;

                            CurrentStandingsIcons[i] = LosingPlayerStandingIcons[i];
                            break;
                    }

                    StandingsIconsLocation[Players[i].Number - 1].x = Width;
                    StandingsIconsLocation[Players[i].Number - 1].y = Height;
                }
            }
            else if (TieSituation == TieState.BottomTieWithThreePlayers)
            {
                // The leader sits alone on the upper split row with a winning icon. Standings 2 to
                // 4 share the lower split row in the same three columns, all with losing icons.
                int counter = 0;

				for (int i = 0; i < Players.Length; i++) {

                    switch (Players[i].Standing)
                    {
                        case 1:
                            Height = FlushTopSplit;
                            Width = HorizontalCenter;

                            CurrentStandingsIcons[i] = WinningPlayerStandingIcons[i];
                            break;
                        case 2:
                            Height = FlushBottomSplit;
                            switch (counter)
                            {
                                case 0:
                                    Width = HorizontalCenter - HalfIconWidth;
                                    break;
                                case 1:
                                    Width = HorizontalCenter;
                                    break;
                                case 2:
                                    Width = HorizontalCenter + HalfIconWidth;
                                    break;
                            }
                            counter++;

                            CurrentStandingsIcons[i] = LosingPlayerStandingIcons[i];
                            break;
                        case 3:
                            Height = FlushBottomSplit;
                            switch (counter)
                            {
                                case 0:
                                    Width = HorizontalCenter - HalfIconWidth;
                                    break;
                                case 1:
                                    Width = HorizontalCenter;
                                    break;
                                case 2:
                                    Width = HorizontalCenter + HalfIconWidth;
                                    break;
                            }
                            counter++;

                            CurrentStandingsIcons[i] = LosingPlayerStandingIcons[i];
                            break;
                        case 4:
                            Height = FlushBottomSplit;
                            switch (counter)
                            {
                                case 0:
                                    Width = HorizontalCenter - HalfIconWidth;
                                    break;
                                case 1:
                                    Width = HorizontalCenter;
                                    break;
                                case 2:
                                    Width = HorizontalCenter + HalfIconWidth;
                                    break;
                            }
                            counter++;

                            CurrentStandingsIcons[i] = LosingPlayerStandingIcons[i];
                            break;
                    }

                    

                    StandingsIconsLocation[Players[i].Number - 1].x = Width;
                    StandingsIconsLocation[Players[i].Number - 1].y = Height;
                }
            }
            else if (TieSituation == TieState.TwoTies)
            {
                // FindLowestPosition returns each pair's largest standing number, so the pair with
                // the smaller value is the higher pair. Example: standings 1 and 1 against 3 and 3
                // give 1 < 3, so the first set goes on the upper row with neutral icons and the
                // second set on the lower row with losing icons. Equal values put the second set
                // on top.
                int FirstSetOfTiePosition_ = FindLowestPosition(FirstSetofTies);
                int SecondSetOfTiePosition_ = FindLowestPosition(SecondSetofTies);

                bool FirstSetFirst = false;
                bool FirstSetInSubSetOccupied = false;
                bool SecondSetInSubSetOccupied = false;
                if (FirstSetOfTiePosition_ < SecondSetOfTiePosition_)
                {
                    FirstSetFirst = true;
                }

				for (int i = 0; i < Players.Length; i++) {
                    // Players not in the first set are treated as the second set; with four tied
                    // players in two pairs, every player is in one of them.
                    if (FindPlayerLocationInList(Players[i], FirstSetofTies) >= 0)
                    {
                        // The first member of each pair takes the left column and the rest the
                        // right.
                        if (!FirstSetInSubSetOccupied)
                        {
                            Width = FlushLeftSplit;
                            FirstSetInSubSetOccupied = true;
                        }
                        else
                        {
                            Width = FlushRightSplit;
                        }
                        // This branch indexes the icons by Number - 1 as well as the locations.
                        if (FirstSetFirst)
                        {
                            Height = FlushTopSplit;
                            CurrentStandingsIcons[Players[i].Number - 1] = NeutralPlayerStandingIcons[Players[i].Number - 1];
                        }
                        else
                        {
                            Height = FlushBottomSplit;
                            CurrentStandingsIcons[Players[i].Number - 1] = LosingPlayerStandingIcons[Players[i].Number - 1];
                        }

                        StandingsIconsLocation[Players[i].Number - 1].x = Width;
                        StandingsIconsLocation[Players[i].Number - 1].y = Height;
                    }
                    else
                    {
                        if (!SecondSetInSubSetOccupied)
                        {
                            Width = FlushLeftSplit;
                            SecondSetInSubSetOccupied = true;
                        }
                        else
                        {
                            Width = FlushRightSplit;
                        }
                        if (!FirstSetFirst)
                        {
                            Height = FlushTopSplit;
                            CurrentStandingsIcons[Players[i].Number - 1] = NeutralPlayerStandingIcons[Players[i].Number - 1];
                        }
                        else
                        {
                            Height = FlushBottomSplit;
                            CurrentStandingsIcons[Players[i].Number - 1] = LosingPlayerStandingIcons[Players[i].Number - 1];
                        }

                        StandingsIconsLocation[Players[i].Number - 1].x = Width;
                        StandingsIconsLocation[Players[i].Number - 1].y = Height;
                    }
                }
            }
            else if (TieSituation == TieState.AllTied)
            {
                // OFFSETS
                Height = VerticalCenter;
				// All players share the centre row, a full icon width apart, starting one icon
				// left of FlushLeftSplit: with the example numbers x = 544, 608, 672 and 736.
				for (int i = 0; i < Players.Length; i++) {
                    Width = (FlushLeftSplit - IconWidth) + (IconWidth * (i));
                    CurrentStandingsIcons[i] = NeutralPlayerStandingIcons[i];
                    StandingsIconsLocation[i] = new Vector2(Width, Height);
                }
            }
        }
    }

    /// <summary>
    /// Reports whether any two neighbours in the sorted standings are tied, and adds each tied
    /// player once, by Number, to CurrentTotalTies in sorted order. Only adjacent pairs are
    /// compared, so tied players are found only when the sort places them next to each other.
    /// Example: sorted players scoring 5, 3, 3 and 1, with equal deaths and selfs for the two 3s,
    /// give a list of those two players and return true.
    /// </summary>
    bool FindTies()
    {
        bool FoundTies = false;
        PlayerScoreInfo[] Players = ScoreManager_.GetSortedPlayers();
        // Stops one short of the end because each step compares i with i + 1; fewer than two
        // players returns false.
        for (int i = 0; i < Players.Length - 1; i++)
        {
            if (CheckTieBetweenTwoPlayers(Players[i], Players[i + 1]))
            {
                // A player tied with both neighbours appears in two pairs; these checks keep that
                // player from being added twice.
                bool Player1Unique = true;
                bool Player2Unique = true;
                for (int j = 0; j < CurrentTotalTies.Count; j++)
                {
                    if (Players[i].Number == CurrentTotalTies[j].Number)
                    {
                        Player1Unique = false;
                    }
                }

                if (Player1Unique)
                {
                    CurrentTotalTies.Add(Players[i]);
                }

                for (int j = 0; j < CurrentTotalTies.Count; j++)
                {
                    if (Players[i + 1].Number == CurrentTotalTies[j].Number)
                    {
                        Player2Unique = false;
                    }
                }

                if (Player2Unique)
                {
                    CurrentTotalTies.Add(Players[i + 1]);
                }

                FoundTies = true;
            }
        }

        return FoundTies;
    }

    /// <summary>
    /// Classifies the ties in CurrentTotalTies into a TieState using the count of tied players and
    /// their standings, and fills the tie lists that match.
    /// </summary>
    void CheckTieTypes()
    {
        // Only neighbours in sorted order are compared, and the test is an equality of three
        // values. Four tied players are therefore either all equal or two separate pairs.
        if (CurrentTotalTies.Count == 4)
        {
            // Check to see if they're all equal.
            AllPlayersTied = true;
            // One unequal neighbour pair is enough to rule out a four-way tie.
            for (int i = 0; i < CurrentTotalTies.Count - 1; i++)
            {
                if (CheckTieBetweenTwoPlayers(CurrentTotalTies[i], CurrentTotalTies[i + 1]))
                {
                    AllPlayersTied = true;
                    TieSituation = TieState.AllTied;
                }
                else
                {
                    AllPlayersTied = false;
                    TieSituation = TieState.TwoTies;
                    break;
                }
            }

            if (!AllPlayersTied)
            {
                // Players equal to the first entry form the first set and the rest the second;
                // CurrentTotalTies is in sorted order, so each pair stays together.
                FirstSetofTies.Add(CurrentTotalTies[0]);
                for (int j = 1; j < CurrentTotalTies.Count; j++)
                {
                    if (CheckTieBetweenTwoPlayers(FirstSetofTies[0], CurrentTotalTies[j]))
                    {
                        FirstSetofTies.Add(CurrentTotalTies[j]);
                    }
                    else
                    {
                        SecondSetofTies.Add(CurrentTotalTies[j]);
                    }
                }
                TieSituation = TieState.TwoTies;
            }
        }


        // The body does not depend on i, so every pass reaches the same TieState. For four players
        // neither branch below applies, and the choice made above stands.
        for (int i = 0; i < CurrentTotalTies.Count; i++)
        {
            int tietype = 0;
            // Three players are tied with each other
            if (CurrentTotalTies.Count == 3)
            {
                // Find highest number in list
                for (int j = 0; j < CurrentTotalTies.Count; j++)
                {
                    if (tietype < CurrentTotalTies[j].Standing)
                    {
                        tietype = CurrentTotalTies[j].Standing;
                    }
                }

                // A largest standing of 3 means places one to three are tied, and 4 means places
                // two to four.
                switch (tietype)
                {
                    case 3:
                        TieSituation = TieState.TopTieWithThreePlayers;
                        break;
                    case 4:
                        TieSituation = TieState.BottomTieWithThreePlayers;
                        break;
                    case 1:
                        Debug.Log("Error in switch statement in CurrentTotalTies.Count == 3, Cannot have three players tied for first.");
                        break;
                    case 2:
                        Debug.Log("Error in switch statement in CurrentTotalTies.Count == 3, Cannot have three players tied for second.");
                        break;
                    default:
                        Debug.Log("Error in switch statement in CurrentTotalTies.Count == 3");
                        break;
                }

            }

            // different tie types
            if (CurrentTotalTies.Count == 2)
            {
                // For a pair, the larger standing names the tie: 2 is the top pair, 3 the middle
                // and 4 the bottom. Example: standings 2 and 3 give 3 and MiddleTie.
                if (CurrentTotalTies[0].Standing < CurrentTotalTies[1].Standing)
                {
                    tietype = CurrentTotalTies[1].Standing;
                }
                else
                {
                    tietype = CurrentTotalTies[0].Standing;
                }

                switch (tietype)
                {
                    // A pair whose larger standing is 1 sets nothing, so TieSituation keeps its
                    // earlier value.
                    case 1:
                        break;
                    case 2:
                        for (int j = 0; j < CurrentTotalTies.Count; j++)
                        {
                            SecondPlaceTies.Add(CurrentTotalTies[j]);
                        }
                        TieSituation = TieState.TopTieWithTwoPlayers;
                        break;
                    case 3:
                        for (int j = 0; j < CurrentTotalTies.Count; j++)
                        {
                            ThirdPlaceTies.Add(CurrentTotalTies[j]);
                        }
                        TieSituation = TieState.MiddleTie;
                        break;
                    case 4:
                        for (int j = 0; j < CurrentTotalTies.Count; j++)
                        {
                            LastPlaceTies.Add(CurrentTotalTies[j]);
                        }
                        TieSituation = TieState.BottomTieWithTwoPlayers;
                        break;
                    default:
                        Debug.Log("Error in switch statement in CheckTieTypes()");
                        break;
                }
            }

            else if (CurrentTotalTies.Count == 3)
            {
                // Find highest number in list
                tietype = CurrentTotalTies[0].Standing;
                for (int j = 1; j < CurrentTotalTies.Count; j++)
                {
                    if (tietype < CurrentTotalTies[j].Standing)
                    {
                        tietype = CurrentTotalTies[j].Standing;
                    }
                }

                // Same mapping as above for three tied players; the players are also added to the
                // tie list for their place.
                switch (tietype)
                {
                    case 1:
                        Debug.Log("Players shouldn't be tied for first place.");
                        break;
                    case 2:
                        Debug.Log("Three players shouldn't be tied for second place.");
                        break;
                    case 3:
                        for (int j = 0; j < CurrentTotalTies.Count; j++)
                        {
                            ThirdPlaceTies.Add(CurrentTotalTies[j]);
                        }
                        TieSituation = TieState.TopTieWithThreePlayers;
                        break;
                    case 4:
                        for (int j = 0; j < CurrentTotalTies.Count; j++)
                        {
                            LastPlaceTies.Add(CurrentTotalTies[j]);
                        }
                        TieSituation = TieState.BottomTieWithThreePlayers;
                        break;
                    default:
                        Debug.LogError("Error in switch statement in CheckTieTypes()");
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Called after each layout pass so the next FindTies and CheckTieTypes start from empty lists;
    /// without it, players from earlier passes would stay in the lists.
    /// </summary>
    void ClearTieLists()
    {
        CurrentTotalTies.Clear();
        SecondPlaceTies.Clear();
        ThirdPlaceTies.Clear();
        LastPlaceTies.Clear();
        FirstSetofTies.Clear();
        SecondSetofTies.Clear();
    }

    /// <summary>
    /// Players count as tied only when score, deaths and selfs all match; equal scores with
    /// different deaths are not a tie.
    /// </summary>
    bool CheckTieBetweenTwoPlayers(PlayerScoreInfo firstplayer, PlayerScoreInfo secondplayer)
    {
        if(firstplayer.Score == secondplayer.Score && firstplayer.Deaths == secondplayer.Deaths &&
            firstplayer.Selfs == secondplayer.Selfs)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Returns the largest Standing number in the list, which is the worst place held; an empty
    /// list gives 0. Example: standings 1 and 2 give 2.
    /// </summary>
    int FindLowestPosition(List<PlayerScoreInfo> playerlist) {
        
        int lowestPosition = 0;
        for(int i = 0; i < playerlist.Count; i++) {
            if(lowestPosition < playerlist[i].Standing) {
                lowestPosition = playerlist[i].Standing;
            }
        }

        return lowestPosition;

    }

    /// <summary>
    /// Returns the index of the last entry with the player's Number, or -1 when none matches; the
    /// loop does not stop at the first match.
    /// </summary>
    int FindPlayerLocationInList(PlayerScoreInfo player, List<PlayerScoreInfo> listtocheck) {
        int location = -1;
        for(int i = 0; i < listtocheck.Count; i++) {
            if(listtocheck[i].Number == player.Number) {
                location = i;
            }
        }

        return location;
    }

}
