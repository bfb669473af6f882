using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests
{
	static void OpenStore() { GameHost.Enter("pressedStoreBtn", "scStore"); }

	// The pay button of a tab's slot, as the player presses it.
	static void Pay(int tab, int slot)
	{
		GameHost.Tap("StoreWindow", "pressedTabBtn", tab.ToString());
		GameHost.Tap("StoreWindow", "pressedPayBtn", "storeItemSlot_" + slot);
		EngineHost.RunSeconds(1);
	}

	[Fact]
	public void StoreItemsAreBoughtWithCoinCashOrForFree()
	{
		GameHost.NewPlayer("t4Sam");
		GameServer.Account a = GameHost.Account("t4Sam");
		OpenStore();
		int coin = a.coin, cash = a.cashFree, stones = a.soulstone;

		Pay(1, 1);	// Coin Pouch: 5000 coins for 50 gems
		Assert.True(GameHost.ScreenShows("Coin Pouch") && GameHost.ScreenShows("Free Coins"));
		Assert.Equal(cash - 50, a.cashFree);
		Assert.Equal(coin + 5000, a.coin);
		Assert.Equal(coin + 5000, GameHost.Player.Coin);
		Assert.Equal("5000", GameHost.Find<RewardWindow>().rewardWidget.coin.label.text);
		Assert.True(GameHost.ScreenShows((coin + 5000).ToString("#,##0")));

		Pay(5, 0);	// Soul Stones: 10 for 1000 coins
		Assert.Equal(coin + 4000, a.coin);
		Assert.Equal(stones + 10, a.soulstone);

		Pay(1, 0);	// Free Coins: 500, then not again before the reset time
		Assert.Equal(coin + 4500, a.coin);
		Assert.True(a.storeCoinResetTime > DateTime.UtcNow.Ticks);
		Pay(1, 0);
		Assert.True(GameHost.ScreenShows(CGameTable.Instance.Get_text(2096)));
		Assert.Equal(coin + 4500, a.coin);
	}

	[Fact]
	public void StoreRefusesWhatThePlayerCannotPay()
	{
		string prefs = GameHost.NewPlayer("t4Tom");
		GameServer.Account a = GameHost.Account("t4Tom");
		a.coin = a.cashFree = 10;
		GameHost.Restart(prefs);
		OpenStore();

		Pay(5, 0);
		Assert.True(GameHost.ScreenShows("Not enough coins."));
		Pay(1, 1);
		Assert.True(GameHost.ScreenShows("Not enough gems."));
		Assert.Equal(10, a.coin);
		Assert.Equal(10, a.cashFree);
	}

	[Fact]
	public void PackageIsCheckedPaidForAndGivenOnce()
	{
		GameHost.NewPlayer("t4Pia");
		GameServer.Account a = GameHost.Account("t4Pia");
		GameHost.Find<CGame>().sMarket = "onestore";	// the ONE store build: packages are paid there
		GameHost.Tap("Lobby", "pressedPakageStoreBtn");
		EngineHost.RunSeconds(1);
		Assert.Equal(100, GameHost.Find<PStore>().kPStoreScrollList.selected);
		Assert.True(GameHost.ScreenShows("Starter Pack"));
		int cash = a.cashFree, coin = a.coin;

		GameHost.Tap("PStore", "onClick_buy_button");
		EngineHost.RunSeconds(3);
		Assert.True(GameHost.ScreenShows("unpaid"));
		Assert.Contains(Program.Server.Log, l => l.StartsWith("t4Pia:store_r:"));
		Assert.Equal(cash, a.cashFree);

		try
		{
			OneStore.OneStoreBilling.PaidForTests = true;
			GameHost.Tap("PStore", "onClick_buy_button");
			Assert.True(GameHost.RunUntil(() => GameHost.Find<RewardWindow3>() != null, 5));
		}
		finally { OneStore.OneStoreBilling.PaidForTests = false; }
		Assert.Equal(cash + 100, a.cashFree);
		Assert.Equal(coin + 10000, a.coin);
		Assert.Equal(5, a.items.Single(i => i.item_index == 81004).item_count);
		Assert.Contains(Program.Server.Log, l => l.StartsWith("t4Pia:store_r:") && l.EndsWith("_complete"));

		EngineHost.RunSeconds(3);
		GameHost.Tap("PStore", "onClick_buy_button");	// the starter pack's limit is one
		EngineHost.RunSeconds(1);
		Assert.True(GameHost.ScreenShows(CGameTable.Instance.Get_text(2128)));
		Assert.Equal(cash + 100, a.cashFree);
	}

	// The store starts no in-app purchase: a real-money item only says so, even when the store would pay.
	[Fact]
	public void GemPackForRealMoneyIsNotSoldInTheStore()
	{
		GameHost.NewPlayer("t4Gus");
		OpenStore();
		int cash = GameHost.Account("t4Gus").cashFree;
		try
		{
			UnityEngine.Purchasing.StandardPurchasingModule.PaidForTests = true;
			Pay(2, 0);
		}
		finally { UnityEngine.Purchasing.StandardPurchasingModule.PaidForTests = false; }
		Assert.True(GameHost.ScreenShows(CGameTable.Instance.Get_text(2041)));
		Assert.Equal(cash, GameHost.Account("t4Gus").cashFree);
	}

	[Fact]
	public void HeroIsUnlockedWithSoulStones()
	{
		string prefs = GameHost.NewPlayer("t4Ida");
		GameServer.Account a = GameHost.Account("t4Ida");
		OpenStore();
		Assert.NotEmpty(a.storeHeroList);
		string idx = a.storeHeroList.Split(';')[0];
		Hero hero = new Hero();
		hero.initHero(idx, 1, 1);
		Assert.True(GameHost.ScreenShows(hero.HeroName));
		int stones = a.soulstone, need = GlobalSingleton<GameData>.instance.needSoulStoneForOpen(hero.Star);

		GameHost.Tap("StoreHeroPanel", "openHero");
		EngineHost.RunSeconds(5);
		Assert.Null(a.FindHero(int.Parse(idx)));
		EngineHost.PressMouseButton();	// the player touches the effect's screen
		Assert.True(GameHost.RunUntil(() => GameHost.Player.isHaveHero(idx), 5));
		Assert.NotNull(a.FindHero(int.Parse(idx)));
		Assert.Equal(stones - need, a.soulstone);
		Assert.DoesNotContain(idx + ";", a.storeHeroList);

		a.soulstone = 0;
		GameHost.Restart(prefs);
		OpenStore();
		GameHost.Tap("StoreHeroPanel", "openHero");
		Assert.True(GameHost.ScreenShows(CGameTable.Instance.Get_text(2017)));
		Assert.Equal(1 + 4, a.heroes.Count);
	}

	[Fact]
	public void HeroListIsRefreshedFreeOnceThenForCash()
	{
		GameHost.NewPlayer("t4Rex");
		GameServer.Account a = GameHost.Account("t4Rex");
		OpenStore();
		a.storeHeroList = string.Empty;
		int cash = a.cashFree;

		GameHost.Tap("StoreHeroPanel", "pressedRefresh");
		Assert.True(a.storeHeroResetTime > DateTime.UtcNow.Ticks);
		Assert.NotEmpty(a.storeHeroList);
		Assert.Equal(cash, a.cashFree);

		a.storeHeroList = string.Empty;
		EngineHost.RunSeconds(1);
		GameHost.Tap("StoreHeroPanel", "pressedRefresh");
		Assert.Equal("50", GameHost.Find<StoreRefreshHeroListPopup>().cashCount.text);
		EngineHost.RunSeconds(1);
		GameHost.Tap("StoreHeroPanel", "pressedRefreshConfirm");
		Assert.Equal(cash - 50, a.cashFree);
		Assert.NotEmpty(a.storeHeroList);
		Assert.Contains("t4Rex:log:hero:change:0:0", Program.Server.Log);
	}

	[Fact]
	public void GuideTipShowsTheStoreTip()
	{
		GameHost.NewPlayer("t4Uma");
		OpenStore();
		GameHost.Tap("Store", "pressedGuideTipBtn");
		EngineHost.RunSeconds(1);
		Assert.Equal(1, GameHost.Find<GuideTip>().kGuideScrollList.selected);
		Assert.True(GameHost.ScreenShows("Store guide") && GameHost.ScreenShows("Raid guide"));
		Assert.Equal("mark", GameHost.Find<GuideTip>().tip_image.sprite.name);
	}
}
