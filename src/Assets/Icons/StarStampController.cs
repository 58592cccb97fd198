/*
 * Copies this object's sprite onto StampedObject once the ScaleEffect on this object stops
 * scaling, then destroys this object.
 */
using UnityEngine;

public class StarStampController : MonoBehaviour 
{
	public Transform StampedObject;

	SpriteRenderer stampedobjectspriterenderer;
	SpriteRenderer currentobjectspriterenderer;
	ScaleEffect scaleeffect;

	SoundManager soundmanager;


	// Use this for initialization
	void Start () 
	{
		scaleeffect = gameObject.GetComponent<ScaleEffect>();
		stampedobjectspriterenderer = StampedObject.GetComponent<SpriteRenderer>();
		currentobjectspriterenderer = gameObject.GetComponent<SpriteRenderer>();

		soundmanager = GameObject.Find("GO_SoundManager").GetComponent<SoundManager>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// ScaleEffect clears ScaleActive once its x scale reaches EndScale.x; if it starts false,
		// the hand-off runs on the very first frame.
		if (scaleeffect.ScaleActive == false)
		{
			stampedobjectspriterenderer.sprite = currentobjectspriterenderer.sprite;

			Destroy(gameObject);
		}
	}
}
