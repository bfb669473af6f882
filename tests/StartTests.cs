using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstStartCreatesAnAccountAndReachesTheLobby()
	{
		GameHost.NewPlayer("Alice");

		Assert.Equal("scLobby", GameHost.Scene);
		Assert.True(GameHost.ScreenShows("Alice"));
		Assert.NotNull(GameHost.Account("Alice"));
	}
}
