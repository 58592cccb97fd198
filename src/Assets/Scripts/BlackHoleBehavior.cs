/*
 * Acts like the plain ball but turns into a timed black hole that pulls nearby players toward
 * itself. Start caches the pool, sound and event managers, the child "ParticleSystem" and four
 * players found by name. The black hole starts when a live ball hits a player or slows below 9
 * units/s while live. Update then drives it by timer. For the first 0.5 s the ball is dormant.
 * From 0.5 s to 5 s it emits particles, is live, and pulls every listed player within Range. After
 * 5 s it shuts down and goes dormant again. A player hit after the pull phase has run cancels the
 * black hole at once. Deactivating the ball resets all black-hole state.
 */
using UnityEngine;

public class BlackHoleBehavior : MonoBehaviour
{

    private BallEventManager EventManager;

    public ObjectPool opPool;

    private SoundManager SoundManager_;
    private bool bHasParticle;

    /// <summary>
    /// Range is the distance within which players are pulled, and Strength is the size of the force
    /// applied to each of them.
    /// </summary>
    public float Range = 5.0f;
    public float Strength = 100.0f;

    public Ball ThisBall;

    /// <summary>
    /// Filled once in Start from the object names Player1 to Player4; the pull loop walks this
    /// array.
    /// </summary>
    private GameObject[] listOfPlayers;
    private bool bBlackHoleActive;
    private ParticleSystem blackholeparticles;
    /// <summary>
    /// Seconds since the black-hole phase began. It only advances while bBlackHoleActive is true.
    /// It is reset to 0 only by a cancelling hit or by the ball becoming inactive, not when the
    /// phase ends after 5 s.
    /// </summary>
    private float timer;

    private Transform targetplayer;

    /// <summary>
    /// Set once the pull phase has run. While it is set, a player hit cancels the black hole
    /// instead of restarting it. It is cleared only when the ball becomes inactive.
    /// </summary>
    private bool bBlackHoleKilling;

    private GameObject particlesystem;

    // Use this for initialization
    void Start()
    {
        opPool = FindObjectOfType<ObjectPool>();
        SoundManager_ = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
        EventManager = GameObject.Find("LevelSettings").GetComponent<BallEventManager>();

        blackholeparticles = transform.FindChild("ParticleSystem").particleSystem;

        listOfPlayers = new GameObject[] { GameObject.Find("Player1"),
                                               GameObject.Find("Player2"),
                                               GameObject.Find("Player3"),
                                               GameObject.Find("Player4") };
    }

    void InitializeThisBall(Ball ball_)
    {
        ThisBall = ball_;
        transform.rigidbody.useGravity = true;
    }
	
    void OnCollisionEnter(Collision collision)
    {
        // Any collision clears the homing target used by Update.
        targetplayer = null;
        if (ThisBall.Active)
        {
            if (collision.gameObject.tag == "Ground" || collision.gameObject.tag == "Wall")
            {
                foreach (ContactPoint contact in collision.contacts)
                {
                    if (contact.otherCollider.gameObject.tag == "Wall")
                    {
                        rigidbody.velocity = Vector3.Reflect(rigidbody.velocity, contact.normal);
                        break; //eventually a normal between the two walls will be hit and the ball will get stuck, so this ensures it only gets hit once (the first contact will be an angle)
                    }
                }

                SoundManager_.PlaySound(Sounds.HitWall, SoundType.SFX, false, -1);
                if (collision.gameObject.tag == "Ground")
                {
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
                // Here a player can pick the ball up when it is not live, whereas the plain ball
                // tests InFlight.
                if (!ThisBall.Live)
                {
                    if (!collision.gameObject.transform.GetComponent<PlayerStateManager>().IsPlayerAmmoFull())
                    {
                        EventManager.SendPickupEvent(collision.gameObject.transform.GetComponent<PlayerStateManager>().GetPlayerNumber(), ThisBall.GetBallType());
                        ThisBall.Active = false;
                        opPool.RemoveBall(this.gameObject);
                        bHasParticle = false;
                    }
                }
                else
                {
                    SoundManager_.PlaySound(Sounds.HitPlayer, SoundType.SFX, false, -1);
                    EventManager.SendHitEvent(ThisBall.ShooterNumber, collision.gameObject.GetComponent<PlayerStateManager>().GetPlayerNumber());
                    // A hit on a player ends the live state and starts the black-hole timer from
                    // its current value.
                    ThisBall.Live = false;
                    bBlackHoleActive = true;

                    // If the pull phase has already run in this active cycle, the hit cancels the
                    // black hole: emission stops, the timer returns to 0, and a dormant particle
                    // is attached.
                    if (bBlackHoleKilling)
                    {
                        bBlackHoleActive = false;
                        blackholeparticles.emissionRate = 0;
                        timer = 0;
                        if (!bHasParticle)
                        {
                            particlesystem = opPool.GetParticleSystem(ParticleTypes.BallDormant);
                            particlesystem.GetComponent<ParticleSystemController>().SetTargetBallToFollow(ThisBall);
                            bHasParticle = true;
                        }
                    }
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (ThisBall.Active && other.gameObject.tag == "Player")
        {
            // Leaving a player's trigger volume makes the collider solid and arms the ball.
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
                if (ThisBall.Live)
                {
                    // Unlike the plain ball, slowing below 9 units/s while live does not clear
                    // Live. It starts the black hole instead, and the body is stopped unless it is
                    // kinematic.
                    if (rigidbody.velocity.magnitude < 9.0f)
                    {
                        bBlackHoleActive = true;
                        ThisBall.InFlight = false;
                        if (!rigidbody.isKinematic)
                        {
                            rigidbody.velocity = new Vector3();
                        }
                    }

                    if (targetplayer)
                    {
                        Vector3 targetvector = targetplayer.position - transform.position;
                        if (targetvector.magnitude < 15.0f)
                        {
                            // The turn rate is RotateSpeed times (15 − distance)/15, so a target 5
                            // units away gives two thirds of RotateSpeed. The speed is kept
                            // unchanged.
                            Vector3 newvelocity = Vector3.RotateTowards(rigidbody.velocity, targetvector, GlobalVariables.RotateSpeed * ((15.0f - targetvector.magnitude) / 15.0f), 0.0f);
                            rigidbody.velocity = newvelocity;
                        }
                    }

                    // While the ball is live its dormant particle goes back to the pool, so the
                    // dormant effect shows only when the ball is not live.
                    if (bHasParticle)
                    {
                        opPool.RemoveParticleSystem(particlesystem);
                        bHasParticle = false;
                    }
                }
                else
                {
                    rigidbody.AddForce(-rigidbody.velocity * Time.deltaTime);
                }

                if (bBlackHoleActive)
                {
                    // Phases are chosen on the timer value before this frame's increment. At timer
                    // 0.3 the ball is dormant, at 2.0 it pulls players, and at 5.2 it ends.
                    if (timer > 5)
                    {
                        // Once timer is past 5 it is not reset here. If the black hole is started
                        // again in the same active cycle, this branch ends it on the next frame.
                        bBlackHoleActive = false;
                        ThisBall.Live = false;
                        if (!bHasParticle)
                        {
                            particlesystem = opPool.GetParticleSystem(ParticleTypes.BallDormant);
                            particlesystem.GetComponent<ParticleSystemController>().SetTargetBallToFollow(ThisBall);
                            bHasParticle = true;
                        }
                        blackholeparticles.emissionRate = 0;
                    }
                    else if (timer > 0.5f)
                    {
                        blackholeparticles.emissionRate = 100;
                        ThisBall.Live = true;
                        // Recording that the pull phase ran makes the next player hit a
                        // cancellation.
                        bBlackHoleKilling = true;

                        foreach (GameObject player in listOfPlayers)
                        {
                            Vector3 playertoblackhole = player.transform.position - transform.position;
                            if (playertoblackhole.magnitude < Range)
                            {
                                // The force points from the player toward the ball. Its size is
                                // Strength·d/d, which equals Strength, so it does not depend on
                                // distance. With Range 5, a player 3 units away is pulled with
                                // force 100 and one 6 units away is not pulled.
                                player.rigidbody.AddForce(-playertoblackhole * Strength / (playertoblackhole.magnitude));
                            }
                        }
                    }
                    else
                    {
                        ThisBall.Live = false;
                        if (!bHasParticle)
                        {
                            particlesystem = opPool.GetParticleSystem(ParticleTypes.BallDormant);
                            particlesystem.GetComponent<ParticleSystemController>().SetTargetBallToFollow(ThisBall);
                            bHasParticle = true;
                        }
                    }
                    // The timer advances only while the black hole is active; while the game is
                    // paused it freezes along with the rest of Update.
                    timer += Time.deltaTime;
                }
            }
            else
            {
                // An inactive ball, for example one just picked up, clears every black-hole flag
                // and the timer, so its next use starts fresh.
                bBlackHoleActive = false;
                blackholeparticles.emissionRate = 0;
                timer = 0;
                bBlackHoleKilling = false;
            }
        }
    }

    /// <summary>
    /// Forwards to the shared Ball state.
    /// </summary>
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
