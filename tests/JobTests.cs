/*
 * Drives the example's scene one frame at a time and treats standard output as the screen,
 * asserting on the drawn lines, Time.timeScale, the Application flags and the pickup's rotation.
 * xUnit builds a new instance for each test, so the constructor redirects Console output to this
 * instance's writer and rebuilds the scene with notes 0 and 2 found. Clicks are coordinates on the
 * stub's 1920 by 1080 screen.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// One test for each job of the notebook, the viewer and the pickup, in the scene that the example builds, with notes 0 and 2 found.
public class JobTests {
	readonly StringWriter screen = new StringWriter();
	readonly Transform pickup;

	public JobTests() {
		Console.SetOut(screen);
		pickup = Program.BuildScene(0, 2);
	}

	// Runs one frame and returns what it drew.
	string Frame(KeyCode key = KeyCode.None, float clickX = -1, float clickY = -1) {
		// Clearing first makes the result hold only this frame's lines, so an empty string means
		// nothing was drawn.
		screen.GetStringBuilder().Clear();
		Host.Frame(key, clickX, clickY);
		return screen.ToString();
	}

	[Fact]
	public void EscapeOpensThePausedNotebookAndEscapeAgainClosesIt() {
		Assert.Contains("Box Notebook Inventory", Frame(KeyCode.Escape));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("", Frame(KeyCode.Escape));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void NotebookXClosesItAndResumes() {
		Frame(KeyCode.Escape);
		Frame(KeyCode.None, 1650, 150);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("", Frame());
	}

	[Fact]
	public void BackToMainMenuLoadsTheStartMenu() {
		Frame(KeyCode.Escape);
		Frame(KeyCode.None, 300, 925);
		Assert.Equal("Start Menu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ExitGameQuits() {
		Frame(KeyCode.Escape);
		Assert.False(Application.hasQuit);
		Frame(KeyCode.None, 1640, 925);
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void FoundSlotsShowTheirOwnNoteAndLockedSlotsDoNothing() {
		string drawn = Frame(KeyCode.Escape);
		Assert.Contains("Button Note01 at (230, 184,", drawn);
		Assert.Contains("Button Note03 at (826, 184,", drawn);
		// Eight locked slots are the ten notes minus the two found.
		Assert.Equal(8, Regex.Matches(drawn, "Button Locked").Count);
		Frame(KeyCode.None, 600, 300);
		Assert.DoesNotContain("Box Note ", Frame());
	}

	[Fact]
	public void FoundSlotOpensItsOwnNoteAndBlocksTheNotebook() {
		Frame(KeyCode.Escape);
		Frame(KeyCode.None, 300, 300);
		string drawn = Frame();
		Assert.Contains("Box Note ", drawn);
		Assert.Contains("Label Note01 ", drawn);
		Frame(KeyCode.Escape);
		// While the viewer is open, Escape leaves the game paused, and a notebook click at (900,
		// 300) still shows Note01.
		Assert.Equal(0f, Time.timeScale);
		Frame(KeyCode.None, 900, 300);
		Assert.Contains("Label Note01 ", Frame());
		Frame(KeyCode.None, 1650, 150);
		Assert.Contains("Box Notebook Inventory", Frame());
	}

	[Fact]
	public void ViewerXClosesTheNoteAndGivesEscapeBack() {
		Frame(KeyCode.Escape);
		Frame(KeyCode.None, 900, 300);
		Assert.Contains("Label Note03 ", Frame());
		Frame(KeyCode.None, 1245, 190);
		Assert.DoesNotContain("Box Note ", Frame());
		Frame(KeyCode.Escape);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PickupSpinsAndStandsStillWhilePaused() {
		Frame();
		Frame();
		Assert.Equal("(0.60, 1.20, 1.80)", pickup.eulerAngles.ToString());
		Frame(KeyCode.Escape);
		Frame();
		// Frames at timeScale 0 have a deltaTime of 0, and the angles stay where the two running
		// frames left them.
		Assert.Equal("(0.60, 1.20, 1.80)", pickup.eulerAngles.ToString());
	}
}
