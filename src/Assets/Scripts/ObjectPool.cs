/*
 * Hands out balls and particle systems. It reuses returned ones and otherwise instantiates the
 * prefab for the type, as a child of the pool at HidePosition. Balls are tracked as Ball records
 * whose Active flag marks them taken. RemoveBall only moves and freezes the object, so Active is
 * cleared by the caller. Particle systems go through a free list, which GetParticleSystem takes
 * from and RemoveParticleSystem adds to. Prefab and sprite arrays are indexed by the number of the
 * requested type.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour     // Pools of balls and particle systems, made from the scene's prefabs as they are needed
{
    [HideInInspector]
    public bool IsInitialized;

    public GameObject[] BallPrefabs;        // one a BallTypes, by its number (NoBall's left empty)
    public GameObject[] ParticlePrefabs;    // one a ParticleTypes, by its number
    public GameObject ConfettiPrefab;
    public Sprite[] AmmoSprites;            // one a BallTypes, by its number
    public Vector3 HidePosition = new Vector3 ( 0, -1000, 0 );

    private List<Ball> Balls = new List<Ball> ();
    private List<ParticleSystemController> FreeParticleSystems = new List<ParticleSystemController> ();

    void Start ()   // Arena started on its own
    {
        if ( !IsInitialized )
            Initialize ();
    }

    public void Initialize ()
    {
        IsInitialized = true;
    }

    public Ball GetBall ( BallTypes type_ )
    {
        foreach ( Ball ball in Balls )
        {
            // A new ball is made only when no inactive one of the type exists, so each type's pool
            // grows to the most balls in use at once.
            if ( !ball.Active && ball.GetBallType () == type_ )
                return ball;
        }

        // A new Ball starts with Active false: until something sets it, a later GetBall of the
        // same type returns this same ball.
        Ball newBall = new Ball ( CreateObject ( BallPrefabs[(int)type_] ), type_ );
        Balls.Add ( newBall );
        // SendMessage with default options logs an error if no component on the ball has
        // InitializeThisBall.
        newBall.BallObject.SendMessage ( "InitializeThisBall", newBall );   // the ball behaviour keeps its Ball
        return newBall;
    }

    public void RemoveBall ( GameObject ballObject_ )   // back in the pool: hidden, still and out of the physics
    {
        // Back under the pool, far below the arena at HidePosition.
        ballObject_.transform.parent = transform;
        ballObject_.transform.position = HidePosition;
        ballObject_.rigidbody.velocity = Vector3.zero;
        ballObject_.rigidbody.isKinematic = true;
        ballObject_.rigidbody.detectCollisions = false;
        // Kinematic, with collisions off and a trigger collider, the hidden ball neither moves nor
        // touches anything.
        ballObject_.collider.isTrigger = true;
    }

    public GameObject GetParticleSystem ( ParticleTypes type_ )
    {
        ParticleSystemController system = null;
        foreach ( ParticleSystemController free in FreeParticleSystems )
        {
            if ( free.GetSystemType () == type_ )
            {
                system = free;
                break;
            }
        }

        if ( system == null )
        {
            // New systems get their type and hide position recorded, so later lookups and
            // RemoveParticleSystem can use them.
            system = CreateObject ( ParticlePrefabs[(int)type_] ).GetComponent<ParticleSystemController> ();
            system.SetSystemType ( type_ );
            system.SetHidePosition ( HidePosition );
        }
        // For a newly made system that isn't in the list, List.Remove simply returns false.
        FreeParticleSystems.Remove ( system );
        system.Activate ();
        return system.gameObject;
    }

    public void RemoveParticleSystem ( GameObject system_ )
    {
        ParticleSystemController system = system_.GetComponent<ParticleSystemController> ();
        // A second return of the same system is ignored, so it can't sit in the free list twice
        // and go to two users.
        if ( FreeParticleSystems.Contains ( system ) )
            return;

        system.Deactivate ();
        system_.transform.position = system.GetHidePosition ();
        FreeParticleSystems.Add ( system );
    }

    public void CreateConfettiParticle ( Vector3 position_ )
    {
        // Confetti isn't pooled: each call instantiates a new copy and plays it at the position.
        GameObject confetti = CreateObject ( ConfettiPrefab );
        confetti.transform.position = position_;
        confetti.particleSystem.Play ();
    }

    public Sprite GetAmmoSpriteFromBallType ( BallTypes type_ )
    {
        return AmmoSprites[(int)type_];
    }

    GameObject CreateObject ( GameObject prefab_ )
    {
        GameObject newObject = Object.Instantiate ( prefab_, HidePosition, Quaternion.identity ) as GameObject;
        newObject.transform.parent = transform;
        return newObject;
    }
}
