using Xunit;

public class GoodsTests
{
	[Fact]
	public void G1_SavedBalanceShowsAtStart()
	{
		GameController game = Play.Load(() => ES2.Save(120, Play.Save + "gems"));
		Assert.Equal("120", game.hud.uiGems.inGameGemCount.text);
	}
}
