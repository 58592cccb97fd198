using UnityEngine;

public class MenuController : MonoBehaviour {

	public delegate void MoveSelectionAction(int indexReference_);
	public static event MoveSelectionAction onMoveSelection;

	public delegate void BackAction(ButtonBehavior.Menus menu_);
	public static event BackAction onBack;

	// The buttons of this menu, in the order of their indexReference
	public MenuCommand[] Buttons;

	int SelectedIndex;
	int LastDirection;
	int LastFrame = -2;

	// Update is called once per frame
	void Update () {
		// On the first frame after the menu is switched on, only show its selection: the press that opened it is still down
		bool bJustEnabled = Time.frameCount != LastFrame + 1;
		LastFrame = Time.frameCount;
		if (bJustEnabled) {
			SendSelection();
			return;
		}

		int direction = 0;
		bool bAccept = Input.GetKeyDown(KeyCode.Return);
		bool bBack = Input.GetKeyDown(KeyCode.Escape);
		for (int i = 1; i < 5; i++) {
			StickDirections stick = InputManager.Instance.GetStickDirection(InputNames.LeftStick, i)[1];
			StickDirections dpad = InputManager.Instance.GetDPadDirection(i)[1];
			if (stick == StickDirections.Up || dpad == StickDirections.Up) {
				direction = -1;
			} else if (stick == StickDirections.Down || dpad == StickDirections.Down) {
				direction = 1;
			}
			bAccept |= InputManager.Instance.IsButtonPressed(InputNames.A, i);
			bBack |= InputManager.Instance.IsButtonPressed(InputNames.B, i);
		}

		int move = (direction != LastDirection) ? direction : 0;
		LastDirection = direction;
		if (Input.GetKeyDown(KeyCode.UpArrow)) {
			move = -1;
		} else if (Input.GetKeyDown(KeyCode.DownArrow)) {
			move = 1;
		}

		if (move != 0) {
			SelectedIndex = (SelectedIndex + move + Buttons.Length) % Buttons.Length;
			SendSelection();
		} else if (bAccept) {
			Buttons[SelectedIndex].Activate();
		} else if (bBack && onBack != null) {
			onBack(ButtonBehavior.Menus.MainMenu);
		}
	}

	void SendSelection () {
		if (onMoveSelection != null) {
			onMoveSelection(Buttons[SelectedIndex].GetComponent<ButtonBehavior>().indexReference);
		}
	}
}
