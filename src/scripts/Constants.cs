/*
 * Shared static helpers: lookups that log an error and pause the editor when an object, child, tag
 * or component is missing, a signed horizontal angle, a score-manager search by rule name,
 * destroy-by-name and a ball enum conversion.
 */
using UnityEngine;

public static class Constants
{
	public static float SPEED_OF_SOUND = 0.2f;

	public enum States
	{
		Idle,
		Walking
	};

	/// <summary>
	/// Vector3.Angle is unsigned, 0 to 180; the sign comes from the cross product's y, so from
	/// (0,0,1) to (1,0,0) gives 90 and to (-1,0,0) gives -90.
	/// </summary>
	public static float SignedAngleBetweenVectors (Vector3 from_, Vector3 to_)
	{
				float angle_ = Vector3.Angle (from_, to_);
				if (Vector3.Cross (from_, to_).y < 0) {
						return -angle_;
				}
				return angle_;
	}

	//Custom GetComponent function
	public static Component MustGetComponent<T> (GameObject object_)
	{
		// Debug.Break pauses the editor but execution continues to the following lines.
		if (!object_)
		{
			Debug.LogError( "Object parameter can't be null" );
			Debug.Break ();
		}

		// Looks the component up by short type name; SimplifyName turns 'A.B.Comp' into 'Comp'.
		Component comp_ = object_.GetComponent(SimplifyName(typeof(T).ToString()));

		// The result is returned even when null, after the error is logged.
		if (!comp_)
		{
			Debug.LogError ("No component of type '" + typeof(T).ToString() + "' attached to '" + object_.name + "'");
			Debug.Break ();
		}

		return comp_;
	}

	public static Component MustGetComponent<T> (Transform transform_)
	{
		return MustGetComponent<T> (transform_.gameObject);
	}

	//Custom GetComponentInChildren function
	public static Component MustGetComponentInChildren<T> (GameObject object_)
	{
		if (!object_)
		{
			Debug.LogError( "Object parameter can't be null" );
			Debug.Break ();
		}
		
		Component comp_ = object_.GetComponentInChildren(typeof(T));
		
		if (!comp_)
		{
			Debug.LogError ("No component of type '" + typeof(T).ToString() + "' attached to the children of '" + object_.name + "'");
			Debug.Break ();
		}
		
		return comp_;
	}

	public static Component MustGetComponentInChildren<T> (Transform transform_)
	{
		return MustGetComponentInChildren<T> (transform_.gameObject);
	}

	//Custom Find function
	public static GameObject MustFindObject (string objectName_)
	{
		GameObject gO_ = GameObject.Find (objectName_);

		if (!gO_)
		{
			Debug.LogError ("No object with name '" + objectName_ + "' was found");
			Debug.Break();
		}

		return gO_;
	}
	public static Transform MustFindChild (Transform parent_, string childName_)
	{
		Transform child_ = parent_.FindChild (childName_);

		if (!child_)
		{
			Debug.LogError ("No child with name '" + childName_ + "' was found");
			Debug.Break();
		}

		return child_;
	}

	public static GameObject MustFindObjectWithTag (string tag_)
	{
		GameObject gO_ = GameObject.FindGameObjectWithTag (tag_);
		
		if (!gO_)
		{
			Debug.LogError ("No object with tag '" + tag_ + "' was found");
			Debug.Break();
		}
		
		return gO_;
	}

	static string SimplifyName (string name_)
	{
		string simplified_ = name_;

		while (simplified_.IndexOf('.') != -1)
		{
			// Keeps only the text after the last dot; a name without dots is returned unchanged.
			simplified_ = simplified_.Substring( simplified_.IndexOf( '.' ) + 1 );
		}
		return simplified_;
	}

	//Score functions
	public static ScoreManager FindScoreManager ()
	{
		GameObject settings_ = Constants.MustFindObject( "LevelSettings" );

		ScoreManager ScoreManager_ = null;

		// For each Rules value R below Rules.Number it looks on LevelSettings for a component
		// named 'R_ScoreManager' and stops at the first found.
		for(int i = 0; i < (int)Rules.Number; ++i )
		{
			string scoreType_ = ((Rules)i).ToString() + "_ScoreManager";

			ScoreManager_ = settings_.GetComponent( scoreType_ ) as ScoreManager;

			if( ScoreManager_ != null )
				break;
		}

		if( ScoreManager_ == null )
		{
			Debug.LogError("No ScoreManager found");
			Debug.Break();
		}

		return ScoreManager_;
	}

	//Destroy by name function
	public static bool FindAndDestroy (string objectName_)
	{
		// Returns whether the named object existed; Unity carries out Destroy after the current
		// update loop.
		GameObject gO_ = GameObject.Find (objectName_);
		
		if (gO_ != null)
		{
			GameObject.Destroy( gO_ );
			return true;
		}
		return false;
	}

	//Convert Balls to BallTypes
	public static BallTypes BallsToBallType (Balls balls_)
	{
		switch( balls_ )
		{
		case Balls.Dodgeballs:
			return BallTypes.Regular;
		case Balls.Bomb:
			return BallTypes.Bomb;
		case Balls.Goo:
			return BallTypes.Goo;
		case Balls.Black_Hole:
			return BallTypes.BlackHole;
		case Balls.Bouncy:
			return BallTypes.Bouncy;
		// Unmapped values are logged and give NoBall.
		default:
			Debug.LogError( "No known conversion from " + balls_ + " to BallTypes" );
			Debug.Break();
			
			return BallTypes.NoBall;
		}
	}

}
