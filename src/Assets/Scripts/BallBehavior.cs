/*
 * Runs a thrown ball's collisions and per-frame motion through flags on a shared Ball object
 * (Active, Live, InFlight), which other code also reads and sets. Start finds the object pool, the
 * sound manager and the ball event manager by type, tag and object name. InitializeThisBall
 * supplies the Ball that every handler below reads. Collisions bounce the ball off walls and other
 * balls and end its live state on the ground. A player contact either turns the ball into ammo or
 * reports a hit, decided by InFlight. Update stops a ball that has slowed down and steers a live
 * ball toward the target given to SetTarget.
 */
using UnityEngine;

public class BallBehavior : MonoBehaviour {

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

    /// <summary>
    /// Binds the shared Ball state that the collision, trigger and Update handlers all read, and
    /// turns gravity on for the body.
    /// </summary>
    void InitializeThisBall(Ball ball_)
    {
        ThisBall = ball_;
        transform.rigidbody.useGravity = true;
    }	

    void OnCollisionEnter( Collision collision)
    {
        // Any collision clears the homing target, so steering in Update stops after the first
        // contact until SetTarget is called again.
        targetplayer = null;
        if (ThisBall.Active)
        {
            if (collision.gameObject.tag == "Ground" || collision.gameObject.tag == "Wall")
            {
                foreach (ContactPoint contact in collision.contacts)
                {
                    if (contact.otherCollider.gameObject.tag == "Wall")
                    {
                        // Reflect mirrors velocity about the contact normal: moving (10,0,0) into
                        // a wall whose normal is (-1,0,0) gives (-10,0,0). Only wall contacts
                        // reflect; a ground contact only plays the sound below.
                        rigidbody.velocity = Vector3.Reflect(rigidbody.velocity, contact.normal);
                        break; //eventually a normal between the two walls will be hit and the ball will get stuck, so this ensures it only gets hit once (the first contact will be an angle)
                    }
                }

                 SoundManager_.PlaySound(Sounds.HitWall, SoundType.SFX, false, -1);
                 if (collision.gameObject.tag == "Ground")
                 {
                    // Touching the ground ends the live state, so Update stops steering the ball.
                    ThisBall.Live = false;
                 }
            }

            if (collision.gameObject.tag == "Ball")
            {
                foreach (ContactPoint contact in collision.contacts)
                {
                    if (contact.otherCollider.gameObject.tag == "Ball")
                    {
                        rigidbody.velocity = Vector3.Reflect(rigidbody.velocity, contact.normal);
                        break; //eventually a normal between the two walls will be hit and the ball will get stuck, so this ensures it only gets hit once (the first contact will be an angle)
                    }
                }
            }

            if (collision.gameObject.tag == "Player")
            {
                // A ball that is no longer in flight can be picked up; one still in flight counts
                // as a hit on the player.
                if (!ThisBall.InFlight)
                {
                    // If the player's ammo is full, nothing happens and the ball stays in play.
                    if (!(collision.gameObject.transform.GetComponent<PlayerStateManager>().IsPlayerAmmoFull()))
                    {
                        EventManager.SendPickupEvent(collision.gameObject.transform.GetComponent<PlayerStateManager>().GetPlayerNumber(), ThisBall.GetBallType());
                        // Active is cleared before the ball goes back to the pool, so this
                        // component's handlers ignore it from then on. bHasParticle is reset so
                        // the next use can attach a fresh dormant particle.
                        ThisBall.Active = false;
                        opPool.RemoveBall(this.gameObject);
                        bHasParticle = false;
                    }
                }
                else
                {
                    SoundManager_.PlaySound(Sounds.HitPlayer, SoundType.SFX, false, -1);
                    EventManager.SendHitEvent(ThisBall.ShooterNumber, collision.gameObject.GetComponent<PlayerStateManager>().GetPlayerNumber());
                }
            }
        }
    }

    /// <summary>
    /// When the ball leaves a player's trigger volume, its collider turns solid and the ball is
    /// marked live.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (ThisBall.Active && other.gameObject.tag == "Player")
        {
            collider.isTrigger = false;
            ThisBall.Live = true;
        }
    }

    //everything else has to happen in update so that the particle effects work
    void Update()
    {
        if (!GlobalVariables.IsGamePaused())
        {
            if (ThisBall.Active)
            {
                // The slow-down check and steering run when the ball is live, or when it is in
                // flight and moved by physics rather than kinematic.
                if (ThisBall.Live || (ThisBall.InFlight && !rigidbody.isKinematic))
                {
                    // Below 9 units/s the ball goes dormant. Its flags are cleared and its
                    // velocity is zeroed unless the body is kinematic. One dormant particle system
                    // is attached to follow it, and bHasParticle keeps that to one per pickup
                    // cycle.
                    if (rigidbody.velocity.magnitude < 9.0f)
                    {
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
                    }

                    if (targetplayer)
                    {
                        Vector3 targetvector = targetplayer.position - transform.position;
                        if (targetvector.magnitude < 15.0f)
                        {
                            // The turn rate grows linearly as the target gets closer. At distance
                            // 15 the factor is 0, at 7.5 it is half of RotateSpeed, and near 0 it
                            // is the full RotateSpeed. A magnitude delta of 0 keeps the speed
                            // unchanged.
                            Vector3 newvelocity = Vector3.RotateTowards(rigidbody.velocity, targetvector, GlobalVariables.RotateSpeed * ((15.0f - targetvector.magnitude) / 15.0f), 0.0f);
                            rigidbody.velocity = newvelocity;
                        }
                    }
                }
                else
                {
                    // A ball that is not live or in flight gets a drag-like force against its
                    // velocity, scaled by the frame time.
                    rigidbody.AddForce(-rigidbody.velocity * Time.deltaTime);
                }
            }


            // This check sits outside the Active test. Between 9 and 10 units/s neither threshold
            // fires, so the ball keeps its current state, which gives a small hysteresis band.
            if (rigidbody.velocity.magnitude > 10f)
            {
                ThisBall.Live = true;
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
