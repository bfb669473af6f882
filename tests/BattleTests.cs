// World-map missions, exploration, story, battle and result, played from the lobby.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameHost;

public class BattleTests
{
	// The lobby's time-travel button, then a stage of the world map: its detail window opens.
	static void OpenMission(string mission)
	{
		Enter("pressedTimeTravelBtn", "scWorldMap");
		Tap("WorldMap", "pressedMissionBtn", mission);
	}

	// One exploration step: search, then confirm what was found.
	static void SearchStep()
	{
		Assert.True(RunUntil(() => Scene == "scSearch" && Find<Search>() != null));
		Tap("Search", "pressedSearchBtn");
		Assert.True(RunUntil(() => Find<Search>().confirmObj.activeSelf));
		Tap("Search", "pressedConfirmBtn");
	}

	static BattleHeroSlot Slot(string name)
	{
		return All<BattleHeroSlot>().First(s => s.nameLabel.text == name);
	}

	// A tap on the hero's skill button of that slot, once it is the hero's turn.
	static void UseSkill(string hero, int slot)
	{
		BattleHeroSlot h = Slot(hero);
		Assert.True(RunUntil(() => h.skillGrid.activeSelf && h.skillGrid.GetComponentInChildren<Button>().interactable));
		EngineHost.RunSeconds(0.4f);
		h.skillGrid.GetComponentsInChildren<SkillButton>().First(b => b.SlotIdx == slot).GetComponent<Button>().onClick.Invoke();
	}

	[Fact]
	public void MissionPlayedToAWinPutsItsRewardsOnTheServer()
	{
		NewPlayer("Winner");
		GameServer.Account a = Account("Winner");
		int coin = a.coin, tickets = a.battleTicket;

		OpenMission("101");
		Assert.True(ScreenShows("Forest Gate"));
		Assert.True(ScreenShows("x200"));		// the clear reward: rewardList 2
		Tap("DetailWindow", "pressedStartBtn");

		// The story waits for a press of the screen at its "wait" line.
		Assert.True(RunUntil(() => Scene == "scStory" && ScreenShows("The forest gate is ahead.")));
		EngineHost.RunSeconds(2);
		Assert.Equal("scStory", Scene);
		EngineHost.PressMouseButton();

		SearchStep();		// an item: rewardList 1, 100 coins at 100 %
		Assert.True(RunUntil(() => Account("Winner").coin == coin + 100));
		SearchStep();		// the enemy
		AutoBattleToResult();
		Assert.True(Find<ResultWindowWin>().isActiveAndEnabled);
		Assert.True(ScreenShows("Player EXP : +120"));
		Assert.Equal("2", Find<ResultLevelup>().level_text.text);	// the level-up window, 100 exp a level

		int stars = GlobalSingleton<BattleModeManager>.instance.getStarPoint();
		Assert.True(RunUntil(() => a.missions.Any(m => m.mission_index == 101 && m.clear_count == 1 && m.star_count == stars)));
		Assert.Equal(2, a.level);
		Assert.True(a.heroes.Where(h => h.heroIdx <= 3).All(h => h.level_cur == 2));	// 120 exp each, sent with HeroInfo_update
		Assert.Equal(coin + 300, a.coin);
		Assert.Equal(1, a.items.Single(i => i.item_index == 81004).item_count);
		Assert.Equal(1001, a.quest_cur);		// quest 1000 "clear 1-1" done, its reward sent by mail
		Assert.Contains(a.mails, m => m.reward_index == 80000 && m.reward_count == 10);
		Assert.Equal(tickets, a.battleTicket);	// the first start spends no ticket

		// The quest window's OK goes to the lobby; 1-2 (battle only) then retry and next, each spending 5 tickets.
		Tap("CWindowOk", "pressedOkBtn");
		Assert.True(RunUntil(() => Scene == "scLobby" && Find<Lobby>() != null));
		OpenMission("102");
		Tap("DetailWindow", "pressedStartBtn");
		SearchStep();
		AutoBattleToResult();
		Assert.True(Find<ResultWindowWin>().isActiveAndEnabled);
		Tap("ResultScene", "pressedRetryBtn");
		Assert.True(RunUntil(() => Scene == "scSearch" && a.battleTicket == tickets - 5));
		SearchStep();
		AutoBattleToResult();
		Tap("ResultScene", "pressedNextBtn");		// 1-3 needs player level 30
		Assert.True(RunUntil(() => ScreenShows("Your level is too low.")));
		Assert.Equal(2, a.missions.Single(m => m.mission_index == 102).clear_count);
		Tap("CWindowOk", "pressedOkBtn");
		Tap("ResultScene", "pressedConfirmBtn");		// back to the world map
		Assert.True(RunUntil(() => Scene == "scWorldMap" && Find<WorldMap>() != null));
	}

	[Fact]
	public void AWeakDeckLosesAndTheDefeatWindowRetriesOrStops()
	{
		NewPlayer("Loser");
		GameServer.Account a = Account("Loser");
		int tickets = a.battleTicket;

		// 7-9: three level-50 knights against the new deck of three level-1 heroes.
		OpenMission("709");
		Assert.True(ScreenShows("Lv 50"));
		Tap("DetailWindow", "pressedStartBtn");
		SearchStep();
		AutoBattleToResult();
		Assert.True(Find<ResultWindowDefeat>().isActiveAndEnabled);
		Assert.Null(Find<ResultWindowWin>());
		Assert.True(ScreenShows("Defeat"));
		Assert.DoesNotContain(a.missions, m => m.mission_index == 709);

		Tap("ResultScene", "pressedRetryBtn");
		Assert.True(RunUntil(() => Scene == "scSearch" && a.battleTicket == tickets - 5));
		SearchStep();
		Battle battle = BattleStarted();
		Tap("Battle", "pressedPauseBtn");
		Assert.True(battle.popupNode.getActivePopup() != null);
		Tap("Battle", "pressedStopBattleBtn");
		Assert.True(RunUntil(() => Scene == "scWorldMap" && Find<WorldMap>() != null));

		// The detail window's checks: 1-3 needs player level 30.
		Tap("WorldMap", "pressedMissionBtn", "103");
		Tap("DetailWindow", "pressedStartBtn");
		Assert.True(RunUntil(() => ScreenShows("Your level is too low.")));
		Assert.Equal("scWorldMap", Scene);
	}

	[Fact]
	public void SkillsDealTheTablesDamageAndApplyTheirStatus()
	{
		NewPlayer("Rules");
		OpenMission("102");		// a wolf (level 2) and an orc (level 3)
		Tap("DetailWindow", "pressedStartBtn");
		SearchStep();
		BattleStarted();
		BattleHeroSlot wolf = Slot("Wolf"), orc = Slot("Orc");
		Assert.Equal(100, wolf.Hp);		// heroData type 4 level 2 hp, grade 1
		Assert.Equal(120, orc.Hp);

		// Aria (fire, attack 46) strikes the wolf: 120 % of 46 = 55, less the wolf's fire defense 4, plus a tenth
		// of 55; a critical hit (10 %) multiplies the 55 by 1.5 first: 82 - 4 + 8.
		UseSkill("Aria", 0);
		Tap("Battle", "pressedTargetBtn", "0");
		Assert.True(RunUntil(() => wolf.Hp < 100));
		Assert.Contains(100 - wolf.Hp, new[] { 56, 86 });
		Assert.Equal(120, orc.Hp);

		// Brin (water, attack 55) blasts every enemy: 70 % of 55 = 38, less the orc's water defense 5, plus 3
		// (critical: 57 - 5 + 5); and raises her own defense by 120 % for 2 turns (skillStatusList 1).
		UseSkill("Brin", 1);
		Assert.True(RunUntil(() => orc.Hp < 120));
		Assert.Contains(120 - orc.Hp, new[] { 36, 57 });
		SkillStatusCalcResult defenseUp = Slot("Brin").GetSameTypeStatusSkill((int)SkillStatusType.Def_up);
		Assert.NotNull(defenseUp);
		Assert.Equal(120f, defenseUp.calcValue);
	}

	// Battle tickets spent by a retry come back one every 300 s of game time, up to 500.
	[Fact]
	public void StaminaRefillsOverGameTimeUpToItsMaximum()
	{
		NewPlayer("Stam");
		NetPlayerInfo info = Net.kPlayerInfo;
		Assert.Equal(500, info.battleTicket);
		OpenMission("102");
		Tap("DetailWindow", "pressedStartBtn");
		SearchStep();
		AutoBattleToResult();
		Tap("ResultScene", "pressedRetryBtn");
		Assert.True(RunUntil(() => info.battleTicket == 495));
		EngineHost.RunSeconds(600);
		Assert.Equal(497, info.battleTicket);
		EngineHost.RunSeconds(900);
		Assert.Equal(500, info.battleTicket);
	}
}
