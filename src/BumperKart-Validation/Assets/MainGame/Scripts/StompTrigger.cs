/*
 * Detects stomps. A collider tagged Feet must enter this trigger while it is active, and the
 * static OnStomp event must have subscribers. Then it bounces the stomper, raises OnStomp with the
 * stomper's and the stomped player's numbers, and plays a crunch sound.
 */
using UnityEngine;

public class StompTrigger : MonoBehaviour 
{
    /// <summary>
    /// Holds the action that will be called when a player is stomped
    /// </summary>
    public delegate void StompAction(int StomperNumber, int StompedNumber);
    /// <summary>
    /// Static, so subscribers hear stomps from every StompTrigger instance.
    /// </summary>
    public static event StompAction OnStomp;
    private SoundManager SoundManager_;
    private bool bActive = true;
	// Use this for initialization
	void Start ()
    {
        this.gameObject.tag = "StompTrigger";
        SoundManager_ = GameObject.Find("GO_SoundManager").GetComponent<SoundManager>();
	} 
	
    public void SetActive(bool active_)
    {
        bActive = active_;
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Feet" && bActive)
        {
            if (OnStomp != null)
            {
                other.transform.parent.GetComponent<PlayerMovement>().Jump(0.8f);
                // The feet's parent is the stomper and this trigger's parent is the stomped
                // player; both must carry a PlayerStateManager.
                OnStomp(other.transform.parent.GetComponent<PlayerStateManager>().GetPlayerNumber(), transform.parent.transform.GetComponent<PlayerStateManager>().GetPlayerNumber());
                SoundManager_.PlaySound(Sounds.StompCrunch, SoundType.SFX, false, 1.0f);
            }
                
        }
    }
}
