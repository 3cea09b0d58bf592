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
}
