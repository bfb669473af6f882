/*
 * Plays the lobby and its popups on a fresh player: the top bar and alert badges, each lobby
 * button's scene and the way back, the attendance calendar, the profile popup with icon, coupon
 * and sound settings, rewarded ads and deck editing. Server state is written straight into the
 * account and the client is restarted with the kept prefs, so the login shows the changes.
 * CloseCalendar is called whenever a test needs the lobby free of the attendance window that opens
 * after a start.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameHost;

public class LobbyTests
{
	static void CloseCalendar()
	{
		// Two seconds are run after the close so it finishes before the next tap; the attendance
		// test then finds the window gone.
		Tap("AttendanceRewardWindow", "Close");
		EngineHost.RunSeconds(2);
	}

	[Fact]
	public void LobbyShowsThePlayerItsAlertsAndEachButtonLoadsItsScene()
	{
		string prefs = NewPlayer("Hub");
		Lobby lobby = Find<Lobby>();
		TopBar bar = Find<TopBar>();
		Assert.Equal("Hub", bar.nickNameObj.text);
		// Cash is shown with thousands separators, the {0:n0} format, so 1100 reads "1,100".
		Assert.Equal(string.Format("{0:n0}", Player.Cash), bar.cashObj.text);
		Assert.Equal(CGameTable.Instance.Get_text(1005), lobby.m_btn_text_stroe.text);
		CloseCalendar();
		// no store reset time set yet, no ended achievement, no mail
		Assert.True(lobby.Alert_store.gameObject.activeSelf);
		Assert.False(lobby.Alert_achieve.gameObject.activeSelf);
		Assert.False(lobby.Alert_message.gameObject.activeSelf);

		foreach (string[] b in new[] {
			new[] { "pressedPvpBtn", "scPvp" }, new[] { "pressedBattleBtn", "scWorldMap" }, new[] { "pressedInventoryBtn", "scInventory" },
			new[] { "pressedStoreBtn", "scStore" }, new[] { "pressedHeroManagerBtn", "scHeroManager" }, new[] { "pressedAchievemantsBtn", "scAchievements" },
			new[] { "pressedMissionBtn", "scMission" }, new[] { "pressedMailBtn", "scLetter" }, new[] { "pressedFriendBtn", "scFriend" },
			new[] { "pressedDungeonBtn", "scDungeon" }, new[] { "pressedTimeTravelBtn", "scWorldMap" }, new[] { "pressedArenaBtn", "scArena" },
			new[] { "pressedRuinedBuildingsBtn", "scRuinedBuildings" }, new[] { "pressedExplorerBtn", "scExplorer" }, new[] { "pressedDarkAreaBtn", "scDarkArea" },
			new[] { "pressedTowerBtn", "scTower" }, new[] { "pressedRaidBtn", "scRaid" }, new[] { "pressedFallenHeroBtn", "scFallenHero" } })
		{
			// Each pair is a lobby handler and the scene it must reach within 5 seconds; the
			// handler name is the assert's message, so a failure names the button.
			Tap("Lobby", b[0]);
			Assert.True(RunUntil(() => Scene == b[1], 5), b[0]);
			LoadingGirl.instance.changeScene("scLobby");
			// The wait asks for both the scene name and a Lobby object, and half a second more
			// passes before the next tap.
			Assert.True(RunUntil(() => Scene == "scLobby" && Find<Lobby>() != null, 5));
			EngineHost.RunSeconds(0.5f);
		}

		// a mail and an ended achievement wait on the server, the store's reset times lie ahead
		GameServer.Account a = Account("Hub");
		a.mails.Add(new GameServer.Account.Mail { uid = 930001, text = "hi", regist_time = GameServer.Account.Time(DateTime.Now) });
		// Achievement 0 is completed by setting its value to its maximum.
		a.achieves[0].value_cur = a.achieves[0].value_max;
		// All seven store reset times are set one hour ahead in UTC ticks, which turns the store
		// badge off after the restart.
		a.storeHeroResetTime = a.storeSoulStoneResetTime = a.storeSkillPointResetTime = a.storeEquipResetTime
			= a.storeStoneResetTime = a.storeTicketResetTime = a.storeCoinResetTime = DateTime.UtcNow.AddHours(1).Ticks;
		Restart(prefs);
		lobby = Find<Lobby>();
		Assert.False(lobby.Alert_store.gameObject.activeSelf);
		Assert.True(lobby.Alert_achieve.gameObject.activeSelf);
		Assert.True(lobby.Alert_message.gameObject.activeSelf);
	}

	[Fact]
	public void AttendanceWindowShowsTheMonthsRewardsAndMarksTheDay()
	{
		string prefs = NewPlayer("Attend");
		AttendanceRewardBtn[] days = Find<AttendanceRewardWindow>().grid_obj.GetComponentsInChildren<AttendanceRewardBtn>();
		TableInfo_rewardlogin row = CGameTable.Instance.Get_TableInfo_rewardlogin(DateTime.Now.Month);
		// The calendar has 28 day buttons filled from the current month's row: day 1 shows the
		// first reward's name, day 28 the 28th count.
		Assert.Equal(28, days.Length);
		Assert.Equal(CGame.Instance.Item_name_get(row.reward_index[0]), days[0].itemname.text);
		Assert.Equal(row.reward_count[27].ToString(), days[27].count.text);
		Assert.Equal(0, Net.login_reward_is);
		Assert.Equal(1, Player.Attendance);
		// On first login the attendance count is already 1, yet day 1's received mark appears only
		// once the window is closed.
		Assert.False(days[0].received.activeSelf);
		CloseCalendar();
		Assert.True(days[0].received.activeSelf);
		Assert.Null(Find<AttendanceRewardWindow>());

		// the fifth day of the month: days 1-4 show as received, today once closed
		GameServer.Account a = Account("Attend");
		a.attendance = 4;
		// Attendance 4 and a last login yesterday make the restart count a new day, raising it to
		// 5.
		a.last_login = DateTime.Now.AddDays(-1);
		Restart(prefs);
		days = Find<AttendanceRewardWindow>().grid_obj.GetComponentsInChildren<AttendanceRewardBtn>();
		Assert.Equal(5, Player.Attendance);
		Assert.Equal(new[] { true, true, true, true, false }, days.Take(5).Select(d => d.received.activeSelf));
		CloseCalendar();
		Assert.True(days[4].received.activeSelf);
	}

	[Fact]
	public void ProfileShowsThePlayerChangesTheIconTakesCouponsAndKeepsSoundSettings()
	{
		string prefs = NewPlayer("Profile");
		CloseCalendar();
		Tap("Lobby", "pressedOptionBtn");
		PlayerInfoPopup info = Find<PlayerInfoPopup>();
		Assert.Equal("Profile", info.playerNameLabel.text);
		Assert.Equal("Lv 1", info.playerLevelLabel.text);
		Assert.Equal(Account("Profile").user_id, info.playerUserID.text);
		// A new player shows 0 exp against the level-1 maximum from Net.
		Assert.Equal("0 / " + Net.Exp_max_get(1), info.expGage.gageLabel.GetComponent<UnityEngine.UI.Text>().text);

		// a tap on icon 7 turns its toggle on
		Tap("PlayerInfoPopup", "pressedIconBtn");
		// Toggle 6 counts from 0, so it is icon 7 on the server and the hero_007_icon sprite.
		Tap("ChangePlayerIconPopup", "toggleBtnIsOn", "6");
		Tap("ChangePlayerIconPopup", "pressedChangeIconBtn");
		Assert.Equal(7, Account("Profile").iconIdx);
		Assert.Equal("hero_007_icon", Find<PlayerInfoPopup>().iconImage.sprite.name);

		// a coupon code is taken once, then refused
		foreach (int text in new[] { 2028, 2029 })
		{
			Tap("PlayerInfoPopup", "pressedCouponBtn");
			Type("CWindowInput", "m_input", "CASH100");
			Tap("CWindowInput", "pressedOkBtn");
			EngineHost.RunSeconds(1);
			Assert.Equal(CGameTable.Instance.Get_text(text), Find<CWindowOk>().m_text.text);
			// Both passes expect 1100 free cash, 1000 at the start plus 100 from the one accepted
			// coupon, so the refused second try adds nothing.
			Assert.Equal(1100, Account("Profile").cashFree);
			Assert.Equal("1,100", Find<TopBar>().cashObj.text);
			Tap("CWindowOk", "pressedOkBtn");
		}

		// Both sound toggles are turned off, and a restart with the same prefs must bring them
		// back muted.
		Tap("PlayerInfoPopup", "toggleBGMOnBtn", "False");
		Tap("PlayerInfoPopup", "toggleEffectSoundOnBtn", "False");
		Restart(prefs);
		Assert.True(SoundManager.instance.bgmMute);
		Assert.True(SoundManager.instance.effectMute);
	}

	[Fact]
	public void RewardedAdAddsCashUntilTheDailyCount()
	{
		NewPlayer("Ads");
		CloseCalendar();
		// Cash per ad and the daily count come from system values 1042 and 1043.
		int cash = Player.Cash, add = (int)CGameTable.Instance.Get_system_value(1042), max = (int)CGameTable.Instance.Get_system_value(1043);
		// IsCanAds's strict comparison lets one ad past the limit play
		for (int i = 1; i <= max + 1; i++)
		{
			// For example, with a count of 5 and 10 per ad, six ads play and free cash goes 1010,
			// 1020 up to 1060.
			Tap("Lobby", "pressedAd");
			Assert.True(RunUntil(() => Find<TopBar>().cashObj.text == string.Format("{0:n0}", cash + i * add), 5));
			Assert.NotNull(Find<RewardWindow3>());
			Assert.Equal(1000 + i * add, Account("Ads").cashFree);
		}
		// over the day's count the ad is refused
		Tap("Lobby", "pressedAd");
		EngineHost.RunSeconds(2);
		// AdPlayCount stays at max + 1 and free cash does not rise again.
		Assert.Equal(max + 1, PlayerPrefs.GetInt("AdPlayCount"));
		Assert.Equal(1000 + (max + 1) * add, Account("Ads").cashFree);
	}

	[Fact]
	public void DeckChangesAreKeptByTheServerAndShownOnTheNextStart()
	{
		string prefs = NewPlayer("Deck");
		CloseCalendar();
		Tap("Lobby", "pressedDeckBtn");
		GameServer.Account a = Account("Deck");
		// slot reads the server's hero in deck type 1 at a slot counted from 0; an emptied slot
		// reads 0.
		Func<int, int> slot = s => a.decks.Find(d => d.deckType == 1 && d.deckSlot == s).heroIdx;
		// card finds a hero's deck card by its HeroIdx text; First throws if none is on screen.
		Func<string, DeckHeroBtn> card = h => All<DeckHeroBtn>().First(b => b.HeroIdx == h);
		DeckSlot[] slots = Find<DeckWindow>().slotGridObj.GetComponentsInChildren<DeckSlot>();
		Assert.Equal(new[] { "1", "2", "3" }, Enumerable.Range(0, 3).Select(s => slots[s].item.GetComponent<DeckHeroBtn>().HeroIdx));

		// the cards of heroes 1 and 2 go back to the list; a tap on the list's first row fills slot 1
		card("1").SendMessage("pressedSelf");
		// Half a second after each press lets the card leave its slot before the next lookup.
		EngineHost.RunSeconds(0.5f);
		card("2").SendMessage("pressedSelf");
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(0, slot(0));
		Assert.Equal(3, Find<DeckWindow>().kHeroScrollList.itemList.Count);
		Tap("HeroScrollElement", "HandleClick");
		// Slots 0 to 3 read 4, 0, 3, 0: hero 4 from the list's first row took slot 0 and slot 1
		// stays empty.
		Assert.Equal(new[] { 4, 0, 3, 0 }, Enumerable.Range(0, 4).Select(slot));

		Tap("DeckWindow", "pressedPresetBtn", "2");
		Assert.Equal(2, a.selectedDeck);
		// Preset 2 is now selected on the server and holds no heroes on the client.
		Assert.Empty(Player.SelectedDeck_get());

		Restart(prefs);
		Assert.Equal(2, Player.SelectedDeck);
		// After the restart deck 1 still holds hero 4 in slot 0 and hero 3 in slot 2, and preset 2
		// stays selected.
		Assert.Equal(new[] { "4", "3" }, Player.Deck_get(1).OrderBy(p => p.Key).Select(p => p.Value.HeroIdx));
		Assert.Equal(new[] { 0, 2 }, Player.Deck_get(1).Keys.OrderBy(k => k));
	}
}
