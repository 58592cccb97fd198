/*
 * A plain class whose PerformCommand takes no action.
 */
using UnityEngine;

public class BaseCommandClass {

	public void PerformCommand() {
	}
}
