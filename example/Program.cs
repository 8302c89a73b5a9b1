using System;
using System.Linq;
using UnityEngine;

// The host's part: builds the scene that the scripts ask for, then runs one frame a line of standard input:
// "Escape" presses Escape, "click X Y" clicks at (X, Y), an empty line is a frame with no input.
public static class Program {

	// The player, whose found notes are the indices given, as the scene's inspector would set them, the pause
	// object and a pickup, whose transform is returned. ShowNote.Instance makes the note viewer when it is needed.
	public static Transform BuildScene(params int[] foundNotes) {
		Host.NewScene();
		GameObject player = new GameObject("Player");
		player.tag = "Player";
		ThirdPersonController controller = player.AddComponent<ThirdPersonController>();
		foreach (int i in foundNotes) controller.notes[i] = true;
		GameObject pause = new GameObject("Pause");
		pause.tag = "Pause";
		pause.AddComponent<PauseGUI>();
		return new GameObject("PickUp").AddComponent<PickUpRotator>().transform;
	}

	static void Main(string[] args) {
		Transform pickup = BuildScene(args.Select(int.Parse).ToArray());
		string line;
		for (int frame = 1; (line = Console.ReadLine()) != null; frame++) {
			Console.WriteLine("Frame " + frame + ": timeScale " + Time.timeScale + ", pickup rotation " + pickup.eulerAngles);
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 3 && words[0] == "click") {
				Host.Frame(KeyCode.None, float.Parse(words[1]), float.Parse(words[2]));
			}
			else {
				Host.Frame(line.Trim() == "Escape" ? KeyCode.Escape : KeyCode.None);
			}
			if (Application.loadedLevelName != null) {
				Console.WriteLine("Level \"" + Application.loadedLevelName + "\" loaded.");
				return;
			}
			if (Application.hasQuit) {
				Console.WriteLine("The game quit.");
				return;
			}
		}
		Console.WriteLine("End of input.");
	}
}
