/*
 * Dispatches a menu choice by CommandToUse: loading a level through this object's
 * CommandLevelLoad, raising a menu switch through its CommandTriggerMenu, or quitting the
 * application. None takes no action.
 */
using UnityEngine;

public class MenuCommand : MonoBehaviour {

	public enum CommandChoice {
		None,
		LoadLevel,
		TriggerMenu,
		ExitGame,
	}

	public CommandChoice CommandToUse;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void Activate() {
		switch (CommandToUse) {
		case CommandChoice.None:
			break;
		case CommandChoice.LoadLevel:
			// The component is fetched from this GameObject at call time, so it must be attached
			// alongside this script.
			CommandLevelLoad tempLoad = gameObject.GetComponent<CommandLevelLoad>();
			tempLoad.PerformCommand();
			break;
		case CommandChoice.TriggerMenu:
			CommandTriggerMenu tempTrigger = gameObject.GetComponent<CommandTriggerMenu>();
			tempTrigger.PerformCommand();
			break;
		case CommandChoice.ExitGame:
			Application.Quit();
			break;
		}
	}
}
