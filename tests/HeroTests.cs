/*
 * Drives the hero manager screen end to end on a fresh player. Most tests write items, heroes or
 * counters straight into that player's server account, restart so the login loads them, then press
 * buttons and check both the client's Player state and the server Account. Given, Give, Pick, Open
 * and Press are the shared path from account setup to a hero's detail view and its item windows.
 * Refused checks a text-table message and closes its OK window, and several tests check that a
 * refused action leaves both sides unchanged.
 */
using System;
using System.Linq;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameHost;

public class HeroTests
{
	// A new player whose server account is then given what the steps need, started again (the login loads it)
	// and taken from the lobby to the hero manager.
	static Account Given(string nick, Action<Account> give)
	{
		// The prefs string is kept so Restart brings back this same player; give runs between the
		// two so its changes are in place before the next login.
		string prefs = NewPlayer(nick);
		give(Account(nick));
		Restart(prefs);
		ToHeroManager();
		return Account(nick);
	}

	static void ToHeroManager() { Enter("pressedHeroManagerBtn", "scHeroManager"); }

	// An item as the server keeps it: equipment with its slot type in equipSlot
	static long Give(Account a, int index, int count = 1, int hero = 0)
	{
		// The uid follows the count of items before the add: an account holding 3 items gets
		// 1000003, so back-to-back calls give consecutive uids.
		long uid = 1000000 + a.items.Count;
		// Indexes below 82000 get equipSlot 0. From 82000 up, column 8 of the item's row in
		// ItemListSequence_dic is parsed as an int. hero goes to equipHeroIdx, where 0 means
		// unequipped, as the release test expects.
		a.items.Add(new Account.Item { item_uid = uid, item_index = index, item_count = count, level_cur = 1, equipHeroIdx = hero,
			equipSlot = index < 82000 ? 0 : int.Parse(GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.ItemListSequence_dic, index.ToString())[8]) });
		return uid;
	}

	// The player's press on the item button of that item inside the window T
	static void Press<T>(long useIdx) where T : Component
	{
		// Presses the HeroManagerItemBtn under the window T whose UseIdx is the uid; First throws
		// if the item is not listed there, which fails the test.
		GameHost.Press(Find<T>().GetComponentsInChildren<HeroManagerItemBtn>().First(x => x.UseIdx == useIdx).GetComponent<Button>());
	}

	// Picks a hero in the list
	static void Pick(string heroIdx)
	{
		// HeroIdx is compared as text, so callers pass the number as a string such as "1".
		GameHost.Press(Find<HeroList>().GetComponentsInChildren<HeroListSlot>().First(s => s.HeroIdx == heroIdx).GetComponent<Button>());
	}

	// Picks a hero and opens its detail
	static void Open(string heroIdx)
	{
		Pick(heroIdx);
		Tap("HeroList", "pressedSelected");
	}

	static Hero MyHero(string idx) { return Player.getHero(idx); }

	static void Refused(int text)
	{
		// The message is looked up by its text-table number, so the check follows the table's
		// wording; the OK press then clears it so the next tap reaches the screen below.
		Assert.True(ScreenShows(CGameTable.Instance.Get_text(text)));
		Tap("CWindowOk", "pressedOkBtn");
	}

	[Fact]
	public void ListShowsOwnedHeroesAndDetailShowsStatsSkillsAndEquipment()
	{
		long sword = 0;
		// The sword is given with equipHeroIdx 1, which is why its uid is expected in hero 1's
		// first equipment slot.
		Given("Browse", a => sword = Give(a, 82001, 1, 1));

		Assert.True(ScreenShows("Aria") && ScreenShows("Brin") && ScreenShows("Cael") && ScreenShows("Dara"));
		Assert.False(ScreenShows("Eron"));
		Open("1");
		// heroData type 1, level 1: hp 250, x 1 for one star (chrGrade)
		Assert.Equal("250", Find<HeroViewInfo>().hpLabel.text);
		Assert.True(ScreenShows("A fire knight"));
		Assert.Equal(2, Find<HeroSkillSlotInfo>().skillGridObj.transform.childCount);
		// itemSlotList is zero-based, so slot 1 is element 0.
		Assert.Equal(sword, Find<HeroItemSlotInfo>().itemSlotList[0].GetComponentInChildren<HeroManagerItemSelectBtn>().UseIdx);
	}

	[Fact]
	public void HeroLevelUpSpendsPotionsForTheTablesExperience()
	{
		long potion = 0;
		Account a = Given("LevelUp", x => potion = Give(x, 81001, 5));
		Open("2");
		Tap("HeroBaseInfo", "pressedHeroLevelUpBtn");
		// Two presses on the same uid use two of the five potions, leaving 3 on the server.
		Press<ItemInfoWindow>(potion);
		Press<ItemInfoWindow>(potion);
		Tap("HeroLevelUpWindow", "pressedHeroLevelUpBtn");

		// 2 x 100 exp: 60 to level 2, 90 to level 3, 50 left (heroData exp x chrGrade 1)
		Assert.Equal(new[] { 3, 50, 3, 3 }, new[] { MyHero("2").Level, MyHero("2").Exp, MyHero("2").getEquipSkillLevel(0), MyHero("2").getEquipSkillLevel(1) });
		// The same values are checked on the server's hero, so both sides must agree: 200 - 60 -
		// 90 = 50 exp left at level 3.
		Account.Hero h = a.FindHero(2);
		Assert.Equal(new[] { 3, 50, 3 }, new[] { h.level_cur, h.exp_cur, h.skill_1_level });
		Assert.Equal(3, a.FindItem(potion).item_count);
	}

	[Fact]
	public void HeroLevelUpNeedsMaterialAndStopsAtMaxLevel()
	{
		// Only hero 1 is raised to level 10 on the server; hero 2 stays as created.
		Given("LevelMax", a => a.FindHero(1).level_cur = 10);
		Open("2");
		Tap("HeroBaseInfo", "pressedHeroLevelUpBtn");
		// Hero 2 is levelled with no potion chosen, so the window refuses with 2025.
		Tap("HeroLevelUpWindow", "pressedHeroLevelUpBtn");
		Refused(2025);

		Tap("HeroManager", "pressedBackBtn");
		Open("1");
		Tap("HeroBaseInfo", "pressedHeroLevelUpBtn");
		// Hero 1, already at level 10, is refused with 2022 with no material chosen either.
		Tap("HeroLevelUpWindow", "pressedHeroLevelUpBtn");
		Refused(2022);
	}

	[Fact]
	public void PromoteSpendsSoulStonesAndRaisesTheStar()
	{
		// Nothing is changed on the account, so the final assert relies on a new player holding
		// 100 soulstones.
		Account a = Given("Promote", x => { });
		Open("3");
		Tap("HeroBaseInfo", "pressedStarUpBtn");
		Tap("CWindowYesNo", "pressedYesBtn");

		Assert.Equal(2, MyHero("3").Star);
		Assert.Equal(2, a.FindHero(3).star);
		// The cost is read from system value 1021 rather than written out, so the test follows the
		// table.
		Assert.Equal(100 - (int)CGameTable.Instance.Get_system_value(1021), a.soulstone);
	}

	[Fact]
	public void PromoteStopsAtMaxStarAndWhenShortOfStones()
	{
		// Hero 1 gets star 6 and the account only 5 soulstones, so each refusal below has its own
		// cause.
		Given("PromoteNo", a => { a.FindHero(1).star = 6; a.soulstone = 5; });
		Open("1");
		Tap("HeroBaseInfo", "pressedStarUpBtn");
		Refused(2016);

		Tap("HeroManager", "pressedBackBtn");
		Open("2");
		Tap("HeroBaseInfo", "pressedStarUpBtn");
		// Hero 2 at star 1 is refused with 2017 for want of stones, and its star stays 1.
		Refused(2017);
		Assert.Equal(1, MyHero("2").Star);
	}

	[Fact]
	public void SellReleasesAHeroOutOfDecksWithItsEquipment()
	{
		long ring = 0;
		// The item is equipped on hero 4 so its removal can be checked together with the hero's.
		Account a = Given("Sell", x => { x.heroes.Add(new Account.Hero { heroIdx = 4 }); ring = Give(x, 82001, 1, 4); });
		Pick("1");
		Tap("HeroList", "pressed_HeroSell");
		Tap("CWindowYesNo", "pressedYesBtn");
		// Hero 1's sale is refused with 2026 and the server still holds it; hero 4's sale then
		// goes through.
		Refused(2026);
		Assert.NotNull(a.FindHero(1));

		Pick("4");
		Tap("HeroList", "pressed_HeroSell");
		Tap("CWindowYesNo", "pressedYesBtn");
		// Hero, its equipped item and the client's hero are all gone, and Dara no longer shows in
		// the list.
		Assert.Null(a.FindHero(4));
		Assert.Null(a.FindItem(ring));
		Assert.Null(MyHero("4"));
		Assert.False(ScreenShows("Dara"));
	}

	[Fact]
	public void SkillUpgradeSpendsSkillPoints()
	{
		// Account level 5 is set first; after one upgrade from skill level 1 to 2 the account is
		// expected to hold 8 skill points.
		Account a = Given("Skill", x => x.level = 5);
		Open("1");
		// The "0" picks the first skill slot, read back as getEquipSkillLevel(0) and
		// skill_1_level.
		Tap("HeroSkillSlotInfo", "pressedSkillBtn", "0");
		Tap("SkillDetailPopup", "pressedStatBtn");

		Assert.Equal(2, MyHero("1").getEquipSkillLevel(0));
		Assert.Equal(2, a.FindHero(1).skill_1_level);
		Assert.Equal(8, a.skillPoint);
	}

	[Fact]
	public void SkillUpgradeWithoutPointsLeadsToTheStore()
	{
		// With one skill point the popup shows the buy button in place of the upgrade button.
		Given("SkillBuy", x => { x.level = 5; x.skillPoint = 1; });
		Open("1");
		Tap("HeroSkillSlotInfo", "pressedSkillBtn", "0");
		SkillDetailPopup popup = Find<SkillDetailPopup>();
		Assert.False(popup.statBtn.gameObject.activeSelf);
		Assert.True(popup.buySkillPointBtn.gameObject.activeSelf);
		Tap("SkillDetailPopup", "pressedBuySkillPointBtn");
		Tap("BuySkillPointPopup", "pressedBuySkillPointBtn");

		Assert.True(RunUntil(() => Scene == "scStore"));
		Assert.Equal(StoreItemTypeSequence.SkillPoint, GlobalSingleton<GameData>.instance.SelectStoreTab);
	}

	[Fact]
	public void EquipAndUnequipAnItemBoughtInTheStore()
	{
		// The item comes from BuyEquipment instead of Given, so no restart is needed and the slot
		// depends on what was bought.
		NewPlayer("Equip");
		Account a = Account("Equip");
		Account.Item bought = BuyEquipment(a);
		long sword = bought.item_uid;
		int slot = bought.equipSlot;
		// a slot-5 charm fits the hero of its element: 82005 Aria (fire), 82006 Brin (water), 82007 Cael (wind)
		int hero = slot == 5 ? bought.item_index - 82004 : 1;
		ToHeroManager();
		Open(hero.ToString());
		Tap("EquipInfoWindow", "pressedTabBtn", slot.ToString());
		Press<EquipInfoWindow>(sword);
		Tap("EquipInfoWindow", "pressedItemEquipBtn");

		Assert.Equal(hero, a.FindItem(sword).equipHeroIdx);
		Assert.Equal(sword, MyHero(hero.ToString()).getEquipItem(slot).UseIdx);
		// The tab and equip calls take the slot counted from 1, the slot list from 0, so slot 5 is
		// element 4.
		Assert.Equal(sword, Find<HeroItemSlotInfo>().itemSlotList[slot - 1].GetComponentInChildren<HeroManagerItemSelectBtn>().UseIdx);

		// This time the equipped item is pressed in the hero's own slot panel before the release.
		Press<HeroItemSlotInfo>(sword);
		Tap("EquipInfoWindow", "pressedItemReleaseBtn");
		Assert.Equal(0, a.FindItem(sword).equipHeroIdx);
		Assert.Null(MyHero(hero.ToString()).getEquipItem(slot));
	}

	[Fact]
	public void SlotFiveItemOfAnotherElementIsRefused()
	{
		long charm = 0;
		Account a = Given("Element", x => charm = Give(x, 82006));
		Open("1");
		Tap("EquipInfoWindow", "pressedTabBtn", "5");
		Press<EquipInfoWindow>(charm);
		Tap("EquipInfoWindow", "pressedItemEquipBtn");

		// The water charm on fire hero Aria is refused with 2118 and stays unequipped on the
		// server.
		Refused(2118);
		Assert.Equal(0, a.FindItem(charm).equipHeroIdx);
	}

	[Fact]
	public void ItemLevelUpSpendsPotionsAndEquipment()
	{
		long sword = 0, potion = 0, charm = 0;
		Account a = Given("ItemLevel", x => { x.level = 5; sword = Give(x, 82001); potion = Give(x, 81001, 3); charm = Give(x, 82006); });
		Open("1");
		Tap("EquipInfoWindow", "pressedTabBtn", "1");
		Press<EquipInfoWindow>(sword);
		Tap("EquipInfoWindow", "pressedItemLevelUpBtn");
		Press<ItemInfoWindow>(potion);
		Press<ItemInfoWindow>(potion);
		// The item window's tab 0 is opened so the charm can be pressed there.
		Tap("ItemInfoWindow", "pressedTabBtn", "0");
		Press<ItemInfoWindow>(charm);
		Tap("HeroItemLevelUpWindow", "pressedItemLevelUpBtn");

		// 50 + 50 + 100 exp reach level 2 (equipItemLevelExp 200)
		Assert.Equal(2, a.FindItem(sword).level_cur);
		// 3 potions minus the 2 pressed leaves 1, and the whole charm is gone from the server.
		Assert.Equal(1, a.FindItem(potion).item_count);
		Assert.Null(a.FindItem(charm));
	}

	[Fact]
	public void EnchantWithStonesRaisesTheEnchantAndCostsCoins()
	{
		long sword = 0, stone = 0;
		Account a = Given("Enchant", x => { sword = Give(x, 82001); stone = Give(x, 81008, 2); x.coin = 150; });
		Open("1");
		Tap("EquipInfoWindow", "pressedTabBtn", "1");
		Press<EquipInfoWindow>(sword);
		Tap("EquipInfoWindow", "pressedItemEnchantBtn");
		Tap("HeroItemEnchantWindow", "pressedEnchantBtn");
		// With no stone chosen the enchant is refused with 2020.
		Refused(2020);

		// stone V: 100 %; the +1 fee of itemStrengthen is taken on this side only
		Press<ItemInfoWindow>(stone);
		Tap("HeroItemEnchantWindow", "pressedEnchantBtn");
		Assert.Equal(1, a.FindItem(sword).enchantNum);
		Assert.Equal(1, a.FindItem(stone).item_count);
		// Coins fall from 150 to 50, a fee of 100, and one of the two stones is spent.
		Assert.Equal(50, Player.Coin);

		// a success closes the enchant window; the player opens it again
		EngineHost.RunSeconds(3);
		Assert.Null(Find<HeroItemEnchantWindow>());
		Press<EquipInfoWindow>(sword);
		Tap("EquipInfoWindow", "pressedItemEnchantBtn");
		Press<ItemInfoWindow>(stone);
		Tap("HeroItemEnchantWindow", "pressedEnchantBtn");
		// The second attempt, with 50 coins left, is refused with 2021 and the remaining stone is
		// not spent.
		Refused(2021);
		Assert.Equal(1, a.FindItem(stone).item_count);
	}

	[Fact]
	public void SellEquipmentPaysTheTablesPrice()
	{
		long sword = 0, charm = 0;
		Given("ItemSell", x => { sword = Give(x, 82001); charm = Give(x, 82006); });
		Open("1");
		// Coins are read only after the detail opens, so just the sale's 200 is compared.
		int coin = Player.Coin;
		Tap("EquipInfoWindow", "pressedItemSellBtn");
		Press<ItemInfoWindow>(sword);
		Press<ItemInfoWindow>(charm);
		Assert.Equal("200", Find<HeroItemSellWindow>().price.text);
		Tap("HeroItemSellWindow", "pressedSellBtn");

		// the hero manager's sell window changes this side only, as written
		Assert.Equal(coin + 200, Player.Coin);
		Assert.Null(Player.getItem_equip(sword));
		Assert.Null(Player.getItem_equip(charm));
	}
}
