// Inventory, mail, friends, achievements, quests and the mission screen, played from the lobby.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using GameServer;
using Xunit;
using static GameHost;

public class SocialTests
{
	/// <summary>
	/// Every test mail gets the same fixed regist_time; reward_index and reward_count are what
	/// claiming it gives.
	/// </summary>
	static void Mail(Account a, long uid, string text, int index, int count)
	{
		a.mails.Add(new Account.Mail { uid = uid, text = text, reward_index = index, reward_count = count, regist_time = "2024-01-01 00:00:00" });
	}

	static InventoryItemBtn[] Cells()
	{
		// Only cells under the inventory window's content node count, so an empty tab gives an
		// empty array.
		return Find<InventoryItemWindow>().contentNodeObj.GetComponentsInChildren<InventoryItemBtn>();
	}

	// A cell's sale through the info panel and the sell popup
	static void Sell(InventoryItemBtn cell)
	{
		// The cell's button opens the info panel, whose sell leads to the popup's confirming sell.
		Press(cell.GetComponent<Button>());
		Tap("InventoryItemInfo", "pressedSellBtn");
		Tap("InventorySellPopup", "pressedSellBtn");
	}

	[Fact]
	public void InventoryListsItemsByTabAndSellsThemOnTheServer()
	{
		string prefs = NewPlayer("Ivy");
		Account a = Account("Ivy");
		// Five potions with a fixed uid are written before the restart and an equipment item is
		// then bought, so the first tab shows two cells.
		a.items.Add(new Account.Item { item_uid = 900001, item_index = 81001, item_count = 5 });
		Restart(prefs);
		long bought = BuyEquipment(a).item_uid;

		Enter("pressedInventoryBtn", "scInventory");
		Assert.Equal(2, Cells().Length);
		Tap("InventoryItemWindow", "pressedTabBtn", ((int)InventoryTabSequence.Consumable).ToString());
		Assert.Equal("Small EXP Potion", Cells().Single().ItemName);
		int coin = a.coin;
		Sell(Cells()[0]);
		// The whole stack is sold: count 0 on the server and 5 × 10 = 50 coins more.
		Assert.True(RunUntil(() => a.FindItem(900001).item_count == 0 && a.coin == coin + 5 * 10));
		Assert.Empty(Cells());

		Tap("InventoryItemWindow", "pressedTabBtn", ((int)InventoryTabSequence.Equip).ToString());
		InventoryItemBtn sword = Cells().Single();
		Assert.Equal(bought, sword.UseIdx);
		Sell(sword);
		// The equipment's price is the cell's own ItemPrice, added to the 50 already earned.
		Assert.True(RunUntil(() => a.FindItem(bought) == null && a.coin == coin + 50 + sword.ItemPrice));
		Assert.Empty(Cells());

		// what was sold stays sold on the next start
		Restart(prefs);
		// After a restart nothing sold comes back, and the client's coins match the server's.
		Assert.Empty(Player.getItem_Equips());
		Assert.Equal(0, Player.getHaveConsumableItemCount());
		Assert.Equal(a.coin, Player.Coin);
	}

	[Fact]
	public void MailListsLettersAndClaimsTheirRewards()
	{
		NewPlayer("Mia");
		Account a = Account("Mia");
		Mail(a, 1, "t6 coins", 80001, 500);
		Mail(a, 2, "t6 potions", 81001, 3);
		int coin = a.coin;

		Tap("Lobby", "pressedMailBtn");
		// Both mails must be listed and held in Net.MessageList before any claim.
		Assert.True(RunUntil(() => All<MessageScrollElement>().Length == 2));
		Assert.Equal(2, Net.MessageList.Count);
		Assert.True(ScreenShows("t6 coins") && ScreenShows("t6 potions"));

		// A letter is claimed by pressing its button: the coins reach both sides, a reward window
		// opens and that letter leaves the list.
		Press(All<MessageScrollElement>().First(e => e.desc_text.text == "t6 coins").get_button);
		Assert.Equal(coin + 500, a.coin);
		Assert.Equal(coin + 500, Player.Coin);
		Assert.NotNull(Find<RewardWindow3>());
		Assert.Single(All<MessageScrollElement>());
		Assert.False(ScreenShows("t6 coins"));

		Press(All<MessageScrollElement>()[0].get_button);
		// The potions land as a new stack of 3 on both sides, and no mail is left anywhere.
		Assert.Equal(3, a.items.Single(i => i.item_index == 81001).item_count);
		Assert.Equal(3, Player.getItem_ConsumableItems().Single(i => i.ItemIdx == "81001").HaveCount);
		Assert.Empty(a.mails);
		Assert.Empty(Net.MessageList);
		Assert.Empty(All<MessageScrollElement>());
	}

	static void Search(string nickname)
	{
		// Opens the search window, types the nickname and searches; a found player is sent a
		// request.
		Tap("FriendScene", "pressedBtn_friend_search");
		Type("FriendSearch", "nickname_input", nickname);
		Tap("FriendSearch", "pressedBtn_search");
	}

	[Fact]
	public void FriendsAreAskedFoundAcceptedRefusedAndDeleted()
	{
		string gusPrefs = NewPlayer("Gus");
		// Hal, created second, asks Gus; then Fay, the running player, tries an unknown name
		// before asking Gus.
		NewPlayer("Hal");
		Tap("Lobby", "pressedFriendBtn");
		Search("Gus");
		NewPlayer("Fay");
		Tap("Lobby", "pressedFriendBtn");
		Search("Nobody");
		Assert.True(ScreenShows("Player not found."));
		Search("Gus");
		Assert.True(ScreenShows("Friend request sent."));
		Account gus = Account("Gus"), hal = Account("Hal"), fay = Account("Fay");
		// Gus's requests keep their order, Hal's first.
		Assert.Equal(new[] { hal.uid, fay.uid }, gus.friend_reqs);

		// recommended: other accounts, not yet asked; a request goes to the one tapped
		Tap("FriendScene", "pressedBtn_friend_recommend");
		Assert.True(RunUntil(() => All<FriendRecScrollElement>().Length > 0));
		// Neither Fay herself nor Gus, already asked, is recommended.
		Assert.DoesNotContain(Net.FriendRecList, f => f.name == "Fay" || f.name == "Gus");
		string rec = Net.FriendRecList[0].name;
		Press(All<FriendRecScrollElement>().First(e => e.name_text.text == rec).get_button);
		// The first recommended player gets Fay's request and leaves the recommended list.
		Assert.Contains(fay.uid, Account(rec).friend_reqs);
		Assert.DoesNotContain(Net.FriendRecList, f => f.name == rec);

		// Gus: the requests arrive by event 40; he accepts Fay and refuses Hal
		Restart(gusPrefs);
		Tap("Lobby", "pressedFriendBtn");
		// Both requests must arrive and the request alert must be on before the request list is
		// opened.
		Assert.True(RunUntil(() => Net.FriendReqList.Count == 2));
		Assert.True(Find<FriendScene>().Alert_friend_req.activeSelf);
		Tap("FriendScene", "pressedBtn_friend_req");
		Assert.True(RunUntil(() => All<FriendReqScrollElement>().Length == 2));
		Press(All<FriendReqScrollElement>().First(e => e.name_text.text == "Fay").accept_button);
		Press(All<FriendReqScrollElement>().First(e => e.name_text.text == "Hal").reject_button);
		// Acceptance adds each to the other's friends; the refusal leaves Hal with none and Gus
		// with no requests.
		Assert.Equal(new[] { fay.uid }, gus.friends);
		Assert.Equal(new[] { gus.uid }, fay.friends);
		Assert.Empty(gus.friend_reqs);
		Assert.Empty(hal.friends);
		Assert.Empty(All<FriendReqScrollElement>());

		// the friend list (event 39) shows Fay; deleting her changes both accounts
		Tap("FriendRequest", "pressedBtn_close");
		FriendCurScrollElement row = All<FriendCurScrollElement>().Single();
		Assert.Equal("Fay", row.name_text.text);
		// The row's button deletes the friend on both accounts and on the client.
		Press(row.get_button);
		Assert.Empty(gus.friends);
		Assert.Empty(fay.friends);
		Assert.Empty(Net.FriendCurList);
		Assert.Empty(All<FriendCurScrollElement>());
	}

	static int SkillLevels(Account a)
	{
		// Sums both skill levels over every hero on the account, the total achievement 30001 is
		// compared to.
		return a.heroes.Sum(h => h.skill_1_level + h.skill_2_level);
	}

	[Fact]
	public void AchievementsRiseOnTheirTriggerAndAnEndedOneIsClaimed()
	{
		string prefs = NewPlayer("Ace");
		Account a = Account("Ace");
		// the start counts the heroes' skill levels
		Assert.Equal(SkillLevels(a), a.achieves.Single(x => x.index == 30001).value_cur);

		// a hero from the mail raises the total at the next start; hero opening has ended
		Mail(a, 1, "t6 hero", 7, 1);
		// A mail with reward index 7 and count 1 gives hero 7 when claimed.
		Tap("Lobby", "pressedMailBtn");
		Assert.True(RunUntil(() => All<MessageScrollElement>().Length == 1));
		Press(All<MessageScrollElement>()[0].get_button);
		Assert.NotNull(a.FindHero(7));
		a.achieves.Single(x => x.index == 10004).value_cur = 1;
		int before = a.achieves.Single(x => x.index == 30001).value_cur;
		Restart(prefs);
		// The new hero adds 2 to the skill total at the restart.
		Assert.Equal(before + 2, a.achieves.Single(x => x.index == 30001).value_cur);

		int cash = a.cashFree;
		Tap("Lobby", "pressedAchievemantsBtn");
		Assert.True(RunUntil(() => All<AchieveScrollElement>().Length > 0));
		AchieveScrollElement level = All<AchieveScrollElement>().Single(e => e.desc_text.text == "Reach the player level.");
		// The level achievement reads 0/2 with its claim button hidden.
		Assert.Equal("0/2", level.value_text.text);
		Assert.False(level.get_button.gameObject.activeSelf);
		AchieveScrollElement open = All<AchieveScrollElement>().Single(e => e.desc_text.text == "Open a new hero.");
		Assert.Equal("1/1", open.value_text.text);

		// Claiming adds 10 free cash on both sides, marks reward_ok 1 and removes the row.
		Press(open.get_button);
		Assert.Equal(cash + 10, a.cashFree);
		Assert.Equal(cash + 10, Net.kPlayerInfo.cashFree);
		Assert.Equal(1, a.achieves.Single(x => x.index == 10004).reward_ok);
		Assert.Equal(1, Net.AchieveList_find(10004).reward_ok);
		Assert.NotNull(Find<RewardWindow3>());
		Assert.False(ScreenShows("Open a new hero."));
	}

	[Fact]
	public void QuestDeckChangeMovesTheQuestOnAndMailsItsReward()
	{
		string prefs = NewPlayer("Quin");
		Account a = Account("Quin");
		// quests 1000-1001 done: a hero opened, the next quest asks for a deck change
		a.quest_cur = 1002;
		// Hero 7 with star 2 gives the deck window a hero outside the deck.
		a.heroes.Add(new Account.Hero { heroIdx = 7, star = 2 });
		Restart(prefs);

		// the new hero, tapped in the deck window's list, goes into the deck's free slot
		Tap("Lobby", "pressedDeckBtn");
		// Pressing the first list row fills deck 1's free slot; that one change moves quest 1002
		// to 1003 on both sides and mails 500 of 80001.
		Press(All<HeroScrollElement>()[0].buttonComponent);
		Assert.Equal(1003, a.quest_cur);
		Assert.Equal(1003, Net.kPlayerInfo.quest_cur);
		Account.Mail m = a.mails.Single();
		Assert.Equal("Quest reward", m.text);
		Assert.Equal(80001, m.reward_index);
		Assert.Equal(500, m.reward_count);
		Assert.True(ScreenShows("Check your reward in your mailbox."));

		Tap("CWindowOk", "pressedOkBtn");
		Assert.True(RunUntil(() => Scene == "scLobby" && Find<Lobby>() != null));

		// the same change again (the card out of its slot and back): not the current quest any more
		Tap("Lobby", "pressedDeckBtn");
		EngineHost.RunSeconds(0.5f);
		// The hero in deck 1 slot 3 is taken out by its card, then the first list row is pressed
		// again, refilling the slot.
		All<DeckHeroBtn>().Single(b => b.HeroIdx == a.DeckHero(1, 3).heroIdx.ToString()).pressedSelf();
		Press(All<HeroScrollElement>()[0].buttonComponent);
		Assert.NotNull(a.DeckHero(1, 3));
		// The quest stays 1003, with no second mail and no message window.
		Assert.Equal(1003, a.quest_cur);
		Assert.Single(a.mails);
		Assert.Null(Find<CWindowOk>());

		Tap("Lobby", "pressedMailBtn");
		// The earlier quest reward is listed in the mailbox.
		Assert.True(RunUntil(() => ScreenShows("Quest reward")));
	}

	[Fact]
	public void MissionScreenOpensAndGoesBack()
	{
		NewPlayer("Leo");
		Tap("Lobby", "pressedMissionBtn");
		// Waits for the mission window before going back.
		Assert.True(RunUntil(() => Find<MissionWindow>() != null));
		Tap("MissionScene", "pressedBackBtn");
		Assert.True(RunUntil(() => Scene == "scLobby"));
	}
}
