using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Records each distinct player whose collider enters this trigger, once per player number.
/// </summary>
public class StoreCollidedObjects : MonoBehaviour 
{
    void Start()
    {
        Live = false;
        // A capacity of 4 is only the starting size, and the list grows if more players enter.
        CollidedPlayers = new List<CollidedPlayer>(4);
    }

    void OnTriggerEnter(Collider collider_)
    {
        // Only colliders whose own object carries a PlayerStateManager count. Colliders on child
        // objects are ignored.
        PlayerStateManager stateManager_ = collider_.GetComponent<PlayerStateManager>();
        if (stateManager_ != null)
        {
            //iterate through collided players to see if incoming player hasn't been added
            foreach (CollidedPlayer player_ in CollidedPlayers)
            {
                if(stateManager_.GetPlayerNumber() == player_.PlayerNumber)
                {
                    return;
                }
            }
            //if we make it to here then we know we need to add this player to the list
            CollidedPlayers.Add(new CollidedPlayer(stateManager_.GetPlayerNumber(), (stateManager_.rigidbody)));
        }        
    } 
    
	public List<CollidedPlayer> CollidedPlayers;
	public bool Live;
}

public class CollidedPlayer //additional container
{
    public int PlayerNumber;
    public Rigidbody PlayerRigidbody;
    /// <summary>
    /// BlownUp is not set by the constructor, so it starts false.
    /// </summary>
    public bool BlownUp;
    public CollidedPlayer(int playerNumber_, Rigidbody playerRigidbody_)
    {
        PlayerNumber = playerNumber_;
        PlayerRigidbody = playerRigidbody_;
    }
}
