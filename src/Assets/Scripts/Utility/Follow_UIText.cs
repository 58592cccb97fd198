using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This script fixes my issue of a TextBox or something equivalent to a text box existing in a 3D space and text using that as a value may not be aligned with the distance of the onscreen container.
/// This script makes a child object take up the position of the onscreen container all a surface mount device to that point in which their texts will align
/// 
/// This one specifically is for the UI text.          " " "
/// </summary>
public class FollowParentUIText : MonoBehaviour 
{

	private Text myText;
	private Text parentText;

	// Use this for initialization
	void Start () 
	{
		myText = GetComponent<Text>();
		parentText = transform.parent.GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Assigns only when the text differs, which avoids setting it again each frame; a Text is
		// required on both this object and its parent.
		if (myText.text != parentText.text)
		{
			myText.text = parentText.text;
		}
	}
}
