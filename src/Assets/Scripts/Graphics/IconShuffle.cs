using UnityEngine;

/// <summary>
/// Handles the timing and selection of the displayed icons for youtube, twitter, facebook, and facebook page
/// </summary>
public class IconShuffle : MonoBehaviour 
{
	public enum IconShuffleMethod
	{
		Linked,
		Random,
		InForwardOrder,
		InBackwardOrder
	}

	public IconShuffleMethod ShuffleMethod = IconShuffleMethod.Linked;
	public bool Active;
	public float ShuffleTime; //The period that a particular icon stays up on screen
	float ShuffleTimer;
	public Sprite[] ObjectList;
	int CurrentElement;
	SpriteRenderer spriterenderer;	

	// Use this for initialization
	void Start () 
	{
		ShuffleTimer = ShuffleTime;			
		spriterenderer = gameObject.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Active == true)
		{
			if (ShuffleTimer > 0)
			{
				ShuffleTimer -= Time.deltaTime;
			}
			else 
			{
				// Random leaves the sprite unchanged, but the timer still resets, so only the
				// forward and backward orders cycle icons.
				if (ShuffleMethod == IconShuffleMethod.Random)
				{
					//Not used for the icon shuffle
				}
				else if (ShuffleMethod == IconShuffleMethod.InForwardOrder)
				{
					CurrentElement++;
					// Wraps to the first icon. With three icons starting at 0, the index runs 1,
					// 2, 0, 1.
					if (CurrentElement >= ObjectList.Length)
					{
						CurrentElement = 0;
					}
					spriterenderer.sprite = ObjectList[CurrentElement];
				}
				else if (ShuffleMethod == IconShuffleMethod.InBackwardOrder)
				{
					CurrentElement--;
					if (CurrentElement < 0)
					{
						CurrentElement = ObjectList.Length - 1;
					}
					spriterenderer.sprite = ObjectList[CurrentElement];
				}
				ShuffleTimer = ShuffleTime;
			}
		}
	}
}
