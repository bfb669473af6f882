using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;

public class StartTests
{
	readonly ITestOutputHelper output;
	public StartTests(ITestOutputHelper output) { this.output = output; }

	[Fact]
	public void FirstStartCreatesAnAccountAndReachesTheLobby()
	{
		GameHost.Start();
		Assert.True(GameHost.RunUntil(() => GameHost.Find<CWindowTerm2>() != null));
		GameHost.Tap("CWindowTerm2", "pressedOkBtn");
		Assert.True(GameHost.RunUntil(() => GameHost.Find<CWindowNickname>() != null));
		GameHost.Type("CWindowNickname", "m_input", "Alice");
		GameHost.Tap("CWindowNickname", "pressedOkBtn");
		Assert.True(GameHost.RunUntil(() => GameHost.Find<Logo>() != null && GameHost.Find<Logo>().startBtnObj.activeSelf));
		GameHost.Tap("Logo", "pressedStartBtn");
		Assert.True(GameHost.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "scLobby" && GameHost.Find<Lobby>() != null, 10));
		EngineHost.RunSeconds(2);
		var lobby = GameHost.Find<Lobby>();
		output.WriteLine("same topbar " + (lobby.topbar == TopBar.instance) + " nick=" + TopBar.instance.nickNameObj.text + " active=" + TopBar.instance.nickNameObj.gameObject.activeInHierarchy);
		Assert.True(GameHost.ScreenShows("Alice"));
	}
}
