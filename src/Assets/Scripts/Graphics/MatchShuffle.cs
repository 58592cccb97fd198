/*
 * Cycles a text mesh and its shadow copy through ObjectList, changing the string every ShuffleTime
 * seconds. In the ordered modes, the optional AccompaniedIcon's sprite is set from its
 * IconShuffle's ObjectList at the same index, so the two arrays must line up entry for entry.
 * Start picks the first index, and Update moves it only after a full period has passed.
 */
using UnityEngine;

/// <summary>
/// Handles matching hashtag / website name to icon image given
/// </summary>
public class MatchShuffle : MonoBehaviour 
{
	public enum ShuffleTypes 
	{
		Random,
		InForwardOrder,
		InBackwardOrder
	}

	public bool Active;
	public float ShuffleTime; //The period that a particular icon stays up on screen
	float ShuffleTimer;
	public ShuffleTypes ShuffleMethod = ShuffleTypes.Random;
	public string[] ObjectList;
	TextMesh textmesh;
	public GameObject ShadowTextObject;
	TextMesh shadowtextmesh;

	public GameObject AccompaniedIcon;
	SpriteRenderer iconspriterenderer;
	IconShuffle iconshuffle;

	int CurrentElement;

	// Use this for initialization
	void Start () 
	{
		ShuffleTimer = ShuffleTime;
		textmesh = gameObject.GetComponent<TextMesh>();
		shadowtextmesh = ShadowTextObject.GetComponent<TextMesh>();
		if (AccompaniedIcon)
		{
			iconspriterenderer = AccompaniedIcon.GetComponent<SpriteRenderer>();
			iconshuffle = AccompaniedIcon.GetComponent<IconShuffle>();
		}
		if (ShuffleMethod == ShuffleTypes.Random)
		{
			// Random.Range with int arguments excludes the upper bound, so this gives an index
			// from 0 to Length - 1.
			CurrentElement = Random.Range(0, ObjectList.Length);
		}
		else if (ShuffleMethod == ShuffleTypes.InForwardOrder)
		{
			CurrentElement = 0;
		}
		else if (ShuffleMethod == ShuffleTypes.InBackwardOrder)
		{
			CurrentElement = ObjectList.Length - 1;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (ShuffleTimer > 0)
		{
			ShuffleTimer -= Time.deltaTime;
		}
		else 
		{
			// The index chosen in Start is kept; this branch rewrites the same string each period
			// and does not touch the icon.
			if (ShuffleMethod == ShuffleTypes.Random)
			{
				textmesh.text = ObjectList[CurrentElement];
				shadowtextmesh.text = ObjectList[CurrentElement];
			}
			else if (ShuffleMethod == ShuffleTypes.InForwardOrder)
			{
				// The index advances before display, so with three entries starting at 0 the
				// strings shown are 1, 2, 0, 1.
				CurrentElement ++;
				if (CurrentElement >= ObjectList.Length)
				{
					CurrentElement = 0;
				}
				textmesh.text = ObjectList[CurrentElement];
				shadowtextmesh.text = ObjectList[CurrentElement];
				if (AccompaniedIcon)
				{
					iconspriterenderer.sprite = iconshuffle.ObjectList[CurrentElement];
				}

			}
			else if (ShuffleMethod == ShuffleTypes.InBackwardOrder)
			{
				CurrentElement --;
				if (CurrentElement < 0)
				{
					CurrentElement = ObjectList.Length - 1;
				}
				textmesh.text = ObjectList[CurrentElement];
				shadowtextmesh.text = ObjectList[CurrentElement];
				if (AccompaniedIcon)
				{
					iconspriterenderer.sprite = iconshuffle.ObjectList[CurrentElement];
				}
			}
			
			ShuffleTimer = ShuffleTime;
		}
	}
	public void SetShuffleTime(float newTime_)
	{
		ShuffleTime = newTime_;
	}

	public float GetShuffleTime()
	{
		return ShuffleTime;
	}
}
