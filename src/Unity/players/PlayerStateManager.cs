/*
 * Holds one player's shared state for other components to read. The movement state and ground flag
 * are written in from outside, and the other getters pass through to the shooting component, the
 * rigidbody, the transform and the player's camera. Awake finds the sibling components and a
 * StompTrigger among the children, then hands the camera this transform, this manager and the
 * player number. Die and Respawn switch the four components off and on together. Respawn also
 * moves the player, stops its rigidbody and resets the state to Idle.
 */
using UnityEngine;

public class PlayerStateManager : MonoBehaviour
{
    //---PLAYER---//
    public int PlayerNumber;                //Set in the scene: 1 to 4
    public CameraController PlayerCamera;   //The camera of this player's quarter of the screen

    PlayerStates CurrentState;
    bool bOnGround;

    //---COMPONENTS---//
    PlayerShooting Shooting;
    PlayerMovement Movement;
    AnimationController Animations;
    StompTrigger Stomp;

    void Awake()
    {
        Shooting = GetComponent<PlayerShooting>();
        Movement = GetComponent<PlayerMovement>();
        Animations = GetComponent<AnimationController>();
        Stomp = GetComponentInChildren<StompTrigger>();

        PlayerCamera.Initialize(transform, this, PlayerNumber);
    }

    public int GetPlayerNumber()
    {
        return PlayerNumber;
    }

    public void UpdateState(PlayerStates newState_)
    {
        CurrentState = newState_;
    }

    public PlayerStates GetCurrentState()
    {
        return CurrentState;
    }

    public void UpdateGroundState(bool bOnGround_)
    {
        bOnGround = bOnGround_;
    }

    public bool IsOnGround()
    {
        return bOnGround;
    }

    public bool IsCharging()
    {
        return Shooting.Charging();
    }

    public bool IsPlayerAmmoFull()
    {
        return Shooting.IsAmmoFull();
    }

    public Vector3 GetVelocity()
    {
        return rigidbody.velocity;
    }

    public Vector3 GetCameraRotation()
    {
        return PlayerCamera.GetRotation();
    }

    public Quaternion GetPlayerRotation()
    {
        return transform.rotation;
    }

    public Vector3 GetTargetPoint()
    {
        return PlayerCamera.GetTargetPoint();
    }

    public Transform GetEnemyPlayer()
    {
        return PlayerCamera.GetEnemyPlayer();
    }

    //Called by DeathManager: the player stops until it respawns
    public void Die()
    {
        Shooting.DropTheBall();
        SetActive(false);
    }

    public void Respawn(Vector3 position_)
    {
        transform.position = position_;
        // Die leaves the rigidbody untouched, so without this the velocity from before death would
        // carry over.
        rigidbody.velocity = Vector3.zero;
        UpdateState(PlayerStates.Idle);
        SetActive(true);
    }

    void SetActive(bool bIsActive_)
    {
        Shooting.SetActive(bIsActive_);
        Movement.SetActive(bIsActive_);
        Animations.SetActive(bIsActive_);
        Stomp.SetActive(bIsActive_);
    }
}
