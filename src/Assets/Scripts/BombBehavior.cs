/*
 * Drives a bomb ball that explodes on its first collision while live. The explosion grows a child
 * sphere collider named "ExplosionCollider" and pushes each player listed by that collider's
 * StoreCollidedObjects component, once each. Start caches the pool, sound and event managers, the
 * child collider and its starting radius. OnCollisionEnter ignores portals and handles pickups,
 * then calls Explode. Update grows the radius every frame, applies the impulses and hit events,
 * and restores the radius when the explosion ends. Live bombs steer toward a target set by
 * SetTarget.
 */
using UnityEngine;

public class BombBehavior : MonoBehaviour {

    private BallEventManager EventManager;

    public ObjectPool opPool;
    private SoundManager SoundManager_;
    private bool bHasParticle;

    public Ball ThisBall;

    /// <summary>
    /// The child collider's radius at Start, restored after each explosion.
    /// </summary>
    private float StartingRadius;

    public float MaxExplosionSize = 6;
	private bool Exploding;

    private StoreCollidedObjects ChildColliderLogic;
    private SphereCollider childCollider;

    public float ExplosionForceMagnitude;
    public float ExplosionSpeed;

    private Transform targetplayer;

	// Use this for initialization
	void Start () {
        opPool = FindObjectOfType<ObjectPool>();
        SoundManager_ = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
        EventManager = GameObject.Find("LevelSettings").GetComponent<BallEventManager>();

        childCollider = transform.FindChild("ExplosionCollider").collider as SphereCollider;
        ChildColliderLogic = childCollider.GetComponent<StoreCollidedObjects>();

        // Read before any explosion can run, so it holds the collider's configured size.
        StartingRadius = childCollider.radius;
	}

    void InitializeThisBall(Ball ball_)
    {
        ThisBall = ball_;
        transform.rigidbody.useGravity = true;
    }	

    void OnCollisionEnter( Collision collision)
    {
        targetplayer = null;
        if (ThisBall.Active)
        {
            // Portal contacts are ignored entirely: no pickup and no explosion.
            if (collision.gameObject.CompareTag("Portal"))
            {
                return;
            }

            // A grounded bomb is picked up by a player with room for ammo. The return stops it
            // from also exploding on the same contact.
            if (!ThisBall.InFlight && collision.gameObject.tag == "Player")
            {
                if (!(collision.gameObject.transform.GetComponent<PlayerStateManager>().IsPlayerAmmoFull()))
                {
                    EventManager.SendPickupEvent(collision.gameObject.transform.GetComponent<PlayerStateManager>().GetPlayerNumber(), ThisBall.GetBallType());
                    ThisBall.Active = false;
                    opPool.RemoveBall(this.gameObject);
                    bHasParticle = false;
                    return;
                }
            }

            // Exploding stops a second collision from restarting an explosion that is already
            // under way.
            if (!Exploding && ThisBall.Live)
            {
                // Clearing the list drops players left over from the previous explosion. A
                // directly struck player is added straight away, so the next Update pushes them
                // even if the sphere has not reached them yet.
                ChildColliderLogic.CollidedPlayers.Clear();
                if (collision.gameObject.tag == "Player")
                {
                    ChildColliderLogic.CollidedPlayers.Add(new CollidedPlayer(collision.gameObject.GetComponent<PlayerStateManager>().GetPlayerNumber(), collision.gameObject.rigidbody));
                }

                Explode();
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Only the shooter leaving the trigger arms the bomb, unlike the other balls, which arm
        // when any player leaves.
        if (ThisBall.Active && other.gameObject.tag == "Player" &&
            other.gameObject.GetComponent<PlayerStateManager>().GetPlayerNumber() == ThisBall.ShooterNumber)
        {
            collider.isTrigger = false;
            ThisBall.Live = true;
        }
    }

    /// <summary>
    /// Places an explosion effect at the bomb and starts the expansion. Clearing InFlight means a
    /// later player contact is treated as a pickup.
    /// </summary>
    void Explode()
    {
        ParticleSystemController psc = opPool.GetParticleSystem(ParticleTypes.Explosion).GetComponent<ParticleSystemController>();
        psc.transform.position = transform.position;
        psc.ShouldExplode = true;

        ThisBall.InFlight = false;
        Exploding = true;
        ChildColliderLogic.Live = true;
    }

    //everything else has to happen in update so that the particle effects work
    void Update()
    {
        if (!GlobalVariables.IsGamePaused())
        {
            if (Exploding)
            {
                // Lerp moves a fixed fraction of the remaining gap each frame. From radius 0.5
                // toward 6 at ExplosionSpeed 0.1, it goes to 1.05, then 1.545, and so on. It only
                // approaches 6, hence the 0.2 tolerance below. The step is per frame, not scaled
                // by time.
                childCollider.radius = Mathf.Lerp(childCollider.radius, MaxExplosionSize, ExplosionSpeed);


                foreach (CollidedPlayer collidedPlayer in ChildColliderLogic.CollidedPlayers)
                {
                    // BlownUp makes sure each listed player gets one impulse and one hit event per
                    // explosion.
                    if (!collidedPlayer.BlownUp)
                    {
                        Vector3 dirvector = collidedPlayer.PlayerRigidbody.transform.position - transform.position;
                        collidedPlayer.PlayerRigidbody.AddForce(dirvector.normalized * ExplosionForceMagnitude, ForceMode.Impulse);
                        collidedPlayer.BlownUp = true;
                        EventManager.SendHitEvent(ThisBall.ShooterNumber, collidedPlayer.PlayerNumber);
                    }

                }

                // With MaxExplosionSize 6, the explosion ends once the radius reaches 5.8. The
                // collider shrinks back, the bomb goes dormant and the child stops collecting.
                if (childCollider.radius >= MaxExplosionSize - 0.2f)
                {
                    Exploding = false;
                    childCollider.radius = StartingRadius;

                    ThisBall.Live = false;
                    ThisBall.InFlight = false;

                    if (!rigidbody.isKinematic)
                    {
                        rigidbody.velocity = new Vector3();
                    }
                    if (!bHasParticle)
                    {
                        GameObject current = opPool.GetParticleSystem(ParticleTypes.BallDormant);
                        current.GetComponent<ParticleSystemController>().SetTargetBallToFollow(ThisBall);
                        bHasParticle = true;
                    }

                    ChildColliderLogic.Live = false;
                }
            }

            // The steering radius here is 20 rather than 15. This runs without an Active check,
            // and a bomb that is not live gets the same drag force as the other balls.
            if (ThisBall.Live)
            {
                if (targetplayer)
                {
                    Vector3 targetvector = targetplayer.position - transform.position;
                    if (targetvector.magnitude < 20.0f)
                    {
                        Vector3 newvelocity = Vector3.RotateTowards(rigidbody.velocity, targetvector, GlobalVariables.RotateSpeed * ((20.0f - targetvector.magnitude) / 20.0f), 0.0f);
                        rigidbody.velocity = newvelocity;
                    }
                }
            }
            else
            {
                rigidbody.AddForce(-rigidbody.velocity * Time.deltaTime);
            }
        }
    }

    public BallTypes GetBallType()
    {
        return ThisBall.GetBallType();
    }

    public void SetLive()
    {
        ThisBall.Live = true;
    }

    public void SetTarget(Transform enemytransform_)
    {
        targetplayer = enemytransform_;
    }
}
