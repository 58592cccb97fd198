/*
 * Runs a paged how-to-play screen by sliding this object left 30 units per page. Update runs only
 * while the game is not paused and the fade is not in its starting phase. Each frame it reads
 * input, changes the page index and button labels, maps the index to a target position, then eases
 * toward that target. Going back from the first page fades to "MainMenu", and going forward from
 * the last page fades to SceneToLoad. Credits adds a fifth page and relabels the Next button.
 */
using UnityEngine;

public class HowToPlayController : MonoBehaviour 
{

	int CurrentMenuIndex;
	int MaxMenuIndex;

	bool Previous;
	bool Next;
	bool Begin;
	bool Back;

	/// <summary>
	/// Page targets step 30 units along negative x, so page i sits at x = -30 * i.
	/// </summary>
	Vector3 MovePosition = new Vector3(0.0f, 0.0f, 0.0f);
	Vector3 ShootPosition = new Vector3(-30.0f, 0.0f, 0.0f);
	Vector3 DodgePosition = new Vector3(-60.0f, 0.0f, 0.0f);
	Vector3 KOPosition = new Vector3(-90.0f, 0.0f, 0.0f);
	Vector3 ExtraPosition = new Vector3(-120.0f, 0.0f, 0.0f);
	Vector3 targetPosition;

	public float MoveSpeed = 60.0f;
	public string SceneToLoad = string.Empty; //load up main game scene.
	public bool Credits;
	
	private ScreenFade screenFadeObject;
	private SoundManager SoundManager_;

	// Use this for initialization
	void Start () 
	{
		screenFadeObject = GameObject.Find("Fade").GetComponent<ScreenFade>();
		SoundManager_ = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();

		CurrentMenuIndex = 0;
		// MaxMenuIndex is the page count: pages 0 to 3, or 0 to 4 with Credits.
		if (Credits)
		{
			MaxMenuIndex = 5;
		}
		else
		{
			MaxMenuIndex = 4;
		}
		targetPosition = MovePosition;

		// The "Previous" object's label is stored as BackText and starts as "MAIN MENU" because
		// the index starts at 0.
		BackText = Constants.MustGetComponent<TextMesh>(Constants.MustFindObject("Previous")) as TextMesh;
		BackText.text = "MAIN MENU";

		NextText = Constants.MustGetComponent<TextMesh>(Constants.MustFindObject("Next")) as TextMesh;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if	(GlobalVariables.IsGamePaused() == false && screenFadeObject.GetSceneStarting() == false)
		{
			UpdateInput();
			SelectOption();
			CheckIndex();
			Move();
		}
	}

	void CheckIndex()
	{
		switch (CurrentMenuIndex)
		{
		case 0:	//movement
			targetPosition = MovePosition;
			break;

		case 1:	//shoot
			targetPosition = ShootPosition;
			break;

		case 2:	//dodge
			targetPosition = DodgePosition;
			break;

		case 3:	//ko
			targetPosition = KOPosition;
			break;

		case 4:
			if (Credits)
			{
				targetPosition = ExtraPosition;
			}
			break;
		}
	}

	void UpdateInput()
	{
		// Only gamepad one is read. Each flag is true only on the frame the button or key goes
		// down.
		Previous = (InputManager.Instance.IsButtonPressed(InputNames.B, (int)PadNumber.One) || Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.LeftArrow));
		Next = (InputManager.Instance.IsButtonPressed(InputNames.A, (int)PadNumber.One) || Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.Space));
		Begin = (InputManager.Instance.IsButtonPressed(InputNames.Start, (int)PadNumber.One) || Input.GetKeyDown(KeyCode.Return));
	}

	TextMesh BackText;
	TextMesh NextText;

	void SelectOption()
	{
		if (CurrentMenuIndex > 0)
		{
			BackText.text = "PREVIOUS";
		}
		else if (CurrentMenuIndex <= 0)
		{
			BackText.text = "MAIN MENU";
		}

		if (Credits)
		{
			// On the last Credits page (index 4 of 5), Next reads "MAIN MENU". Without Credits,
			// this method never changes the Next label.
			if (CurrentMenuIndex == MaxMenuIndex - 1)
			{
				NextText.text = "MAIN MENU";
			}
			else if (CurrentMenuIndex < MaxMenuIndex - 1)
			{
				NextText.text = "NEXT";
			}
		}

		if (Previous)
		{
			SoundManager_.PlaySound(Sounds.Shoot, SoundType.SFX, false, -1f);
			if (CurrentMenuIndex > 0)
			{
				CurrentMenuIndex--;
			}
			else
			{
				CurrentMenuIndex = 0;
				screenFadeObject.SetSceneEnding(true, "MainMenu");
			}
		}
		if (Next)
		{
			SoundManager_.PlaySound(Sounds.Shoot, SoundType.SFX, false, -1f);
			// Example without Credits (Max 4): Next on index 3 sets the index to 4 and fades to
			// SceneToLoad. CheckIndex's case 4 then does nothing, so the view stays on KOPosition
			// while it fades.
			if (CurrentMenuIndex < MaxMenuIndex - 1)
			{
				CurrentMenuIndex++;
			}
			else
			{
				CurrentMenuIndex = MaxMenuIndex;
				screenFadeObject.SetSceneEnding(true, SceneToLoad);
			}
		}
		if (Begin)
		{
			// Begin skips the remaining pages only outside Credits.
			if (!Credits)
				screenFadeObject.SetSceneEnding(true, SceneToLoad);
		}
		if (Back)
		{
			//back to main menu
			screenFadeObject.SetSceneEnding(true, "MainMenu");
		}
	}

	void Move()
	{
		// MoveTowards caps each step at MoveSpeed * deltaTime. At 60 units per second, a 30-unit
		// page change takes half a second.
		transform.position = Vector3.MoveTowards(transform.position, targetPosition, MoveSpeed * Time.deltaTime);
	}
}
