using Xunit;

public class LaunchTests
{
	[Fact]
	public void LaunchCountsStartsServicesAndOpensMainPane()
	{
		using (Game game = new Game())
		{
			string log = game.Run("wait 2", "prefs");
			Assert.Contains("[Loader] Launch 1", log);
			Assert.Contains("[Notifications] scheduled", log);
			Assert.Contains("[Rater] init", log);
			Assert.Contains("Showing MainPane Finished", log);
			Assert.DoesNotContain("Error", log);
		}
	}
}
