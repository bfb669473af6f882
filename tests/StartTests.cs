using System.IO;
using System.Linq;
using System.Reflection;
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
		GameServer.Account a = GameHost.Account("Alice");
		// login and player info: the client's player and GameData's player are the server's account
		MyPlayer p = GameHost.Net;
		Assert.Equal(a.uid, p.player_uid);
		Assert.Equal(a.user_id, p.user_id_Deve);
		Assert.Equal(a.user_id, PlayerPrefs.GetString("user_id_Deve"));
		CPlayer d = GameHost.Player;
		Assert.Equal("Alice", d.NickName);
		Assert.Equal(a.uid, d.puid);
		Assert.Equal(a.coin, d.Coin);
		Assert.Equal(a.soulstone, d.Soulstone);
		Assert.Equal(a.heroes.Count, d.getHaveHeroes().Count);
		Assert.Equal(3, d.Deck_get(1).Count);

		// every table the start loads (InitTableData in Logo.GameStart, initGameData in GameStart2); the game never
		// loads playerExpDic and missionStory, nor InitTableData sound, fx, rewardstore and itemsend
		foreach (FieldInfo f in typeof(GameData).GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
			.Where(f => f.FieldType.Name.StartsWith("Dictionary") && f.Name != "playerExpDic" && f.Name != "missionStory"))
			Assert.True(f.GetValue(GlobalSingleton<GameData>.instance) != null, f.Name);
		foreach (FieldInfo f in typeof(CGameTable).GetFields().Where(f => f.Name.StartsWith("kInfo_")
			&& !new[] { "kInfo_sound", "kInfo_fx", "kInfo_rewardstore", "kInfo_itemsend" }.Contains(f.Name)))
			Assert.True(f.GetValue(CGameTable.Instance) != null, f.Name);
	}

	// The saved user id logs the same account in; the player blob brings back what the server keeps.
	[Fact]
	public void SecondStartLogsTheSameAccountInWithoutWindows()
	{
		string prefs = GameHost.NewPlayer("t2Cleo");
		GameServer.Account a = GameHost.Account("t2Cleo");
		a.iconIdx = 7;
		a.storeHeroList = "2;3;";
		a.storeCoinResetTime = 638000000000000000L;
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
		Assert.Equal(a.Info(), GameHost.Net.kPlayerInfo.ToString());
		GameHost.ToLobby();

		Assert.True(GameHost.ScreenShows("t2Cleo"));
		Assert.Equal(accounts, Program.Server.Accounts.Count);
		Assert.Equal(a.uid, GameHost.Player.puid);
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

	[Fact]
	public void ConnectWithNoServerListeningReportsTheFailure()
	{
		Program.Server.Stop();
		try
		{
			GameHost.Start();
			Assert.True(GameHost.RunUntil(() => GameHost.Find<CWindowTerm2>() != null));
			GameHost.Tap("CWindowTerm2", "pressedOkBtn");
			Assert.True(GameHost.RunUntil(() => GameHost.Find<CWindowYesNo>() != null));
			Assert.True(GameHost.ScreenShows("Notice : "));
			Assert.False(MyServer.Instance.bGameServer_ok);
		}
		finally
		{
			Program.Server.Start();
		}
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
