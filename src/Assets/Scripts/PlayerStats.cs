/*
 * Holds the movement, shooting, match, camera and UI tuning the player scripts read, and finds the
 * four players by name. Initialize runs from Start unless already done. It fills Players, copies
 * the crosshairs and records the default tuning, so it must come after Player1 to Player4 exist
 * and before any mode, crosshair or GetPlayer call. Each mode first restores those defaults and
 * then scales them, so modes never stack.
 */
using UnityEngine;

public class PlayerStats : MonoBehaviour    // Tuning of the players and the match, and the way to the players
{
    public enum CrosshairType { Normal, NoAmmo };

    [HideInInspector]
    public bool IsInitialized;
    [HideInInspector]
    public bool UIVisible;

    // Movement
    public bool InfiniteJump = false;
    public float AccelerationSpeed = 60.0f;
    public float MoveSpeed = 8.0f;
    public float DecelerationSpeed = 40.0f;
    public float VelocityHaltThreshold = 1.0f;
    public float GravityStrength = 30.0f;
    public float AirTime = 0.8f;
    public float JumpHeight = 2.5f;
    public float DodgeSpeed = 20.0f;
    public float LateJumpTimer = 0.1f;
    public float WalkableAngle = 45.0f;

    // Shooting
    public float BallPower = 600.0f;
    public float MaxChargeTime = 1.0f;
    public float NoAmmoIconTime = 1.0f;

    // Match
    public float DeathDelay = 1.0f;
    public float RespawnTimer = 2.0f;
    public float WinDelay = 5.0f;
    public float RoundLength = 180.0f;
    public int PointsPerKill = 1;

    // Camera
    public bool IsPrecisionCamera = false;
    public float Sensitivity = 3.0f;
    public float MinCameraZoomDistance = 1.0f;
    public float MaxCameraZoomDistance = 5.0f;

    // UI
    public Sprite AmmoSprite;
    public Texture2D[] Crosshairs;          // one a player
    public Texture2D NoAmmoCrosshair;
    public GUIStyle CustomLabel;
    public Vector2 CharacterUIScale = new Vector2 ( 1, 1 );
    public Material[] BluePlayerMaterials;  // one a player
    public Material[] RedPlayerMaterials;

    private GameObject[] Players;
    private Texture2D[] NormalCrosshairs;
    private float[] Defaults;

    void Start ()   // Arena started on its own
    {
        if ( !IsInitialized )
            Initialize ();
    }

    public void Initialize ()
    {
        // Fixed at four players. GameObject.Find returns null for a missing name, and
        // SetPlayerScale would then fail on that entry.
        Players = new GameObject[4];
        for ( int i = 0 ; i < Players.Length ; i++ )
            Players[i] = GameObject.Find ( "Player" + (i + 1) );

        // A copy of the array, so swapping a player's crosshair for the no-ammo one leaves the
        // normal one here to restore.
        NormalCrosshairs = (Texture2D[])Crosshairs.Clone ();
        // SetNormalMode reads these back by index: 0 is MoveSpeed, then acceleration, gravity, air
        // time, jump height, and 5 is DodgeSpeed.
        Defaults = new float[] { MoveSpeed, AccelerationSpeed, GravityStrength, AirTime, JumpHeight, DodgeSpeed };
        IsInitialized = true;
    }

    public GameObject GetPlayer ( int iPlayerNumber_ )
    {
        // Player numbers start at 1: player 1 is index 0.
        return Players[iPlayerNumber_ - 1];
    }

    public void SetCrosshairSprite ( CrosshairType type_, int iPlayerNumber_ )
    {
        // Swaps only this player's entry; switching back to Normal restores it from the copy
        // Initialize made.
        Crosshairs[iPlayerNumber_ - 1] = type_ == CrosshairType.NoAmmo ? NoAmmoCrosshair : NormalCrosshairs[iPlayerNumber_ - 1];
    }

    // Player mods: each starts from the scene's tuning
    public void SetNormalMode ()
    {
        MoveSpeed = Defaults[0];
        AccelerationSpeed = Defaults[1];
        GravityStrength = Defaults[2];
        AirTime = Defaults[3];
        JumpHeight = Defaults[4];
        DodgeSpeed = Defaults[5];
        SetPlayerScale ( 1 );
    }

    public void SetFastMode ()
    {
        // From the default MoveSpeed of 8 this gives 12.8, whatever mode was set before.
        SetNormalMode ();
        MoveSpeed *= 1.6f;
        AccelerationSpeed *= 1.6f;
        DodgeSpeed *= 1.5f;
    }

    public void SetFloatyMode ()
    {
        SetNormalMode ();
        GravityStrength *= 0.4f;
        AirTime *= 1.5f;
    }

    public void SetGiantMode ()
    {
        SetNormalMode ();
        MoveSpeed *= 0.8f;
        JumpHeight *= 2;
        // Scale applies to every player at once, as do all the tuning values.
        SetPlayerScale ( 2 );
    }

    public void SetHighJumpMode ()
    {
        SetNormalMode ();
        AirTime *= 1.4f;
        JumpHeight *= 2;
    }

    public void SetMiniMode ()
    {
        SetNormalMode ();
        MoveSpeed *= 1.2f;
        JumpHeight *= 0.5f;
        SetPlayerScale ( 0.5f );
    }

    void SetPlayerScale ( float scale_ )
    {
        // Every player gets the same uniform scale.
        foreach ( GameObject player in Players )
            player.transform.localScale = Vector3.one * scale_;
    }
}
