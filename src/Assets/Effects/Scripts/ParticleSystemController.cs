/*
 * Runs a pooled particle effect that decides on each unpaused frame, by its type, whether it has
 * finished, and then returns itself to the object pool. Trail and dormant effects follow their
 * ball. Stomp, portal and hit effects end once the system stops. Explosions wait until a caller
 * sets ShouldExplode, then play once. SetSystemType has to run before an explosion plays so
 * ChildParticleSystem is set, and Activate clears the dead flag when the object is reused.
 */
using UnityEngine;

public class ParticleSystemController : MonoBehaviour {

	private bool bIsDead;
	private Ball TargetBall;
	private ParticleTypes SystemType;
	private Vector3 hidePosition;
	public bool ShouldExplode;
	public bool HasExploded;

	private ParticleSystem ChildParticleSystem;
	private ObjectPool opPool;
	
	// Use this for initialization
	void Start () {
		opPool = GameObject.Find ("LevelSettings").GetComponent<ObjectPool> ();
		// Emission starts off so an idle pooled instance shows nothing until Activate.
		particleSystem.enableEmission = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (!GlobalVariables.IsGamePaused ()) {

			switch (SystemType){
				
			case ParticleTypes.Stomp:
				if (particleSystem.isStopped){
					bIsDead = true;
				}
				break;
				
			case ParticleTypes.BallTrail:
				// With no target ball the effect stays where it is and is never marked dead.
				if (TargetBall != null) {
					transform.position = TargetBall.BallObject.transform.position;
					if (!TargetBall.InFlight){
						bIsDead = true;
					}
				}
				break;
				
			case ParticleTypes.Portal:
				if (particleSystem.isStopped){
					bIsDead = true;
				}
				break;
				
			case ParticleTypes.BallHit:
				if (particleSystem.isStopped){
					bIsDead = true;
				}
				break;
				
			case ParticleTypes.BallDormant:
				if (TargetBall != null) {
					transform.position = TargetBall.BallObject.transform.position;
					if (!TargetBall.Active){
						bIsDead = true;
					}
				}
				break;
				
			case ParticleTypes.Explosion:
				// Clearing ShouldExplode and setting HasExploded makes Play run once; after that
				// the effect only ends when every remaining particle has gone.
				if (ShouldExplode){
					if (!particleSystem.isPlaying){
						ShouldExplode = false;
						HasExploded = true;
						particleSystem.Play();
						ChildParticleSystem.Play();
					}
				}else if (HasExploded){
					if (particleSystem.particleCount == 0){
						bIsDead = true;
					}
				}
				break;


			}
		
			// Once dead, emission is turned off before the object goes back to the pool.
			if (bIsDead) {
				particleSystem.enableEmission = false;
				opPool.RemoveParticleSystem (this.gameObject);
			}
		}
	}

	// Unused
	void FixedUpdate () {
	}

	// Called to 'create' a particle
	public void Activate(){
		switch (SystemType) {
		// Explosions do not play here; they stay armed and wait for ShouldExplode.
		case ParticleTypes.Explosion:
			ShouldExplode = false;
			HasExploded = false;
			break;
		default:
			particleSystem.enableEmission = true;
			particleSystem.Play ();
			break;
		}

		// Turn it on and set it as alive
		particleSystem.enableEmission = true;
		bIsDead = false;
	}

	// Called to 'destroy' a particle
	public void Deactivate(){
		particleSystem.enableEmission = false;
	}

	// Sets the ball this system follows
	public void SetTargetBallToFollow(Ball ball_){
		TargetBall = ball_;
	}

	// Only active systems can contain/draw particles
	public bool IsActive(){
		return !bIsDead;
	}

	// Common enums
	public ParticleTypes GetSystemType(){
		return SystemType;
	}

	// Getters and setters
	public Vector3 GetHidePosition(){
		return hidePosition;
	}
	public void SetHidePosition(Vector3 position_){
		hidePosition = position_;
	}
	public void SetSystemType(ParticleTypes type_){
		switch (type_) {
		case ParticleTypes.Explosion:
			ChildParticleSystem = transform.GetComponentInChildren<ParticleSystem>();
			break;
		}
		SystemType = type_;
	}
}
