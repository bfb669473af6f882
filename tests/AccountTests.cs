using ExitGames.Client;
using ExitGames.Client.Photon;
using GooglePlayGames;
using UnityEngine;
using Xunit;
using static GameHost;

public class AccountTests
{
	static string Text(int index) { return CGameTable.Instance.Get_text(index); }

	// A later start on the same device, up to the logo screen's account panel and Start button.
	static void Restart(string prefs)
	{
		Start(prefs);
		EngineHost.Frame();
		Assert.True(RunUntil(() => Find<Logo>().startBtnObj.activeSelf));
	}

	static void Input(string text)
	{
		Tap("Logo", "pressedAccountReset");
		Type("CWindowInput2", "m_input", text);
		Tap("CWindowInput2", "pressedOkBtn");
		EngineHost.RunSeconds(1);
	}

	// J03: "nickname:user_id" of another account; the next start logs that account in.
	[Fact]
	public void RestoreAnAccount()
	{
		NewPlayer("t2Rita");
		GameServer.Account rita = Account("t2Rita");
		string prefs = NewPlayer("t2Sam");
		Restart(prefs);

		Input("t2Rita");
		Assert.Null(Find<CWindowOk>());
		Input("t2Rita:X" + rita.uid);
		Assert.True(ScreenShows(Text(2032)));
		Tap("CWindowOk", "pressedOkBtn");
		Input("t2Rita:HR0000");
		Assert.True(ScreenShows(Text(2032)));
		Tap("CWindowOk", "pressedOkBtn");

		Input("t2Rita:" + rita.user_id);
		Assert.True(ScreenShows(Text(2031)));
		Assert.Equal(rita.user_id, PlayerPrefs.GetString("user_id_Deve"));
		Tap("CWindowOk", "pressedOkBtn");
		Assert.True(EngineHost.QuitRequested);

		Restart(prefs);
		ToLobby();
		Assert.True(ScreenShows("t2Rita"));
		Assert.Equal(rita.uid, Net.player_uid);
	}

	static void Link()
	{
		Tap("Logo", "pressedAccountLinkBtn");
		Tap("CWindowYesNo", "pressedYesBtn");
		EngineHost.RunSeconds(1);
	}

	// J04: a failed sign-in links nothing; a Google id that no other account holds goes to this account, one
	// that another account holds switches to that account, which the next start logs in.
	[Fact]
	public void LinkToGooglePlayGames()
	{
		Program.Server.Stop();
		Program.Server = null;		// a server of its own: no other account holds this device's Google id
		string prefs = NewPlayer("t2Lin");
		Restart(prefs);
		PlayGamesPlatform.FailSignInForTests = true;
		try { Link(); }
		finally { PlayGamesPlatform.FailSignInForTests = false; }
		Assert.True(ScreenShows(Text(2032)));
		Tap("CWindowOk", "pressedOkBtn");

		Link();
		Assert.True(ScreenShows(Text(2034)));
		Assert.Equal(Social.localUser.id, Account("t2Lin").market_id);
		Assert.Equal(1, PlayerPrefs.GetInt("GoogleLink"));
		Tap("CWindowOk", "pressedOkBtn");
		Assert.True(EngineHost.QuitRequested);

		// the same Google user on another device, on a new account
		string other = NewPlayer("t2Max");
		Restart(other);
		Link();
		Assert.True(ScreenShows(Text(2035)));
		Tap("CWindowYesNo", "pressedYesBtn");
		Assert.True(ScreenShows(Text(2034)));
		Assert.Equal(Account("t2Lin").user_id, PlayerPrefs.GetString("user_id_Deve"));
		Tap("CWindowOk", "pressedOkBtn");
		Assert.True(EngineHost.QuitRequested);

		Restart(other);
		ToLobby();
		Assert.Equal(Account("t2Lin").uid, Net.player_uid);
	}

	// Another client of the server (the admin tool, the player's other device) sends operations.
	static MyClient Client()
	{
		MyClient c = new MyClient("LoadBalancing", "1.0");
		c.MasterServerAddress = GameServer.Server.MasterAddress;
		c.ConnectCall();
		return c;
	}

	static Hashtable Data(params object[] v)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i < v.Length; i++)
			h[i] = v[i];
		return h;
	}

	// J05: server events reach the client in any scene.
	[Fact]
	public void ServerEventsChangeTheClient()
	{
		NewPlayer("t2Eve");
		GameServer.Account eve = Account("t2Eve");
		MyClient other = Client();
		other.Rq_Packet(5, Data(0, "t2 Server restarts soon", ""), null);
		other.Rq_Packet(3, Data(0, eve.user_id, "t2Eve", "1.0.0,kr,android"), null);
		other.Rq_Packet(81, Data(0, "WELCOME"), null);
		other.Disconnect();
		EngineHost.RunSeconds(1);

		Assert.NotNull(Find<CWindowNotice>());
		Assert.True(ScreenShows("t2 Server restarts soon"));
		Assert.Equal(eve.coin, Net.kPlayerInfo.coin);
		Assert.Equal(eve.coin, Player.Coin);
	}

	// J05: the connection drops (the start's `drop`); "yes" starts again at the logo and logs in, "no" quits.
	[Fact]
	public void DisconnectRestartsOrQuits()
	{
		NewPlayer("t2Dan");
		for (int i = 0; i < 2; i++)
		{
			Program.Drop();
			Assert.True(RunUntil(() => Find<CWindowYesNo>() != null));
			Assert.True(ScreenShows("Notice : "));
			Assert.True(ScreenShows(Text(2001)));
			if (i == 1)
				break;
			Tap("CWindowYesNo", "pressedYesBtn");
			Assert.True(RunUntil(() => Scene == "scLogo"));
			ToLobby();
			Assert.True(ScreenShows("t2Dan"));
			Assert.Equal(Account("t2Dan").uid, Net.player_uid);
		}
		Tap("CWindowYesNo", "pressedNoBtn");
		Assert.True(EngineHost.QuitRequested);
	}
}
