using Xunit;

public class LobbyEntryTests
{
	[Fact]
	public void GuestQuickStartEntersTheLobbyWithTheServersFigures()
	{
		using var game = new TestGame();
		var player = game.EnterLobby();
		var lobby = TestGame.Live<MainPageControler>();
		Assert.Equal(player.Nickname, lobby.NickText.text);
		Assert.Equal(player.Gold.ToString(), lobby.GoldText.text);
		Assert.Equal(player.Jewels.ToString(), lobby.DiamonText.text);
	}
}
