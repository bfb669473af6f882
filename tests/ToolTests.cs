/*
 * Starts the admin Tool and ToolDummy scenes and checks their effects on the server's accounts.
 * StartTool enters an admin nickname and waits for the game server link before handing back the
 * Tool. The first test works through the panels in order on one player; deleting that player comes
 * last, because Account returns null once it is done. The second test reads the replies for a
 * nickname that has no account. The third lets the dummy client run its request loop and compares
 * its new account with the client's view.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using static GameHost;

public class ToolTests
{
	// The admin tool's scene: its nickname window, then login in tool mode and the game server.
	static Tool StartTool(string admin)
	{
		// The Tool scene opens on its nickname window, which is where the admin's name is entered.
		Start(scene: "Tool");
		Assert.True(RunUntil(() => Find<CWindowNickname>() != null));
		Type("CWindowNickname", "m_input", admin);
		Tap("CWindowNickname", "pressedOkBtn");
		// The panels send their requests over the game server link, so the test waits until that
		// link is up.
		Assert.True(RunUntil(() => MyServer.Instance.bGameServer_ok));
		return Find<Tool>();
	}

	[Fact]
	public void ToolPanelsActOnTheNamedPlayersAccount()
	{
		NewPlayer("t8Bob");
		GameServer.Account bob = Account("t8Bob");
		Tool tool = StartTool("Admin1");

		Press(tool.player_button);
		Type("Panel_playerinfo", "search_inputfield", "t8Bob");
		Press(tool.kPanel_playerinfo.search_button);
		Assert.Equal("" + bob.coin, tool.kPanel_playerinfo.coin_text.text);
		Assert.Equal("" + bob.cashFree, tool.kPanel_playerinfo.cashfree_text.text);
		Assert.Equal("" + bob.quest_cur, tool.kPanel_playerinfo.quest_text.text);

		Press(tool.message_button);
		Panel_message mail = tool.kPanel_message;
		Type("Panel_message", "name_inputfield", "t8Bob");
		Type("Panel_message", "text_inputfield", "t8 gift");
		Type("Panel_message", "index1_inputfield", "80001");
		Type("Panel_message", "count1_inputfield", "500");
		Press(mail.send_button);
		Assert.Equal("success", mail.msg_text.text);
		// A delivered mail shows in the list as @text@item@count@.
		Assert.Contains("@t8 gift@80001@500@", bob.MailList());

		Type("Panel_message", "all_text_inputfield", "t8 for all");
		Type("Panel_message", "all_index_inputfield", "80001");
		Type("Panel_message", "all_count_inputfield", "100");
		Press(mail.all_send_button);
		Assert.Contains("@t8 for all@80001@100@", bob.MailList());
		// Sending to all reaches the admin's own account as well.
		Assert.Contains("@t8 for all@", Account("Admin1").MailList());

		// The bulk send runs on a 2-second timer thread and logs each recipient.
		string log = Path.Combine(Environment.CurrentDirectory, "itemsend_log.txt");
		// The loop runs frames and sleeps 5 ms at a time, for up to 15 seconds, until the log
		// names t8Bob as a success. The asserts then need a success line for t8Bob and an error
		// line for tester.
		Press(mail.text_send_button);
		Stopwatch watch = Stopwatch.StartNew();
		while (watch.Elapsed.TotalSeconds < 15 && !(File.Exists(log) && File.ReadAllText(log).Contains("success : t8Bob")))
		{
			EngineHost.Frame();
			Thread.Sleep(5);
		}
		Assert.Contains("success : t8Bob", File.ReadAllText(log));
		Assert.Contains("error : tester", File.ReadAllText(log));
		Assert.Contains("@Bulk gift@80001@10@", bob.MailList());

		Press(tool.broadcast_button);
		Type("Panel_broadcast", "notice_input", "t8 maintenance");
		Press(tool.kPanel_broadcast.notice_button);
		// The notice text appears on screen. Broadcasting shows hello and reports success.
		Assert.True(ScreenShows("t8 maintenance"));
		Press(tool.kPanel_broadcast.broadcast_button);
		Assert.True(ScreenShows("hello"));
		Assert.Equal("success", tool.kPanel_broadcast.msg_text.text);

		// Values above zero are set so that each clear can be seen to bring them back to 0.
		bob.tower_point = 7;
		bob.raid_count = 2;
		Press(tool.tower_button);
		Press(tool.kPanel_tower.tower_clear_button);
		Assert.Equal(0, bob.tower_point);
		Press(tool.raid_button);
		Press(tool.kPanel_raid.raid_clear_button);
		Assert.Equal(0, bob.raid_count);

		Press(tool.player_del_button);
		Panel_player_del del = tool.kPanel_player_del;
		Type("Panel_player_del", "block_name_inputfield", "t8Bob");
		Type("Panel_player_del", "block_hour_inputfield", "24");
		// A 24-hour block sets blocked, and unblock clears it.
		Press(del.block_button);
		Assert.True(bob.blocked);
		Type("Panel_player_del", "unlock_name_inputfield", "t8Bob");
		Press(del.unblock_button);
		Assert.False(bob.blocked);
		Type("Panel_player_del", "search_inputfield", "t8Bob");
		// The search on this panel deletes the account, so Account("t8Bob") then returns null.
		Press(del.search_button);
		Assert.Equal("success", del.msg_text.text);
		Assert.Null(Account("t8Bob"));
	}

	[Fact]
	public void UnknownNicknameGetsTheServersNotFoundAnswer()
	{
		Tool tool = StartTool("Admin2");

		Press(tool.player_button);
		Type("Panel_playerinfo", "search_inputfield", "Nemo");
		Press(tool.kPanel_playerinfo.search_button);
		// An unknown nickname leaves the coin text empty.
		Assert.Equal("", tool.kPanel_playerinfo.coin_text.text);

		Press(tool.message_button);
		Type("Panel_message", "name_inputfield", "Nemo");
		Type("Panel_message", "text_inputfield", "t8 lost");
		Type("Panel_message", "index1_inputfield", "80001");
		Type("Panel_message", "count1_inputfield", "1");
		Press(tool.kPanel_message.send_button);
		// The server's refusals are shown as they are: error 80002 for mail, error 1 for a block,
		// and error for the delete search.
		Assert.Equal("error 80002", tool.kPanel_message.msg_text.text);

		Press(tool.player_del_button);
		Panel_player_del del = tool.kPanel_player_del;
		Type("Panel_player_del", "block_name_inputfield", "Nemo");
		Type("Panel_player_del", "block_hour_inputfield", "1");
		Press(del.block_button);
		Assert.Equal("error 1", del.msg_text.text);
		Type("Panel_player_del", "search_inputfield", "Nemo");
		Press(del.search_button);
		Assert.Equal("error", del.msg_text.text);
	}

	[Fact]
	public void DummyClientLoopsItsRequestsIntoANewAccount()
	{
		Start(scene: "ToolDummy");
		Assert.True(RunUntil(() => Find<ToolDummy>().kPlayer != null));
		MyPlayer me = Find<ToolDummy>().kPlayer;
		// The dummy makes its own account, named with the _dmmy_ prefix.
		Assert.StartsWith("_dmmy_", me.nickname_Deve);
		GameServer.Account a = Account(me.nickname_Deve);

		// Once tower_point reaches 3, the client's tower, coin, exp and level equal the account's.
		// Mission 101 has 3 stars and achievement 52001 has value 1.
		Assert.True(RunUntil(() => a.tower_point >= 3));
		Assert.Equal(me.kPlayerInfo.tower_point, a.tower_point);
		Assert.Equal(me.kPlayerInfo.tower_coin, a.tower_coin);
		Assert.Equal(me.kPlayerInfo.exp, a.exp);
		Assert.Equal(me.kPlayerInfo.level, a.level);
		Assert.Equal(3, a.missions.Single(m => m.mission_index == 101).star_count);
		Assert.Equal(1, a.achieves.Single(x => x.index == 52001).value_cur);
		Assert.True(ScreenShows("Tower Start"));
	}
}
