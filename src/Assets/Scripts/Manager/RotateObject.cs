/*
 * Rotates this object on each physics step, either until RotationDuration runs out (Continuous) or
 * forever (Unlimited). The duration counts down in Update only while GlobalVariables reports the
 * game as unpaused.
 */
using UnityEngine;


public class RotateObject : MonoBehaviour 
{
	public bool RotationActive = false;
	public RotateBehavior RotationBehavior = RotateBehavior.Continuous;
	RotateBehavior enumRotationBehavior;
	public float RotationDuration = 0f;
	public float RotationSpeed = 0f;
	public Vector3 RotationDirection = Vector3.zero;

	/// <summary>
	/// Start copies the inspector values, so later changes to RotationActive or RotationBehavior
	/// have no effect; SetRotationActive sets this copy instead.
	/// </summary>
	bool bRotationActive = false;

	// Use this for initialization
	void Start () 
	{
		// set enum
		enumRotationBehavior = RotationBehavior;

		// set bools
		bRotationActive = RotationActive;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if ( GlobalVariables.IsGamePaused() == false )
		{
			Timer ();
		}
	}

	void FixedUpdate()
	{
		if ( enumRotationBehavior == RotateBehavior.Continuous && bRotationActive == true )
		{
			if ( RotationDuration > 0f)
			{
				// Euler angles in degrees per physics step, not per second.
				gameObject.transform.Rotate( RotationDirection * RotationSpeed );
			}
		}
		else if ( enumRotationBehavior == RotateBehavior.Unlimited && bRotationActive == true )
		{
			gameObject.transform.Rotate( RotationDirection * RotationSpeed );
		}
	}

	void Timer()
	{
		if ( RotationDuration > 0f )
		{
			RotationDuration -= Time.deltaTime;
		}
	}

	public void SetRotationActive()
	{
		Debug.Log ("SetRotationActive worked");
		bRotationActive = true;
	}
}
