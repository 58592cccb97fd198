using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tracks kills, deaths and standings and ends the match. Mode-specific subclasses are added by the
/// name "&lt;Rules&gt;_ScoreManager".
/// </summary>
public class ScoreManager : MonoBehaviour {

    protected enum ScoreManagerEvents {
        SaveScore,
        EndGame
    };

    public delegate void StartEndGameAction(int iPlayerNumberWin);
    public static event StartEndGameAction OnEndGame;

    public delegate void StartSaveScoreAction();
    public static event StartSaveScoreAction onSaveScore;

    // Holds player scores
    protected static PlayerScoreInfo[] Players;

    // Sorted array of players scores, indexed by standing
    protected static PlayerScoreInfo[] SortedPlayers;

    // External dependencies
    protected LevelStats LevelStats_;
    [HideInInspector]
    public bool IsInitialized;
    protected SoundManager SoundManager_;
    protected DeathManager DeathManager_;
    protected ObjectPool ObjectPool_;
    protected PlayerStats PlayerStats_;
    protected int Timer;
    protected Canvas ClockCanvas;
    protected Canvas SplitScreenCanvas;
    protected Text[] TimerTexts;
    protected UIStandingsManager UIManager;
    protected bool HasTeams;

    protected void Start() {

        // Don't initialize in introduction level
        GameObject introductionLevel_ = GameObject.Find("LevelSetupManager");
        // Inside the setup flow, LevelSetupManager starts DelayInitialization itself.
        if (introductionLevel_ == null) {
            StartCoroutine("DelayInitialization");
        }
    }

    protected IEnumerator DelayInitialization() {

        // Prevent double intialization error durring initial level start
        if (Players != null) {
            Players = null;
            SortedPlayers = null;
        }

        // Grab external dependencies
        GameObject LevelSettings = GameObject.Find("LevelSettings");
        LevelStats_ = LevelSettings.GetComponent<LevelStats>();
        ObjectPool_ = LevelSettings.GetComponent<ObjectPool>();
        PlayerStats_ = LevelSettings.GetComponent<PlayerStats>();

        // Wait for initialization of external scripts
        while (!LevelStats_.IsInitialized) {
            yield return null;
        }
        while (!PlayerStats_.IsInitialized) {
            yield return null;
        }

        // The order matters. ShowUI needs the canvases found in InitializeVariables, which logs an
        // error if IsInitialized is already true. Events and teams need the arrays.
        InitializeVariables();
        ShowUI(false);
        IsInitialized = true;
        ConnectToEvents();
        SetTeams();
    }

    protected virtual void InitializeVariables() {
        if (IsInitialized) {
            Debug.LogError("Attempted double intialization of ScoreManager");
            Debug.Break();
        }
        // Create initial arrays (Default order is normal)
        Players = new PlayerScoreInfo[LevelStats_.NumberOfPlayers];
        SortedPlayers = new PlayerScoreInfo[LevelStats_.NumberOfPlayers];
        for (int i = 0; i < LevelStats_.NumberOfPlayers; i++) {
            Players[i] = new PlayerScoreInfo(i + 1);
            // SortedPlayers gets separate objects, in reverse order: with 4 players it is
            // [4,3,2,1]. After the first kill it is replaced by the same objects as Players.
            SortedPlayers[LevelStats_.NumberOfPlayers - 1 - i] = new PlayerScoreInfo(LevelStats_.NumberOfPlayers - i);
        }

        UpdateStandings(SortedPlayers, Players);
        ClockCanvas = Constants.MustFindObject("ClockCanvas").GetComponent<Canvas>();
        SplitScreenCanvas = Constants.MustFindObject("SplitScreenCanvas").GetComponent<Canvas>();
        TimerTexts = ClockCanvas.transform.GetComponentsInChildren<Text>();
        UIManager = Constants.MustGetComponent<UIStandingsManager>(Constants.MustFindObject("LevelSettings")) as UIStandingsManager;
        SoundManager_ = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();

        // The clock shows the full round length until StartRound runs.
        SetTimerTexts(PlayerStats_.RoundLength.ToString());
    }

    protected virtual void SetTeams() {
        for (int i = 0; i < Players.Length; i++) {
            Players[i].Team = i + 1;
        }
    }


    // Connects events:
    protected virtual void ConnectToEvents() {
        DeathManager.PlayerKilled += OnPlayerKilled;
        onSaveScore += CopyToObject;
        DeathManager.PlayerRespawned += OnPlayerRespawned;
    }

    // Callback that fires when player respawns
    protected void OnPlayerRespawned(int iPlayerNumber) {
        // Player numbers are 1-based, so player N is Players[N-1].
        Players[iPlayerNumber - 1].IsDead = false;
    }

    // Callback that fires when a player is killed
    protected virtual void OnPlayerKilled(int KillerNumber_, int VictimNumber_) {

        // Increase Victim's deaths and set them as Dead
        Players[VictimNumber_ - 1].Deaths++;
        Players[VictimNumber_ - 1].IsDead = true;

        // Increase Killer's kill count/points/score/whatever unless selfkill
        if (KillerNumber_ != VictimNumber_) {
            SoundManager_.PlaySound(Sounds.Kill, SoundType.SFX);
            ChangePlayerScore(KillerNumber_, PlayerStats_.PointsPerKill);
        } else {
            Players[KillerNumber_ - 1].Selfs++;
        }

        // Fixed at four slots. Players.Length must not exceed 4, and unused slots stay null.
        PlayerScoreInfo[] unsorted = new PlayerScoreInfo[4];
        for (int i = 0; i < Players.Length; i++) {
            unsorted[i] = Players[i];
        }
        SortedPlayers = SortPlayers(unsorted);

        // Update standings
        UpdateStandings(SortedPlayers, Players);
    }

    protected void ChangePlayerScore(int playerNumber_, int deltaScore_) {
        Players[playerNumber_ - 1].Score += deltaScore_;
        // In team games, reaching KillsToWin here does not end the match.
        if (!HasTeams && Players[playerNumber_ - 1].Score >= LevelStats_.KillsToWin) {
            StartCoroutine("WinBehavior", playerNumber_);
        }
    }

    // Fires when a player achieves the required amount of kills and wins the game
    protected IEnumerator WinBehavior(int Winner_) {

        // Prevent pausing and stop playing clock
        (Constants.MustGetComponent<PauseMenu>(Constants.MustFindObject("PauseMenu")) as PauseMenu).CanPause = false;
        // Stopping by name works because StartRound starts this coroutine by the same string.
        StopCoroutine("UpdateRoundTimer");

        // Destroy timer
        foreach (Text text in TimerTexts) {
            text.text = string.Empty;
        }

        // Destroy hud objects
        GameObject ScoreCanvas = GameObject.Find("ScoreCanvas");
        if (ScoreCanvas != null) {
            Destroy(ScoreCanvas);
        }

        // Send event to UIStandingsManager to change visual effect, set game as won, and play sounds
        SendEvent(ScoreManagerEvents.EndGame, Winner_);
        SoundManager_.StopSound(Sounds.Arena4);
        SoundManager_.PlaySound(Sounds.Whistle, SoundType.SFX);
        SoundManager_.PlaySound(Sounds.RoundWin, SoundType.Music);

        // Create confetti at winner's location
        ObjectPool_.CreateConfettiParticle(PlayerStats_.GetPlayer(Winner_).transform.position);

        // Destroy split screen
        GameObject splitScreenCanvas = GameObject.Find("SplitScreenCanvas");
        if (splitScreenCanvas != null) {
            Destroy(splitScreenCanvas);
        }

        // Wait for confetti effect
        yield return new WaitForSeconds(PlayerStats_.WinDelay);

        // Stop playing sounds
        SoundManager_.StopAllSounds();

        // Save Score
        SendEvent(ScoreManagerEvents.SaveScore);


        // A RoundManager is optional; without one the match goes straight to the end screen.
        GameObject roundManagerObject = GameObject.FindGameObjectWithTag("RoundManager");
        if (roundManagerObject) {
            RoundManager roundManager = roundManagerObject.GetComponent<RoundManager>();
            roundManager.RoundFinished(Players, Winner_);
        }

        // Kick back to end scene
        Application.LoadLevel("EndScreen");
    }

    public static void PrintArray(PlayerScoreInfo[] array) {
        string result = "Array: ";
        for (int i = 0; i < array.Length; i++) {
            result += "Player " + array[i].Number + "|Kills: " + array[i].Score + ",Deaths: " + array[i].Deaths + "| ,";
        }
        Debug.Log(result);
    }

    /// <summary>
    /// Takes an array and sorts it based on score, then  deaths, then selfs
    /// </summary>
    public static PlayerScoreInfo[] SortPlayers(PlayerScoreInfo[] array) {
        // Selection sort in place, lowest first, so the leader ends up last. A full tie counts as
        // less, so tied players may change places.
        for (int i = 0; i < array.Length - 1; i++) {
            int index = i;
            for (int j = i + 1; j < array.Length; j++) {

                // If 'j' belongs infront of the index, the assign index as j
                if (IsLessThan(array[j], array[index])) {
                    index = j;
                }
            }

            // Swap elements
            PlayerScoreInfo temp = array[i];
            array[i] = array[index];
            array[index] = temp;
        }
        return array;
    }

    // Looks up element in array and returns the standing of the element after being sorted
    public static int GetIndex(int number, PlayerScoreInfo[] array) {
        for (int i = 0; i < array.Length; i++) {
            if (number == array[i].Number) {
                // For a 4-element array, index 3 gives 1 and index 0 gives 4. It returns -1 if the
                // number is not found.
                return array.Length - i;
            }
        }
        return -1;
    }

    // Takes two players and outputs true if left player (a) is less than right
    public static bool IsLessThan(PlayerScoreInfo a, PlayerScoreInfo b) {
        // "Less" means a lower score; on equal score, more deaths; then more self-kills. An exact
        // tie also returns true.
        if (a.Score < b.Score) {
            return true;
        }
        if (a.Score == b.Score) {
            if (a.Deaths > b.Deaths) {
                return true;
            }
            if (a.Deaths == b.Deaths) {
                if (a.Selfs > b.Selfs) {
                    return true;
                }
                if (a.Selfs == b.Selfs) {
                    return true;
                }
            }
        }
        return false;
    }

    // Calculates standings for the given array based on current score, takes (*sorted array*, *unsorted array*)
    public virtual void UpdateStandings(PlayerScoreInfo[] sorted, PlayerScoreInfo[] unsorted) {
        // Always walks player numbers 1 to 4. sorted[Length - standing] is the same element that
        // GetIndex found.
        for (int i = 1; i <= 4; i++) {
            int standing = GetIndex(i, sorted);
            unsorted[i - 1].Standing = standing;
            sorted[sorted.Length - standing].Standing = standing;
        }
    }

    // Creates a post Match Report
    protected virtual void CopyToObject() {
        GameObject report = new GameObject().AddComponent<PostMatchReportObject>().gameObject;
        report.transform.name = "PostMatchReport";
        // Assumes exactly four players.
        report.GetComponent<PostMatchReportObject>().SaveScore(Players[0], Players[1], Players[2], Players[3]);
    }


    protected static void SendEvent(ScoreManagerEvents type_, int param_ = default(int)) {
        switch (type_) {
            case ScoreManagerEvents.EndGame:
                if (OnEndGame != null) {
                    // Only validated when someone is listening.
                    if (param_ <= 0) {
                        Debug.LogError("'" + param_ + "'is an invalid parameter for SendEvent");
                        Debug.Break();
                    }
                    OnEndGame(param_);
                }
                break;

            case ScoreManagerEvents.SaveScore:
                if (onSaveScore != null) {
                    onSaveScore();
                }
                break;
        }
    }


    // Getters
    public PlayerScoreInfo[] GetSortedPlayers() {
        return SortedPlayers;
    }
    public PlayerScoreInfo[] GetUnsortedPlayers() {
        return Players;
    }

    // Disconnect events
    protected virtual void DisconnectFromEvents() {
        DeathManager.PlayerKilled -= OnPlayerKilled;
        onSaveScore -= CopyToObject;
        DeathManager.PlayerRespawned -= OnPlayerRespawned;
    }

    // Externally called to restart clock and pausing mechanism
    public virtual void StartRound() {
        // The cast truncates, e.g. a RoundLength of 90.7 gives 90.
        Timer = (int)PlayerStats_.RoundLength;
        (Constants.MustGetComponent<PauseMenu>(Constants.MustFindObject("PauseMenu")) as PauseMenu).CanPause = true;
        StartCoroutine("UpdateRoundTimer");
    }

    // Behavior that solely controls the clock
    protected virtual IEnumerator UpdateRoundTimer() {
        // It decrements before the first wait, so the clock first shows RoundLength-1. At zero,
        // the last entry in SortedPlayers wins. With no kills yet, that is player 1.
        while (Timer > 0) {
            Timer--;
            SetTimerTexts(Timer.ToString());
            yield return new WaitForSeconds(1.0f);
        }
        SetTimerTexts(string.Empty);
        StartCoroutine("WinBehavior", SortedPlayers[SortedPlayers.Length - 1].Number);
    }

    // Called to show/hide UI
    public virtual void ShowUI(bool shouldShow) {
        ClockCanvas.enabled = shouldShow;
        SplitScreenCanvas.enabled = shouldShow;
        PlayerStats_.UIVisible = shouldShow;
        CameraController.bDrawGUI = shouldShow;
        // The standings GUI is never drawn in team games.
        UIManager.bDrawGUI = shouldShow && !HasTeams;
    }

    // Helper to set the text of the Timer for each half
    protected void SetTimerTexts(string value_) {
        foreach (Text text in TimerTexts) {
            text.text = value_;
        }
    }

    protected void OnDestroy() {
        // Removes the static subscriptions so events no longer reach a destroyed manager.
        DisconnectFromEvents();
    }
}

// Structure that holds score for one player
public class PlayerScoreInfo {
    public readonly int Number;
    public int Score; // Simple number of kills
    public int Deaths; // Number of times killed
    public bool IsDead; // Player state
    public int Standing; // Higher means better (4 being first place)
    public int Selfs; // Number of self killed
    public int Team;

    // Constructor: *player's number*
    public PlayerScoreInfo(int playerNumber_, int teamNumber_ = 0) {
        Number = playerNumber_; // Only intialized at a start
        Score = 0; // Number of Kills
        Deaths = 0; // Number of Times Killed
        IsDead = false;
        // Every player starts at 1 until UpdateStandings runs.
        Standing = 1;
        Selfs = 0;
        Team = teamNumber_;
    }
}
