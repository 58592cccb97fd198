/*
 * Animates the alpha of a sprite or text mesh over time: it rises once, falls once, or bounces
 * between MinimumPercentAlpha and MaximumPercentAlpha. Start captures the starting colour, and
 * each frame adds or subtracts FadeSpeed times the frame time to the alpha only. The one-shot
 * fades clamp to their limit and disable the component, while the alternating mode never stops on
 * its own.
 */
using UnityEngine;

//assumes that the sprites being controlled with the Fade script are the same color as the camera background
public class Fade : MonoBehaviour 
{
	public enum FadeTypes
	{
		FadeIn,
		FadeOut,
		Alternating
	}

	public enum ObjectTypes
	{
		Sprite,
		Text
	}

	public FadeTypes FadeType = FadeTypes.FadeIn;
	public ObjectTypes ObjectType = ObjectTypes.Sprite;
	public float FadeSpeed;
	SpriteRenderer spriterenderer;
	TextMesh textmesh;
	MeshRenderer meshrenderer;
	/// <summary>
	/// Only the w (alpha) component is non-zero, so fading leaves red, green and blue as they were.
	/// </summary>
	Vector4 FadeVector;
	/// <summary>
	/// Running colour kept across frames; it starts at the component's colour, so a fade-in begins
	/// from whatever alpha the object had in the scene.
	/// </summary>
	Vector4 CurrentColor;
	Color OriginalColor;

	bool CurrentlyFadingOut;
	public float MinimumPercentAlpha = 0.0F;
	public float MaximumPercentAlpha = 1.0F;

	// Use this for initialization
	void Start () 
	{
		if (ObjectType == ObjectTypes.Sprite)
		{
			spriterenderer = gameObject.GetComponent<SpriteRenderer>();
			OriginalColor = spriterenderer.color;
			CurrentColor = spriterenderer.color;
		}
		else if (ObjectType == ObjectTypes.Text)
		{
			textmesh = gameObject.GetComponent<TextMesh>();
			meshrenderer = gameObject.GetComponent<MeshRenderer>();
			OriginalColor = textmesh.color;
			CurrentColor = textmesh.color;
		}
		CurrentlyFadingOut = false;
		FadeVector = new Vector4(0.0F, 0.0F, 0.0F, FadeSpeed);
	}
	
	// Update is called once per frame
	void Update () 
	{
 		// The modes are exclusive, so at most one of the three fade methods runs per frame.
 		if (FadeType == FadeTypes.FadeIn)
		{
			FadeIn();
			
		}
		if (FadeType == FadeTypes.FadeOut)
		{
			FadeOut();
		}
		else if (FadeType == FadeTypes.Alternating)
		{
			FadeAlternating();
		}

  	}
	//This effect goes from transparent to opaque
	void FadeIn() 
	{
		// With FadeSpeed 0.5 and a starting alpha of 0, the alpha passes 1.0 after about 2
		// seconds.
		CurrentColor += FadeVector * Time.deltaTime;
		if (ObjectType == ObjectTypes.Sprite)
		{
			spriterenderer.color = CurrentColor; 
		}
		else if (ObjectType == ObjectTypes.Text)
		{
			textmesh.color = CurrentColor;
		}
		// Any overshoot is replaced by the limit with the original RGB, then the component
		// disables itself so Update stops running.
		if (CurrentColor.w > MaximumPercentAlpha)
		{
			//RGBA values go form 0.0 to 1.0
			if (ObjectType == ObjectTypes.Sprite)
			{
				spriterenderer.color = new Vector4(OriginalColor.r, OriginalColor.g, OriginalColor.b, MaximumPercentAlpha);
			}
			else if (ObjectType == ObjectTypes.Text)
			{
				textmesh.color = new Vector4(OriginalColor.r, OriginalColor.g, OriginalColor.b, MaximumPercentAlpha);
			}
			enabled = false;
		}
	}
	
	//This effect goes from opaque to transparent
	void FadeOut()
	{
		CurrentColor -= FadeVector * Time.deltaTime;
		if (ObjectType == ObjectTypes.Sprite)
		{
			spriterenderer.color = CurrentColor;
		}
		else if (ObjectType == ObjectTypes.Text)
		{
			textmesh.color = CurrentColor;
		}
		if (CurrentColor.w < MinimumPercentAlpha)
		{
			if (ObjectType == ObjectTypes.Sprite)
			{
				spriterenderer.color = new Vector4(OriginalColor.r, OriginalColor.g, OriginalColor.b, MinimumPercentAlpha);
			}
			else if (ObjectType == ObjectTypes.Text)
			{
				textmesh.color = new Vector4(OriginalColor.r, OriginalColor.g, OriginalColor.b, MinimumPercentAlpha);
			}
			enabled = false;
		}
	}
	void FadeAlternating()
	{
		if (CurrentlyFadingOut == false)
		{
			CurrentColor += FadeVector * Time.deltaTime;
			if (ObjectType == ObjectTypes.Sprite)
			{
				spriterenderer.color = CurrentColor;
				// The direction flips on the frame the alpha reaches a limit; CurrentColor is not
				// clamped, so it can pass the limit by up to one frame's step before turning.
				if (spriterenderer.color.a >= MaximumPercentAlpha)
				{
					CurrentlyFadingOut = true;
				}
			}
			else if (ObjectType == ObjectTypes.Text)
			{
				textmesh.color = CurrentColor;
				if (textmesh.color.a >= MaximumPercentAlpha)
				{
					CurrentlyFadingOut = true;
				}
			}

		}
		else if (CurrentlyFadingOut == true)
		{
			CurrentColor -= FadeVector * Time.deltaTime;
			if (ObjectType == ObjectTypes.Sprite)
			{
				spriterenderer.color = CurrentColor;
				if (spriterenderer.color.a <= MinimumPercentAlpha)
				{
					CurrentlyFadingOut = false;
				}
			}
			else if (ObjectType == ObjectTypes.Text)
			{
				textmesh.color = CurrentColor;

				if (textmesh.color.a <= MinimumPercentAlpha)
				{
					CurrentlyFadingOut = false;
				}
			}

		}
	}
}
