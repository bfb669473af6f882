using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	static GameData Data { get { return GlobalSingleton<GameData>.instance; } }

	[Fact]
	public void FirstStartCreatesAnAccountAndReachesTheLobby()
	{
		GameHost.NewPlayer("Alice");

		Assert.Equal("scLobby", GameHost.Scene);
		Assert.True(GameHost.ScreenShows("Alice"));
		GameServer.Account a = GameHost.Account("Alice");
		Assert.NotNull(a);
		// login and player info: the client's player and GameData's player are the server's account
		MyPlayer p = CGame.Instance.GetPlayer();
		Assert.Equal(a.uid, p.player_uid);
		Assert.Equal(a.user_id, p.user_id_Deve);
		Assert.Equal(a.user_id, PlayerPrefs.GetString("user_id_Deve"));
		Assert.Equal("Alice", Data.PlayerData.NickName);
		Assert.Equal(a.uid, Data.PlayerData.puid);
		Assert.Equal(a.coin, Data.PlayerData.Coin);
		Assert.Equal(a.soulstone, Data.PlayerData.Soulstone);
		Assert.Equal(a.heroes.Count, Data.PlayerData.getHaveHeroes().Count);
		Assert.Equal(3, Data.PlayerData.Deck_get(1).Count);
	}

	[Fact]
	public void SecondStartLogsTheSameAccountInWithoutWindows()
	{
		string prefs = GameHost.NewPlayer("t2Cleo");
		int accounts = Program.Server.Accounts.Count;

		GameHost.Start(prefs);
		EngineHost.Frame();
		bool windows = false;
		Assert.True(GameHost.RunUntil(() =>
		{
			windows |= GameHost.Find<CWindowTerm2>() != null || GameHost.Find<CWindowNickname>() != null;
			return GameHost.Find<Logo>().startBtnObj.activeSelf;
		}));
		Assert.False(windows);
		Assert.Equal("t2Cleo", GameHost.Find<Logo>().m_user.text);
		Assert.Equal("Deve " + Scenes.Version, GameHost.Find<Logo>().m_version.text);
		GameHost.ToLobby();

		Assert.True(GameHost.ScreenShows("t2Cleo"));
		Assert.Equal(accounts, Program.Server.Accounts.Count);
		Assert.Equal(GameHost.Account("t2Cleo").uid, Data.PlayerData.puid);
	}

	// J02: the server refuses a nickname that an account holds; closing the notice quits.
	[Fact]
	public void TakenNicknameEndsTheFirstStart()
	{
		GameHost.NewPlayer("t2Ned");
		GameHost.Start();
		Assert.True(GameHost.RunUntil(() => GameHost.Find<CWindowTerm2>() != null));
		GameHost.Tap("CWindowTerm2", "pressedOkBtn");
		Assert.True(GameHost.RunUntil(() => GameHost.Find<CWindowNickname>() != null));
		GameHost.Type("CWindowNickname", "m_input", "t2Ned");
		GameHost.Tap("CWindowNickname", "pressedOkBtn");
		Assert.True(GameHost.RunUntil(() => GameHost.Find<CWindowOk>() != null));
		Assert.True(GameHost.ScreenShows(CGameTable.Instance.Get_text(2003) + ": nickname in use"));
		GameHost.Tap("CWindowOk", "pressedOkBtn");
		Assert.True(EngineHost.QuitRequested);
	}

	// Logo.Check_gameinfo: service off shows its notice and quits on ok; a newer version shows the
	// update notice; either way start-up goes no further.
	[Fact]
	public void GameInformationCanStopTheStart()
	{
		StartWithGameInfo("service:off:t2 Back soon\nversion:1.0.0\n");
		Assert.True(GameHost.RunUntil(() => GameHost.Find<CWindowOk>() != null));
		Assert.True(GameHost.ScreenShows("t2 Back soon"));
		GameHost.Tap("CWindowOk", "pressedOkBtn");
		Assert.True(EngineHost.QuitRequested);

		StartWithGameInfo("service:on\nversion:1.0.1\n");
		Assert.True(GameHost.RunUntil(() => GameHost.Find<CWindowOk>() != null));
		Assert.True(GameHost.ScreenShows("게임을 업데이트"));
		GameHost.Tap("CWindowOk", "pressedOkBtn");
		EngineHost.RunSeconds(30);
		Assert.False(EngineHost.QuitRequested);
		Assert.Null(GameHost.Find<CWindowTerm2>());
		Assert.False(GameHost.Find<Logo>().startBtnObj.activeSelf);
	}

	// A new player whose web root serves this game-information file.
	static void StartWithGameInfo(string info)
	{
		GameHost.Start();
		string name = Path.GetFileName(Directory.GetFiles(EngineHost.WebRoot, "*.txt").Single());
		EngineHost.WebRoot = GameHost.NewFolder();
		File.WriteAllText(Path.Combine(EngineHost.WebRoot, name), info);
	}
}
