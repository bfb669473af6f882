// PvP duel, ruined buildings, fallen hero and the arena, played from the lobby; the
// arena's battle and the explorer stop where their code stops.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameHost;

public class ArenaTests
{
	// The PvP entry page (Pvp_start answered), its Battle button, the random hero's Select button: the
	// opponent list is shown.
	static PvpMain ToOpponents()
	{
		PvpMain main = Find<PvpMain>();
		Tap("PvpInit", "pressedStartBtn");
		Assert.True(main.MyHero != null && main.kPvpMyHero.isActiveAndEnabled);
		Tap("PvpMyHero", "pressedStartBtn");
		Assert.True(RunUntil(() => main.kPvpSelect.InfoNode1.activeSelf));
		return main;
	}

	// The shop's Battle button: the duel plays itself out and Pvp_reward answers.
	static PvpResult Duel(GameServer.Account a)
	{
		int count = a.pvp_count;
		Tap("PvpShop", "OnClick_ok");
		Assert.True(RunUntil(() => a.pvp_count == count + 1 && Net.pvp_count == a.pvp_count));
		return Find<PvpResult>();
	}

	static void Yes()
	{
		Tap("CWindowYesNo", "pressedYesBtn");
		EngineHost.RunSeconds(1);
	}

	static void Ok(string window, string text)
	{
		Says(text);
		Tap(window, "pressedOkBtn");
	}

	// The result screen's confirm goes back to the mode's scene.
	static void ResultThenBack(string scene)
	{
		Assert.True(Find<ResultWindowWin>() != null || Find<ResultWindowDefeat>() != null);
		Tap("ResultScene", "pressedConfirmBtn");
		Assert.True(RunUntil(() => Scene == scene));
	}

	static void Press(GameObject grid, int child)
	{
		GameHost.Press(grid.transform.GetChild(child).GetComponent<Button>());
	}

	[Fact]
	public void PvpDuelAgainstAnotherAccountsHeroIsRewardedAndRanked()
	{
		NewPlayer("Rival");
		NewPlayer("Duelist");
		GameServer.Account a = Account("Duelist");
		Enter("pressedPvpBtn", "scPvp");
		Assert.Equal("5", Find<PvpInit>().ticket_value.text);

		PvpMain main = ToOpponents();
		GameServer.Account b = Program.Server.Accounts.Single(x => x.uid == Net.kPvpHeroList.player_uid);
		Assert.True(ScreenShows(b.nickname));
		Assert.Equal(4, a.ticket_pvp);

		// The opponent's first hero wears a sword: Pvp_hero_select returns it with the hero.
		int opIdx = Net.kPvpHeroList.kHeroInfo1.heroIdx;
		b.items.Add(new GameServer.Account.Item { item_uid = 9100000 + b.uid, item_index = 82001, item_count = 1, level_cur = 1, equipSlot = 1, equipHeroIdx = opIdx });
		Tap("PvpSelect", "OnClick_select1");
		Assert.True(RunUntil(() => Find<PvpShop>() != null));
		Assert.Equal(opIdx.ToString(), main.OpHero.HeroIdx);
		Assert.Equal("82001", main.OpHero.getEquipItem(1).ItemIdx);

		PvpResult result = Duel(a);
		bool win = a.pvp_win == 1;
		Assert.Equal(win, result.title_win.activeSelf);
		Assert.True(win ? main.OpHero.Hp == 0 && main.MyHero.Hp > 0 : main.MyHero.Hp <= 0);	// a won duel's penalty may lose it
		Assert.Equal(a.pvp_point.ToString(), result.point_text.text);
		Assert.Equal(a.tower_coin, Net.kPlayerInfo.tower_coin);	// the PvP coin
		Assert.Equal(4, Net.kPlayerInfo.ticket_pvp);

		// Give up, then the rank list: Pvp_rank_list's ranking, best points first.
		Tap("PvpResult", "OnClick_stop");
		Yes();
		Tap("PvpInit", "pressedRankBtn");
		PvpRank rank = Find<PvpRank>();
		Assert.True(RunUntil(() => rank.kRankScroll.contentPanel.childCount > 1));
		GameServer.Account top = Program.Server.Accounts.OrderByDescending(x => x.pvp_point).First();
		Assert.Equal(top.nickname, rank.kRankScroll.contentPanel.GetChild(0).GetComponent<RankScrollElement>().nickname_text.text);
		Assert.Equal((Program.Server.Accounts.OrderByDescending(x => x.pvp_point).ToList().IndexOf(a) + 1).ToString(), rank.my_ranknum.text);
		Tap("PvpRank", "OnClick_close");

		// Three more heroes taken to the opponent list and back: the fifth start finds none left.
		for (int i = 0; i < 3; i++)
		{
			ToOpponents();
			Tap("PvpSelect", "pressedBackBtn");
			Yes();
		}
		Tap("PvpInit", "pressedStartBtn");
		Ok("CWindowOk", "No heroes left to use today.");
	}

	[Fact]
	public void PvpRefusesAClosedSeasonARepeatedBuffAndNoTickets()
	{
		NewPlayer("Foe");	// an opponent, whichever test runs first
		NewPlayer("Spender");
		GameServer.Account a = Account("Spender");
		Program.Server.PvpState = 0;
		try
		{
			Enter("pressedPvpBtn", "scPvp");
			Tap("PvpInit", "pressedStartBtn");
			Ok("CWindowNotice", "PvP is closed now.");
			Tap("PvpInit", "pressedRankBtn");
			Ok("CWindowNotice", "PvP is closed now.");
		}
		finally { Program.Server.PvpState = 1; }
		Tap("PvpMain", "pressedBackBtn");
		Assert.True(RunUntil(() => Scene == "scLobby"));
		Enter("pressedPvpBtn", "scPvp");

		// Four other opponents for 50 gems each: each list spends a ticket.
		ToOpponents();
		for (int i = 0; i < 4; i++)
		{
			Tap("PvpSelect", "pressedHeroChangeBtn");
			Yes();
		}
		Assert.True(RunUntil(() => a.ticket_pvp == 0));
		Assert.Equal(800, a.cashFree + a.cashPaid);
		Tap("PvpSelect", "OnClick_select2");
		Assert.True(RunUntil(() => Find<PvpShop>() != null));
		Tap("PvpShop", "OnClick_buy_1");
		Tap("PvpShop", "OnClick_buy_2");
		Ok("CWindowNotice", "Already bought.");
		Assert.Equal(1, Find<PvpMain>().MyHero_buf_ap);

		Duel(a);
		Assert.Equal(0, Net.kPlayerInfo.ticket_pvp);
		Tap("PvpResult", "OnClick_stop");
		Yes();
		Tap("PvpInit", "pressedStartBtn");
		Ok("CWindowOk", "Not enough tickets.");
	}

	[Fact]
	public void RuinedBuildingsShowAFloorsEnemiesAndRewardsAndPlayItsBattle()
	{
		NewPlayer("Ruins");
		GameServer.Account a = Account("Ruins");
		int exp = a.exp, tickets = a.battleTicket;
		Enter("pressedRuinedBuildingsBtn", "scRuinedBuildings");
		RuinedBuildings ruins = Find<RuinedBuildings>();
		Assert.Equal(50, ruins.floorGrid.transform.childCount);
		Assert.Equal("Floor : 1", ruins.floorTitleLabel.text);

		// Floor 3: battleMonsterList 103 (Orc 3, Slime 4, Imp 5), rewardList 3 shown as equipment.
		Press(ruins.floorGrid, 2);
		Assert.Equal("Floor : 3", ruins.floorTitleLabel.text);
		Assert.Equal("1", ruins.needBattleticketLabel.text);
		Assert.Equal(new[] { "Lv 3", "Lv 4", "Lv 5" }, ruins.enemyGrid.GetComponentsInChildren<HeroManagerHeroBtn>().Select(e => e.levelLabel.text));
		Press(ruins.enemyGrid, 1);
		Assert.Equal("Slime", ruins.popupNode.getActivePopup().GetComponent<WorldMapEnemyDetailPopup>().enemyNameLabel.text);
		Assert.Equal(2, ruins.rewardGrid.transform.childCount);
		Press(ruins.rewardGrid, 0);
		Assert.Equal("Leather Armor", ruins.popupNode.getActivePopup().GetComponent<WorldMapItemDetailPopup>().itemNameLabel.text);

		Tap("RuinedBuildings", "pressedStartBtn");
		Assert.True(RunUntil(() => Scene == "scBattle" && Find<BattleEnemySlot>() != null));
		Assert.Equal(3, All<BattleEnemySlot>().Length);
		AutoBattleToResult();
		Assert.Equal(tickets, a.battleTicket);
		// the win grants the floor's exp (RuinedBuildingsList 3: 13)
		Assert.True(Find<ResultWindowWin>().isActiveAndEnabled);
		Assert.True(ScreenShows("Player EXP : +13"));
		Assert.True(RunUntil(() => a.exp == exp + 13));
		ResultThenBack("scRuinedBuildings");
	}

	[Fact]
	public void FallenHeroFightsTodaysBoss()
	{
		NewPlayer("Boss");
		Enter("pressedFallenHeroBtn", "scFallenHero");
		// fallenHeroList rows 1-7 are Monday to Sunday; column 5 is a battleMonsterList key: 901 on weekdays,
		// 906 (an orc) at the weekend.
		bool weekend = DateTime.Now.DayOfWeek == DayOfWeek.Saturday || DateTime.Now.DayOfWeek == DayOfWeek.Sunday;
		FallenHero screen = Find<FallenHero>();
		Assert.Equal(weekend ? "Orc" : "Fallen Knight", screen.bossNameLabel.text);
		Assert.Equal(weekend ? "Lv. 6" : "Lv. 8", screen.bossLevelLabel.text);

		Tap("FallenHero", "pressedStartBtn");
		Assert.True(RunUntil(() => Scene == "scBattle" && Find<BattleEnemySlot>() != null));
		BattleEnemySlot boss = Find<BattleEnemySlot>();
		Assert.Single(All<BattleEnemySlot>());
		Assert.Equal(weekend ? "Orc" : "Fallen Knight", boss.nameLabel.text);
		Assert.True(Find<Battle>().bossGage.gameObject.activeSelf);
		AutoBattleToResult();
		ResultThenBack("scFallenHero");
	}

	[Fact]
	public void RuinedBuildingsAndFallenHeroCheckTheDeckAndTheBattleTickets()
	{
		NewPlayer("Empty");
		Tap("AttendanceRewardWindow", "Close");
		Tap("Lobby", "pressedDeckBtn");
		Tap("DeckWindow", "pressedPresetBtn", "2");		// deck 2 is empty
		Tap("DeckWindow", "OnClick_close");
		Enter("pressedRuinedBuildingsBtn", "scRuinedBuildings");
		Tap("RuinedBuildings", "pressedStartBtn");
		Ok("CWindowOk", "Your deck is empty.");
		Tap("RuinedBuildings", "pressedBackBtn");
		Assert.True(RunUntil(() => Scene == "scLobby"));
		Enter("pressedFallenHeroBtn", "scFallenHero");
		Tap("FallenHero", "pressedStartBtn");
		Ok("CWindowOk", "Your deck is empty.");

		// Deck 1 again, and every battle ticket spent.
		Tap("FallenHero", "pressedBackBtn");
		Assert.True(RunUntil(() => Scene == "scLobby"));
		Tap("Lobby", "pressedDeckBtn");
		Tap("DeckWindow", "pressedPresetBtn", "1");
		Tap("DeckWindow", "OnClick_close");
		CPlayer p = Player;
		p.subBattleTicket(p.BattleTicket, true);
		Assert.True(RunUntil(() => Account("Empty").battleTicket == 0));
		Enter("pressedFallenHeroBtn", "scFallenHero");
		Tap("FallenHero", "pressedStartBtn");
		Ok("CWindowOk", "Not enough battle tickets.");
		Tap("FallenHero", "pressedBackBtn");
		Assert.True(RunUntil(() => Scene == "scLobby"));
		Enter("pressedRuinedBuildingsBtn", "scRuinedBuildings");
		Tap("RuinedBuildings", "pressedStartBtn");
		Ok("CWindowOk", "Not enough battle tickets.");
		Assert.Equal("scRuinedBuildings", Scene);
	}

	[Fact]
	public void ArenaBackButtonReturnsToTheLobby()
	{
		NewPlayer("Arena");
		Enter("pressedArenaBtn", "scArena");
		Tap("Arena", "pressedBackBtn");
		Assert.True(RunUntil(() => Scene == "scLobby"));
	}
}
