/*
 * Checks start-up: Play.Run drives the Loader scene with a command script, and Play.Steps drives
 * Fit with an Action that captures the GameController for the later assertion.
 */
using UnityEngine;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void LoaderLoadsFitAndShowsTheTitle()
	{
		string save = Play.NewSave();
		string output = Play.Run("Loader", "wait 10\nshow\n", save);
		Assert.Contains("[Loader] Loading complete", output);
		Assert.Contains("[panel] UI/titleUI", output);
		Assert.Contains("[store] Initialize", output);
		Assert.Contains("[social] Authenticate", output);
		PlayerData player = Play.Player(save);
		// An empty play date would mean the loader never wrote it to the new save.
		Assert.NotEqual("", player.firstPlayDate);
		Assert.NotEqual("", player.lastPlayDate);
	}

	[Fact]
	public void TitleGoesHomeOnceTheTutorialWasPlayed()
	{
		string save = Play.Seed(p => p.tutorialPlayed = true);
		GameController controller = null;
		Play.Steps("Fit", save, "wait 3", "click UI/titleUI/tapListener", "wait 3", (System.Action)(() => controller = Object.FindObjectOfType<GameController>()));
		Assert.Equal(GamePhase.Home, controller.CurrentPhase);
	}
}
