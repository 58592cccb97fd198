/*
 * Turns ball hits and stomps into deaths and timed respawns. It subscribes to both hit events in
 * Start but caches players, the spawner and the score manager only after PlayerStats is
 * initialized. An allowed hit raises PlayerKilled and StartDeathAction, marks the victim dead,
 * waits DeathDelay, stops the body, raises StartRespawnAction, waits RespawnTimer, respawns it at
 * a random point and raises PlayerRespawned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DeathManager : MonoBehaviour
{
	public delegate void DeathEvent (int killer_, int victim_);

	public static event DeathEvent PlayerKilled;

	public delegate void RespawnEvent (int player_);

	public static event RespawnEvent PlayerRespawned;

	public delegate void AnimationEvent (int iPlayerNumber);

	public static event AnimationEvent StartDeathAction;

	public static event AnimationEvent StartRespawnAction;

	/// <summary>
	/// Keeps its default false here, so hits between teammates are rejected.
	/// </summary>
	bool FriendlyFire;

	bool SelfKills = true;
	
	[HideInInspector]
	public bool[] IsDead = new bool[4];
	
	List<PlayerStateManager> Players;

	PlayerStats PlayerStats_;

	LevelStats LevelStats_;

	RandomSpawner SpawnPointManager;

	ScoreManager ScoreManager_;
	
	void Start ()
	{
		ConnectToEvents ();
		StartCoroutine( "DelayInitialization" );
	}
	
	IEnumerator DelayInitialization ()
	{
		Transform LevelSettings = Constants.MustFindObject ("LevelSettings").transform;

		PlayerStats_ = (Constants.MustGetComponent<PlayerStats> (LevelSettings) as PlayerStats);
		LevelStats_ 		= (Constants.MustGetComponent<LevelStats> (LevelSettings) as LevelStats);
		
		while (!PlayerStats_.IsInitialized) {
			yield return null;
		}
		
		InitializeVariables ();
	}
	
	void InitializeVariables ()
	{
		SpawnPointManager = (Constants.MustGetComponent<RandomSpawner>(Constants.MustFindObject("RandomSpawnerObject")) as RandomSpawner);

		Players = new List<PlayerStateManager> (LevelStats_.NumberOfPlayers);

		// The list's capacity comes from NumberOfPlayers and it is filled with players 1..N in
		// order, so index = player number - 1.
		for (int i = 1; i <= Players.Capacity; ++i) {
			Players.Add (PlayerStats_.GetPlayer (i).GetComponent<PlayerStateManager>());
		}

		ScoreManager_ = Constants.FindScoreManager();
	}
	
	void OnPlayerHit (int KillerNumber_, int VictimNumber_)
	{
		if( CanKillPlayer( KillerNumber_, VictimNumber_ ) == true )
		{
			StartCoroutine ("KillPlayer", VictimNumber_);
			
			if (PlayerKilled != null)
			{
				PlayerKilled( KillerNumber_, VictimNumber_ );
			}
		}
	}
	
	IEnumerator KillPlayer (int playerNumber_)
	{
		if (StartDeathAction != null)
		{
			StartDeathAction( playerNumber_ );
		}

		Players[playerNumber_-1].Die ();
		
		IsDead[playerNumber_-1] = true;
		
		yield return new WaitForSeconds( PlayerStats_.DeathDelay );

		// Turns off gravity and zeroes velocity so the body stops moving during the respawn wait.
		Players[playerNumber_-1].rigidbody.useGravity = false;
		Players[playerNumber_-1].rigidbody.velocity = Vector3.zero;
		
		StartCoroutine ("RespawnPlayer", playerNumber_);
	}
	
	IEnumerator RespawnPlayer (int playerNumber_)
	{
		if (StartRespawnAction != null)
		{
			StartRespawnAction( playerNumber_ );
		}

		yield return new WaitForSeconds( PlayerStats_.RespawnTimer );

		Players[playerNumber_-1].Respawn( SpawnPointManager.GetRandomSpawnPosition() );

		IsDead[playerNumber_-1] = false;

		if (PlayerRespawned != null) {
				PlayerRespawned( playerNumber_ );
		}
	}
	
	/// <summary>
	/// A hit counts unless the victim is already dead, it is a self-hit with SelfKills off, or both
	/// share a team with FriendlyFire off. Player 1 hitting itself counts; hitting a teammate does
	/// not.
	/// </summary>
	bool CanKillPlayer (int KillerNumber_, int VictimNumber_)
	{
		PlayerScoreInfo[] players = ScoreManager_.GetUnsortedPlayers ();
		bool possible_ = true;
		
		if (IsDead [VictimNumber_ - 1] == true) {
			possible_ = false;
		}
		
		if (KillerNumber_ == VictimNumber_) {
			
			if( SelfKills == false )
			{
				possible_ = false;
			}
			
		} else if (players [KillerNumber_ - 1].Team == players [VictimNumber_ - 1].Team && FriendlyFire == false) {
			
			possible_ = false;
		}
		
		return possible_;
	}
	
	/// <summary>
	/// Stomps share the hit handler, so they follow the same kill rules; OnDestroy removes both
	/// handlers.
	/// </summary>
	void ConnectToEvents ()
	{
		BallEventManager.OnHit += OnPlayerHit;
		
		StompTrigger.OnStomp += OnPlayerHit;
	}
	
	void DisconectFromEvents ()
	{
		BallEventManager.OnHit -= OnPlayerHit;
		
		StompTrigger.OnStomp -= OnPlayerHit;
	}
	
	void OnDestroy ()
	{
		DisconectFromEvents ();
	}
}
