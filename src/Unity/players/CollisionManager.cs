/*
 * Tracks whether the player stands on something it can jump from by comparing each contact normal
 * with a walkable angle, and pushes the body away from near-vertical surfaces. Collision callbacks
 * send every grounded change through SetGroundState, which reports it to the PlayerStateManager.
 * Leaving the current ground only ungrounds the player after a delay, and a new walkable contact
 * on entry cancels that delay.
 */
using UnityEngine;
using System.Collections;

public class CollisionManager : MonoBehaviour
{
    const float THRESHOLD = 0.5f;

    //---PLAYER STATS---//
    PlayerStats Stats_;

    //---COLLISION INFO---//
    bool bOnGround;                         //Is the character on anything that it can jump from
    Transform tranCurrentGround;            //What it's standing on (could be a platform, an asteroid, etc)

    //---COMPONENT---//
    PlayerStateManager StateManager;        //Communicates with the player state manager


    // Use this for initialization
    void Start () {
        InitializeVariables();
    }

    void InitializeVariables()
    {
        // StateManager must be assigned before the SetGroundState call below, because
        // SetGroundState forwards every change to it.
        StateManager = (PlayerStateManager)transform.GetComponent("PlayerStateManager");
        Stats_ = GameObject.Find("LevelSettings").GetComponent<PlayerStats>();

        SetGroundState(false);
    }

    void OnCollisionEnter(Collision collisionInfo_)
    {
        foreach (ContactPoint collisionPoint in collisionInfo_.contacts)
        {
            float fNormal = CalculateNormal(collisionPoint.normal);

            if (IsWalkable(fNormal))
            {
                // A walkable contact cancels any delayed ungrounding started in OnCollisionExit
                // before making this collider the current ground.
                StopCoroutine("LeftGround");
                SetGroundState(true, collisionPoint.otherCollider.transform);
            }
            else if (collisionPoint.otherCollider.transform == tranCurrentGround)
            {
                SetGroundState(false, collisionPoint.otherCollider.transform);
            }
            // Normals between 70 and 110 degrees from up (near-vertical walls) push the body out
            // along the normal: 0.3 of AccelerationSpeed on entry, the full value on every stay
            // step.
            if (Vector3.Angle(collisionPoint.normal, Vector3.up) > 70 && Vector3.Angle(collisionPoint.normal, Vector3.up) < 110)
            {
                rigidbody.AddForce(collisionPoint.normal * Stats_.AccelerationSpeed * 0.3f);
            }
        }
    }

    void OnCollisionStay(Collision collisionInfo_)
    {
        foreach (ContactPoint collisionPoint in collisionInfo_.contacts)
        {
            float fNormal = CalculateNormal(collisionPoint.normal);

            if (IsWalkable(fNormal))
            {
                SetGroundState(true, collisionPoint.otherCollider.transform);
            }
            else if (collisionPoint.otherCollider.transform == tranCurrentGround)
            {
                SetGroundState(false, collisionPoint.otherCollider.transform);
            }
            if (Vector3.Angle(collisionPoint.normal, Vector3.up) > 70 && Vector3.Angle(collisionPoint.normal, Vector3.up) < 110)
            {
                rigidbody.AddForce(collisionPoint.normal * Stats_.AccelerationSpeed * 1);
            }
        }
    }

    void OnCollisionExit(Collision collisionInfo_)
    {
        if (!bOnGround)
        {
            return;
        }
        if (collisionInfo_.transform == tranCurrentGround)
        {
            // The coroutine is started by name so that the string form of StopCoroutine in
            // OnCollisionEnter can cancel it.
            StartCoroutine("LeftGround");
        }
    }

    private IEnumerator LeftGround()
    {
        yield return new WaitForSeconds(Stats_.LateJumpTimer);
        SetGroundState(false);
    }

    bool IsWalkable(float fSurfaceNormal_)
    {
        // An angle above 179.5 loses 180, so a normal pointing straight down (180) counts as 0 and
        // is walkable. With WalkableAngle 45, an angle of 30 is walkable and 60 is not.
        float fCalcNormal = fSurfaceNormal_ > 179.5f ? fSurfaceNormal_ - 180 : fSurfaceNormal_;
        return fCalcNormal < Stats_.WalkableAngle;
    }

    float CalculateNormal(Vector3 v3SurfaceNormal_)
    {
        return Vector3.Angle(Vector3.up, v3SurfaceNormal_);
    }

    void SetGroundState(bool bNewGroundState_, Transform tranNewGround = null)
    {
        if (bNewGroundState_)
        {
            tranCurrentGround = tranNewGround;
        }
        else
        {
            // Leaving the ground always clears the stored transform, whatever was passed in.
            tranCurrentGround = null;
        }
        bOnGround = bNewGroundState_;

        StateManager.UpdateGroundState(bOnGround);
    }
}
