using UnityEngine;
using System.Collections;

/// <summary>
/// Drives one player's walking, jumping, stomping and dodging. The timers below are counted in
/// FixedUpdate steps, not seconds.
/// </summary>
public class PlayerMovement : MonoBehaviour   // Class to control player's movement and dodging.
{
    private PlayerStats Stats_;

    /// <summary>
    /// These four counters drop by one every FixedUpdate and keep going below zero. A value below 0
    /// means the effect has run out.
    /// </summary>
    private int iDodgeTimer;
    private int iDodgeCooldownTimer;
    private int iMaxTimer;
    private int iIsSlowed;

    private float fJumpTimer;
    private float fStartJumpHeight;
    private bool bStopJump;

    private PlayerStateManager StateManager;

    private PlayerShooting playershooting;

    private Transform[] playertransforms;   // Queue container of all player tranforms
    private bool bGotPlayerTransforms;

    private bool[] SeekPlayers;

    private Vector3 v3DirectionalVector = new Vector3 (0, 0, 0);

    private Transform NearestTarget;

    private bool bIsActive = true;

    public delegate void StartDodgeAction(int iPlayerNumber, bool dodging );   // Delegate, used to control animations
    public static event StartDodgeAction onDodge;                              

    private float pi = Mathf.PI;
    private float DegreesToRadians = Mathf.Deg2Rad;

    private float fBallWeightFactor = 1;

    private SoundManager soundmanager;

    void Start ()   // Initialization
    {
        Stats_ = GameObject.Find ("LevelSettings").GetComponent<PlayerStats> ();
        // Built-in gravity is off because FixedUpdate applies its own downward force every physics
        // step.
        rigidbody.useGravity = false;

        StateManager = this.transform.GetComponent ( "PlayerStateManager" ) as PlayerStateManager;

        playershooting = transform.GetComponent <PlayerShooting>();
        // The player transforms arrive only after PlayerStats reports IsInitialized. Until then
        // playertransforms is null.
        StartCoroutine("GetPlayerTransforms");
        SeekPlayers = new bool[4];

        soundmanager = GameObject.Find("GO_SoundManager").GetComponent<SoundManager>();
    }

    IEnumerator GetPlayerTransforms ()
    {
        PlayerStats stats_ = GameObject.Find ("LevelSettings").GetComponent<PlayerStats> ();
        while ( !stats_.IsInitialized )
            yield return null;

        // Player numbers 1 to 4 map to indices 0 to 3. The array includes this player's own
        // transform.
        playertransforms = new Transform[4] {   stats_.GetPlayer(1).transform,
                                                stats_.GetPlayer(2).transform,
                                                stats_.GetPlayer(3).transform,
                                                stats_.GetPlayer(4).transform   };
        bGotPlayerTransforms = true;
    }
    
    void FixedUpdate ()   // FixedUpdate, mainly used to control constant Gravity
    {
        // While grounded, the downward force is capped at 60; in the air the full GravityStrength
        // applies. For example, with GravityStrength 90 the force is 60 on the ground and 90 in
        // the air.
        if ( StateManager.IsOnGround () && Stats_.GravityStrength > 60 )
            rigidbody.AddForce ( new Vector3 ( 0, -60, 0 ) );
        else
            rigidbody.AddForce ( new Vector3 ( 0, -Stats_.GravityStrength, 0 ) );

        // A dodge ends once the timer drops below 1, but only if the state is still Dodging.
        // Listeners get onDodge(false) before the state returns to Idle.
        iDodgeTimer--;
        if ( iDodgeTimer < 1 && StateManager.GetCurrentState () == PlayerStates.Dodging )
        {
            if ( onDodge != null )
                onDodge ( StateManager.GetPlayerNumber (), false );
            StateManager.UpdateState ( PlayerStates.Idle );
        }

        iDodgeCooldownTimer--;
        
        // SlowDown sets this to 10, so the slow lasts 11 physics steps before the value reaches
        // -1.
        iIsSlowed--;
    }

    void Update ()  // runs every frame, checks shooter input, and calculates character movement
    {
        if ( !GlobalVariables.IsGamePaused () ) // controls pausing of game
        {
            if ( playershooting.GetAmmoCount () > GlobalVariables.fBallWeightMinimum )  // penalty to movement for shooter with too many balls.  Same for dodging
            {
                // Each ball over the minimum costs 25% of speed. For example, 2 over gives 0.5. At
                // 4 or more over the result would be 0 or less, so it is floored at 0.1 and the
                // player can still move.
                fBallWeightFactor = 1 - 0.25f * (playershooting.GetAmmoCount () - GlobalVariables.fBallWeightMinimum);
                if ( fBallWeightFactor <= 0 )
                    fBallWeightFactor = 0.1f;
            }
            else fBallWeightFactor = 1;

            if ( bIsActive )
            {

                // Rebuilt from zero every frame. Jump and ContinueJump also read it for their
                // horizontal velocity.
                v3DirectionalVector = new Vector3 ( 0, 0, 0 );
                // The camera yaw (in degrees) is turned into a right axis, offset by 90 degrees,
                // and a forward axis. Each stick axis is negated. With yaw 0, stick x = 1 gives
                // (1,0,0) and stick y = 1 gives (0,0,-1). The vector's length follows how far the
                // stick is pushed.
                v3DirectionalVector += (new Vector3 ( Mathf.Sin ( StateManager.GetCameraRotation ().y * DegreesToRadians - pi / 2 ), 0, Mathf.Cos ( StateManager.GetCameraRotation ().y * DegreesToRadians - pi / 2 ) ) *
                                        -InputManager.Instance.GetStick ( InputNames.LeftStick, StateManager.GetPlayerNumber () ).x);
                v3DirectionalVector += (new Vector3 ( Mathf.Sin ( StateManager.GetCameraRotation ().y * DegreesToRadians ), 0, Mathf.Cos ( StateManager.GetCameraRotation ().y * DegreesToRadians ) ) *
                                        -InputManager.Instance.GetStick ( InputNames.LeftStick, StateManager.GetPlayerNumber () ).y);


                // A press while airborne after the jump has stopped triggers Stomp instead. With
                // InfiniteJump set, every press jumps and Stomp is never reached.
                if ( InputManager.Instance.IsButtonPressed ( InputNames.A, StateManager.GetPlayerNumber () ) && (StateManager.IsOnGround () || Stats_.InfiniteJump) )   // Controlls Jumping
                    Jump ( 1 );

                else if ( InputManager.Instance.IsButtonPressed ( InputNames.A, StateManager.GetPlayerNumber () ) && bStopJump )   // Controlls jumping and dropping quickly
                    Stomp ();


                if ( InputManager.Instance.IsButtonDown ( InputNames.A, StateManager.GetPlayerNumber () ) && iDodgeTimer < 0 )   // continues the jump, if button is still held and you are not dodging
                    ContinueJump ();

                // The falling test requires !bStopJump, so UnJump fires once per jump from
                // falling. Releasing A fires it every time.
                if ( InputManager.Instance.IsButtonReleased ( InputNames.A, StateManager.GetPlayerNumber () ) || (rigidbody.velocity.y < 0 && !bStopJump && iDodgeTimer < 0) )  // Stops jumping and dodging
                    UnJump ();



                // A dodge needs the cooldown to have run out and no charge in progress. Listeners
                // are told before the velocity changes.
                if ( InputManager.Instance.IsButtonPressed ( InputNames.X, StateManager.GetPlayerNumber () ) && iDodgeCooldownTimer < 0 && !StateManager.IsCharging () )  // starts dodging
                {
                    if ( onDodge != null )
                        onDodge ( StateManager.GetPlayerNumber (), true );
                    Dodge ( v3DirectionalVector );
                }


                // Must run after the jump and dodge handling. On the ground, its Idle/Walking
                // update overrides the Falling state that UnJump set earlier in this frame.
                UpdatePlayerMovement ( v3DirectionalVector );       // updates player movement
                
            }
        }
    }



    void UpdatePlayerMovement ( Vector3 projectionVector_ ) // Chracter movement controller
    {
        if ( StateManager.GetCurrentState () != PlayerStates.Dodging )      // Don't let the character walk while dodging
        {
            if ( InputManager.Instance.IsStickUsed ( InputNames.LeftStick, StateManager.GetPlayerNumber () ) )  // If player is trying to move
            {
                // Scaling by 60 * deltaTime makes the push frame-rate independent. At 60 fps the
                // factor is 1.
                rigidbody.AddForce ( new Vector3 ( projectionVector_.x * Stats_.AccelerationSpeed, 0,
                                                   projectionVector_.z * Stats_.AccelerationSpeed ) * 60 * Time.deltaTime );   // add force to acceleration
                if ( iIsSlowed < 0 )
                {
                    // Horizontal speed is capped at MoveSpeed * weight factor * stick length.
                    // Direction is kept and vertical speed is untouched. For example, MoveSpeed
                    // 10, factor 0.5 and stick 0.8 give a cap of 4.
                    if ( new Vector2 ( rigidbody.velocity.x, rigidbody.velocity.z ).magnitude >= Stats_.MoveSpeed * fBallWeightFactor * projectionVector_.magnitude )   // if player velocity has reached maximum
                    {
                        Vector2 newXZvelocity =
                            new Vector2 ( rigidbody.velocity.x, rigidbody.velocity.z )
                            .normalized;    // keeps the current direction of travel

                        rigidbody.velocity =
                            new Vector3 ( newXZvelocity.x * Stats_.MoveSpeed * fBallWeightFactor * projectionVector_.magnitude, rigidbody.velocity.y, newXZvelocity.y * Stats_.MoveSpeed * fBallWeightFactor * projectionVector_.magnitude );
                        // sets velocity directly
                    }
                }
                else
                {
                    // While slowed, a counter-force of 20/60 of the push is also applied, so the
                    // net push is two thirds and the cap below is halved.
                    rigidbody.AddForce ( -new Vector3 ( projectionVector_.x * Stats_.AccelerationSpeed, 0,
                                                        projectionVector_.z * Stats_.AccelerationSpeed ) * 20 * Time.deltaTime ); // force to wok in opposite direction
                    if ( new Vector2 ( rigidbody.velocity.x, rigidbody.velocity.z ).magnitude >= 0.5f * Stats_.MoveSpeed * fBallWeightFactor * projectionVector_.magnitude )    // as above, but with a speed decrease
                    {
                        Vector2 newXZvelocity =
                            new Vector2 ( rigidbody.velocity.x, rigidbody.velocity.z )
                            .normalized;

                        rigidbody.velocity =
                            new Vector3 ( newXZvelocity.x * Stats_.MoveSpeed * fBallWeightFactor * 0.5f * projectionVector_.magnitude, rigidbody.velocity.y, newXZvelocity.y * Stats_.MoveSpeed * fBallWeightFactor * 0.5f * projectionVector_.magnitude );
                    }
                }
            }
            else
            {   // if player character is not trying to move
                // Below the threshold, horizontal speed snaps to zero rather than letting the
                // opposing force keep acting.
                if ( new Vector2 ( rigidbody.velocity.x, rigidbody.velocity.z ).magnitude < Stats_.VelocityHaltThreshold )  // if player is slow enough
                {
                    rigidbody.velocity = new Vector3 ( 0, rigidbody.velocity.y, 0 );  // set velocity to zero
                }
                else
                {
                    // The velocity is normalised including its y part, so horizontal braking is
                    // weaker while falling or rising fast.
                    Vector3 NegativeVelocityVector =
                        -rigidbody.velocity.normalized *
                        Stats_.DecelerationSpeed;       // calculated negative velocity to decelerate to rest

                    rigidbody.AddForce ( new Vector3 ( NegativeVelocityVector.x, 0, NegativeVelocityVector.z ) *
                                         60 * Time.deltaTime );    // adds the decelerating forces.
                }
            }

            if ( StateManager.IsOnGround () )
            {
                // A speed of exactly 0.05 leaves the state unchanged.
                if ( StateManager.GetVelocity ().magnitude < 0.05f )
                    StateManager.UpdateState ( PlayerStates.Idle );
                else if ( StateManager.GetVelocity ().magnitude > 0.05f )
                    StateManager.UpdateState ( PlayerStates.Walking );
            }
            else
                StateManager.UpdateState ( PlayerStates.Falling );
        }
        else if ( iDodgeTimer > 1 )     // since we are dodging
        {
            float fDodgeSpeed = Stats_.DodgeSpeed * fBallWeightFactor;
            if ( fDodgeSpeed < 10 ) fDodgeSpeed = 10;

            StateManager.UpdateState ( PlayerStates.Dodging );
            // Speed falls off with the square of the remaining time. At 10 of 20 steps it is 0.25
            // of fDodgeSpeed. Direction comes from the current velocity, so a stationary body
            // stays stationary.
            Vector3 newVelocity
                = fDodgeSpeed
                * rigidbody.velocity.normalized
                * (Mathf.Pow ( iDodgeTimer, 2 ) / Mathf.Pow ( iMaxTimer, 2 ));   // curve equation

            if ( iIsSlowed < 0 )
            { // sets velocity
                rigidbody.velocity = new Vector3 ( newVelocity.x, rigidbody.velocity.y, newVelocity.z );
            }
            else
            {
                rigidbody.velocity = new Vector3 ( 0.5f * newVelocity.x, rigidbody.velocity.y, 0.5f * newVelocity.z );
            }

        }
    }

    /// <summary>
    /// Public so other scripts can jump with a power multiplier; Update uses 1.
    /// </summary>
    public void Jump ( float power_ )   // basic jumping. Power controlled with respect to power of item
    {
        StateManager.UpdateGroundState ( false );
        bStopJump = false;

        if ( onDodge != null ) // make sure the kid isn't dodging
            onDodge ( StateManager.GetPlayerNumber (), false );

        // For example, GravityStrength 20, AirTime 1, factor 1 and power 1 give 10. Any result
        // under 6 is raised to 6.
        float jumpVelocity = Stats_.GravityStrength * (Stats_.AirTime / 2) * fBallWeightFactor * power_;
        if ( jumpVelocity < 6 ) jumpVelocity = 6;

        if ( iIsSlowed < 0 )
            rigidbody.velocity =    // sets jumping velocity
                new Vector3 ( v3DirectionalVector.x * Stats_.MoveSpeed, jumpVelocity, v3DirectionalVector.z * Stats_.MoveSpeed );
        else
        {
            rigidbody.velocity =
                new Vector3 ( v3DirectionalVector.x * Stats_.MoveSpeed * 0.5f, jumpVelocity * 0.5f,
                              v3DirectionalVector.z * Stats_.MoveSpeed * 0.5f );
        }
        // When the jump comes without A held or pressed this frame, it is marked stopped at once.
        // ContinueJump then never re-boosts it.
        if ( !InputManager.Instance.IsButtonDown ( InputNames.A, StateManager.GetPlayerNumber () ) && !InputManager.Instance.IsButtonPressed ( InputNames.A, StateManager.GetPlayerNumber () ) )
            bStopJump = true;

        // Baseline for the JumpHeight limit in ContinueJump.
        fStartJumpHeight = transform.position.y;

        StateManager.UpdateState ( PlayerStates.Jumping );
        soundmanager.PlaySound(Sounds.Dodge, SoundType.SFX, false, -1);
    }
    
    /// <summary>
    /// fJumpTimer is only reset in UnJump. For the first 0.1 s nothing happens. Between 0.1 and 0.2
    /// s the jump velocity is re-applied. After 0.2 s the jump ends.
    /// </summary>
    void ContinueJump ()    // Should be called every frame, while player is in the air as long as they are holding the jump button.  jump higher the longer the button is held
    {
        fJumpTimer += Time.deltaTime;
        
        float traveledHeight = transform.position.y - fStartJumpHeight;
        if ( fJumpTimer > 0.2f )
        {
            UnJump ();
        }
        else if ( fJumpTimer > 0.1f )   // quick check to stop any unwanted jumping
        {
            // The re-boost needs the player above the start height and under JumpHeight. It
            // ignores the power passed to Jump.
            if ( transform.position.y > fStartJumpHeight && traveledHeight < Stats_.JumpHeight && !bStopJump )
            {
                float jumpVelocity = Stats_.GravityStrength * (Stats_.AirTime / 2) * fBallWeightFactor;
                if ( jumpVelocity < 6 ) jumpVelocity = 6;

                if ( iIsSlowed < 0 )
                    rigidbody.velocity =
                        new Vector3 ( v3DirectionalVector.x * Stats_.MoveSpeed, jumpVelocity, v3DirectionalVector.z * Stats_.MoveSpeed );
                else
                {
                    rigidbody.velocity =
                        new Vector3 ( v3DirectionalVector.x * Stats_.MoveSpeed * 0.5f, jumpVelocity * 0.5f,
                                      v3DirectionalVector.z * Stats_.MoveSpeed * 0.5f );
                }

                StateManager.UpdateState ( PlayerStates.Jumping );
            }
        }
    }

    void UnJump ()   // stops the player from jumping
    {
        fJumpTimer = 0;
        bStopJump = true;

        if ( onDodge != null ) // make sure the kid isn't dodging
            onDodge ( StateManager.GetPlayerNumber (), false );

        StateManager.UpdateState ( PlayerStates.Falling );
    }

    /// <summary>
    /// Horizontal speed toward a target is 40 and vertical is 15, both scaled by the normalised
    /// direction. A target straight below gives the same (0,-15,0) as no target.
    /// </summary>
    void Stomp()    // Insta-drops a player when they are in the air.  If they are close enough to an enemy player, they will dive towards them and ignore gravity until you hit them.
    {
        FindNearestTarget ();   // find closest target close together on your y axis

        if ( onDodge != null ) // make sure the kid isn't dodging
            onDodge ( StateManager.GetPlayerNumber (), false );

        if ( NearestTarget != null )
        {
            Vector3 vdirectionalVecter = NearestTarget.position - transform.position;

            rigidbody.velocity = new Vector3 ( vdirectionalVecter.normalized.x * 40, vdirectionalVecter.normalized.y * 15, vdirectionalVecter.normalized.z * 40 ); // sets velocity to target position

        }
        else
        {
            rigidbody.velocity = new Vector3 ( 0, -15, 0 );    // Drops player if no target is in the finding cone
        }
        StateManager.UpdateState ( PlayerStates.Falling );
    }


    /// <summary>
    /// Picks a target within 30 degrees of straight down, or within 50 degrees if it is also less
    /// than 90 degrees from forward. Among candidates, the smallest angle from down wins, not the
    /// shortest distance.
    /// </summary>
    void FindNearestTarget () // simple projection equation and trig to find closest target
    {
        NearestTarget = null;
        // Assumes exactly four players and that GetPlayerTransforms has finished.
        for ( int i = 0 ; i < 4 ; i++ )
        {
            Vector3 vEnemyVectorRelativeToSelf = playertransforms[i].position - transform.position;

            float fDownVectorAngle = Vector3.Angle ( vEnemyVectorRelativeToSelf,
                                                     -1* transform.up );

            if ( fDownVectorAngle < 30 || (fDownVectorAngle < 50 && Vector3.Angle ( transform.forward, vEnemyVectorRelativeToSelf ) < 90) )
            {
                if ( NearestTarget != null )
                {
                    Vector3 vTargetVectorRelativeToMe = NearestTarget.position - transform.position;

                    float ftargetVectorAngle = Vector3.Angle ( vTargetVectorRelativeToMe,
                                                               -1* transform.up );

                    if ( fDownVectorAngle < ftargetVectorAngle )
                    {
                        NearestTarget = playertransforms[i];
                    }
                }
                else
                {
                    NearestTarget = playertransforms[i];
                }
            }
        }
    }

    void Dodge ( Vector3 directionalVector_ )   // function to control dodging
    {
        // Runs 20 physics steps with a cooldown of 50, which is 0.4 s and 1 s at Unity's default
        // 0.02 s step. iMaxTimer keeps the start value for the falloff curve.
        iDodgeTimer = 20;
        iMaxTimer = iDodgeTimer;
        iDodgeCooldownTimer = 50;
        StateManager.UpdateState ( PlayerStates.Dodging );
        // With no stick input, the dodge goes along the horizontal part of facing.
        if ( directionalVector_.magnitude < 0.05 )
            directionalVector_ = new Vector3( transform.forward.x, 0, transform.forward.z );
        // The first dodge velocity ignores the ball weight factor. Later steps rescale along this
        // direction.
        rigidbody.velocity = Stats_.DodgeSpeed * directionalVector_;  // directly sets velocity in input direction

        soundmanager.PlaySound(Sounds.Woosh, SoundType.SFX, false, -1);

    }

    /// <summary>
    /// Velocity is zeroed whether the script is being turned on or off.
    /// </summary>
    public void SetActive ( bool bIsActive_ )   // sets movement script to be active or inactive, used when collecting balls
    {
        bIsActive = bIsActive_;
        rigidbody.velocity = Vector3.zero;
    }

    public void SlowDown () // slows player
    {
        iIsSlowed = 10;
    }
}
