/*
 * Each frame, loads the title screen when any of controllers 1 to 4 presses A, or while Return or
 * Space is held.
 */
using UnityEngine;

public class BackToMainMenu : MonoBehaviour {

	void Update()
    {
        if (InputManager.Instance.IsButtonPressed(InputNames.A, 1) || InputManager.Instance.IsButtonPressed(InputNames.A, 2) ||
                InputManager.Instance.IsButtonPressed(InputNames.A, 3) || InputManager.Instance.IsButtonPressed(InputNames.A, 4) || 
                Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.Space))
        {
            Application.LoadLevel("TitleScreen");
        }
    }
}
