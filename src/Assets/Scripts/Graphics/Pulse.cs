/*
 * Snaps this object's local scale between MinimumScale and MaximumScale while Active is set and an
 * activity window, started with SetActiveTimer, is still running. Outside that window the object
 * is held at MinimumScale.
 */
using UnityEngine;


public class Pulse : MonoBehaviour
{
	public enum PulseType
	{
		None,
		Instant,
		Gradual
	}
	
	public enum ObjectType
	{
		None,
		Sprite,
		SpriteText,
		Model,
		Image
	}
	public PulseType pulsetype = PulseType.None;
	public ObjectType objecttype = ObjectType.None;
	public Vector3 MinimumScale;
	public Vector3 MaximumScale;
	public float ScaleSpeed;
	public GameObject ObjectToPulse;
	public float MaxTime;
	public float MinTime;
	float MaxTimer;
	float MinTimer;
	bool MaxOn;

	public bool Active = false;

	SpriteRenderer spriterenderer;
	TextMesh textmesh;
	UnityEngine.UI.Image image;

	public float ActiveTime;
	float ActiveTimer; //Counts down during the active time

	// Use this for initialization
	void Start()
	{
		MaxTimer = MaxTime;
		MinTimer = MinTime;
		MaxOn = false;
		// At zero nothing pulses until SetActiveTimer gives a positive time.
		ActiveTimer = 0.0F;
	}
	
	// Update is called once per frame
	void Update()
	{
		
		if (Active && ActiveTimer > 0.0F)
		{
			if (MaxOn == false)
			{
				if (MinTimer > 0)
				{
					MinTimer -= Time.deltaTime;
				}
				else if (MinTimer <= 0)
				{
					transform.localScale = MinimumScale;
					MaxOn = true;
					MaxTimer = MaxTime;
				}
			}
			if (MaxOn == true)
			{
				if (MaxTimer > 0)
				{
					MaxTimer -= Time.deltaTime;
				}
				else if (MaxTimer <= 0)
				{
					transform.localScale = MaximumScale;
					MaxOn = false;
					MinTimer = MinTime;
				}
			}
		}
		else
		{
			// Arming the max phase here means a new window first waits MaxTime before jumping to
			// MaximumScale.
			transform.localScale = MinimumScale;
			MaxOn = true;
			MaxTimer = MaxTime;	
		}
		// Counts down every frame, active or not, so SetActiveTimer(3) gives roughly three seconds
		// of pulsing.
		ActiveTimer -= Time.deltaTime;
	}

	public void SetActiveTimer(float timetoset)
	{
		ActiveTimer = timetoset;
	}
}
