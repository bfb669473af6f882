// Battle modes played from the lobby: dungeon, dark area, tower, raid.
using System.Linq;
using UnityEngine;
using Xunit;
using static GameHost;

public class ModeTests
{
	static void To(string scene)
	{
		Assert.True(RunUntil(() => Scene == scene && Find<TopBar>() != null));
		EngineHost.RunSeconds(1);
	}

	// A start that the player leaves from the battle's pause popup, back to the mode's scene.
	static void StopBattle(string scene)
	{
		BattleStarted();
		Tap("Battle", "pressedPauseBtn");
		Tap("Battle", "pressedStopBattleBtn");
		To(scene);
	}

	[Fact]
	public void DungeonStagesSpendTicketsClearOnTheServerAndReset()
	{
		NewPlayer("Dungeon");
		GameServer.Account a = Account("Dungeon");
		Enter("pressedDungeonBtn", "scDungeon");
		Dungeon d = Find<Dungeon>();
		Assert.Equal("1", d.stage_cur_text.text);
		Assert.Equal("5", d.ticket_value.text);

		// Stage 1: its story, then three battles; the win sends Dungeon_reward and the server's stage comes back.
		Tap("Dungeon", "pressedBattleStart");
		Assert.True(RunUntil(() => Scene == "scStory" && ScreenShows("The dungeon gate opens.")));
		Assert.True(RunUntil(() => a.ticket_dungeon == 4));
		AutoBattleToResult();
		Assert.True(Find<ResultWindowWin>().isActiveAndEnabled);
		Assert.True(ScreenShows("Player EXP : +20"));
		Assert.True(RunUntil(() => Net.kPlayerInfo.dungeon_cur == 10002));
		Assert.Equal(new[] { 10002, 10002, 4 }, new[] { a.dungeon_cur, a.dungeon_max, Net.kPlayerInfo.ticket_dungeon });
		Tap("ResultScene", "pressedConfirmBtn");
		To("scDungeon");
		Assert.Equal("2", Find<Dungeon>().stage_max_text.text);

		// Challenge again: yes/no 1204, Dungeon_reset, stage 1 starts over on a ticket.
		Tap("Dungeon", "pressedBattleStart2");
		Says("Restart the dungeon from stage 1?");
		Tap("CWindowYesNo", "pressedYesBtn");
		Assert.True(RunUntil(() => Scene == "scStory"));
		Assert.Equal(new[] { 10001, 10002, 3 }, new[] { a.dungeon_cur, a.dungeon_max, a.ticket_dungeon });
		Assert.Equal(10001, GlobalSingleton<BattleModeManager>.instance.getMissionIdx());

		// Three more starts left from the battle use the tickets up: 1205, for the start and for the reset.
		StopBattle("scDungeon");
		for (int i = 0; i < 3; i++)
		{
			Tap("Dungeon", "pressedBattleStart");
			StopBattle("scDungeon");
		}
		Assert.Equal(0, a.ticket_dungeon);
		Tap("Dungeon", "pressedBattleStart");
		Says("Not enough tickets.");
		Tap("CWindowOk", "pressedOkBtn");
		Tap("Dungeon", "pressedBattleStart2");
		Says("Not enough tickets.");
		Assert.Equal("scDungeon", Scene);
	}

	// The last stage (system 1050) won stays the current one: the dungeon screen opens on it again.
	[Fact]
	public void DungeonsLastStageWonStaysCurrent()
	{
		string prefs = NewPlayer("Last");
		GameServer.Account a = Account("Last");
		a.dungeon_cur = a.dungeon_max = 10003;
		a.heroes.ForEach(h => h.level_cur = 20);		// a deck strong enough to win it
		Restart(prefs);
		Enter("pressedDungeonBtn", "scDungeon");
		Assert.Equal("3", Find<Dungeon>().stage_cur_text.text);
		Tap("Dungeon", "pressedBattleStart");
		AutoBattleToResult();
		Assert.True(Find<ResultWindowWin>().isActiveAndEnabled);
		EngineHost.RunSeconds(1);		// Dungeon_reward answered
		Assert.Equal(new[] { 10003, 10003 }, new[] { a.dungeon_cur, Net.kPlayerInfo.dungeon_cur });
		Tap("ResultScene", "pressedConfirmBtn");
		To("scDungeon");
		Assert.Equal("3", Find<Dungeon>().stage_cur_text.text);
	}

	[Fact]
	public void DarkAreaRunsTodaysDungeonsUpToTheDailyCap()
	{
		NewPlayer("Dark");
		GameServer.Account a = Account("Dark");
		string day = System.DateTime.Now.DayOfWeek + " Ruins ";
		Enter("pressedDarkAreaBtn", "scDarkArea");
		SelectDungeonWindow select = Find<SelectDungeonWindow>();
		Assert.Equal(new[] { day + "I", day + "II", day + "III" }, select.descLabel.Take(3).Select(t => t.text));
		Assert.Equal("3 / 3", select.clearCountLabel.text);

		// The second and third dungeons wait for levels 21 and 41.
		Tap("SelectDungeonWindow", "pressedEnterDungeonBtn", "1");
		Says("Needs player level 21.");
		Tap("CWindowOk", "pressedOkBtn");
		Tap("SelectDungeonWindow", "pressedEnterDungeonBtn", "2");
		Says("Needs player level 41.");
		Tap("CWindowOk", "pressedOkBtn");

		// Each win of the first one's three battles counts a try; set_darkarea brings the count back.
		for (int n = 1; n <= 3; n++)
		{
			Tap("SelectDungeonWindow", "pressedEnterDungeonBtn", "0");
			Assert.Equal(day + "I", Find<ReadyDungeonWindow>().titleObj.text);
			Tap("ReadyDungeonWindow", "pressedStarBtn");
			AutoBattleToResult();
			Assert.True(Find<ResultWindowWin>().isActiveAndEnabled);
			Assert.True(RunUntil(() => a.darkAreaCount == n && Net.kPlayerInfo.darkAreaCount == n));
			Tap("ResultScene", "pressedConfirmBtn");
			To("scDarkArea");
			Assert.Equal(3 - n + " / 3", Find<SelectDungeonWindow>().clearCountLabel.text);
		}
		Assert.Equal((int)System.DateTime.Now.DayOfWeek, Net.kPlayerInfo.darkAreaDay);
		Tap("SelectDungeonWindow", "pressedEnterDungeonBtn", "0");
		Says("No tries left today.");
		Assert.Null(Find<ReadyDungeonWindow>());
	}

	// From the tower choice to a floor's battle: the floor panel's start, then the detail window's.
	static void StartTower()
	{
		Tap("TowerSelect", "pressed_TowerSelect_StartBtn");
		Tap("TowerMain", "pressed_TowerMain_StartBtn");
		Tap("TowerDetail", "pressedStartBtn");
	}

	[Fact]
	public void TowerFloorsEarnPointsAndCoinsForTheRankAndTheStore()
	{
		NewPlayer("Tower");
		GameServer.Account a = Account("Tower");
		Enter("pressedTowerBtn", "scTower");

		// The water tower instead of the fire one: yes/no 2145.
		All<TowerSlot>().Single(s => s.mission_index == 20001).slot_btn.onClick.Invoke();
		Says("Change the start tower? Progress resets.");
		Tap("CWindowYesNo", "pressedYesBtn");
		Assert.Equal(20001, Find<TowerSelect>().select_mission);

		// Floor 1 on a ticket; its win sends Tower_reward (towerbattlelist col 7 points, col 8 coins).
		StartTower();
		Assert.True(RunUntil(() => a.ticket_tower == 4 && a.tower_cur == 1));
		AutoBattleToResult();
		Assert.True(ScreenShows("Tower points : 10"));
		Assert.Equal("5", Find<ResultWindowWin>().reward_tower_coin.text);
		Assert.Equal(new[] { 1, 10, 5, 4 }, new[] { a.tower_max, a.tower_point, a.tower_coin, a.ticket_tower });
		Assert.Equal(5, Net.kPlayerInfo.tower_coin);
		Tap("ResultScene", "pressedConfirmBtn");		// before the next floor starts on its own
		To("scTower");

		// The rank list from Tower_RankList.
		Tap("Tower", "pressedRankBtn");
		Assert.True(RunUntil(() => Find<RankScrollElement>() != null));
		RankScrollElement me = All<RankScrollElement>().Single(r => r.nickname_text.text == "Tower");
		Assert.Equal("10", me.rank_point_text.text);
		Assert.Equal(me.rank_num_text.text, Find<TowerRank>().my_ranknum.text);

		// The store: 50 coins is too much (2123); the 5-coin row is bought with Tower_store_buy.
		Tap("Tower", "pressedBackBtn");
		Tap("Tower", "pressedStoreBtn");
		Tap("TowerStore", "onClick_tower_buy", "1");
		Says("Not enough tower coins.");
		Tap("CWindowOk", "pressedOkBtn");
		Tap("TowerStore", "onClick_tower_buy", "5");
		Assert.True(RunUntil(() => Find<RewardWindow2>() != null));
		Assert.Equal(0, a.tower_coin);
		Assert.Equal("0", Find<TowerStore>().m_text_tower_coin.text);
		Assert.Equal(1, a.items.Single(i => i.item_index == 81001).item_count);

		// Four more starts use the tickets up: 1205.
		for (int i = 0; i < 4; i++)
		{
			To("scTower");
			StartTower();
			StopBattle("scTower");
		}
		Assert.Equal(0, a.ticket_tower);
		Tap("TowerSelect", "pressed_TowerSelect_StartBtn");
		Tap("TowerMain", "pressed_TowerMain_StartBtn");
		Says("Not enough tickets.");
		Assert.Null(Find<TowerDetail>());
	}

	// The first skip goes from floor 1 to floor 31 and takes its cash fee (system 1033).
	[Fact]
	public void TowerSkipStartsFloor31ForItsFee()
	{
		string prefs = NewPlayer("Skip");
		GameServer.Account a = Account("Skip");
		a.tower_max = 31;
		Restart(prefs);
		Enter("pressedTowerBtn", "scTower");
		int cash = Player.Cash;
		Tap("TowerSelect", "pressed_TowerSelect_StartBtn");
		Tap("TowerMain", "pressedStartBtn1");
		Tap("CWindowYesNo", "pressedYesBtn");
		Tap("TowerDetail", "pressedStartBtn");
		Assert.True(RunUntil(() => a.tower_cur == 31));
		Assert.Equal(cash - 100, Player.Cash);
	}

	static string[] HeroesFighting()
	{
		return All<BattleHeroSlot>().Where(h => h.transform.parent.parent == Find<Battle>().heroNode.transform).Select(h => h.nameLabel.text).OrderBy(n => n).ToArray();
	}

	[Fact]
	public void RaidBossFallsToBothDecksAndAFriendsHeroes()
	{
		NewPlayer("Helper");
		GameServer.Account helper = Account("Helper");
		string prefs = NewPlayer("Raider");
		GameServer.Account a = Account("Raider");
		// Arranged on the server: the helper is a friend, a hundred dungeon stages unlock the second boss, one raid ticket left.
		a.friends.Add(helper.uid);
		helper.friends.Add(a.uid);
		a.dungeon_max = 10100;
		a.ticket_raid = 1;
		Restart(prefs);

		Enter("pressedRaidBtn", "scRaid");
		Raid raid = Find<Raid>();
		Assert.Equal(10001, raid.select_mission);		// RaidRequest: no boss chosen yet

		// Deck 2 gets the fourth hero.
		Tap("Raid", "pressedDeckBtn");
		Tap("DeckWindow", "pressedPresetBtn", "2");
		Tap("HeroScrollElement", "HandleClick");
		Tap("DeckWindow", "pressedClosedBtn");
		Assert.Contains(a.decks, d => d.deckType == 2 && d.heroIdx == 4);

		// The second boss: yes/no 2144, RaidMissionSet.
		All<RaidBossSlot>().Single(s => s.mission_index == 10002).slot_btn.onClick.Invoke();
		Says("Fight this boss?");
		Tap("CWindowYesNo", "pressedYesBtn");
		Assert.True(RunUntil(() => a.raid_mission == 10002));
		Tap("Raid", "OnClick_boss_select");
		Assert.Equal("1", raid.ticket_value.text);

		// RaidFriendList shows the helper; choosing him sends RaidFriendSelect and starts the battle.
		Tap("Raid", "pressedStartBtn");
		Assert.True(RunUntil(() => Find<RaidFriendScrollElement>() != null));
		RaidFriendScrollElement row = Find<RaidFriendScrollElement>();
		Assert.Equal("Helper", row.name_text.text);
		Press(row.get_button);
		Assert.True(RunUntil(() => a.raid_friend == helper.uid));

		// Deck 1 fights the golem, then deck 2, then the helper's deck 1.
		BattleStarted().autoToggleBtn.isOn = true;
		Assert.Equal(new[] { "Aria", "Brin", "Cael" }, HeroesFighting());
		Assert.True(RunUntil(() => HeroesFighting().SequenceEqual(new[] { "Dara" }), 300));
		Assert.True(RunUntil(() => HeroesFighting().SequenceEqual(new[] { "Aria", "Brin", "Cael" }), 300));
		Assert.True(RunUntil(() => Scene == "scResult" && Find<ResultRaid>() != null, 600));

		// RaidResult keeps the progress and spends the ticket; its reward (rewardList 5: 10 gems) is shown.
		Assert.True(RunUntil(() => ScreenShows("x10")));
		Assert.True(Net.raid_progress > 0);
		Assert.Equal(new[] { 10002, Net.raid_progress, 0 }, new[] { a.raid_mission, a.raid_progress, a.ticket_raid });
		Assert.Equal(0, Net.kPlayerInfo.ticket_raid);
		Tap("ResultScene", "pressedConfirmBtn");
		To("scRaid");
		Tap("Raid", "OnClick_boss_select");
		Tap("Raid", "pressedStartBtn");
		Says("Not enough tickets.");
	}
}
