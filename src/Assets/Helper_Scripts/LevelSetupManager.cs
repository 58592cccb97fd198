using UnityEngine;

/// <summary>
/// Holds the menu's LevelSetupInfo across a scene load, configures the loaded level from it, and
/// then destroys itself.
/// </summary>
public class LevelSetupManager: MonoBehaviour {

	private LevelSetupInfo LevelInfo;
	private bool IsSet;
	private bool LevelWasLoaded;
    private ScoreManager ScoreManager_;

	void OnLevelWasLoaded (int level) {
		// LevelWasLoaded is set only by LoadLevel, so scene loads started elsewhere are ignored.
		if (LevelWasLoaded){

			// Find external dependancies
			GameObject LevelSettings = GameObject.Find("LevelSettings");
			PlayerStats PlayerStats_ = LevelSettings.GetComponent<PlayerStats>();
			LevelStats LevelManager = LevelSettings.GetComponent<LevelStats>();
			ObjectPool OPPool = LevelSettings.GetComponent<ObjectPool>();
			UIStandingsManager UIManager = LevelSettings.GetComponent<UIStandingsManager>();

			// Set all the LevelStats (Gamemode, who has what character, balls, etc based on info saved during introduction)
			LevelManager.UniversalStartingInventory = SetStartingInventory();
			LevelManager.GameMode = LevelInfo.GetLevelRules();
			LevelManager.LevelInfo = LevelInfo;
			LevelManager.ShowIntro = true;
            LevelManager.IsTeamGame = LevelInfo.GetLevelRules() == Rules.TeamDeathMatch;
            LevelManager.KillsToWin = LevelInfo.GetKillsToWin();

            // Initialize with the Game mode of choice given kills to win, like 15 etc.
            LevelManager.Initialize();

			// Destroy previous ScoreManager and Create a new one
			ScoreManager oldScoreManager = Constants.MustGetComponent<ScoreManager>(LevelSettings) as ScoreManager;
			// Destroy is deferred to the end of the frame, so the old and new ScoreManager briefly
			// exist side by side.
			Destroy(oldScoreManager);
            ScoreManager_ = CreateScoreManager(LevelSettings, LevelInfo.GetLevelRules());
            // This coroutine yields until LevelStats and PlayerStats report IsInitialized, so it
            // can start before PlayerStats.Initialize below.
            ScoreManager_.StartCoroutine("DelayInitialization");


            // Begin Intro with reference to scoremanager
            GameObject IntroCanvas = Constants.MustFindObject("IntroCanvas");
            IntroCanvasLogic IntroManager = Constants.MustGetComponent<IntroCanvasLogic>(IntroCanvas) as IntroCanvasLogic;
            IntroManager.StartCoroutine("DelayInitialization", ScoreManager_);

			// Set Up Player Info
			PlayerStats_.AmmoSprite = OPPool.GetAmmoSpriteFromBallType(Constants.BallsToBallType(LevelInfo.GetBallType()));
			PlayerStats_.Initialize();
            SetPlayerMods(PlayerStats_);

			// Initialize ObjectPool
			OPPool.Initialize();

			// Set up UI Manager
			UIManager.StartCoroutine("DelayInitialization", ScoreManager_);

			// Destroy self (to prevent this script from calling subsequent levels)
			Destroy(gameObject);
		}
	}

	// Initialization Override:
	void Update(){

		// No longer using push-to-start to initialize level
		if (!IsSet){
			return;
		}
	}

	// Helper Function
	private ScoreManager CreateScoreManager(GameObject levelSettings_, Rules gameMode_){
        // The component type name comes from the rule, e.g. Rules.TeamDeathMatch gives
        // "TeamDeathMatch_ScoreManager".
        string tempString = gameMode_.ToString() + "_ScoreManager";
        ScoreManager tempScoreManager = levelSettings_.AddComponent(tempString) as ScoreManager;
		// Debug.Break only pauses the Editor; the null is still returned to the caller.
		if (tempScoreManager == null) {
			Debug.LogError("No Component with name "+tempString+"exists.");
			Debug.Break();
		}
		return tempScoreManager;
	}
    
	// Helper function just put in its own chunk
	private System.Collections.Generic.List<BallTypes> SetStartingInventory(){

		// Create the players universal starting inv.
		System.Collections.Generic.List<BallTypes> UniversalStartingInventory = 
            new System.Collections.Generic.List<BallTypes>(LevelInfo.GetNumberOfBalls());

		// Fill it by whatever data was saved during the pre-level screen. also sets the spawning for the level
		for (int j = 0; j < LevelInfo.GetNumberOfBalls(); j++){
			UniversalStartingInventory.Add(Constants.BallsToBallType(LevelInfo.GetBallType()));
		}
		return UniversalStartingInventory;
	}

	// Level can only be loaded internally
	public void LoadLevel(){
		
		// Named each level enum the same as the scene b/c of mapping enum to int
		Application.LoadLevel(LevelInfo.GetLevelArena().ToString());

		// Flag flip for onLevelWasLoaded()
		LevelWasLoaded = true;
	}

	// Helper function applies the chosen player modifiers to the player stats
	void SetPlayerMods(PlayerStats PlayerStats_){
		// Any mod not listed leaves the player stats unchanged.
		switch (LevelInfo.GetLevelPlayerMods())
		{
		case PlayerMods.Hyper:
			PlayerStats_.SetFastMode();
			break;
		case PlayerMods.Floaty:
			PlayerStats_.SetFloatyMode();
			break;
		case PlayerMods.Giant:
			PlayerStats_.SetGiantMode();
			break;
		case PlayerMods.High_Jump:
			PlayerStats_.SetHighJumpMode();
			break;
		case PlayerMods.Mini:
			PlayerStats_.SetMiniMode();
			break;
		case PlayerMods.Normal:
			PlayerStats_.SetNormalMode();
			break;
		}
	}

	public void SetLevelInfo(LevelSetupInfo info_){
		// Info can be set only once; a second call logs an error and keeps the first value.
		if (IsSet){
			Debug.LogError("Info Already Set");
			return;
		}
		LevelInfo = info_;
		IsSet = true;
	}

	public LevelSetupInfo GetLevelSetupInfo(){
		return LevelInfo;
	}
}
