using UnityEngine;

/// <summary>
/// Grab reference to the object you want to look at, and then look at it. And only it.
/// </summary>
public class LookAt : MonoBehaviour {
	public Transform ObjectToLookAt;

	void Start () {
		// Uses its own height, so it only turns around the vertical axis. It aims once and does
		// not track afterwards.
		transform.LookAt (new Vector3 (ObjectToLookAt.transform.position.x, gameObject.transform.position.y, ObjectToLookAt.transform.position.z));
	}
}
