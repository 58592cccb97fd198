/*
 * Animates one menu button and switches which MenuController is enabled. Start subscribes to three
 * static events: selection moves highlight by index, and back or menu triggers either bring this
 * button's menu into place or slide the button away. OnDestroy unsubscribes from them. Main
 * buttons start in place and active; Sub buttons start offset by safeOffset in escapeDirection and
 * inactive. The static ActiveMenu is shared by all buttons. Update eases position, and scale while
 * active, toward their targets.
 */
using UnityEngine;

public class ButtonBehavior : MonoBehaviour {

	public enum Menus
	{
		None,
		MainMenu,
		GameModes,
		Option,
		HowToPlay,
		Quit,
	}

	public enum MenuHierarchy
	{
		None,
		Main,
		Sub,
	}

	public enum EscapeDirections
	{
		None,
		Up,
		Down,
		Left,
		Right,
	}

	public Menus parentMenu;
	public MenuHierarchy menuType;
	public float MoveSpeed = 60.0f;
	
	public EscapeDirections escapeDirection;
	public EscapeDirections feedbackDirection;
	
	public int indexReference;

	/// <summary>
	/// ActiveMenu is set only in TurnOnController. Because it is shared, later handlers of the same
	/// event see a value changed by an earlier button.
	/// </summary>
	static Menus ActiveMenu = Menus.MainMenu;
	
	Vector3 originalPosition;
	Vector3 originalScale;
	
	bool bActive;
	
	Vector3 targetPosition;
	Vector3 targetScale;
	
	float safeOffset = 30.0f;
	bool selected;
	// Use this for initialization
	void Start () {
		MenuController.onMoveSelection += Feedback;
		MenuController.onBack += BackToMain;
		
		CommandTriggerMenu.onTriggerMenu += AssumePosition;
		
		selected = false;
		
		if (menuType == MenuHierarchy.Main) {
			originalPosition = transform.position;
			targetPosition = originalPosition;
			
			originalScale = transform.localScale;
			targetScale = originalScale;
			
			bActive = true;
		} else if (menuType == MenuHierarchy.Sub) {
			originalPosition = transform.position;
			// A zero target halts Update's movement, so Sub buttons stay at their offset spot
			// until MoveBack or MoveOut sets a target.
			targetPosition = Vector3.zero;
			
			originalScale = transform.localScale;
			targetScale = originalScale;
			
			bActive = false;
			
			// originalPosition is already recorded, so MoveBack returns the button to its scene
			// placement. None applies no offset.
			switch (escapeDirection) {
			case EscapeDirections.Right:
				transform.position += new Vector3(safeOffset, 0.0f, 0.0f);
				break;
			case EscapeDirections.Left:
				transform.position += new Vector3(-safeOffset, 0.0f, 0.0f);
				break;
			case EscapeDirections.Down:
				transform.position += new Vector3(0.0f, -safeOffset, 0.0f);
				break;
			case EscapeDirections.Up:
				transform.position += new Vector3(0.0f, safeOffset, 0.0f);
				break;
			}
		}
	}
	
	/// <summary>
	/// Only active buttons react. The matching button grows by (0.12, 0.02, 0) and shifts 3 units
	/// sideways or 0.2 vertically; with None it only grows. Every other active button returns to
	/// its original targets. selected is kept so MoveBack can restore the highlight.
	/// </summary>
	public void Feedback(int indexReference_) {
		if (bActive) {
			if (indexReference == indexReference_) {
				targetScale = originalScale + new Vector3(0.12f, 0.02f, 0.0f);
				
				switch (feedbackDirection) {
				case EscapeDirections.Right:
					targetPosition = originalPosition + new Vector3(3.0f, 0.0f, 0.0f);
					break;
				case EscapeDirections.Left:
					targetPosition = originalPosition + new Vector3(-3.0f, 0.0f, 0.0f);
					break;
				case EscapeDirections.Up:
					targetPosition = originalPosition + new Vector3(0.0f, 0.2f, 0.0f);
					break;
				case EscapeDirections.Down:
					targetPosition = originalPosition + new Vector3(0.0f, -.2f, 0.0f);
					break;
				}
				selected = true;
			} else {
				if (transform.position != originalPosition || targetScale != originalScale) {
					targetPosition = originalPosition;
					targetScale = originalScale;
				}
				selected = false;
			}
		}
	}
	
	/// <summary>
	/// Skips active main-menu buttons while the main menu is already active. Buttons of menu_
	/// activate, enable their controller and return home. Buttons of other menus deactivate,
	/// disable their parent controller and slide out.
	/// </summary>
	public void BackToMain(Menus menu_) {
		if (ActiveMenu == Menus.MainMenu && parentMenu == Menus.MainMenu && bActive) {
			return;
		}
		
		if (parentMenu == menu_) {
			bActive = true;
			TurnOnController(menu_);
			
			if (transform.position != originalPosition) {
				MoveBack();
			}
		} else {
			// While the main menu is active, buttons that are already hidden are left alone rather
			// than disabled and moved again.
			if (ActiveMenu == Menus.MainMenu && !bActive) {
				return;
			}
			bActive = false;
			TurnOffController(parentMenu);
			MoveOut();
		}
	}
	
	/// <summary>
	/// Same as BackToMain without the early returns, so every button is forced into or out of
	/// place.
	/// </summary>
	public void AssumePosition(Menus menu_) {
		
		if (parentMenu == menu_) {
			bActive = true;
			TurnOnController(menu_);
			
			if (transform.position != originalPosition) {
				MoveBack();
			}
		} else {
			bActive = false;
			TurnOffController(parentMenu);
			MoveOut();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Scale uses the same rate as position, so at 60 units per second the small highlight
		// growth finishes in about one frame. Inactive buttons keep their last scale while
		// sliding.
		if (targetPosition != Vector3.zero) {
			transform.position = Vector3.MoveTowards(transform.position, targetPosition, MoveSpeed * Time.deltaTime);
			if (bActive) {
				transform.localScale = Vector3.MoveTowards(transform.localScale, targetScale, MoveSpeed * Time.deltaTime);
			}
		}
	}
	
	/// <summary>
	/// Controllers are found by fixed object names on each call; None matches no case.
	/// </summary>
	void TurnOffController(Menus menu_) {
		switch (menu_) {
		case Menus.MainMenu:
			GameObject.Find("MainMenuController").GetComponent<MenuController>().enabled = false;
			break;
		case Menus.GameModes:
			GameObject.Find("GameModesController").GetComponent<MenuController>().enabled = false;
			break;
		case Menus.HowToPlay:
			GameObject.Find("HowToPlayController").GetComponent<MenuController>().enabled = false;
			break;
		case Menus.Option:
			GameObject.Find("OptionsController").GetComponent<MenuController>().enabled = false;
			break;
		case Menus.Quit:
			GameObject.Find("QuitController").GetComponent<MenuController>().enabled = false;
			break;
		}
	}
	
	/// <summary>
	/// Besides enabling the controller, this records the menu in the shared ActiveMenu.
	/// </summary>
	void TurnOnController(Menus menu_) {
		switch (menu_) {
		case Menus.MainMenu:
			GameObject.Find("MainMenuController").GetComponent<MenuController>().enabled = true;
			ActiveMenu = Menus.MainMenu;
			break;
		case Menus.GameModes:
			GameObject.Find("GameModesController").GetComponent<MenuController>().enabled = true;
			ActiveMenu = Menus.GameModes;
			break;
		case Menus.HowToPlay:
			GameObject.Find("HowToPlayController").GetComponent<MenuController>().enabled = true;
			ActiveMenu = Menus.HowToPlay;
			break;
		case Menus.Option:
			GameObject.Find("OptionsController").GetComponent<MenuController>().enabled = true;
			ActiveMenu = Menus.Option;
			break;
		case Menus.Quit:
			GameObject.Find("QuitController").GetComponent<MenuController>().enabled = true;
			ActiveMenu = Menus.Quit;
			break;
		}
	}
	
	void MoveBack () {
		targetPosition = originalPosition;
		
		// Feedback overwrites the plain home target with the highlighted offset. It works here
		// because callers set bActive to true first.
		if (selected) {
			Feedback(indexReference);
		}
	}
	
	/// <summary>
	/// The target is measured from originalPosition, not the current spot, so repeated calls aim at
	/// the same place. None leaves the target unchanged.
	/// </summary>
	void MoveOut () {
		switch (escapeDirection) {
		case EscapeDirections.Right:
			targetPosition = originalPosition + new Vector3(safeOffset, 0.0f, 0.0f);
			break;
		case EscapeDirections.Left:
			targetPosition = originalPosition + new Vector3(-safeOffset, 0.0f, 0.0f);
			break;
		case EscapeDirections.Down:
			targetPosition = originalPosition + new Vector3(0.0f, -safeOffset, 0.0f);
			break;
		case EscapeDirections.Up:
			targetPosition = originalPosition + new Vector3(0.0f, safeOffset, 0.0f);
			break;
		}
	}
	
	void    OnDestroy() {
		// The events are static, so without unsubscribing they would keep calling handlers on a
		// destroyed button.
		MenuController.onMoveSelection -= Feedback;
		MenuController.onBack -= BackToMain;
		CommandTriggerMenu.onTriggerMenu -= AssumePosition;
	}
}
