using UnityEngine;
using System.Collections.Generic;

public class LevelStats : MonoBehaviour {

	[HideInInspector]
	public bool IsInitialized;

	public int NumberOfPlayers = 4;
	public Rules GameMode = Rules.FreeForAll;
	public LevelSetupInfo LevelInfo;
	public bool ShowIntro;
	public bool IsTeamGame;
	public int KillsToWin = 5;

	// The balls every player starts with (set by LevelSetupManager, or in the scene)
	public List<BallTypes> UniversalStartingInventory = new List<BallTypes>();

	// One inventory a player, read by PlayerShooting
	[HideInInspector]
	public BallTypes[][] StartingInventories;

	// Arena started on its own: the scene's values
	void Start () {
		if (!IsInitialized) {
			Initialize();
		}
	}

	public void Initialize () {
		StartingInventories = new BallTypes[NumberOfPlayers][];
		for (int i = 0; i < NumberOfPlayers; i++) {
			StartingInventories[i] = UniversalStartingInventory.ToArray();
		}
		IsInitialized = true;
	}
}
