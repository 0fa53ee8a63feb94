/*
 * Starts the game with default settings and checks that the menu page appears with its four labels
 * and seven buttons.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void TheStageStartsOnTheMenuPage()
	{
		TestGame.Start();

		Assert.NotNull(TestGame.Find("Menu_link"));
		Assert.Equal(new[] { "Play Game", "More Game", "Help", "HighScore" }, TestGame.Texts("Menu_link"));
		foreach (string button in new[] { "PlayButton", "MoreButton", "HelpButton", "HighButton", "SoundBtn", "RankBtn", "FeedBackBtn" })
		{
			Assert.NotNull(TestGame.Find(button));
		}
	}
}
