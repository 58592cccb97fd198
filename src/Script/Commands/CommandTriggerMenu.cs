using UnityEngine;

public class CommandTriggerMenu : MonoBehaviour {

	public delegate void TriggerMenuAction(ButtonBehavior.Menus menu_);
	/// <summary>
	/// Static, so every subscribed ButtonBehavior hears each trigger.
	/// </summary>
	public static event TriggerMenuAction onTriggerMenu;

	public ButtonBehavior.Menus MenuToTrigger;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PerformCommand() {
		// With no subscribers the event is null, and invoking it would throw.
		if (onTriggerMenu != null) {
			onTriggerMenu(MenuToTrigger);
		}
	}
}
