using UnityEngine;

/// <summary>
/// Safety net moves children back to a designated home point when colliding with something that does not have a SafetyNet component
/// </summary>
public class SafetyNet : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision otherobject_)
	{
		// On contact, anything without a SafetyNet component is moved to the position of this
		// object's parent.
		if (otherobject_.gameObject.GetComponent<SafetyNet>() == null)
		{
			otherobject_.transform.position = transform.parent.transform.position;
		}
	}

}
