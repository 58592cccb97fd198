/*
 * Relays ball pickups and hits through static events, so subscribers hear them whichever instance
 * sends; each send does nothing when its event has no subscribers.
 */
using UnityEngine;

public class BallEventManager : MonoBehaviour
{
		public delegate void HitAction (int Shooter, int Victim);

		public delegate void PickUpAction (int Shooter, BallTypes BallType);

		public static event PickUpAction OnPickUp;

		public static event HitAction OnHit;

		public void SendPickupEvent (int Shooter, BallTypes BallType)
		{
				if (OnPickUp != null) {
						OnPickUp (Shooter, BallType);
				}
		}

		public void SendHitEvent (int Shooter, int Victim)
		{
				if (OnHit != null) {
						OnHit (Shooter, Victim);
				}
		}
}
