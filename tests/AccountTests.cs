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

	// "nickname:user_id" of another account; the next start logs that account in.
	[Fact]
	public void RestoreAnAccount()
	{
		NewPlayer("Rita");
		GameServer.Account rita = Account("Rita");
		string prefs = NewPlayer("Sam");
		Restart(prefs);

		Input("Rita");
		Assert.Null(Find<CWindowOk>());
		Input("Rita:X" + rita.uid);
		Assert.True(ScreenShows(Text(2032)));
		Tap("CWindowOk", "pressedOkBtn");
		Input("Rita:HR0000");
		Assert.True(ScreenShows(Text(2032)));
		Tap("CWindowOk", "pressedOkBtn");

		Input("Rita:" + rita.user_id);
		Assert.True(ScreenShows(Text(2031)));
		Assert.Equal(rita.user_id, PlayerPrefs.GetString("user_id_Deve"));
		Tap("CWindowOk", "pressedOkBtn");
		Assert.True(EngineHost.QuitRequested);

		Restart(prefs);
		ToLobby();
		Assert.True(ScreenShows("Rita"));
		Assert.Equal(rita.uid, Net.player_uid);
	}

	static void Link()
	{
		Tap("Logo", "pressedAccountLinkBtn");
		Tap("CWindowYesNo", "pressedYesBtn");
		EngineHost.RunSeconds(1);
	}

	// A failed sign-in links nothing; a Google id that no other account holds goes to this account, one
	// that another account holds switches to that account, which the next start logs in.
	[Fact]
	public void LinkToGooglePlayGames()
	{
		Program.Server.Stop();
		Program.Server = null;		// a server of its own: no other account holds this device's Google id
		string prefs = NewPlayer("Lin");
		Restart(prefs);
		PlayGamesPlatform.FailSignInForTests = true;
		try { Link(); }
		finally { PlayGamesPlatform.FailSignInForTests = false; }
		Assert.True(ScreenShows(Text(2032)));
		Tap("CWindowOk", "pressedOkBtn");

		Link();
		Assert.True(ScreenShows(Text(2034)));
		Assert.Equal(Social.localUser.id, Account("Lin").market_id);
		Assert.Equal(1, PlayerPrefs.GetInt("GoogleLink"));
		Tap("CWindowOk", "pressedOkBtn");
		Assert.True(EngineHost.QuitRequested);

		// the same Google user on another device, on a new account
		string other = NewPlayer("Max");
		Restart(other);
		Link();
		Assert.True(ScreenShows(Text(2035)));
		Tap("CWindowYesNo", "pressedYesBtn");
		Assert.True(ScreenShows(Text(2034)));
		Assert.Equal(Account("Lin").user_id, PlayerPrefs.GetString("user_id_Deve"));
		Tap("CWindowOk", "pressedOkBtn");
		Assert.True(EngineHost.QuitRequested);

		Restart(other);
		ToLobby();
		Assert.Equal(Account("Lin").uid, Net.player_uid);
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

	// Server events reach the client in any scene.
	[Fact]
	public void ServerEventsChangeTheClient()
	{
		NewPlayer("Eve");
		GameServer.Account eve = Account("Eve");
		MyClient other = Client();
		other.Rq_Packet(5, Data(0, "t2 Server restarts soon", ""), null);
		other.Rq_Packet(3, Data(0, eve.user_id, "Eve", "1.0.0,kr,android"), null);
		other.Rq_Packet(81, Data(0, "WELCOME"), null);
		other.Disconnect();
		EngineHost.RunSeconds(1);

		Assert.NotNull(Find<CWindowNotice>());
		Assert.True(ScreenShows("t2 Server restarts soon"));
		Assert.Equal(eve.coin, Net.kPlayerInfo.coin);
		Assert.Equal(eve.coin, Player.Coin);
	}

	// The connection drops (the start's `drop`); "yes" starts again at the logo and logs in, "no" quits.
	[Fact]
	public void DisconnectRestartsOrQuits()
	{
		NewPlayer("Dan");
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
			Assert.True(ScreenShows("Dan"));
			Assert.Equal(Account("Dan").uid, Net.player_uid);
		}
		Tap("CWindowYesNo", "pressedNoBtn");
		Assert.True(EngineHost.QuitRequested);
	}
}
