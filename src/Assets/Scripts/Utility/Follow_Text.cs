using UnityEngine;

/// <summary>
/// This script fixes my issue of a TextBox or something equivalent to a text box existing in a 3D space and text using that as a value may not be aligned with the distance of the onscreen container.
/// This script makes a child object take up the position of the onscreen container all a surface mount device to that point in which their texts will align
/// </summary>
public class FollowParentText : MonoBehaviour {

	private TextMesh parentText;
	private TextMesh myTextMesh;
	// Use this for initialization
	void Start () {
		
		parentText = transform.parent.GetComponent<TextMesh>();
		myTextMesh = GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		
		// Copies the parent's text every physics step. Start needs a TextMesh on both this object
		// and its parent.
		myTextMesh.text = parentText.text;

	}
}
