using UnityEngine;

public class Ball    // A ball of the ObjectPool, shared by its behaviour, the shooter and the particle systems
{
    public GameObject BallObject;
    public bool Active;     // out of the pool: in a hand or in the arena
    public bool InFlight;   // thrown and not yet come to rest
    public bool Live;       // can hit a player
    public int ShooterNumber;

    private BallTypes BallType;

    public Ball ( GameObject ballObject_, BallTypes ballType_ )
    {
        BallObject = ballObject_;
        BallType = ballType_;
    }

    public BallTypes GetBallType ()
    {
        return BallType;
    }
}
