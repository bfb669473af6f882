// Battle modes played from the lobby: dungeon (J35), dark area (J36), tower (J37), raid (J38).
using System.Linq;
using UnityEngine;
using Xunit;

public class ModeTests
{
	static void To(string scene)
	{
		Assert.True(GameHost.RunUntil(() => GameHost.Scene == scene && GameHost.Find<TopBar>() != null));
		EngineHost.RunSeconds(1);
	}

	// A start that the player leaves from the battle's pause popup, back to the mode's scene.
	static void StopBattle(string scene)
	{
		GameHost.BattleStarted();
		GameHost.Tap("Battle", "pressedPauseBtn");
		GameHost.Tap("Battle", "pressedStopBattleBtn");
		To(scene);
	}

	[Fact]
	public void DungeonStagesSpendTicketsClearOnTheServerAndReset()
	{
		GameHost.NewPlayer("t9Dungeon");
		GameServer.Account a = GameHost.Account("t9Dungeon");
		GameHost.Enter("pressedDungeonBtn", "scDungeon");
		Dungeon d = GameHost.Find<Dungeon>();
		Assert.Equal("1", d.stage_cur_text.text);
		Assert.Equal("5", d.ticket_value.text);

		// Stage 1: its story, then three battles; the win sends Dungeon_reward and the server's stage comes back.
		GameHost.Tap("Dungeon", "pressedBattleStart");
		Assert.True(GameHost.RunUntil(() => GameHost.Scene == "scStory" && GameHost.ScreenShows("The dungeon gate opens.")));
		Assert.True(GameHost.RunUntil(() => a.ticket_dungeon == 4));
		GameHost.AutoBattleToResult();
		Assert.True(GameHost.Find<ResultWindowWin>().isActiveAndEnabled);
		Assert.True(GameHost.ScreenShows("Player EXP : +20"));
		Assert.True(GameHost.RunUntil(() => GameHost.Net.kPlayerInfo.dungeon_cur == 10002));
		Assert.Equal(new[] { 10002, 10002, 4 }, new[] { a.dungeon_cur, a.dungeon_max, GameHost.Net.kPlayerInfo.ticket_dungeon });
		GameHost.Tap("ResultScene", "pressedConfirmBtn");
		To("scDungeon");
		Assert.Equal("2", GameHost.Find<Dungeon>().stage_max_text.text);

		// Challenge again: yes/no 1204, Dungeon_reset, stage 1 starts over on a ticket.
		GameHost.Tap("Dungeon", "pressedBattleStart2");
		GameHost.Says("Restart the dungeon from stage 1?");
		GameHost.Tap("CWindowYesNo", "pressedYesBtn");
		Assert.True(GameHost.RunUntil(() => GameHost.Scene == "scStory"));
		Assert.Equal(new[] { 10001, 10002, 3 }, new[] { a.dungeon_cur, a.dungeon_max, a.ticket_dungeon });
		Assert.Equal(10001, GlobalSingleton<BattleModeManager>.instance.getMissionIdx());

		// Three more starts left from the battle use the tickets up: 1205, for the start and for the reset.
		StopBattle("scDungeon");
		for (int i = 0; i < 3; i++)
		{
			GameHost.Tap("Dungeon", "pressedBattleStart");
			StopBattle("scDungeon");
		}
		Assert.Equal(0, a.ticket_dungeon);
		GameHost.Tap("Dungeon", "pressedBattleStart");
		GameHost.Says("Not enough tickets.");
		GameHost.Tap("CWindowOk", "pressedOkBtn");
		GameHost.Tap("Dungeon", "pressedBattleStart2");
		GameHost.Says("Not enough tickets.");
		Assert.Equal("scDungeon", GameHost.Scene);
	}

	[Fact]
	public void DarkAreaRunsTodaysDungeonsUpToTheDailyCap()
	{
		GameHost.NewPlayer("t9Dark");
		GameServer.Account a = GameHost.Account("t9Dark");
		string day = System.DateTime.Now.DayOfWeek + " Ruins ";
		GameHost.Enter("pressedDarkAreaBtn", "scDarkArea");
		SelectDungeonWindow select = GameHost.Find<SelectDungeonWindow>();
		Assert.Equal(new[] { day + "I", day + "II", day + "III" }, select.descLabel.Take(3).Select(t => t.text));
		Assert.Equal("3 / 3", select.clearCountLabel.text);

		// The second and third dungeons wait for levels 21 and 41.
		GameHost.Tap("SelectDungeonWindow", "pressedEnterDungeonBtn", "1");
		GameHost.Says("Needs player level 21.");
		GameHost.Tap("CWindowOk", "pressedOkBtn");
		GameHost.Tap("SelectDungeonWindow", "pressedEnterDungeonBtn", "2");
		GameHost.Says("Needs player level 41.");
		GameHost.Tap("CWindowOk", "pressedOkBtn");

		// Each win of the first one's three battles counts a try; set_darkarea brings the count back.
		for (int n = 1; n <= 3; n++)
		{
			GameHost.Tap("SelectDungeonWindow", "pressedEnterDungeonBtn", "0");
			Assert.Equal(day + "I", GameHost.Find<ReadyDungeonWindow>().titleObj.text);
			GameHost.Tap("ReadyDungeonWindow", "pressedStarBtn");
			GameHost.AutoBattleToResult();
			Assert.True(GameHost.Find<ResultWindowWin>().isActiveAndEnabled);
			Assert.True(GameHost.RunUntil(() => a.darkAreaCount == n && GameHost.Net.kPlayerInfo.darkAreaCount == n));
			GameHost.Tap("ResultScene", "pressedConfirmBtn");
			To("scDarkArea");
			Assert.Equal(3 - n + " / 3", GameHost.Find<SelectDungeonWindow>().clearCountLabel.text);
		}
		Assert.Equal((int)System.DateTime.Now.DayOfWeek, GameHost.Net.kPlayerInfo.darkAreaDay);
		GameHost.Tap("SelectDungeonWindow", "pressedEnterDungeonBtn", "0");
		GameHost.Says("No tries left today.");
		Assert.Null(GameHost.Find<ReadyDungeonWindow>());
	}

	// From the tower choice to a floor's battle: the floor panel's start, then the detail window's.
	static void StartTower()
	{
		GameHost.Tap("TowerSelect", "pressed_TowerSelect_StartBtn");
		GameHost.Tap("TowerMain", "pressed_TowerMain_StartBtn");
		GameHost.Tap("TowerDetail", "pressedStartBtn");
	}

	[Fact]
	public void TowerFloorsEarnPointsAndCoinsForTheRankAndTheStore()
	{
		GameHost.NewPlayer("t9Tower");
		GameServer.Account a = GameHost.Account("t9Tower");
		GameHost.Enter("pressedTowerBtn", "scTower");

		// The water tower instead of the fire one: yes/no 2145.
		GameHost.All<TowerSlot>().Single(s => s.mission_index == 20001).slot_btn.onClick.Invoke();
		GameHost.Says("Change the start tower? Progress resets.");
		GameHost.Tap("CWindowYesNo", "pressedYesBtn");
		Assert.Equal(20001, GameHost.Find<TowerSelect>().select_mission);

		// Floor 1 on a ticket; its win sends Tower_reward (towerbattlelist col 7 points, col 8 coins).
		StartTower();
		Assert.True(GameHost.RunUntil(() => a.ticket_tower == 4 && a.tower_cur == 1));
		GameHost.AutoBattleToResult();
		Assert.True(GameHost.ScreenShows("Tower points : 10"));
		Assert.Equal("5", GameHost.Find<ResultWindowWin>().reward_tower_coin.text);
		Assert.Equal(new[] { 1, 10, 5, 4 }, new[] { a.tower_max, a.tower_point, a.tower_coin, a.ticket_tower });
		Assert.Equal(5, GameHost.Net.kPlayerInfo.tower_coin);
		GameHost.Tap("ResultScene", "pressedConfirmBtn");		// before the next floor starts on its own
		To("scTower");

		// The rank list from Tower_RankList.
		GameHost.Tap("Tower", "pressedRankBtn");
		Assert.True(GameHost.RunUntil(() => GameHost.Find<RankScrollElement>() != null));
		RankScrollElement me = GameHost.All<RankScrollElement>().Single(r => r.nickname_text.text == "t9Tower");
		Assert.Equal("10", me.rank_point_text.text);
		Assert.Equal(me.rank_num_text.text, GameHost.Find<TowerRank>().my_ranknum.text);

		// The store: 50 coins is too much (2123); the 5-coin row is bought with Tower_store_buy.
		GameHost.Tap("Tower", "pressedBackBtn");
		GameHost.Tap("Tower", "pressedStoreBtn");
		GameHost.Tap("TowerStore", "onClick_tower_buy", "1");
		GameHost.Says("Not enough tower coins.");
		GameHost.Tap("CWindowOk", "pressedOkBtn");
		GameHost.Tap("TowerStore", "onClick_tower_buy", "5");
		Assert.True(GameHost.RunUntil(() => GameHost.Find<RewardWindow2>() != null));
		Assert.Equal(0, a.tower_coin);
		Assert.Equal("0", GameHost.Find<TowerStore>().m_text_tower_coin.text);
		Assert.Equal(1, a.items.Single(i => i.item_index == 81001).item_count);

		// Four more starts use the tickets up: 1205.
		for (int i = 0; i < 4; i++)
		{
			To("scTower");
			StartTower();
			StopBattle("scTower");
		}
		Assert.Equal(0, a.ticket_tower);
		GameHost.Tap("TowerSelect", "pressed_TowerSelect_StartBtn");
		GameHost.Tap("TowerMain", "pressed_TowerMain_StartBtn");
		GameHost.Says("Not enough tickets.");
		Assert.Null(GameHost.Find<TowerDetail>());
	}

	static string[] HeroesFighting()
	{
		return GameHost.All<BattleHeroSlot>().Where(h => h.transform.parent.parent == GameHost.Find<Battle>().heroNode.transform).Select(h => h.nameLabel.text).OrderBy(n => n).ToArray();
	}

	[Fact]
	public void RaidBossFallsToBothDecksAndAFriendsHeroes()
	{
		GameHost.NewPlayer("t9Helper");
		GameServer.Account helper = GameHost.Account("t9Helper");
		string prefs = GameHost.NewPlayer("t9Raider");
		GameServer.Account a = GameHost.Account("t9Raider");
		// Arranged on the server: the helper is a friend, a hundred dungeon stages unlock the second boss, one raid ticket left.
		a.friends.Add(helper.uid);
		helper.friends.Add(a.uid);
		a.dungeon_max = 10100;
		a.ticket_raid = 1;
		GameHost.Restart(prefs);

		GameHost.Enter("pressedRaidBtn", "scRaid");
		Raid raid = GameHost.Find<Raid>();
		Assert.Equal(10001, raid.select_mission);		// RaidRequest: no boss chosen yet

		// Deck 2 gets the fourth hero.
		GameHost.Tap("Raid", "pressedDeckBtn");
		GameHost.Tap("DeckWindow", "pressedPresetBtn", "2");
		GameHost.Tap("HeroScrollElement", "HandleClick");
		GameHost.Tap("DeckWindow", "pressedClosedBtn");
		Assert.Contains(a.decks, d => d.deckType == 2 && d.heroIdx == 4);

		// The second boss: yes/no 2144, RaidMissionSet.
		GameHost.All<RaidBossSlot>().Single(s => s.mission_index == 10002).slot_btn.onClick.Invoke();
		GameHost.Says("Fight this boss?");
		GameHost.Tap("CWindowYesNo", "pressedYesBtn");
		Assert.True(GameHost.RunUntil(() => a.raid_mission == 10002));
		GameHost.Tap("Raid", "OnClick_boss_select");
		Assert.Equal("1", raid.ticket_value.text);

		// RaidFriendList shows the helper; choosing him sends RaidFriendSelect and starts the battle.
		GameHost.Tap("Raid", "pressedStartBtn");
		Assert.True(GameHost.RunUntil(() => GameHost.Find<RaidFriendScrollElement>() != null));
		RaidFriendScrollElement row = GameHost.Find<RaidFriendScrollElement>();
		Assert.Equal("t9Helper", row.name_text.text);
		GameHost.Press(row.get_button);
		Assert.True(GameHost.RunUntil(() => a.raid_friend == helper.uid));

		// Deck 1 fights the golem, then deck 2, then the helper's deck 1.
		GameHost.BattleStarted().autoToggleBtn.isOn = true;
		Assert.Equal(new[] { "Aria", "Brin", "Cael" }, HeroesFighting());
		Assert.True(GameHost.RunUntil(() => HeroesFighting().SequenceEqual(new[] { "Dara" }), 300));
		Assert.True(GameHost.RunUntil(() => HeroesFighting().SequenceEqual(new[] { "Aria", "Brin", "Cael" }), 300));
		Assert.True(GameHost.RunUntil(() => GameHost.Scene == "scResult" && GameHost.Find<ResultRaid>() != null, 600));

		// RaidResult keeps the progress and spends the ticket; its reward (rewardList 5: 10 gems) is shown.
		Assert.True(GameHost.RunUntil(() => GameHost.ScreenShows("x10")));
		Assert.True(GameHost.Net.raid_progress > 0);
		Assert.Equal(new[] { 10002, GameHost.Net.raid_progress, 0 }, new[] { a.raid_mission, a.raid_progress, a.ticket_raid });
		Assert.Equal(0, GameHost.Net.kPlayerInfo.ticket_raid);
		GameHost.Tap("ResultScene", "pressedConfirmBtn");
		To("scRaid");
		GameHost.Tap("Raid", "OnClick_boss_select");
		GameHost.Tap("Raid", "pressedStartBtn");
		GameHost.Says("Not enough tickets.");
	}
}
