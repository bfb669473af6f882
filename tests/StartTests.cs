using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static GameHost;

public class StartTests
{
	[Fact]
	public void FirstStartCreatesAnAccountAndReachesTheLobby()
	{
		NewPlayer("Alice");

		Assert.Equal("scLobby", Scene);
		Assert.True(ScreenShows("Alice"));
		GameServer.Account a = Account("Alice");
		// login and player info: the client's player and GameData's player are the server's account
		MyPlayer p = Net;
		Assert.Equal(a.uid, p.player_uid);
		Assert.Equal(a.user_id, p.user_id_Deve);
		Assert.Equal(a.user_id, PlayerPrefs.GetString("user_id_Deve"));
		CPlayer d = Player;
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
		// one lookup of each kind gives the file's value: a text, a system value, a hero's row, a double-keyed level row
		Assert.Equal("OK", CGameTable.Instance.Get_text(1004));
		Assert.Equal(1.2f, CGameTable.Instance.Get_system_value(1001));
		Assert.Equal("Brin", GlobalSingleton<GameData>.instance.getDataDicData(DicSequenceType.HeroInfoSequence_dic, "2", 1));
		Assert.Equal("60", GlobalSingleton<GameData>.instance.getDataDoubleDicLine(DoubleDicSequenceType.HeroDataSequence_dic, "1", "2")[(int)HeroDataSequence.exp]);
	}

	// The saved user id logs the same account in; the player blob brings back what the server keeps.
	[Fact]
	public void SecondStartLogsTheSameAccountInWithoutWindows()
	{
		string prefs = NewPlayer("Cleo");
		GameServer.Account a = Account("Cleo");
		a.iconIdx = 7;
		a.storeHeroList = "2;3;";
		a.storeCoinResetTime = 638000000000000000L;
		int accounts = Program.Server.Accounts.Count;

		Start(prefs);
		EngineHost.Frame();
		bool windows = false;
		Assert.True(RunUntil(() =>
		{
			windows |= Find<CWindowTerm2>() != null || Find<CWindowNickname>() != null;
			return Find<Logo>().startBtnObj.activeSelf;
		}));
		Assert.False(windows);
		Assert.Equal("Cleo", Find<Logo>().m_user.text);
		Assert.Equal("Deve " + Scenes.Version, Find<Logo>().m_version.text);
		Assert.Equal(a.Info(), Net.kPlayerInfo.ToString());
		ToLobby();

		Assert.True(ScreenShows("Cleo"));
		Assert.Equal(accounts, Program.Server.Accounts.Count);
		Assert.Equal(a.uid, Player.puid);
	}

	// The server refuses a nickname that an account holds; closing the notice quits.
	[Fact]
	public void TakenNicknameEndsTheFirstStart()
	{
		NewPlayer("Ned");
		Start();
		Assert.True(RunUntil(() => Find<CWindowTerm2>() != null));
		Tap("CWindowTerm2", "pressedOkBtn");
		Assert.True(RunUntil(() => Find<CWindowNickname>() != null));
		Type("CWindowNickname", "m_input", "Ned");
		Tap("CWindowNickname", "pressedOkBtn");
		Assert.True(RunUntil(() => Find<CWindowOk>() != null));
		Assert.True(ScreenShows(CGameTable.Instance.Get_text(2003) + ": nickname in use"));
		Tap("CWindowOk", "pressedOkBtn");
		Assert.True(EngineHost.QuitRequested);
	}

	// Logo.Check_gameinfo: service off shows its notice and quits on ok; a newer version shows the
	// update notice; a missing file shows the error; start-up goes no further.
	[Fact]
	public void GameInformationCanStopTheStart()
	{
		StartWithGameInfo("service:off:t2 Back soon\nversion:1.0.0\n");
		Assert.True(RunUntil(() => Find<CWindowOk>() != null));
		Assert.True(ScreenShows("t2 Back soon"));
		Tap("CWindowOk", "pressedOkBtn");
		Assert.True(EngineHost.QuitRequested);

		StartWithGameInfo("service:on\nversion:1.0.1\n");
		Assert.True(RunUntil(() => Find<CWindowOk>() != null));
		Assert.True(ScreenShows("게임을 업데이트"));
		Tap("CWindowOk", "pressedOkBtn");
		EngineHost.RunSeconds(30);
		Assert.False(EngineHost.QuitRequested);
		Assert.Null(Find<CWindowTerm2>());
		Assert.False(Find<Logo>().startBtnObj.activeSelf);

		// No game-information file: the error is shown and start-up goes no further.
		Start();
		EngineHost.WebRoot = NewFolder();
		Assert.True(RunUntil(() => Find<CWindowOk>() != null));
		Assert.True(ScreenShows("404"));
	}

	[Fact]
	public void ConnectWithNoServerListeningReportsTheFailure()
	{
		Start(scene: null);
		Program.Server.Stop();
		try
		{
			EngineHost.LoadScene("scLogo");
			Assert.True(RunUntil(() => Find<CWindowTerm2>() != null));
			Tap("CWindowTerm2", "pressedOkBtn");
			Assert.True(RunUntil(() => Find<CWindowYesNo>() != null));
			Assert.True(ScreenShows("Notice : "));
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
		Start();
		string name = Path.GetFileName(Directory.GetFiles(EngineHost.WebRoot, "*.txt").Single());
		EngineHost.WebRoot = NewFolder();
		File.WriteAllText(Path.Combine(EngineHost.WebRoot, name), info);
	}
}
