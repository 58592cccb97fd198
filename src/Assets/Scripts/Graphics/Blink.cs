/*
 * Makes a sprite, text mesh or set of renderers flash by switching between a normal state and a
 * blink state while Active is set. Start records the normal colour and materials. Update then runs
 * a two-phase timer: it waits OffTime in the normal state, switches to ColorToBlink or
 * DamageMaterial, waits OnTime, and switches back. Clearing Active restores the recorded colour
 * and materials every frame.
 */
using UnityEngine;

public class Blink : MonoBehaviour
{
	public enum BlinkTypes
	{
		Visibility,
		Material
	}

	public BlinkTypes BlinkType = BlinkTypes.Visibility;

	/// <summary>
	/// Materials of this object's own renderer, captured in Start and put back at the end of each
	/// blink.
	/// </summary>
	Material[]  OriginalMaterial;
	public Material[]  DamageMaterial;

	public Vector4 ColorToBlink;
	Vector4 NormalColor;

	SpriteRenderer spriterenderer;
	TextMesh textmesh;

	public float OnTime;
	public float OffTime;
	float OnTimer;
	float OffTimer;
	bool BlinkOn = false;


	public bool Active;

	public GameObject[] ObjectsToBlink;
	/// <summary>
	/// One saved material array per entry of ObjectsToBlink, in the same index order; only filled
	/// when this object has no renderer of its own.
	/// </summary>
	Material[][] OriginalMaterials;


	// Use this for initialization
	void Start()
	{
		OnTimer = OnTime;
		OffTimer = OffTime;
		BlinkOn = false;

		// When this object has its own renderer, that renderer is used and ObjectsToBlink is
		// ignored, here and in Update.
		if (gameObject.renderer)
		{
			OriginalMaterial = gameObject.renderer.materials;
		}
		else if (ObjectsToBlink.Length > 0)
		{
			OriginalMaterials = new Material[ObjectsToBlink.Length][];
			for (int i = 0; i < ObjectsToBlink.Length; i++)
			{
				OriginalMaterials[i] = ObjectsToBlink[i].renderer.materials;

			}
		}

		if (BlinkType == BlinkTypes.Visibility)
		{
			if (gameObject.GetComponent<SpriteRenderer>())
			{
				spriterenderer = gameObject.GetComponent<SpriteRenderer>();
				NormalColor = spriterenderer.color;
			}
			else if (gameObject.GetComponent<TextMesh>())
			{
				textmesh = gameObject.GetComponent<TextMesh>();
				NormalColor = textmesh.color;
			}
		}



	}
	
	// Update is called once per frame
	void Update()
	{
		if (Active)
		{
			if (BlinkOn == false)
			{
				// In the off phase, with OffTime 0.2 and OnTime 0.1, the object looks normal for
				// about 0.2 s and then blinks for about 0.1 s, a cycle of roughly 0.3 s.
				if (OffTimer > 0)
				{
					OffTimer -= Time.deltaTime;
				}
				else if (OffTimer <= 0)
				{
					if (BlinkType == BlinkTypes.Visibility)
					{
						if (spriterenderer)
						{
							spriterenderer.color = ColorToBlink;						}
						else if (textmesh)
						{
							textmesh.color = ColorToBlink;
						}
					}
					if (BlinkType == BlinkTypes.Material)
					{
						if (gameObject.renderer)
						{
							gameObject.renderer.materials = DamageMaterial;
						}
						else if (ObjectsToBlink.Length > 0)
						{
							for (int i = 0; i < ObjectsToBlink.Length; i++)
							{
								ObjectsToBlink[i].renderer.materials = DamageMaterial;
							}
						}


					}
					// The on-phase block below runs in this same frame, so OnTimer starts counting
					// down at once.
					BlinkOn = true;
					OnTimer = OnTime;
				}
			}
			if (BlinkOn == true)
			{
				if (OnTimer > 0)
				{
					OnTimer -= Time.deltaTime;
				}
				else if (OnTimer <= 0)
				{
					if (BlinkType == BlinkTypes.Visibility)
					{
						if (spriterenderer)
						{
							spriterenderer.color = NormalColor;
						}
						else if (textmesh)
						{
							textmesh.color = NormalColor;
						}
					}
					if (BlinkType == BlinkTypes.Material)
					{
						if (gameObject.renderer)
						{
							gameObject.renderer.materials = OriginalMaterial;
						}
						else if (ObjectsToBlink.Length > 0)
						{
							for (int i = 0; i < ObjectsToBlink.Length; i++)
							{
								ObjectsToBlink[i].renderer.materials = OriginalMaterials[i];
							}
						}

					}
					BlinkOn = false;
					OffTimer = OffTime;
				}
			}
		}
		else
		{
			if (spriterenderer)
			{
				spriterenderer.color = NormalColor;
			}
			else if (textmesh)
			{
				textmesh.color = NormalColor;
			}
			if (gameObject.renderer)
			{
				gameObject.renderer.materials = OriginalMaterial;
			}
			else if (ObjectsToBlink.Length > 0)
			{
				for (int i = 0; i < ObjectsToBlink.Length; i++)
				{
					ObjectsToBlink[i].renderer.materials = OriginalMaterials[i];
				}
			}
		}
	}
}
