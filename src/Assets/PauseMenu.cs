/*
 * Runs an in-game pause menu built from a fixed set of UI Image and Text objects that are assigned
 * in the Inspector. Update watches for Escape or any of four controllers' Start button. It then
 * calls PauseGame, which sets the shared paused flag and records who paused, and from then on the
 * menu reads only that player's input. A MenuStates value picks the active screen, and each frame
 * that screen re-applies visibility, labels, sizes and highlight for every object, not only when
 * the screen changes. Start caches each object's original scale and font size so highlights can be
 * reset every frame, and UnpauseGame clears the flag, hides everything and restores the player UI.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start, Update and UnpauseGame use every Inspector field below without null checks. Each one must
/// be assigned and must carry the Image or Text component it is read as.
/// </summary>
public class PauseMenu : MonoBehaviour 
{
	/// <summary>
	/// Player whose controller drives the menu: 1 to 4 while paused (Escape counts as 1), and 0
	/// after UnpauseGame. It is static, so it is shared by every PauseMenu instance and other
	/// classes can read it.
	/// </summary>
	public static int iPausePlayerNumber = 0;
	/// <summary>
	/// Frame countdown that throttles stick and held-key navigation. It drops by one each frame
	/// while CanPause is true, a move is accepted only once it is below zero, and each accepted
	/// move sets it to 15 (horizontal) or 7 (vertical) frames.
	/// </summary>
	int iTimer;
	/// <summary>
	/// Index of the highlighted button on the current screen, kept between 0 and
	/// iNumberOfMenuButtons - 1 by wrap-around in the navigation code. Each screen maps indexes to
	/// its own objects, so the same value means different buttons on different screens.
	/// </summary>
	int iSelectionIndex;
	/// <summary>
	/// Screens of the menu. Update runs exactly one branch per frame for the current value, and
	/// PauseGame resets it to InitialMenu.
	/// </summary>
	enum MenuStates
	{
		InitialMenu,
		HowToPlay,
		ResetGamePrompt,
		MainMenuPrompt,
		QuitGamePrompt,
		Options,
        Credits
	}
	
	//Menu Background Objects
	public GameObject Background1;
	public GameObject Background2;
	public GameObject Background3;
	public GameObject Background4;
	public GameObject Background5;
	public GameObject Background6;
	public GameObject Background7;
	public GameObject Background8;
	public GameObject Background9;
	/// <summary>
	/// BackgroundLeft and BackgroundRight are the Yes (index 0) and No (index 1) buttons of the
	/// confirmation prompts; the numbered backgrounds serve the list screens and the prompt banner.
	/// </summary>
	public GameObject BackgroundLeft;
	public GameObject BackgroundRight;
	
	//Menu Text Objects
	public GameObject Text1;
	public GameObject Text2;
	public GameObject Text3;
	public GameObject Text4;
	public GameObject Text5;
	/// <summary>
	/// Text6 and Text7 label the two volume sliders in Options. Unlike the other texts, they are
	/// shown and hidden through the component's enabled flag rather than by clearing their string,
	/// so whatever string they hold is kept between screens.
	/// </summary>
	public GameObject Text6;
	public GameObject Text7;
	public GameObject Text8;
	public GameObject Text9;
	/// <summary>
	/// Labels for the prompt buttons, set to Yes and No on every prompt frame and cleared
	/// elsewhere.
	/// </summary>
	public GameObject TextLeft;
	public GameObject TextRight;
	
	//How to play screen objects
	public GameObject HowToPlayScreen;
	
	//Options objects
	public GameObject SliderBG1;
	/// <summary>
	/// Slider images appear only on the Options screen; each other screen and UnpauseGame switch
	/// them off.
	/// </summary>
	public GameObject SliderBG2;
	public GameObject SliderGreyBG1;
	public GameObject SliderGreyBG2;
	/// <summary>
	/// Markers are moved along x in Options to show the SFX (1) and music (2) volume; the position
	/// formula is in the Options branch.
	/// </summary>
	public GameObject SliderMarker1;
	public GameObject SliderMarker2;
	
	public GameObject CheckBG1;
	public GameObject CheckBG2;
	/// <summary>
	/// CheckMark1 and CheckMark2 show the SFX and music mute state by swapping between the mute and
	/// unmute sprites.
	/// </summary>
	public GameObject CheckMark1;
	public GameObject CheckMark2;
	/// <summary>
	/// The mute state is judged by comparing the Image's current sprite to mute, so mute and unmute
	/// must be different assets.
	/// </summary>
	public Sprite mute;
	public Sprite unmute;
	
	//Original Object Sizes
	Vector3 Background1OriginalSize;
	Vector3 Background2OriginalSize;
	Vector3 Background3OriginalSize;
	Vector3 Background4OriginalSize;
	Vector3 Background5OriginalSize;
	Vector3 Background6OriginalSize;
	Vector3 Background7OriginalSize;
	Vector3 Background8OriginalSize;
	Vector3 Background9OriginalSize;	
	Vector3 BackgroundLeftOriginalSize;
	Vector3 BackgroundRightOriginalSize;
	
	/// <summary>
	/// Font sizes captured in Start and restored each frame before the selected button's text is
	/// set to its larger size.
	/// </summary>
	int Text1OriginalSize;
	int Text2OriginalSize;
	int Text3OriginalSize;
	int Text4OriginalSize;
	int Text5OriginalSize;
	int Text6OriginalSize;
	int Text7OriginalSize;
	int Text8OriginalSize;
	int Text9OriginalSize;
	int TextLeftOriginalSize;
	int TextRightOriginalSize;
	
	//Private
	private GameObject LevelSettings;
	private SoundOptions soundoptions;
	private SoundManager soundmanager;
	/// <summary>
	/// Number of selectable buttons on the current screen, rewritten every frame by the active
	/// branch (7, 1, 2 or 4) and used for wrap-around. The navigation block reads it before the
	/// branch rewrites it, so on that frame it reflects the screen drawn on the previous frame.
	/// </summary>
	int iNumberOfMenuButtons ;
	MenuStates MenuState;
	PlayerStats playerStats;
	RoundManager RoundManager_;

	/// <summary>
	/// Hidden from the Inspector and set by other code. While it is false, Update returns at once,
	/// so no pausing, navigation or timer countdown happens.
	/// </summary>
	[HideInInspector]
	public bool CanPause;

	/// <summary>
	/// Unity calls this once before the first Update, so the cached scales and font sizes exist
	/// before any highlight code adds to them. The sound objects are found by tag and by name and
	/// are used later without null checks.
	/// </summary>
	void Start()
	{
		// MustFindObject and MustGetComponent are the project's lookups for the level settings
		// object and its PlayerStats.
		LevelSettings = Constants.MustFindObject("LevelSettings");
		
		//Store menu objects original sizes
		Background1OriginalSize = Background1.transform.localScale;
		Background2OriginalSize = Background2.transform.localScale;
		Background3OriginalSize = Background3.transform.localScale;
		Background4OriginalSize = Background4.transform.localScale;
		Background5OriginalSize = Background5.transform.localScale;
		Background6OriginalSize = Background6.transform.localScale;
		Background7OriginalSize = Background7.transform.localScale;
		Background8OriginalSize = Background8.transform.localScale;
		Background9OriginalSize = Background9.transform.localScale;
		BackgroundLeftOriginalSize = BackgroundLeft.transform.localScale;
		BackgroundRightOriginalSize = BackgroundRight.transform.localScale;
		
		// Text sizes are captured for the same reset-then-enlarge pattern used for the scales.
		Text1OriginalSize = Text1.GetComponent<Text>().fontSize;
		Text2OriginalSize = Text2.GetComponent<Text>().fontSize;
		Text3OriginalSize = Text3.GetComponent<Text>().fontSize;
		Text4OriginalSize = Text4.GetComponent<Text>().fontSize;
		Text5OriginalSize = Text5.GetComponent<Text>().fontSize;
		Text6OriginalSize = Text6.GetComponent<Text>().fontSize;
		Text7OriginalSize = Text7.GetComponent<Text>().fontSize;
		Text8OriginalSize = Text8.GetComponent<Text>().fontSize;
		Text9OriginalSize = Text9.GetComponent<Text>().fontSize;
		TextLeftOriginalSize = TextLeft.GetComponent<Text>().fontSize;
		TextRightOriginalSize = TextRight.GetComponent<Text>().fontSize;

		playerStats = Constants.MustGetComponent<PlayerStats>(LevelSettings) as PlayerStats;
		 
		//sound options reference
		soundoptions = GameObject.FindGameObjectWithTag ("SoundOptions").GetComponent<SoundOptions> ();
		//sound manager reference
		soundmanager = GameObject.Find ("GO_SoundManager").GetComponent<SoundManager> ();
		
		GameObject RoundManager = GameObject.FindGameObjectWithTag("RoundManager");
    }
	
	/// <summary>
	/// Runs all of the menu logic. While paused it works in three stages: throttled navigation
	/// changes iSelectionIndex, then a Start or Escape press closes the menu, and otherwise the
	/// branch for MenuState redraws its screen and handles confirm, back and, in Options, slider
	/// input. While not paused it only looks for a pause request.
	/// </summary>
	void Update()
    {
		if(!CanPause)
		{
			return;
		}

		// Counts down every frame, paused or not. PauseGame sets it to 0, so the first navigation
		// input after pausing is accepted on the next frame, when 0 becomes -1.
		iTimer--;
		
		//Pause the game
		if(GlobalVariables.IsGamePaused() == false)
		{
            //keyboard
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // A keyboard pause is credited to player 1, so player 1's controller also drives
                // the menu.
                PauseGame(1);
            }

			//xbox controler
			for(int i = 1;  i < 5;i ++)
			{
				if(InputManager.Instance.IsButtonPressed(InputNames.Start, i))
				{
					PauseGame(i);
				}
			}
		}
		else//The game and is currently paused
		{
			// Navigation runs only when the countdown is below zero. Each accepted move resets the
			// countdown, so a held stick moves the highlight once every 15 or 7 frames instead of
			// every frame.
			if(iTimer < 0)//Timer for thumbsticks
			{
				//VERTICAL or HORIZONTAL SELECTION
				if(MenuState == MenuStates.ResetGamePrompt || MenuState == MenuStates.MainMenuPrompt ||
				   MenuState == MenuStates.QuitGamePrompt || MenuState == MenuStates.Credits)
				{
                    //xbox controler / keyboard
                    if (InputManager.Instance.GetStick(InputNames.LeftStick, iPausePlayerNumber).x > 0.2 ||
                       InputManager.Instance.GetStick(InputNames.LeftStick, iPausePlayerNumber).x < -0.2 ||
                       InputManager.Instance.GetStick(InputNames.RightStick, iPausePlayerNumber).x > 0.2 ||
                       InputManager.Instance.GetStick(InputNames.RightStick, iPausePlayerNumber).x < -0.2 ||
                       InputManager.Instance.GetDPad(iPausePlayerNumber).x > 0.2 ||
                       InputManager.Instance.GetDPad(iPausePlayerNumber).x < -0.2 ||
                       Input.GetKey(KeyCode.A) ||
                       Input.GetKey(KeyCode.D) ||
                       Input.GetKey(KeyCode.LeftArrow) ||
                       Input.GetKey(KeyCode.RightArrow))
                    {
						iSelectionIndex ++;
						if(iSelectionIndex >= iNumberOfMenuButtons)
							iSelectionIndex = 0;
						
						iTimer = 15;
						
						// The Shoot sound doubles as the tick for every navigation step.
						soundmanager.PlaySound (Sounds.Shoot, SoundType.SFX, false, -1.0f);
					}
				}
				else //VERTICAL SELECTION ONLY
				{
                    //xbox controler / keyboard
                    if (InputManager.Instance.GetStick(InputNames.LeftStick, iPausePlayerNumber).y > 0.3 ||
                       InputManager.Instance.GetStick(InputNames.RightStick, iPausePlayerNumber).y > 0.3 ||
                       InputManager.Instance.GetDPad(iPausePlayerNumber).y < -0.3 ||
                       Input.GetKeyDown(KeyCode.S) ||
                       Input.GetKeyDown(KeyCode.DownArrow))
                    {
						iSelectionIndex ++;
						if(iSelectionIndex >= iNumberOfMenuButtons)
							iSelectionIndex = 0;
						
						iTimer = 7;

						soundmanager.PlaySound (Sounds.Shoot, SoundType.SFX, false, -1.0f);
					}
                    else if (InputManager.Instance.GetStick(InputNames.LeftStick, iPausePlayerNumber).y < -0.3 ||
                        InputManager.Instance.GetStick(InputNames.RightStick, iPausePlayerNumber).y < -0.3 ||
                        InputManager.Instance.GetDPad(iPausePlayerNumber).y > 0.3 ||
                        Input.GetKeyDown(KeyCode.W) ||
                        Input.GetKeyDown(KeyCode.UpArrow))
                    {
						iSelectionIndex --;
						// Stepping back from 0 wraps to the last button, for example 6 on the
						// seven-button initial menu.
						if(iSelectionIndex < 0)
							iSelectionIndex = iNumberOfMenuButtons - 1;
						
						iTimer = 7;
						
						soundmanager.PlaySound (Sounds.Shoot, SoundType.SFX, false, -1.0f);
					}
				}
			}
			
			//Exit the prompt or unpause the game
			if(InputManager.Instance.IsButtonPressed(InputNames.Start, iPausePlayerNumber) || Input.GetKeyDown(KeyCode.Escape))
			{
				UnpauseGame();
			}
			else if(MenuState == MenuStates.InitialMenu)//Inital menu
			{
				Background1.GetComponent<Image>().enabled = true;
				Text1.GetComponent<Text>().text = "Resume Game";
				
				Background2.GetComponent<Image>().enabled = true;
				Text2.GetComponent<Text>().text = "How to Play";
				
				Background3.GetComponent<Image>().enabled = true;
				Text3.GetComponent<Text>().text = "Options";
				
				Background4.GetComponent<Image>().enabled = true;
				Text4.GetComponent<Text>().text = "Restart Game";
				
				Background5.GetComponent<Image>().enabled = true;
				Text5.GetComponent<Text>().text = "Main Menu";
				
				// Button order is 1 to 5, then 9 (Credits), then 8 (Quit). Indexes 5 and 6 map to
				// Background9 and Background8 in both switches below.
				Background9.GetComponent<Image>().enabled = true;
				Text9.GetComponent<Text>().text = "Credits";
				
				Background8.GetComponent<Image>().enabled = true;
				Text8.GetComponent<Text>().text = "Quit Game";
				
				BackgroundLeft.GetComponent<Image>().enabled = false;
				TextLeft.GetComponent<Text>().text = "";
				
				BackgroundRight.GetComponent<Image>().enabled = false;
				TextRight.GetComponent<Text>().text = "";
				
				SliderBG1.GetComponent<Image>().enabled = false;
				SliderBG2.GetComponent<Image>().enabled = false;
				SliderGreyBG1.GetComponent<Image>().enabled = false;
				SliderGreyBG2.GetComponent<Image>().enabled = false;
				SliderMarker1.GetComponent<Image>().enabled = false;
				SliderMarker2.GetComponent<Image>().enabled = false;
				
				Background6.GetComponent<Image>().enabled = false;
				Text6.GetComponent<Text>().enabled = false;
				Background7.GetComponent<Image>().enabled = false;
				Text7.GetComponent<Text>().enabled = false;
				CheckBG1.GetComponent<Image>().enabled = false;
				CheckBG2.GetComponent<Image>().enabled = false;
				CheckMark1.GetComponent<Image>().enabled = false;
				CheckMark2.GetComponent<Image>().enabled = false;
				
				iNumberOfMenuButtons = 7;
				
				
				
				//Reset all objects to original size
				Background1.transform.localScale = Background1OriginalSize;
				Text1.GetComponent<Text>().fontSize = Text1OriginalSize;
				
				Background2.transform.localScale = Background2OriginalSize;
				Text2.GetComponent<Text>().fontSize = Text2OriginalSize;

				Background3.transform.localScale = Background3OriginalSize;
				Text3.GetComponent<Text>().fontSize = Text3OriginalSize;

				Background4.transform.localScale = Background4OriginalSize;
				Text4.GetComponent<Text>().fontSize = Text4OriginalSize;

				Background5.transform.localScale = Background5OriginalSize;
				Text5.GetComponent<Text>().fontSize = Text5OriginalSize;

				Background6.transform.localScale = Background6OriginalSize;
				Text6.GetComponent<Text>().fontSize = Text6OriginalSize;

				Background7.transform.localScale = Background7OriginalSize;
				Text7.GetComponent<Text>().fontSize = Text7OriginalSize;

				Background8.transform.localScale = Background8OriginalSize;
				Text8.GetComponent<Text>().fontSize = Text8OriginalSize;
				
				Background9.transform.localScale = Background9OriginalSize;
				Text9.GetComponent<Text>().fontSize = Text9OriginalSize;
				
				//Set selected object to Increased size
				switch(iSelectionIndex)
				{
				case 0:
					Background1.transform.localScale = Background1OriginalSize + new Vector3(0.5f, 0.5f, 0.5f);
					Text1.GetComponent<Text>().fontSize = 50;
					break;
				case 1:
					Background2.transform.localScale = Background2OriginalSize + new Vector3(0.5f, 0.5f, 0.5f);
					Text2.GetComponent<Text>().fontSize = 50;
					break;
				case 2:
					Background3.transform.localScale = Background3OriginalSize + new Vector3(0.5f, 0.5f, 0.5f);
					Text3.GetComponent<Text>().fontSize = 50;
					break;
				case 3:
					Background4.transform.localScale = Background4OriginalSize + new Vector3(0.5f, 0.5f, 0.5f);
					Text4.GetComponent<Text>().fontSize = 50;
					break;
				case 4:
					Background5.transform.localScale = Background5OriginalSize + new Vector3(0.5f, 0.5f, 0.5f);
					Text5.GetComponent<Text>().fontSize = 50;
					break;
				case 5:
					Background9.transform.localScale = Background9OriginalSize + new Vector3(0.5f, 0.5f, 0.5f);
					Text9.GetComponent<Text>().fontSize = 50;
					break;
				case 6:
					Background8.transform.localScale = Background8OriginalSize + new Vector3(0.5f, 0.5f, 0.5f);
					Text8.GetComponent<Text>().fontSize = 50;
					break;
				}
				
				//Resume Game and Other Selections
				if(InputManager.Instance.IsButtonPressed(InputNames.A, iPausePlayerNumber) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
				{
					switch(iSelectionIndex)
					{
					case 0:
						// Resume closes the menu directly.
						UnpauseGame();
						iSelectionIndex = 0;
						break;
					case 1:
						MenuState = MenuStates.HowToPlay;
						iSelectionIndex = 0;
						break;
					case 2:
						MenuState = MenuStates.Options;
						iSelectionIndex = 0;
						break;
					case 3:
						MenuState = MenuStates.ResetGamePrompt;
						iSelectionIndex = 1;
						break;
					case 4:
						MenuState = MenuStates.MainMenuPrompt;
						iSelectionIndex = 1;
						break;
					case 5:
						MenuState = MenuStates.Credits;
						iSelectionIndex = 1;
						break;
					case 6:
						MenuState = MenuStates.QuitGamePrompt;
						iSelectionIndex = 1;
						break;
					}
					
					//sound manager reference
					soundmanager.PlaySound (Sounds.BallPickup, SoundType.SFX, false, -1.0f);
				}
                else if (InputManager.Instance.IsButtonPressed(InputNames.B, iPausePlayerNumber) || Input.GetKeyDown(KeyCode.Escape))
                {
					UnpauseGame();
					iSelectionIndex = 0;
                    
					//sound manager reference
					soundmanager.PlaySound (Sounds.HitPlayer, SoundType.SFX, false, -1.0f);
				}
			}
			else if(MenuState == MenuStates.HowToPlay)//How to Play Menu 
			{
				Background1.GetComponent<Image>().enabled = false;
				Text1.GetComponent<Text>().text = "";
				
				Background2.GetComponent<Image>().enabled = false;
				Text2.GetComponent<Text>().text = "";
				
				Background3.GetComponent<Image>().enabled = false;
				Text3.GetComponent<Text>().text = "";
				
				Background4.GetComponent<Image>().enabled = false;
				Text4.GetComponent<Text>().text = "";
				
				Background5.GetComponent<Image>().enabled = false;
				Text5.GetComponent<Text>().text = "";
				
				BackgroundLeft.GetComponent<Image>().enabled = false;
				TextLeft.GetComponent<Text>().text = "";
				
				BackgroundRight.GetComponent<Image>().enabled = false;
				TextRight.GetComponent<Text>().text = "";
				
				SliderBG1.GetComponent<Image>().enabled = false;
				SliderBG2.GetComponent<Image>().enabled = false;
				SliderGreyBG1.GetComponent<Image>().enabled = false;
				SliderGreyBG2.GetComponent<Image>().enabled = false;
				SliderMarker1.GetComponent<Image>().enabled = false;
				SliderMarker2.GetComponent<Image>().enabled = false;
				
				Background6.GetComponent<Image>().enabled = false;
				Text6.GetComponent<Text>().enabled = false;
				Background7.GetComponent<Image>().enabled = false;
				Text7.GetComponent<Text>().enabled = false;
				
				Background8.GetComponent<Image>().enabled = false;
				Text8.GetComponent<Text>().text = "";
				
				Background9.GetComponent<Image>().enabled = false;
				Text9.GetComponent<Text>().text = "";
				
				CheckBG1.GetComponent<Image>().enabled = false;
				CheckBG2.GetComponent<Image>().enabled = false;
				CheckMark1.GetComponent<Image>().enabled = false;
				CheckMark2.GetComponent<Image>().enabled = false;
				
				iNumberOfMenuButtons = 1;
				
				HowToPlayScreen.GetComponent<Image>().enabled = true;
				
                //xbox controler /keyboard
                if (InputManager.Instance.IsButtonPressed(InputNames.B, iPausePlayerNumber) || InputManager.Instance.IsButtonPressed(InputNames.A, iPausePlayerNumber) ||
                   Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Return))
                {
					MenuState = MenuStates.InitialMenu;
					HowToPlayScreen.GetComponent<Image>().enabled = false;
					iSelectionIndex = 0;
					
					//sound manager reference
					soundmanager.PlaySound (Sounds.BallPickup, SoundType.SFX, false, -1.0f);
				}
			}
			else if(MenuState == MenuStates.ResetGamePrompt)
			{
				Background1.GetComponent<Image>().enabled = true;
				Background1.transform.localScale = Background1OriginalSize + new Vector3(1.3f, 1.3f, 1.3f);
				Text1.GetComponent<Text>().text = "Are sure you want to restart the match?";
				
				Background2.GetComponent<Image>().enabled = false;
				Text2.GetComponent<Text>().text = "";
				
				Background3.GetComponent<Image>().enabled = false;
				Text3.GetComponent<Text>().text = "";
				
				Background4.GetComponent<Image>().enabled = false;
				Text4.GetComponent<Text>().text = "";
				
				Background5.GetComponent<Image>().enabled = false;
				Text5.GetComponent<Text>().text = "";
				
				BackgroundLeft.GetComponent<Image>().enabled = true;
				TextLeft.GetComponent<Text>().text = "Yes";
				
				BackgroundRight.GetComponent<Image>().enabled = true;
				TextRight.GetComponent<Text>().text = "No";
				
				SliderBG1.GetComponent<Image>().enabled = false;
				SliderBG2.GetComponent<Image>().enabled = false;
				SliderGreyBG1.GetComponent<Image>().enabled = false;
				SliderGreyBG2.GetComponent<Image>().enabled = false;
				SliderMarker1.GetComponent<Image>().enabled = false;
				SliderMarker2.GetComponent<Image>().enabled = false;
				
				Background6.GetComponent<Image>().enabled = false;
				Text6.GetComponent<Text>().enabled = false;
				Background7.GetComponent<Image>().enabled = false;
				Text7.GetComponent<Text>().enabled = false;
				
				Background8.GetComponent<Image>().enabled = false;
				Text8.GetComponent<Text>().text = "";
				
				Background9.GetComponent<Image>().enabled = false;
				Text9.GetComponent<Text>().text = "";
				
				CheckBG1.GetComponent<Image>().enabled = false;
				CheckBG2.GetComponent<Image>().enabled = false;
				CheckMark1.GetComponent<Image>().enabled = false;
				CheckMark2.GetComponent<Image>().enabled = false;
				
				iNumberOfMenuButtons = 2;
				
				// Both choices return to their cached size each frame, then the selected one gains
				// 1.2 per axis and a font size of 70.
				BackgroundLeft.transform.localScale = BackgroundLeftOriginalSize;
				TextLeft.GetComponent<Text>().fontSize = TextLeftOriginalSize;
				
				BackgroundRight.transform.localScale = BackgroundRightOriginalSize;
				TextRight.GetComponent<Text>().fontSize = TextRightOriginalSize;
				
				//Set selected object to Increased size
				switch(iSelectionIndex)
				{
				case 0:
					BackgroundLeft.transform.localScale = BackgroundLeftOriginalSize + new Vector3(1.2f, 1.2f, 1.2f);
					TextLeft.GetComponent<Text>().fontSize = 70;
					break;
				case 1:
					BackgroundRight.transform.localScale = BackgroundRightOriginalSize + new Vector3(1.2f, 1.2f, 1.2f);
					TextRight.GetComponent<Text>().fontSize = 70;
					break;
				}
				
				//Reset Game or go to Initial Menu
				if(InputManager.Instance.IsButtonPressed(InputNames.A, iPausePlayerNumber) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
				{
					switch(iSelectionIndex)
					{
					case 0:
	                    Object.Destroy (GameObject.FindGameObjectWithTag ("RoundManager"));
						Application.LoadLevel("SlotMachine");
						UnpauseGame();
						break;
					case 1:
						MenuState = MenuStates.InitialMenu;
						break;
					}
					iSelectionIndex = 0;
					
					//sound manager reference
					soundmanager.PlaySound (Sounds.BallPickup, SoundType.SFX, false, -1.0f);
				}
                else if (InputManager.Instance.IsButtonPressed(InputNames.B, iPausePlayerNumber) || Input.GetKeyDown(KeyCode.Escape))
                {
					MenuState = MenuStates.InitialMenu;
					iSelectionIndex = 0;
					HowToPlayScreen.GetComponent<Image>().enabled = false;
					
					//sound manager reference
					soundmanager.PlaySound (Sounds.HitPlayer, SoundType.SFX, false, -1.0f);
				}
			}
			else if(MenuState == MenuStates.MainMenuPrompt)
			{
				Background1.GetComponent<Image>().enabled = true;
				Background1.transform.localScale = Background1OriginalSize + new Vector3(1.5f, 1.5f, 1.5f);
				Text1.GetComponent<Text>().text = "Are sure you want to return to the main menu?";
				
				Background2.GetComponent<Image>().enabled = false;
				Text2.GetComponent<Text>().text = "";
				
				Background3.GetComponent<Image>().enabled = false;
				Text3.GetComponent<Text>().text = "";
				
				Background4.GetComponent<Image>().enabled = false;
				Text4.GetComponent<Text>().text = "";
				
				Background5.GetComponent<Image>().enabled = false;
				Text5.GetComponent<Text>().text = "";
				
				BackgroundLeft.GetComponent<Image>().enabled = true;
				TextLeft.GetComponent<Text>().text = "Yes";
				
				BackgroundRight.GetComponent<Image>().enabled = true;
				TextRight.GetComponent<Text>().text = "No";
				
				SliderBG1.GetComponent<Image>().enabled = false;
				SliderBG2.GetComponent<Image>().enabled = false;
				SliderGreyBG1.GetComponent<Image>().enabled = false;
				SliderGreyBG2.GetComponent<Image>().enabled = false;
				SliderMarker1.GetComponent<Image>().enabled = false;
				SliderMarker2.GetComponent<Image>().enabled = false;
				
				Background6.GetComponent<Image>().enabled = false;
				Text6.GetComponent<Text>().enabled = false;
				Background7.GetComponent<Image>().enabled = false;
				Text7.GetComponent<Text>().enabled = false;
				
				Background8.GetComponent<Image>().enabled = false;
				Text8.GetComponent<Text>().text = "";
				
				Background9.GetComponent<Image>().enabled = false;
				Text9.GetComponent<Text>().text = "";
				
				CheckBG1.GetComponent<Image>().enabled = false;
				CheckBG2.GetComponent<Image>().enabled = false;
				CheckMark1.GetComponent<Image>().enabled = false;
				CheckMark2.GetComponent<Image>().enabled = false;
				
				iNumberOfMenuButtons = 2;
				
				BackgroundLeft.transform.localScale = BackgroundLeftOriginalSize;
				TextLeft.GetComponent<Text>().fontSize = TextLeftOriginalSize;
				
				BackgroundRight.transform.localScale = BackgroundRightOriginalSize;
				TextRight.GetComponent<Text>().fontSize = TextRightOriginalSize;
				
				//Set selected object to Increased size
				switch(iSelectionIndex)
				{
				case 0:
					BackgroundLeft.transform.localScale = BackgroundLeftOriginalSize + new Vector3(1.2f, 1.2f, 1.2f);
					TextLeft.GetComponent<Text>().fontSize = 70;
					break;
				case 1:
					BackgroundRight.transform.localScale = BackgroundRightOriginalSize + new Vector3(1.2f, 1.2f, 1.2f);
					TextRight.GetComponent<Text>().fontSize = 70;
					break;
				}
				
				//Reset Game or go to Initial Menu
				if(InputManager.Instance.IsButtonPressed(InputNames.A, iPausePlayerNumber) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
				{
					switch(iSelectionIndex)
					{
					case 0:
	                    Object.Destroy (GameObject.FindGameObjectWithTag ("RoundManager"));
						Application.LoadLevel("MainMenu");
						UnpauseGame();
						break;
					case 1:
						MenuState = MenuStates.InitialMenu;
						break;
					}
					iSelectionIndex = 0;
					
					//sound manager reference
					soundmanager.PlaySound (Sounds.BallPickup, SoundType.SFX, false, -1.0f);
				}
                else if (InputManager.Instance.IsButtonPressed(InputNames.B, iPausePlayerNumber) || Input.GetKeyDown(KeyCode.Escape))
                {
					MenuState = MenuStates.InitialMenu;
					iSelectionIndex = 0;
					HowToPlayScreen.GetComponent<Image>().enabled = false;
					
					//sound manager reference
					soundmanager.PlaySound (Sounds.HitPlayer, SoundType.SFX, false, -1.0f);
				}
			}
			else if(MenuState == MenuStates.QuitGamePrompt)
			{
				Background1.GetComponent<Image>().enabled = true;
				Background1.transform.localScale = Background1OriginalSize + new Vector3(1.2f, 1.2f, 1.2f);
				Text1.GetComponent<Text>().text = "Are sure you want to quit the game?";
				
				Background2.GetComponent<Image>().enabled = false;
				Text2.GetComponent<Text>().text = "";
				
				Background3.GetComponent<Image>().enabled = false;
				Text3.GetComponent<Text>().text = "";
				
				Background4.GetComponent<Image>().enabled = false;
				Text4.GetComponent<Text>().text = "";
				
				Background5.GetComponent<Image>().enabled = false;
				Text5.GetComponent<Text>().text = "";

				BackgroundLeft.GetComponent<Image>().enabled = true;
				TextLeft.GetComponent<Text>().text = "Yes";
				
				BackgroundRight.GetComponent<Image>().enabled = true;
				TextRight.GetComponent<Text>().text = "No";
				
				SliderBG1.GetComponent<Image>().enabled = false;
				SliderBG2.GetComponent<Image>().enabled = false;
				SliderGreyBG1.GetComponent<Image>().enabled = false;
				SliderGreyBG2.GetComponent<Image>().enabled = false;
				SliderMarker1.GetComponent<Image>().enabled = false;
				SliderMarker2.GetComponent<Image>().enabled = false;
				
				Background6.GetComponent<Image>().enabled = false;
				Text6.GetComponent<Text>().enabled = false;
				Background7.GetComponent<Image>().enabled = false;
				Text7.GetComponent<Text>().enabled = false;
				
				Background8.GetComponent<Image>().enabled = false;
				Text8.GetComponent<Text>().text = "";
				
				Background9.GetComponent<Image>().enabled = false;
				Text9.GetComponent<Text>().text = "";
				
				CheckBG1.GetComponent<Image>().enabled = false;
				CheckBG2.GetComponent<Image>().enabled = false;
				CheckMark1.GetComponent<Image>().enabled = false;
				CheckMark2.GetComponent<Image>().enabled = false;
				
				iNumberOfMenuButtons = 2;
				
				BackgroundLeft.transform.localScale = BackgroundLeftOriginalSize;
				TextLeft.GetComponent<Text>().fontSize = TextLeftOriginalSize;
				
				BackgroundRight.transform.localScale = BackgroundRightOriginalSize;
				TextRight.GetComponent<Text>().fontSize = TextRightOriginalSize;
				
				//Set selected object to Increased size
				switch(iSelectionIndex)
				{
				case 0:
					BackgroundLeft.transform.localScale = BackgroundLeftOriginalSize + new Vector3(1.2f, 1.2f, 1.2f);
					TextLeft.GetComponent<Text>().fontSize = 70;
					break;
				case 1:
					BackgroundRight.transform.localScale = BackgroundRightOriginalSize + new Vector3(1.2f, 1.2f, 1.2f);
					TextRight.GetComponent<Text>().fontSize = 70;
					break;
				}
				
				//Reset Game or go to Initial Menu
				if(InputManager.Instance.IsButtonPressed(InputNames.A, iPausePlayerNumber) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
				{
					switch(iSelectionIndex)
					{
					case 0:
						Application.Quit();
						UnpauseGame();
						break;
					case 1:
						MenuState = MenuStates.InitialMenu;
						break;
					}
					iSelectionIndex = 0;
					
					//sound manager reference
					soundmanager.PlaySound (Sounds.BallPickup, SoundType.SFX, false, -1.0f);
				}
                else if (InputManager.Instance.IsButtonPressed(InputNames.B, iPausePlayerNumber) || Input.GetKeyDown(KeyCode.Escape))
                {
					MenuState = MenuStates.InitialMenu;
					iSelectionIndex = 0;
					HowToPlayScreen.GetComponent<Image>().enabled = false;
					
					//sound manager reference
					soundmanager.PlaySound (Sounds.HitPlayer, SoundType.SFX, false, -1.0f);
				}
			}
			else if(MenuState == MenuStates.Options)
			{
				Background1.GetComponent<Image>().enabled = false;
				Text1.GetComponent<Text>().text = "";
				
				Background2.GetComponent<Image>().enabled = false;
				Text2.GetComponent<Text>().text = "";
				
				Background3.GetComponent<Image>().enabled = false;
				Text3.GetComponent<Text>().text = "";
				
				Background4.GetComponent<Image>().enabled = false;
				Text4.GetComponent<Text>().text = "";

                Background5.GetComponent<Image>().enabled = true;
                Text5.GetComponent<Text>().text = "Toggle Fullscreen";

                Background9.GetComponent<Image>().enabled = true;
                Text9.GetComponent<Text>().text = "Back";
				
				BackgroundLeft.GetComponent<Image>().enabled = false;
				TextLeft.GetComponent<Text>().text = "";
				
				BackgroundRight.GetComponent<Image>().enabled = false;
				TextRight.GetComponent<Text>().text = "";
				
				SliderBG1.GetComponent<Image>().enabled = true;
				SliderBG2.GetComponent<Image>().enabled = true;
				SliderGreyBG1.GetComponent<Image>().enabled = true;
				SliderGreyBG2.GetComponent<Image>().enabled = true;
				SliderMarker1.GetComponent<Image>().enabled = true;
				SliderMarker2.GetComponent<Image>().enabled = true;
				
				Background6.GetComponent<Image>().enabled = true;
				Text6.GetComponent<Text>().enabled = true;
				Background7.GetComponent<Image>().enabled = true;
				Text7.GetComponent<Text>().enabled = true;
				
				Background8.GetComponent<Image>().enabled = false;
				Text8.GetComponent<Text>().text = "";

                CheckBG1.GetComponent<Image>().enabled = true;
				CheckBG2.GetComponent<Image>().enabled = true;
				CheckMark1.GetComponent<Image>().enabled = true;
				CheckMark2.GetComponent<Image>().enabled = true;
				
				iNumberOfMenuButtons = 4;
				
				
				
				//Reset all objects to original size
				Background1.transform.localScale = Background1OriginalSize;
				Text1.GetComponent<Text>().fontSize = Text1OriginalSize;
				
				Background2.transform.localScale = Background2OriginalSize;
				Text2.GetComponent<Text>().fontSize = Text2OriginalSize;

				Background3.transform.localScale = Background3OriginalSize;
				Text3.GetComponent<Text>().fontSize = Text3OriginalSize;

				Background4.transform.localScale = Background4OriginalSize;
				Text4.GetComponent<Text>().fontSize = Text4OriginalSize;

				Background5.transform.localScale = Background5OriginalSize;
				Text5.GetComponent<Text>().fontSize = Text5OriginalSize;

				Background6.transform.localScale = Background6OriginalSize;
				Text6.GetComponent<Text>().fontSize = Text6OriginalSize;

				Background7.transform.localScale = Background7OriginalSize;
				Text7.GetComponent<Text>().fontSize = Text7OriginalSize;

				Background8.transform.localScale = Background8OriginalSize;
				Text8.GetComponent<Text>().fontSize = Text8OriginalSize;
				
				Background9.transform.localScale = Background9OriginalSize;
				Text9.GetComponent<Text>().fontSize = Text9OriginalSize;
				
				// Markers are placed from the stored volumes every frame using x = volume / 100 *
				// 243 - 18. A volume of 0 gives -18, 50 gives 103.5 and 100 gives 225; y is kept.
				SliderMarker1.transform.localPosition = new Vector3((soundoptions.GetSFXVolume() / 100.0f ) * 243.0f - 18.0f, SliderMarker1.transform.localPosition.y, 0.0f) ;
				SliderMarker2.transform.localPosition = new Vector3((soundoptions.GetMusicVolume() / 100.0f ) * 243.0f - 18.0f, SliderMarker2.transform.localPosition.y,0.0f) ;
				
				//Set selected object to Increased size
				switch(iSelectionIndex)
				{
				// Slider rows are highlighted with a font size of 40 and the two buttons with 50;
				// z grows by 1 rather than 0.5.
				case 0:
					Background6.transform.localScale = Background6OriginalSize + new Vector3(0.5f, 0.5f, 1f);
					Text6.GetComponent<Text>().fontSize = 40;
					break;
				case 1:
					Background7.transform.localScale = Background7OriginalSize + new Vector3(0.5f, 0.5f, 1f);
					Text7.GetComponent<Text>().fontSize = 40;
					break;
				case 2:
					Background5.transform.localScale = Background5OriginalSize + new Vector3(0.5f, 0.5f, 1f);
					Text5.GetComponent<Text>().fontSize = 50;
					break;
				case 3:
					Background9.transform.localScale = Background9OriginalSize + new Vector3(0.5f, 0.5f, 1f);
					Text9.GetComponent<Text>().fontSize = 50;
					break;
				}
				
				//Execute Selection
				if(InputManager.Instance.IsButtonPressed(InputNames.A, iPausePlayerNumber) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
				{
					switch(iSelectionIndex)
					{
					case 0:
						// A on a slider row toggles its mute through SoundOptions. It then flips
						// the checkmark by comparing the current sprite to mute and re-places the
						// marker from the volume SoundOptions now reports.
						soundoptions.MuteUnmuteSFX();
                        if (CheckMark1.GetComponent<Image>().sprite == mute)
                        {
                            CheckMark1.GetComponent<Image>().sprite = unmute;
                        }
                        else
                        {
                            CheckMark1.GetComponent<Image>().sprite = mute;
                        }
                        SliderMarker1.transform.localPosition = new Vector3((soundoptions.GetSFXVolume() / 100.0f ) * 243.0f - 18.0f, SliderMarker1.transform.localPosition.y, 0.0f) ;
						break;
					case 1:
						soundoptions.MuteUnmuteBGM();
                        if (CheckMark2.GetComponent<Image>().sprite == mute)
                        {
                            CheckMark2.GetComponent<Image>().sprite = unmute;
                        }
                        else
                        {
                            CheckMark2.GetComponent<Image>().sprite = mute;
                        }
                        SliderMarker2.transform.localPosition = new Vector3((soundoptions.GetMusicVolume() / 100.0f ) * 243.0f - 18.0f, SliderMarker2.transform.localPosition.y,0.0f) ;
						break;
                    case 2:
                        // Toggles Unity's fullscreen flag. Only this row and Back play the confirm
                        // sound on this screen.
                        Screen.fullScreen = !Screen.fullScreen;
                        soundmanager.PlaySound(Sounds.BallPickup, SoundType.SFX, false, -1.0f);
                        break;
					// Back returns to the initial menu with its first button highlighted.
					case 3:
						iSelectionIndex = 0;
						MenuState = MenuStates.InitialMenu;
						soundmanager.PlaySound (Sounds.BallPickup, SoundType.SFX, false, -1.0f);
						break;
					}
				}
                else if (InputManager.Instance.IsButtonPressed(InputNames.B, iPausePlayerNumber) || Input.GetKeyDown(KeyCode.Escape))
                {
					// B also returns to the initial menu.
					MenuState = MenuStates.InitialMenu;
					iSelectionIndex = 0;
					soundmanager.PlaySound (Sounds.HitPlayer, SoundType.SFX, false, -1.0f);
				}
				else if(InputManager.Instance.GetStick(InputNames.LeftStick, iPausePlayerNumber).x > 0.2 ||
                   InputManager.Instance.GetStick(InputNames.LeftStick, iPausePlayerNumber).x < -0.2 ||
				   InputManager.Instance.GetStick(InputNames.RightStick, iPausePlayerNumber).x > 0.2 ||
                   InputManager.Instance.GetStick(InputNames.RightStick, iPausePlayerNumber).x < -0.2 ||
                   InputManager.Instance.GetDPad(iPausePlayerNumber).x > 0.2 ||
                   InputManager.Instance.GetDPad(iPausePlayerNumber).x < -0.2 ||
				   Input.GetKey(KeyCode.A) || 
                   Input.GetKey(KeyCode.D) || 
                   Input.GetKey(KeyCode.LeftArrow) || 
                   Input.GetKey(KeyCode.RightArrow))
				{
					switch(iSelectionIndex)
					{
					case 0:
                        if (InputManager.Instance.GetStick(InputNames.LeftStick, iPausePlayerNumber).x > 0.2 ||
						   InputManager.Instance.GetStick(InputNames.RightStick, iPausePlayerNumber).x > 0.2 ||
                           InputManager.Instance.GetDPad(iPausePlayerNumber).x > 0.2 ||
                           Input.GetKey(KeyCode.D) ||
						   Input.GetKey(KeyCode.RightArrow))
						{
							// SFX is raised only while below 100. Any volume above 0 after the
							// step clears bSFXMuted and shows the unmute sprite.
							if(soundoptions.GetSFXVolume() < 100)
							{
								soundoptions.SetSFXVolume(soundoptions.GetSFXVolume() + 2);
								
								//unmute
								if(soundoptions.GetSFXVolume() > 0)
								{
									soundoptions.bSFXMuted = false;
									CheckMark1.GetComponent<Image>().sprite = unmute;
								}
							}
						}
						else
						{
							// While SFX is above 0, lowering drops it by 2 and the checkmark shows
							// unmute; at 0 it shows mute. bSFXMuted itself is not set on this
							// path.
							if(soundoptions.GetSFXVolume() > 0)
							{
								soundoptions.SetSFXVolume(soundoptions.GetSFXVolume() - 2);
								
								//unmute
								CheckMark1.GetComponent<Image>().sprite = unmute;
							}
							else
							{
								CheckMark1.GetComponent<Image>().sprite = mute;
							}
						}
						break;
					case 1:
                        if (InputManager.Instance.GetStick(InputNames.LeftStick, iPausePlayerNumber).x > 0.2 ||
                           InputManager.Instance.GetStick(InputNames.RightStick, iPausePlayerNumber).x > 0.2 ||
                           InputManager.Instance.GetDPad(iPausePlayerNumber).x > 0.2 ||
                           Input.GetKey(KeyCode.D) ||
						   Input.GetKey(KeyCode.RightArrow))
						{
							// Raising music clears bBGMMuted before the volume is set, whereas the
							// SFX row clears its flag after.
							if(soundoptions.GetMusicVolume() < 100)
							{
								//unmute
								if(soundoptions.bBGMMuted)
								{
									soundoptions.bBGMMuted = false;
									CheckMark2.GetComponent<Image>().sprite = unmute;
								}
								
								soundoptions.SetMusicVolume(soundoptions.GetMusicVolume() + 2);
							}
						}
						else
						{
							// While music is above 0, lowering changes only the volume; at 0 only
							// the checkmark sprite changes, to mute.
							if(soundoptions.GetMusicVolume() > 0)
							{
								soundoptions.SetMusicVolume(soundoptions.GetMusicVolume() - 2);
							}
							else
							{
								CheckMark2.GetComponent<Image>().sprite = mute;
							}
						}
						break;
					}
				}
			
			}
			else if(MenuState == MenuStates.Credits)
			{
				Background1.GetComponent<Image>().enabled = true;
				Background1.transform.localScale = Background1OriginalSize + new Vector3(1.2f, 1.2f, 1.2f);
				Text1.GetComponent<Text>().text = "Are sure you want to watch the Credits?";
				
				Background2.GetComponent<Image>().enabled = false;
				Text2.GetComponent<Text>().text = "";
				
				Background3.GetComponent<Image>().enabled = false;
				Text3.GetComponent<Text>().text = "";
				
				Background4.GetComponent<Image>().enabled = false;
				Text4.GetComponent<Text>().text = "";
				
				Background5.GetComponent<Image>().enabled = false;
				Text5.GetComponent<Text>().text = "";

				BackgroundLeft.GetComponent<Image>().enabled = true;
				TextLeft.GetComponent<Text>().text = "Yes";
				
				BackgroundRight.GetComponent<Image>().enabled = true;
				TextRight.GetComponent<Text>().text = "No";
				
				SliderBG1.GetComponent<Image>().enabled = false;
				SliderBG2.GetComponent<Image>().enabled = false;
				SliderGreyBG1.GetComponent<Image>().enabled = false;
				SliderGreyBG2.GetComponent<Image>().enabled = false;
				SliderMarker1.GetComponent<Image>().enabled = false;
				SliderMarker2.GetComponent<Image>().enabled = false;
				
				Background6.GetComponent<Image>().enabled = false;
				Text6.GetComponent<Text>().enabled = false;
				Background7.GetComponent<Image>().enabled = false;
				Text7.GetComponent<Text>().enabled = false;
				
				Background8.GetComponent<Image>().enabled = false;
				Text8.GetComponent<Text>().text = "";
				
				Background9.GetComponent<Image>().enabled = false;
				Text9.GetComponent<Text>().text = "";
				
				CheckBG1.GetComponent<Image>().enabled = false;
				CheckBG2.GetComponent<Image>().enabled = false;
				CheckMark1.GetComponent<Image>().enabled = false;
				CheckMark2.GetComponent<Image>().enabled = false;
				
				iNumberOfMenuButtons = 2;
				
				BackgroundLeft.transform.localScale = BackgroundLeftOriginalSize;
				TextLeft.GetComponent<Text>().fontSize = TextLeftOriginalSize;
				
				BackgroundRight.transform.localScale = BackgroundRightOriginalSize;
				TextRight.GetComponent<Text>().fontSize = TextRightOriginalSize;
				
				//Set selected object to Increased size
				switch(iSelectionIndex)
				{
				case 0:
					BackgroundLeft.transform.localScale = BackgroundLeftOriginalSize + new Vector3(1.2f, 1.2f, 1.2f);
					TextLeft.GetComponent<Text>().fontSize = 70;
					break;
				case 1:
					BackgroundRight.transform.localScale = BackgroundRightOriginalSize + new Vector3(1.2f, 1.2f, 1.2f);
					TextRight.GetComponent<Text>().fontSize = 70;
					break;
				}
				
				//Reset Game or go to Initial Menu
				if(InputManager.Instance.IsButtonPressed(InputNames.A, iPausePlayerNumber) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
				{
					switch(iSelectionIndex)
					{
					case 0:
						UnpauseGame();
	                    Object.Destroy (GameObject.FindGameObjectWithTag ("RoundManager"));
						Application.LoadLevel("Credits");
						break;
					case 1:
						MenuState = MenuStates.InitialMenu;
						break;
					}
					iSelectionIndex = 0;
					
					//sound manager reference
					soundmanager.PlaySound (Sounds.BallPickup, SoundType.SFX, false, -1.0f);
				}
                else if (InputManager.Instance.IsButtonPressed(InputNames.B, iPausePlayerNumber) || Input.GetKeyDown(KeyCode.Escape))
                {
					MenuState = MenuStates.InitialMenu;
					iSelectionIndex = 0;
					HowToPlayScreen.GetComponent<Image>().enabled = false;
					
					//sound manager reference
					soundmanager.PlaySound (Sounds.HitPlayer, SoundType.SFX, false, -1.0f);
				}
			}
		}
	}
	
	/// <summary>
	/// Called from Update with the player who asked to pause, 1 for the keyboard. It sets the
	/// paused flag on GlobalVariables, makes that player the menu owner, and opens the initial menu
	/// at index 0 with the timer at 0 so navigation is live on the next frame. It also hides the
	/// player UI through PlayerStats. It draws nothing itself; the InitialMenu branch shows the
	/// buttons on the next paused frame.
	/// </summary>
	void PauseGame(int playerID_)
	{
		LevelSettings = Constants.MustFindObject("LevelSettings");
		LevelSettings.GetComponent<GlobalVariables>().SetGamePaused(true);
		iPausePlayerNumber = playerID_;
		
		MenuState = MenuStates.InitialMenu;
		
		iTimer = 0;
		iSelectionIndex = 0;

		playerStats = Constants.MustGetComponent<PlayerStats>(LevelSettings) as PlayerStats;
		playerStats.UIVisible = false;
	}
	
	/// <summary>
	/// Reverses PauseGame: it clears the paused flag, sets the owner back to 0, hides every menu
	/// image, clears the button labels and shows the player UI again. MenuState, iSelectionIndex
	/// and enlarged scales are left as they are; PauseGame and the screen branches reset them on
	/// the next pause.
	/// </summary>
	void UnpauseGame()
	{
		// Looks LevelSettings up by name here, while the PlayerStats lookup below uses the field
		// set in Start or PauseGame.
		GameObject.Find("LevelSettings").GetComponent<GlobalVariables>().SetGamePaused(false);
		iPausePlayerNumber = 0;
		
		Background1.GetComponent<Image>().enabled = false;
		Text1.GetComponent<Text>().text = "";
		
		Background2.GetComponent<Image>().enabled = false;
		Text2.GetComponent<Text>().text = "";
		
		Background3.GetComponent<Image>().enabled = false;
		Text3.GetComponent<Text>().text = "";
		
		Background4.GetComponent<Image>().enabled = false;
		Text4.GetComponent<Text>().text = "";
		
		Background5.GetComponent<Image>().enabled = false;
		Text5.GetComponent<Text>().text = "";
		
		BackgroundLeft.GetComponent<Image>().enabled = false;
		TextLeft.GetComponent<Text>().text = "";
		
		BackgroundRight.GetComponent<Image>().enabled = false;
		TextRight.GetComponent<Text>().text = "";
		
		SliderBG1.GetComponent<Image>().enabled = false;
		SliderBG2.GetComponent<Image>().enabled = false;
		SliderGreyBG1.GetComponent<Image>().enabled = false;
		SliderGreyBG2.GetComponent<Image>().enabled = false;
		SliderMarker1.GetComponent<Image>().enabled = false;
		SliderMarker2.GetComponent<Image>().enabled = false;
		
		Background6.GetComponent<Image>().enabled = false;
		Text6.GetComponent<Text>().enabled = false;
		Background7.GetComponent<Image>().enabled = false;
		Text7.GetComponent<Text>().enabled = false;
		
		Background8.GetComponent<Image>().enabled = false;
		Text8.GetComponent<Text>().text = "";
		
		Background9.GetComponent<Image>().enabled = false;
		Text9.GetComponent<Text>().text = "";
		
		HowToPlayScreen.GetComponent<Image>().enabled = false;
		
		CheckBG1.GetComponent<Image>().enabled = false;
		CheckBG2.GetComponent<Image>().enabled = false;
		CheckMark1.GetComponent<Image>().enabled = false;
		CheckMark2.GetComponent<Image>().enabled = false;

		playerStats = Constants.MustGetComponent<PlayerStats>(LevelSettings) as PlayerStats;
		playerStats.UIVisible = true;
	}
	
	/// <summary>
	/// Static pass-through to GlobalVariables, so other code can ask PauseMenu whether the game is
	/// paused without holding an instance.
	/// </summary>
	public static bool IsGamePaused()
	{
		return GlobalVariables.IsGamePaused();
	}
}
