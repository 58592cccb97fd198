/*
 * Grows or shrinks this object evenly on all axes at ScaleSpeed units per second, starting from
 * BeginningScale and stopping once the x axis reaches EndScale.x. Other code can watch ScaleActive
 * to learn when it has finished.
 */
using UnityEngine;


public class ScaleEffect : MonoBehaviour
{
	public enum ScaleTypes
	{
		Expand,
		Shrink
	}

	public bool ScaleActive;
	public ScaleTypes ScaleType;
	public Vector3 BeginningScale = new Vector3(1.0f, 1.0f, 1.0f);
	public Vector3 EndScale = new Vector3(2.0f, 2.0f, 2.0f);
	public float ScaleSpeed;
	Vector3 ScaleVector;

	// Use this for initialization
	void Start()
	{
		gameObject.transform.localScale = BeginningScale;
		ScaleVector = new Vector3(ScaleSpeed, ScaleSpeed, ScaleSpeed);
	}

	// Update is called once per frame
	void Update()
	{


		if (ScaleActive == true)
		{
			if (ScaleType == ScaleTypes.Expand)
			{
				gameObject.transform.localScale += ScaleVector * Time.deltaTime;
				
				// The scale is not clamped: with speed 1 and end 2, the last frame can leave the
				// scale slightly above 2.
				if (gameObject.transform.localScale.x >= EndScale.x)
				{
					ScaleActive = false;
				}
			}
			else if (ScaleType == ScaleTypes.Shrink)
			{
				gameObject.transform.localScale -= ScaleVector * Time.deltaTime;
				if (gameObject.transform.localScale.x <= EndScale.x)
				{
					ScaleActive = false;
				}
			}
		}
	}
}
