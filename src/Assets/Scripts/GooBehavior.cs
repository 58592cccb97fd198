/*
 * Runs one goo ball from the ObjectPool. The pool sends InitializeThisBall with the shared Ball
 * record, and Start finds the pool, the SoundManager and the BallEventManager on LevelSettings.
 * Once it leaves a player's collider the ball is live; it rests on hitting ground or a wall, or
 * when its speed drops under 9. A ball in flight hits players, slowing them and reporting the hit,
 * while a resting ball becomes a pickup for a player whose ammo isn't full. While live, Update can
 * bend its path toward a target given by SetTarget.
 */
using UnityEngine;

public class GooBehavior : MonoBehaviour {

    private BallEventManager EventManager;

    public ObjectPool opPool;
    private SoundManager SoundManager_;
    private bool bHasParticle;

    public Ball ThisBall;

    private Transform targetplayer;

	// Use this for initialization
	void Start () {
        opPool = FindObjectOfType<ObjectPool>();
        SoundManager_ = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
        EventManager = GameObject.Find("LevelSettings").GetComponent<BallEventManager>();
	}

    void InitializeThisBall(Ball ball_)
    {
        ThisBall = ball_;
        // Gravity on, so thrown goo drops as it flies.
        transform.rigidbody.useGravity = true;
    }	

    void OnCollisionEnter( Collision collision)
    {
        // Every collision clears the steering target, so homing lasts only until the first
        // contact.
        targetplayer = null;
        if (ThisBall.Active)
        {
            if (collision.gameObject.tag == "Ground" || collision.gameObject.tag == "Wall")
            {
                SoundManager_.PlaySound(Sounds.HitWall, SoundType.SFX, false, -1);
                Rest(); // goo sticks where it lands, StickyGooGenerator leaves the splat
            }

            if (collision.gameObject.tag == "Player")
            {
                // A resting ball touched by a player is a pickup; a ball still in flight is a hit.
                if (!ThisBall.InFlight)
                {
                    if (!(collision.gameObject.transform.GetComponent<PlayerStateManager>().IsPlayerAmmoFull()))
                    {
                        EventManager.SendPickupEvent(collision.gameObject.transform.GetComponent<PlayerStateManager>().GetPlayerNumber(), ThisBall.GetBallType());
                        ThisBall.Active = false;
                        // RemoveBall hides it and turns off its physics. Clearing bHasParticle
                        // lets the next rest, after reuse, take a new dormant particle system.
                        opPool.RemoveBall(this.gameObject);
                        bHasParticle = false;
                    }
                }
                else
                {
                    SoundManager_.PlaySound(Sounds.HitPlayer, SoundType.SFX, false, -1);
                    collision.gameObject.GetComponent<PlayerMovement>().SlowDown();
                    EventManager.SendHitEvent(ThisBall.ShooterNumber, collision.gameObject.GetComponent<PlayerStateManager>().GetPlayerNumber());
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (ThisBall.Active && other.gameObject.tag == "Player")
        {
            // The ball leaves a player's collider as a trigger; from then on it collides solidly
            // and can hit.
            collider.isTrigger = false;
            ThisBall.Live = true;
        }
    }

    void Update()
    {
        if (!GlobalVariables.IsGamePaused())
        {
            if (ThisBall.Active && ThisBall.Live)
            {
                // Under 9 units per second a live ball counts as spent and rests, even without
                // touching anything.
                if (rigidbody.velocity.magnitude < 9.0f)
                {
                    Rest();
                }

                if (targetplayer)
                {
                    Vector3 targetvector = targetplayer.position - transform.position;
                    if (targetvector.magnitude < 15.0f)
                    {
                        // The turn grows as the ball nears, within 15 units. At 5 away it may turn
                        // 10/15 of RotateSpeed radians this frame; at 15 it may not turn at all. A
                        // magnitude change of 0 keeps the speed.
                        Vector3 newvelocity = Vector3.RotateTowards(rigidbody.velocity, targetvector, GlobalVariables.RotateSpeed * ((15.0f - targetvector.magnitude) / 15.0f), 0.0f);
                        rigidbody.velocity = newvelocity;
                    }
                }
            }
        }
    }

    void Rest()
    {
        ThisBall.Live = false;
        ThisBall.InFlight = false;
        // RemoveBall leaves pooled balls kinematic; velocity is only written on a body the physics
        // moves.
        if (!rigidbody.isKinematic)
        {
            rigidbody.velocity = new Vector3();
        }
        // One dormant particle system per stay out of the pool; the flag stops repeated rests from
        // taking more.
        if (!bHasParticle)
        {
            GameObject current = opPool.GetParticleSystem(ParticleTypes.BallDormant);
            current.GetComponent<ParticleSystemController>().SetTargetBallToFollow(ThisBall);
            bHasParticle = true;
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
