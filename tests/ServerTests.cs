using UnityEngine;
using Xunit;

public class ServerTests
{
	// Issues 3 and 5: a new account through MyServer; its local save and the player blob on the next start.
	[Fact]
	public void NewAccountLogsInAndTheSavedUserIdGetsItsPlayerBackOnTheNextStart()
	{
		string prefs = GameHost.NewPlayer("t1Ann");
		MyServer server = MyServer.Instance;
		MyPlayer p = server.localGame.kPlayer;
		GameServer.Account a = GameHost.Account("t1Ann");
		Assert.True(server.bGameServer_ok);
		Assert.StartsWith("HR", a.user_id);
		Assert.Equal(a.user_id, p.user_id_Deve);
		Assert.Equal(a.uid, p.player_uid);

		server.Rq_PlayerInfo_set_value("iconIdx", 7);
		p.kPlayerInfo.storeHeroList = "2;3;";
		p.kPlayerInfo.storeCoinResetTime = 638000000000000000L;
		server.Rq_PlayerInfo_set_resettime(p.kPlayerInfo);
		EngineHost.RunSeconds(1);
		int accounts = Program.Server.Accounts.Count;

		GameHost.Start(prefs);
		Assert.True(GameHost.RunUntil(() => MyServer.Instance.bGameServer_ok));
		p = MyServer.Instance.localGame.kPlayer;
		Assert.Equal(a.user_id, PlayerPrefs.GetString("user_id_Deve"));
		Assert.Equal(new object[] { "t1Ann", a.uid, 7, "2;3;", 638000000000000000L },
			new object[] { p.nickname_Deve, p.player_uid, p.kPlayerInfo.iconIdx, p.kPlayerInfo.storeHeroList, p.kPlayerInfo.storeCoinResetTime });
		Assert.Equal(a.Info(), p.kPlayerInfo.ToString());
		Assert.Equal(accounts, Program.Server.Accounts.Count);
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

	// Issue 5: battle tickets spent as ResultScene spends them come back one every 300 s of game time, up to 500.
	[Fact]
	public void StaminaRefillsOverGameTimeUpToItsMaximum()
	{
		GameHost.NewPlayer("t1Stam");
		NetPlayerInfo info = CGame.Instance.GetPlayer().kPlayerInfo;
		Assert.Equal(500, info.battleTicket);
		GlobalSingleton<GameData>.instance.PlayerData.subBattleTicket(3, true);
		EngineHost.RunSeconds(1);
		Assert.Equal(497, info.battleTicket);
		EngineHost.RunSeconds(600);
		Assert.Equal(499, info.battleTicket);
		EngineHost.RunSeconds(600);
		Assert.Equal(500, info.battleTicket);
	}
}
