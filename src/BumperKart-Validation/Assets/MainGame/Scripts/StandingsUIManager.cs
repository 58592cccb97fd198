using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Computes the screen layout values for the standings icons from the first icon's size and the
/// screen size.
/// </summary>
public class StandingsUIManager : MonoBehaviour
{
    public Texture2D Background;
    public List<Texture2D> PlayerStandingIcons = new List<Texture2D>();

    private Vector2[] StandingsIconsLocation;

    private List<PlayerScoreInfo> CurrentTotalTies = new List<PlayerScoreInfo>();
    private List<PlayerScoreInfo> SecondPlaceTies = new List<PlayerScoreInfo>();
    private List<PlayerScoreInfo> ThirdPlaceTies = new List<PlayerScoreInfo>();
    private List<PlayerScoreInfo> LastPlaceTies = new List<PlayerScoreInfo>();

    private List<PlayerScoreInfo> FirstSetofTies = new List<PlayerScoreInfo>();
    private List<PlayerScoreInfo> SecondSetofTies = new List<PlayerScoreInfo>();

    private bool bDrawGUI = true;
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

    private float FirstPlaceVertical;
    private float SecondPlaceVertical;
    private float ThirdPlaceVertical;
    private float LastPlaceVertical;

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
    // TwoTies - There are ties on both ends of spectrum. There are two ties in this state.
    // TopTieWithTwoPlayers - A tie with two players in the top spot.
    // TopTieWITHThreePlayers - A tie with three players in the top spot.
    // MiddleTie - The second and third places are tied.
    // BottomTieWithTwoPlayers - A tie with two players in the last spot.
    // BottomTieWithThreePlayers - A tie with three players in the last spot.
    // AllTied - All players are tied for a flush scoreboard!
    private enum TieState
    {   
        NoTie,
        TwoTies,
        TopTieWithTwoPlayers, TopTieWithThreePlayers, MiddleTie,
        BottomTieWithTwoPlayers, BottomTieWithThreePlayers, AllTied
    };

    private TieState TieSituation;
    private bool Initialized;
    
    // Use this for initialization
    void Start() 
    {
        // GameObject.Find returns null when no LevelSettings object exists, and the GetComponent
        // call then throws.
        GameObject levelsettings = GameObject.Find("LevelSettings");
        GlobalVariables globalvariables = levelsettings.GetComponent<GlobalVariables>();

        // The array is sized by the Player-tagged objects present at Start, not by a configured
        // player count.
        int NumberOfPlayers = GameObject.FindGameObjectsWithTag("Player").Length;
        StandingsIconsLocation = new Vector2[NumberOfPlayers];
        // Every icon is laid out as if it had the first icon's size, so the list must hold at
        // least one texture.
        IconWidth = PlayerStandingIcons[0].width;
        IconHeight = PlayerStandingIcons[0].height;

        HalfIconWidth = IconWidth * 0.5f;
        HalfIconHeight = IconHeight * 0.5f;

        QuarterIconWidth = IconWidth * 0.25f;
        QuarterIconHeight = IconHeight * 0.25f;

        // Screen size is read once here, so a later resolution change does not move the layout.
        HalfScreenWidth = Screen.width * 0.5f;
        HalfScreenHeight = Screen.height * 0.5f;

        // Example with a 64 px icon on a 1080 px tall screen: OffsetTop = 540 - 96 = 444 and
        // OffsetBottom = 540 + 96 = 636.
        OffsetTop = HalfScreenHeight - (HalfIconWidth * 3.0f); 
        OffsetBottom = HalfScreenHeight + (HalfIconWidth * 3.0f);

        // Example with a 64 px icon on a 1920 x 1080 screen: HorizontalCenter = 960 - 16 = 944 and
        // VerticalCenter = 540 - 16 = 524.
        HorizontalCenter = HalfScreenWidth - QuarterIconWidth;
        VerticalCenter = HalfScreenHeight - QuarterIconHeight;

        // The flush splits sit a quarter icon on either side of the centre, for example 508 and
        // 540 vertically and 928 and 960 horizontally.
        FlushTopSplit = VerticalCenter - QuarterIconWidth;
        FlushBottomSplit = VerticalCenter + QuarterIconWidth;
        FlushLeftSplit = HorizontalCenter - QuarterIconWidth;
        FlushRightSplit = HorizontalCenter + QuarterIconWidth;

        // The places step down by half an icon width each, for example 476, 508, 540 and 572 for a
        // 64 px icon.
        FirstPlaceVertical = HalfScreenHeight - IconWidth;
        SecondPlaceVertical = HalfScreenHeight - HalfIconWidth;
        ThirdPlaceVertical = HalfScreenHeight;
        LastPlaceVertical = HalfScreenHeight + (IconWidth / 2.0f);

        RankingsUIOffset = false;

        // The tie state starts as AllTied for rankings (not a huge deal since it'll be exactly the same).
        TieSituation = TieState.AllTied;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
