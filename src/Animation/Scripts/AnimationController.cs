using UnityEngine;

/// <summary>
/// Drives the Animator parameters of the child model from static gameplay events. Every handler
/// compares player numbers because each event reaches every player's controller.
/// </summary>
public class AnimationController : MonoBehaviour
{
    // Reference to player's state manager
    private PlayerStateManager StateManager;

    // Keeps references to character model, animation, and the character's model
    private Animator aCharacterAnimator;
    private Transform tModel;
    private bool bDead = false;
    [SerializeField]
    private bool bDodge = false;
    private bool bIsActive = true;

	// Use this for initialization
	void Start ()
	{
        // Get references
        StateManager = transform.GetComponent("PlayerStateManager") as PlayerStateManager;
        // The child must be named exactly "Kid"; if it is missing, tModel is null and the next
        // line throws.
        tModel = transform.FindChild("Kid");
        aCharacterAnimator = tModel.GetComponent<Animator>();

        // Set events from external scripts
        PlayerShooting.onCharge += TriggerCharge;
        PlayerShooting.onShoot += TriggerShoot;
        DeathManager.StartDeathAction += TriggerDeath;
        DeathManager.StartRespawnAction += TriggerRespawn;
        ScoreManager.OnEndGame += TriggerTaunt;
        PlayerMovement.onDodge += TriggerDodge;
        PlayerShooting.onDodge += TriggerDodge;
	}

    // Called once per frame
	private void Update ()
	{
        if (!GlobalVariables.IsGamePaused() && bIsActive){
        
            // Get current state of the character model, used for corrective coding
            AnimatorStateInfo tempAnimationState = aCharacterAnimator.GetCurrentAnimatorStateInfo(1);
        
            // Set the spine to be a directional point based on player's input
            float tempXStick = InputManager.Instance.GetStick(InputNames.LeftStick, StateManager.GetPlayerNumber()).x;
            float tempYStick = InputManager.Instance.GetStick(InputNames.LeftStick, StateManager.GetPlayerNumber()).y;
        
            // If not dodging, allow bat animation to change with left stick input
            if (!bDodge){
                aCharacterAnimator.SetFloat("DirX", tempXStick);
                aCharacterAnimator.SetFloat("DirY", tempYStick);
            }
        
            // Rotate the player's model to face the direction of the camera
            if (!bDead){
                // Only the camera's yaw is used, so the model stays upright whatever the camera
                // pitch is.
                tModel.rotation = Quaternion.Euler (new Vector3 (0, StateManager.GetCameraRotation().y, 0));
            }else{
                // While dead, and also while taunting, the model follows the player's own rotation
                // instead of the camera.
                tModel.rotation = StateManager.GetPlayerRotation();
            }
        
            // Return back to idle after shooting has progressed past a certain point
            if (tempAnimationState.nameHash == Animator.StringToHash("ArmsLayer.Idle")){
                aCharacterAnimator.SetBool("Shooting", false);
            }

            // Returns character model to a neutral pose when neither charging nor shooting
            if (!aCharacterAnimator.GetBool("Charging") && !aCharacterAnimator.GetBool("Shooting")){
                aCharacterAnimator.SetBool("ForceIdle", true);
            }else{
                aCharacterAnimator.SetBool("ForceIdle", false);
            }
        }
    }

    /* Externally triggers ============================================ */

    // Triggers character model to begin charging the ball (Event)
    private void TriggerCharge(int iPlayerNumber)
    {
        if (StateManager.GetPlayerNumber() == iPlayerNumber){
            aCharacterAnimator.SetBool("Charging", true);
        }
    }

    // Triggers character model to begin running shoot animation (Event)
    private void TriggerShoot(int iPlayerNumber)
    {
        if (StateManager.GetPlayerNumber() == iPlayerNumber){
            aCharacterAnimator.SetBool("Charging", false);
            aCharacterAnimator.SetBool("Shooting", true);
        }
    }

    // Triggers character model to die (Event)
    private void TriggerDeath(int iPlayerNumber)
    {
        if (StateManager.GetPlayerNumber() == iPlayerNumber){
            // Clearing Charging and Shooting here lets ForceIdle turn on again on the next frame.
            aCharacterAnimator.SetBool("Charging", false);
            aCharacterAnimator.SetBool("Shooting", false);
            aCharacterAnimator.SetBool("Death", true);
            bDead = true;
        }
    }

    // Called to switch of model to an aerial dodge
    private void TriggerDodge(int iPlayerNumber, bool dodging){
        // Two separate events feed this handler, so whichever fired last sets the dodge state.
        if (StateManager.GetPlayerNumber() == iPlayerNumber && dodging){
            bDodge = true;
            aCharacterAnimator.SetBool("Dodging", true);
        }
        if (StateManager.GetPlayerNumber() == iPlayerNumber && !dodging){
            bDodge = false;
            aCharacterAnimator.SetBool("Dodging", false);
        }
    }

    // Triggers when player respawn (Event)
    private void TriggerRespawn(int iPlayerNumber)
    {
        if (StateManager.GetPlayerNumber() == iPlayerNumber){
            aCharacterAnimator.SetBool("Death", false);
            // This only lasts until the next Update, which sets the camera yaw again now that
            // bDead is false.
            tModel.rotation = Quaternion.identity;
            bDead = false;
        }
    }

    // Called to switch character into broken idle state
    public void SetActive(bool bIsActive_){
        // While inactive, Update skips everything, so the Animator parameters and the rotation
        // keep their last values.
        bIsActive = bIsActive_;
    }

    // Called to switch character model into a winner/taunt animation (Event)
    public void TriggerTaunt(int iPlayerNumberWin)
    {
        if (StateManager.GetPlayerNumber () == iPlayerNumberWin) {
            // Setting bDead makes Update stop following the camera during the taunt.
            bDead = true;
            aCharacterAnimator.SetBool ("Taunt", true);
            aCharacterAnimator.SetFloat ("TauntRandom", GetRandomTaunt ());
        }
    }

    // Manual division of taunt into 4 parts
    public float GetRandomTaunt()
    {
        float random = 0.0f;
        // The integer overload excludes the maximum, so pick is 1 to 4. The result is one of 0,
        // 0.3333, 0.6666 or 1.0.
        int pick = Random.Range(1, 5);
        switch (pick)
        {
            case 1: 
                random = 0.0f; 
                break;
            case 2: 
                random = 0.3333f; 
                break;
            case 3: 
                random = 0.6666f; 
                break;
            case 4: 
                random = 1.0f; 
                break;
            case 5: 
                break;
        }
        return random;
    }

    // Called when element is destroyed
    private void OnDestroy()
    {
        // Must match the subscriptions in Start; otherwise the static events keep calling into a
        // destroyed object.
        PlayerShooting.onCharge -= TriggerCharge;
        PlayerShooting.onShoot -= TriggerShoot;
        DeathManager.StartDeathAction -= TriggerDeath;
        DeathManager.StartRespawnAction -= TriggerRespawn;
        ScoreManager.OnEndGame -= TriggerTaunt;
        PlayerMovement.onDodge -= TriggerDodge;
        PlayerShooting.onDodge -= TriggerDodge;
    }
}
