using UnityEngine;
using System.Collections;

/// <summary>
/// Handles charging, throwing and the ball inventory of one player.
/// </summary>
public class PlayerShooting : MonoBehaviour       // Class to handle player shooting
{
    [HideInInspector]
    public bool IsInitialized;
    private SoundManager SoundManager_;

    private ObjectPool opPool;

    private int iAmmoCount;
    private int iMaxAmmoCount = 10;

    private PlayerStateManager StateManager;

    private bool bCharging;
    private float fChargeTime;
    private GameObject goWeaponHand;
    private GameObject goBall;
    private GameObject goBarTexture;

    private bool bIsActive = true;
    private bool bShooting;
    private float fFullwidth = 256;        // full size of the charge/shooting bar
    /// <summary>
    /// One slot per ball. -1 marks an empty slot; any other value is a BallTypes value. The array
    /// is null until DelayInventoryInitialization runs.
    /// </summary>
    private int[] aAmmo;
    private bool NoAmmoUIOn;
    private float NoAmmoIconTimer;

    private BallTypes ballType_;

    private LevelStats LevelStats_;
    private PlayerStats Stats_;

    public delegate void StartChargeAction ( int iPlayerNumber );   // Delegate to control charging animation anbd any other charge events
    public static event StartChargeAction onCharge;

    public delegate void StartDodgeAction ( int iPlayerNumber, bool dodging );  // Delegate to control dodge events, mostly for animation
    public static event StartDodgeAction onDodge;

    public delegate void StartShootAction ( int iPlayerNumber );    // Delegate to control shooting events, mostly for animation
    public static event StartShootAction onShoot;


    void Start () // ran only during Object initiation
    {
        goBarTexture = GameObject.Find ( "DebugPowerBar" );
        // The event is static, so every player's instance receives every pickup. PickBall filters
        // by shooter. OnDestroy removes the handler.
        BallEventManager.OnPickUp += PickBall;  // creates PickBall event

        Stats_ = GameObject.Find ( "LevelSettings" ).GetComponent<PlayerStats> ();
        StateManager = this.transform.GetComponent ( "PlayerStateManager" ) as PlayerStateManager;
        bShooting = false;
        bCharging = false;
        // Charging starts from 0.2 rather than 0, and each shot or drop resets it to the same
        // value.
        fChargeTime = 0.2f;
        goBarTexture.guiTexture.pixelInset = new Rect ( -250, -200, 0, 30 );
        goWeaponHand = gameObject.transform.Find ( "Kid/Base/Hips/Spine/Chest/RightShoulder/RightUpperArm/RightForeArm/RightHand/RightMiddleProximal/RightMiddleIntermediate" ).gameObject;
        goBall = null;

        opPool = GameObject.Find ( "LevelSettings" ).GetComponent<ObjectPool> ();

        LevelStats_ = GameObject.Find ( "LevelSettings" ).GetComponent<LevelStats> ();

        // Kept inactive until the inventory exists, so Update never reads a null aAmmo.
        bIsActive = false;
        StartCoroutine ( DelayInventoryInitialization () ); // coroutine to continue initialization, with a wait command, so other end objects may finish instantiating first

        SoundManager_ = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();

        NoAmmoIconTimer = 0;
    }

    IEnumerator DelayInventoryInitialization ()
    {
        while ( !opPool.IsInitialized )
            yield return null;

        aAmmo = new int[iMaxAmmoCount];     // max number of balls the player can hold

        for ( int i = 0 ; i < aAmmo.Length ; i++ )   // initialize all cells to -1 to represent empty cell
            aAmmo[i] = -1;

        // Player numbers are 1-based. Starting entry i fills slot i, so a list longer than 10
        // overruns aAmmo. NoBall entries leave a -1 gap.
        for ( int i = 0 ; i < LevelStats_.StartingInventories[StateManager.GetPlayerNumber () - 1].Length ; i++ )
        {
            if ( LevelStats_.StartingInventories[StateManager.GetPlayerNumber () - 1][i] == BallTypes.NoBall )
                continue;

            aAmmo[i] = (int)LevelStats_.StartingInventories[StateManager.GetPlayerNumber () - 1][i];
            iAmmoCount++;
        }
        // Set last, after aAmmo is filled, because GetAmmoCount and Update rely on these flags.
        bIsActive = true;
        IsInitialized = true;

    }

    void ShotTheTarget ()   // called when player has finished shooting / charging
    {
        PlayShootSound();
        LaunchProjectile ();
        goBarTexture.guiTexture.pixelInset = new Rect ( -250, -200, 0, 30 );    // reset the charge bar
        bShooting = false;
        StateManager.UpdateState ( PlayerStates.Idle );
    }
  
    void LaunchProjectile () // physics equation to find velocity to travel to target
    {

        // Charge fraction times BallPower. For example, BallPower 50, MaxChargeTime 1 and charge
        // 0.6 give 30, and the launch speed is sqrt(60), about 7.75. The charge can exceed
        // MaxChargeTime by one frame's deltaTime.
        float fTargetDistance =             // max distance the ball can be thrown
            Stats_.BallPower * (fChargeTime / Stats_.MaxChargeTime);

        // Detached before being placed in world space, so the hand no longer carries it.
        goBall.transform.parent = null;     // remove ball from object pull
        goBall.gameObject.rigidbody.isKinematic = false;    // kinematics off
        goBall.gameObject.rigidbody.detectCollisions = true;    // detect collsions on
        goBall.gameObject.rigidbody.useGravity = true;     // gravity on
        goBall.gameObject.collider.isTrigger = false;       // depend of collisions

        // Offsets forward and right by 0.4 times the average scale length of player and ball, and
        // up by half the player's scale length.
        goBall.gameObject.transform.position = this.transform.position + this.transform.forward * 0.4f * (this.transform.lossyScale.magnitude * 0.5f + goBall.transform.lossyScale.magnitude * 0.5f) +
                                                                         this.transform.right * 0.4f * (this.transform.lossyScale.magnitude * 0.5f + goBall.transform.lossyScale.magnitude * 0.5f) +
                                                                         this.transform.up * (this.transform.lossyScale.magnitude * 0.5f);  // sets the ball to be infront of the player, beside the player, and above the player
        // Aimed at the target point from the ball's new position, not from the hand.
        goBall.rigidbody.velocity = Mathf.Sqrt ( 2 * fTargetDistance ) * (StateManager.GetTargetPoint () - goBall.transform.position).normalized;

        // Only the first matching behaviour gets a target and is set live. A ball with none of
        // these types is thrown without either.
        if ( goBall.gameObject.GetComponent<BallBehavior> () )
        {
            goBall.gameObject.GetComponent<BallBehavior> ().SetTarget ( StateManager.GetEnemyPlayer () );   // target ball
            goBall.gameObject.GetComponent<BallBehavior> ().SetLive ();     // set ball to be live / not able to be picked up
        }
        else if ( goBall.gameObject.GetComponent<BombBehavior> () )
        {
            goBall.gameObject.GetComponent<BombBehavior> ().SetTarget ( StateManager.GetEnemyPlayer () );
            goBall.gameObject.GetComponent<BombBehavior> ().SetLive ();
        }
        else if ( goBall.gameObject.GetComponent<GooBehavior> () )
        {
            goBall.gameObject.GetComponent<GooBehavior> ().SetTarget ( StateManager.GetEnemyPlayer () );
            goBall.gameObject.GetComponent<GooBehavior> ().SetLive ();
        }
        else if ( goBall.gameObject.GetComponent<BlackHoleBehavior> () )
        {
            goBall.gameObject.GetComponent<BlackHoleBehavior> ().SetTarget ( StateManager.GetEnemyPlayer () );
            goBall.gameObject.GetComponent<BlackHoleBehavior> ().SetLive ();
        }
        else if ( goBall.gameObject.GetComponent<BouncyBehavior> () )
        {
            goBall.gameObject.GetComponent<BouncyBehavior> ().SetTarget ( StateManager.GetEnemyPlayer () );
            goBall.gameObject.GetComponent<BouncyBehavior> ().SetLive ();
        }
        fChargeTime = 0.2f; // reset charge bar
    }

    void Update () // runs every frame, while object is instantiated
    {
        if ( !GlobalVariables.IsGamePaused () && bIsActive ) // see if game is paused, and player is active to control script
        {
            // The ball leaves the inventory at the moment of the press (createBall calls
            // TakeBall), not at release.
            if ( !bCharging && InputManager.Instance.IsButtonPressed ( InputNames.RB, StateManager.GetPlayerNumber () ) && !bShooting )   // if player player has pressed shoot
            {
                if ( CheckAmmo () > 0 )
                {
                    bCharging = true;
                    StateManager.UpdateState ( PlayerStates.StartCharge );
                    if ( onCharge != null )
                    {
                        // Listeners are only told the dodge ended when something also listens to
                        // onCharge.
                        if ( onDodge != null ) // make sure the kid isn't dodging
                            onDodge ( StateManager.GetPlayerNumber (), false );
                        onCharge ( StateManager.GetPlayerNumber () );
                    }
                    goBall = createBall ();  // starts the charge process and creates a ball, to be attached to the player's hand
                }
                else    // start no ammo UI timer
                {
                    // Stopping first restarts the icon timer on repeated presses. Stopping by name
                    // works because the coroutine is started by name.
                    StopCoroutine ( "OutOfAmmo" );
                    StartCoroutine ( "OutOfAmmo" );
                }
            }

            if ( bCharging && InputManager.Instance.IsButtonDown ( InputNames.RB, StateManager.GetPlayerNumber () ) )  // if player is cahrging, and has not released shoot
            {
                UnityEngine.Debug.DrawLine ( StateManager.GetTargetPoint (), goWeaponHand.transform.position, Color.cyan );  // draw debug line to where the ball will land
                if ( fChargeTime < Stats_.MaxChargeTime )   // if the current charge time has not exceeded the max charge time
                {
                    fChargeTime += Time.deltaTime;  // add time to the charge time
                    // The bar width grows in proportion to charge. For example, 0.2 of a
                    // MaxChargeTime of 1 gives 51.2 of 256 pixels.
                    float fDis = (fChargeTime * fFullwidth / Stats_.MaxChargeTime);   // charge bar calculation
                    goBarTexture.guiTexture.pixelInset = new Rect ( -250, -200, fDis, 30 );  // update the charge bar Texture
                }

                StateManager.UpdateState ( PlayerStates.Charging );

            }

            if ( InputManager.Instance.IsButtonReleased ( InputNames.RB, StateManager.GetPlayerNumber () ) && bCharging )   // as the player releases the shoot button
            {
                bCharging = false;
                // bShooting is true only during ShotTheTarget, which clears it and sets Idle in
                // the same frame.
                bShooting = true;
                StateManager.UpdateState ( PlayerStates.Shooting );
                if ( onShoot != null )
                {
                    if ( onDodge != null ) // make sure the kid isn't dodging
                        onDodge ( StateManager.GetPlayerNumber (), false );
                    onShoot ( StateManager.GetPlayerNumber () );
                }

                ShotTheTarget ();   // shoot the thing
            }
        }
    }

    IEnumerator OutOfAmmo ()
    {
        SoundManager_.PlaySound(Sounds.OutOfAmmo, SoundType.SFX, false, -1);
        Stats_.SetCrosshairSprite ( PlayerStats.CrosshairType.NoAmmo, StateManager.GetPlayerNumber () );
        yield return new WaitForSeconds ( Stats_.NoAmmoIconTime );
        Stats_.SetCrosshairSprite ( PlayerStats.CrosshairType.Normal, StateManager.GetPlayerNumber () );
    }

    void PlayShootSound()
    {
        SoundManager_.PlaySound(Sounds.Shoot, SoundType.SFX, false, -1);
    }

    // Picking up a ball is a delegate, listed in BallEventManager
    // All balls have access to the PickBall command, which will send the parameters here.  No other player script can call this
    public void PickBall ( int Shooter, BallTypes BallType )    
    {
        // Pickups for another shooter, or while the count is at the maximum, are ignored without
        // sound.
        if ( Shooter == StateManager.GetPlayerNumber () && iAmmoCount < iMaxAmmoCount )  // if they are the intended shooter
        {
            SoundManager_.PlaySound(Sounds.BallPickup, SoundType.SFX, false, -1);
            // iAmmoCount gates pickups and must stay in step with the filled slots. CheckAmmo
            // recounts the slots themselves.
            iAmmoCount++;
            // Starting from empty, ball A goes to slot 9 and ball B to slot 8. TakeBall then
            // returns B first.
            for ( int i = aAmmo.Length-1 ; i >= 0 ; i-- )   // loop backwards to fill the array backwards, for convenience with the UI
            {
                if ( aAmmo[i] == -1 )   // find a empty cell
                {
                    aAmmo[i] = (int)BallType;   // set the cell to the ball
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Returns NoBall when every slot is empty.
    /// </summary>
    public BallTypes TakeBall ()
    {
        BallTypes returnValue = BallTypes.NoBall;
        iAmmoCount--;
        for ( int i = 0 ; i < aAmmo.Length ; i++ )  // take the front of the array
        {
            if ( aAmmo[i] != -1 )
            {
                returnValue = (BallTypes)aAmmo[i];
                aAmmo[i] = -1;
                return returnValue;
            }
        }
        ballType_ = returnValue;
        return returnValue;
    }

    GameObject createBall ()    // function to create ball
    {
        Ball newball = opPool.GetBall ( TakeBall () );
        newball.ShooterNumber = StateManager.GetPlayerNumber ();
        newball.Active = true;
        newball.InFlight = true;


        // The offset is taken in world space before parenting. The two nudges after it make a net
        // shift of about -0.15 right, -0.2 forward and -0.1 up along the hand's axes.
        newball.BallObject.transform.position = goWeaponHand.transform.position - goWeaponHand.transform.forward * 0.5f - goWeaponHand.transform.up * 0.1f - goWeaponHand.transform.right * 0.2f;
        // Parented so the held ball follows the hand. While held it is kinematic, a trigger, not
        // live and not colliding.
        newball.BallObject.transform.parent = goWeaponHand.transform;
        newball.BallObject.transform.position += goWeaponHand.transform.right.normalized * 0.05f;
        newball.BallObject.transform.position += goWeaponHand.transform.forward.normalized * 0.3f;
        newball.BallObject.collider.isTrigger = true;
        newball.Live = false;
        newball.BallObject.rigidbody.isKinematic = true;
        newball.BallObject.rigidbody.detectCollisions = false;
        return newball.BallObject;
    }

    /// <summary>
    /// Returns 0 before initialization, since aAmmo does not exist yet.
    /// </summary>
    public int GetAmmoCount ()  // Get function to other scripts that one wants to check the shooting data of another shooter
    {
        if ( !IsInitialized )
            return 0;
        return CheckAmmo ();
    }

    public bool IsAmmoFull ()
    {
        if ( CheckAmmo () == iMaxAmmoCount )
            return true;
        return false;
    }

    /// <summary>
    /// Turning the script off also clears the charging and shooting flags.
    /// </summary>
    public void SetActive ( bool bIsActive_ )   // to control logic of shooting script.  Useful so players can't do stuff while paused, or pick up balls
    {
        bIsActive = bIsActive_;
        if ( !bIsActive_ )
        {
            SetCharging ( false );
            SetShooting ( false );
        }
    }

    int CheckAmmo ()    // function to count how many balls are left in the pool
    {
        int count = 0;
        for ( int i = 0 ; i < aAmmo.Length ; i++ )
        {
            if ( aAmmo[i] != -1 )
                count++;
        }
        return count;
    }

    void DebugAmmo () // function to list the ammo slots as text
    {
        string show = string.Empty;
        for ( int i = 0 ; i < aAmmo.Length ; i++ )
            show += aAmmo[i] + ",";
    }

    // Get and Set functions used for testing collects, as well as to check to understand states
    public bool Charging () { return bCharging; }

    public void SetCharging ( bool value_ ) { bCharging = value_; }

    public void SetShooting ( bool value_ ) { bShooting = value_; }

    void OnDestroy () { BallEventManager.OnPickUp -= PickBall; }    // cleanup

    /// <summary>
    /// Acts only while charging. The ball in hand is released with a small upward velocity and set
    /// live instead of thrown.
    /// </summary>
    public void DropTheBall ()  // function that is call if StateManager cancels player movement
    {
        if(bCharging)
        {
            goBall.transform.parent = null;     // remove ball from object pull
            goBall.gameObject.rigidbody.isKinematic = false;    // kinematics off
            goBall.gameObject.rigidbody.detectCollisions = true;    // detect collsions on
            goBall.gameObject.rigidbody.useGravity = true;     // gravity on
            goBall.gameObject.collider.isTrigger = false;       // depend of collisions

            goBall.rigidbody.velocity = new Vector3 ( 0, 1, 0 );

            fChargeTime = 0.2f; // reset charge bar

            if ( goBall.gameObject.GetComponent<BallBehavior>() )
            {
                goBall.gameObject.GetComponent<BallBehavior>().SetTarget ( StateManager.GetEnemyPlayer() );   // target ball
                goBall.gameObject.GetComponent<BallBehavior>().SetLive ();     // set ball to be live / not able to be picked up
            }
            else if ( goBall.gameObject.GetComponent<BombBehavior>() )
            {
                goBall.gameObject.GetComponent<BombBehavior>().SetTarget ( StateManager.GetEnemyPlayer() );
                goBall.gameObject.GetComponent<BombBehavior>().SetLive ();
            }
            else if ( goBall.gameObject.GetComponent<GooBehavior>() )
            {
                goBall.gameObject.GetComponent<GooBehavior>().SetTarget ( StateManager.GetEnemyPlayer() );
                goBall.gameObject.GetComponent<GooBehavior>().SetLive ();
            }
            else if ( goBall.gameObject.GetComponent<BlackHoleBehavior>() )
            {
                goBall.gameObject.GetComponent<BlackHoleBehavior>().SetTarget ( StateManager.GetEnemyPlayer() );
                goBall.gameObject.GetComponent<BlackHoleBehavior>().SetLive ();
            }
            else if ( goBall.gameObject.GetComponent<BouncyBehavior>() )
            {
                goBall.gameObject.GetComponent<BouncyBehavior>().SetTarget ( StateManager.GetEnemyPlayer() );
                goBall.gameObject.GetComponent<BouncyBehavior>().SetLive ();
            }

        }
    }
}
