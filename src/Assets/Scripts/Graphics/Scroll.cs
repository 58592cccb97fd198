using UnityEngine;

/// <summary>
/// Scrolls a particular object from a starting point in a designation direction at a designated speed.  
/// Upon reaching the end a designated amount of time later, it returns to the start point and repeats.
/// </summary>

public class Scroll : MonoBehaviour
{
	public enum EndBehaviors
	{
		WrapAround,
		Stop,
		Destroy
	}

	public EndBehaviors EndBehavior;
	public bool Active = false;
	public Vector3 ScrollDirection;
	public float ScrollSpeed;
	public Transform StartPoint;
	public Transform EndPoint;
	float ScrollDistance;
	float CurrentDistance;

	// Use this for initialization
	void Start()
	{
		ScrollDistance = Vector3.Distance(StartPoint.transform.position, EndPoint.transform.position);
	}

	// Update is called once per frame
	void FixedUpdate()
	{
		if (Active == true)
		{
			// Distance is measured before this step's move, so the end behaviour triggers one step
			// after passing EndPoint's distance from StartPoint.
			CurrentDistance = Vector3.Distance(StartPoint.transform.position, gameObject.transform.position);
			// Moves a fixed amount per physics step, not per second; Translate uses local space by
			// default.
			gameObject.transform.Translate(ScrollDirection * ScrollSpeed);
			if (CurrentDistance > ScrollDistance)
			{
				if (EndBehavior == EndBehaviors.WrapAround)
				{
					gameObject.transform.position = StartPoint.transform.position;
				}

				else if (EndBehavior == EndBehaviors.Stop)
				{
					enabled = false;
				}

				else if (EndBehavior == EndBehaviors.Destroy)
				{
					// Removes both marker objects along with this one.
					Destroy(StartPoint.gameObject);
					Destroy(EndPoint.gameObject);
					Destroy(gameObject);
				}
			}
		}
	}

}
