using UnityEngine;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void LoaderLoadsFitAndShowsTheTitle()
	{
		string save = Play.NewSave();
		string output = Play.Run("Loader", "until DoStartTitle 20\nwait 2\nshow\n", save);
		Assert.Contains("[Loader] Loading complete", output);
		Assert.Contains("[panel] UI/titleUI", output);
		Assert.Contains("firstPlayDate", Play.Saved(save));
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
