using UnityEngine;

public class ThirdPersonController : MonoBehaviour {

	// Which of the ten notes the player has found; PauseGUI shows notes[i] in slot i.
	public bool[] notes = new bool[10];
}
