/*
 * Drives the store screens the way a player would: it taps buttons, lets frames run, then compares
 * the server's account with the client's Player. Each test makes a fresh player with NewPlayer,
 * which leaves the client in the lobby. Some tests change the server account and then call Restart
 * with the saved prefs, so that the client loads the changed values. Most purchases go through
 * Pay. The package test turns on OneStoreBilling.PaidForTests and turns it off again in a finally
 * block, so later tests run with it off.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameHost;

public class StoreTests
{
	/// <summary>
	/// Every store test reaches scStore through this, starting from the lobby that NewPlayer or
	/// Restart leaves the client in.
	/// </summary>
	static void OpenStore() { Enter("pressedStoreBtn", "scStore"); }

	// The pay button of a tab's slot, as the player presses it.
	static void Pay(int tab, int slot)
	{
		// The tab must be chosen first, because slot numbers count within the tab that is showing.
		Tap("StoreWindow", "pressedTabBtn", tab.ToString());
		Tap("StoreWindow", "pressedPayBtn", "storeItemSlot_" + slot);
		// The pause gives the purchase time to reach the server and the reply time to update the
		// screen before the caller asserts.
		EngineHost.RunSeconds(1);
	}

	[Fact]
	public void StoreItemsAreBoughtWithCoinCashOrForFree()
	{
		NewPlayer("Zoe");
		GameServer.Account a = Account("Zoe");
		OpenStore();
		// The starting balances are read once here, so every later check is a difference from
		// them.
		int coin = a.coin, cash = a.cashFree, stones = a.soulstone;

		// Worked through: cashFree drops by 50 and coin rises by 5000 on both the server and the
		// client. The reward window shows 5000, and the lobby total is shown with group
		// separators.
		Pay(1, 1);	// Coin Pouch: 5000 coins for 50 gems
		Assert.True(ScreenShows("Coin Pouch") && ScreenShows("Free Coins"));
		Assert.Equal(cash - 50, a.cashFree);
		Assert.Equal(coin + 5000, a.coin);
		Assert.Equal(coin + 5000, Player.Coin);
		Assert.Equal("5000", Find<RewardWindow>().rewardWidget.coin.label.text);
		Assert.True(ScreenShows((coin + 5000).ToString("#,##0")));

		// After this, coin is the earlier coin + 5000 minus 1000, which is coin + 4000.
		Pay(5, 0);	// Soul Stones: 10 for 1000 coins
		Assert.Equal(coin + 4000, a.coin);
		Assert.Equal(stones + 10, a.soulstone);

		// Adding 500 gives coin + 4500. The second press comes before storeCoinResetTime, so it
		// shows text 2096 and coin does not move.
		Pay(1, 0);	// Free Coins: 500, then not again before the reset time
		Assert.Equal(coin + 4500, a.coin);
		Assert.True(a.storeCoinResetTime > DateTime.UtcNow.Ticks);
		Pay(1, 0);
		Assert.True(ScreenShows(CGameTable.Instance.Get_text(2096)));
		Assert.Equal(coin + 4500, a.coin);
	}

	[Fact]
	public void StoreRefusesWhatThePlayerCannotPay()
	{
		string prefs = NewPlayer("Tom");
		GameServer.Account a = Account("Tom");
		// Both balances are set before Restart so that the client loads them. Neither refused
		// purchase may change them.
		a.coin = a.cashFree = 10;
		Restart(prefs);
		OpenStore();

		Pay(5, 0);
		Assert.True(ScreenShows("Not enough coins."));
		Pay(1, 1);
		Assert.True(ScreenShows("Not enough gems."));
		Assert.Equal(10, a.coin);
		Assert.Equal(10, a.cashFree);
	}

	[Fact]
	public void PackageIsCheckedPaidForAndGivenOnce()
	{
		NewPlayer("Pia");
		GameServer.Account a = Account("Pia");
		// With this market set, the package buy goes through OneStore billing.
		Find<CGame>().sMarket = "onestore";	// the ONE store build: packages are paid there
		Tap("Lobby", "pressedPakageStoreBtn");
		EngineHost.RunSeconds(1);
		Assert.Equal(100, Find<PStore>().kPStoreScrollList.selected);
		Assert.True(ScreenShows("Starter Pack"));
		int cash = a.cashFree, coin = a.coin;

		// While billing does not report a payment, the server logs a store_r request, the screen
		// says unpaid, and no gems are given.
		Tap("PStore", "onClick_buy_button");
		EngineHost.RunSeconds(3);
		Assert.True(ScreenShows("unpaid"));
		Assert.Contains(Program.Server.Log, l => l.StartsWith("Pia:store_r:"));
		Assert.Equal(cash, a.cashFree);

		try
		{
			// This makes billing report a payment. The finally block turns it off even if the wait
			// fails.
			OneStore.OneStoreBilling.PaidForTests = true;
			Tap("PStore", "onClick_buy_button");
			Assert.True(RunUntil(() => Find<RewardWindow3>() != null, 5));
		}
		finally { OneStore.OneStoreBilling.PaidForTests = false; }
		// A paid Starter Pack adds 100 gems, 10000 coins and 5 of item 81004, and the server logs
		// the request as complete.
		Assert.Equal(cash + 100, a.cashFree);
		Assert.Equal(coin + 10000, a.coin);
		Assert.Equal(5, a.items.Single(i => i.item_index == 81004).item_count);
		Assert.Contains(Program.Server.Log, l => l.StartsWith("Pia:store_r:") && l.EndsWith("_complete"));

		EngineHost.RunSeconds(3);
		// A third press hits the pack's limit: text 2128 is shown and gems stay at cash + 100.
		Tap("PStore", "onClick_buy_button");	// the starter pack's limit is one
		EngineHost.RunSeconds(1);
		Assert.True(ScreenShows(CGameTable.Instance.Get_text(2128)));
		Assert.Equal(cash + 100, a.cashFree);
	}

	// The store starts no in-app purchase: a real-money item only says so.
	[Fact]
	public void GemPackForRealMoneyIsNotSoldInTheStore()
	{
		NewPlayer("Lou");
		OpenStore();
		int cash = Account("Lou").cashFree;
		// Tab 2, slot 0 is a real-money item. Pressing it shows text 2041 and leaves gems
		// unchanged.
		Pay(2, 0);
		Assert.True(ScreenShows(CGameTable.Instance.Get_text(2041)));
		Assert.Equal(cash, Account("Lou").cashFree);
	}

	[Fact]
	public void HeroIsUnlockedWithSoulStones()
	{
		string prefs = NewPlayer("Ida");
		GameServer.Account a = Account("Ida");
		OpenStore();
		Assert.NotEmpty(a.storeHeroList);
		string idx = a.storeHeroList.Split(';')[0];
		Hero hero = new Hero();
		// The Hero is built only to get the name shown on screen and the Star that sets the
		// soul-stone price.
		hero.initHero(idx, 1, 1);
		Assert.True(ScreenShows(hero.HeroName));
		int stones = a.soulstone, need = GlobalSingleton<GameData>.instance.needSoulStoneForOpen(hero.Star);

		Tap("StoreHeroPanel", "openHero");
		EngineHost.RunSeconds(5);
		// The unlock waits on the effect screen, so the account has no such hero until the mouse
		// press.
		Assert.Null(a.FindHero(int.Parse(idx)));
		EngineHost.PressMouseButton();	// the player touches the effect's screen
		Assert.True(RunUntil(() => Player.isHaveHero(idx), 5));
		Assert.NotNull(a.FindHero(int.Parse(idx)));
		Assert.Equal(stones - need, a.soulstone);
		Assert.DoesNotContain(idx, a.storeHeroList.Split(';'));

		// With no stones after Restart, openHero shows text 2017 and the account keeps 1 + 4
		// heroes.
		a.soulstone = 0;
		Restart(prefs);
		OpenStore();
		Tap("StoreHeroPanel", "openHero");
		Assert.True(ScreenShows(CGameTable.Instance.Get_text(2017)));
		Assert.Equal(1 + 4, a.heroes.Count);
	}

	[Fact]
	public void HeroListIsRefreshedFreeOnceThenForCash()
	{
		NewPlayer("Rex");
		GameServer.Account a = Account("Rex");
		OpenStore();
		// The list is emptied so the refresh can be seen to refill it. The first refresh is free
		// and sets a future reset time.
		a.storeHeroList = string.Empty;
		int cash = a.cashFree;

		Tap("StoreHeroPanel", "pressedRefresh");
		Assert.True(a.storeHeroResetTime > DateTime.UtcNow.Ticks);
		Assert.NotEmpty(a.storeHeroList);
		Assert.Equal(cash, a.cashFree);

		// A second refresh before the reset time goes through a popup priced at 50 gems.
		// Confirming it charges the 50 and logs a hero change.
		a.storeHeroList = string.Empty;
		EngineHost.RunSeconds(1);
		Tap("StoreHeroPanel", "pressedRefresh");
		Assert.Equal("50", Find<StoreRefreshHeroListPopup>().cashCount.text);
		EngineHost.RunSeconds(1);
		Tap("StoreHeroPanel", "pressedRefreshConfirm");
		Assert.Equal(cash - 50, a.cashFree);
		Assert.NotEmpty(a.storeHeroList);
		Assert.Contains("Rex:log:hero:change:0:0", Program.Server.Log);
	}

	[Fact]
	public void GuideTipShowsTheStoreTip()
	{
		NewPlayer("Uma");
		OpenStore();
		Tap("Store", "pressedGuideTipBtn");
		EngineHost.RunSeconds(1);
		// The guide opens on entry 1 of its list, and its image uses the sprite named mark.
		Assert.Equal(1, Find<GuideTip>().kGuideScrollList.selected);
		Assert.True(ScreenShows("Store guide") && ScreenShows("Raid guide"));
		Assert.Equal("mark", Find<GuideTip>().tip_image.sprite.name);
	}
}
