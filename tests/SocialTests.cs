// Inventory, mail, friends, achievements, quests and the mission screen, played from the lobby.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using GameServer;
using Xunit;

public class SocialTests
{
	static void Mail(Account a, long uid, string text, int index, int count)
	{
		a.mails.Add(new Account.Mail { uid = uid, text = text, reward_index = index, reward_count = count, regist_time = "2024-01-01 00:00:00" });
	}

	[Fact]
	public void InventoryListsConsumablesAndSellsThem()
	{
		string prefs = GameHost.NewPlayer("t6Ivy");
		Account a = GameHost.Account("t6Ivy");
		a.items.Add(new Account.Item { item_uid = 900001, item_index = 81001, item_count = 5 });
		a.items.Add(new Account.Item { item_uid = 900002, item_index = 82001, item_count = 1, level_cur = 1 });
		GameHost.Restart(prefs);
		int coin = GameHost.Player.Coin;

		GameHost.Tap("Lobby", "pressedInventoryBtn");
		Assert.True(GameHost.RunUntil(() => GameHost.Find<InventoryItemWindow>() != null));
		InventoryItemBtn[] cells = GameHost.Find<InventoryItemWindow>().contentNodeObj.GetComponentsInChildren<InventoryItemBtn>();
		Assert.Single(cells);
		Assert.Equal("Small EXP Potion", cells[0].ItemName);

		// the tab handler only logs: equipment and soul stones are never listed
		GameHost.Tap("InventoryItemWindow", "pressedTabBtn", "1");
		Assert.Single(GameHost.Find<InventoryItemWindow>().contentNodeObj.GetComponentsInChildren<InventoryItemBtn>());

		GameHost.Press(cells[0].GetComponent<Button>());
		Assert.True(GameHost.ScreenShows("Count : 5"));
		GameHost.Tap("InventoryItemInfo", "pressedSellBtn");
		GameHost.Tap("InventorySellPopup", "pressedSellBtn");

		Assert.Equal(coin + 5 * 10, GameHost.Player.Coin);
		Assert.Equal(0, GameHost.Player.getHaveConsumableItemCount());
		Assert.Empty(GameHost.Find<InventoryItemWindow>().contentNodeObj.GetComponentsInChildren<InventoryItemBtn>());
	}

	[Fact]
	public void MailListsLettersAndClaimsTheirRewards()
	{
		GameHost.NewPlayer("t6Mia");
		Account a = GameHost.Account("t6Mia");
		Mail(a, 1, "t6 coins", 80001, 500);
		Mail(a, 2, "t6 potions", 81001, 3);
		int coin = a.coin;

		GameHost.Tap("Lobby", "pressedMailBtn");
		Assert.True(GameHost.RunUntil(() => GameHost.All<MessageScrollElement>().Length == 2));
		Assert.Equal(2, GameHost.Net.MessageList.Count);
		Assert.True(GameHost.ScreenShows("t6 coins") && GameHost.ScreenShows("t6 potions"));

		GameHost.Press(GameHost.All<MessageScrollElement>().First(e => e.desc_text.text == "t6 coins").get_button);
		Assert.Equal(coin + 500, a.coin);
		Assert.Equal(coin + 500, GameHost.Player.Coin);
		Assert.NotNull(GameHost.Find<RewardWindow3>());
		Assert.Single(GameHost.All<MessageScrollElement>());
		Assert.False(GameHost.ScreenShows("t6 coins"));

		GameHost.Press(GameHost.All<MessageScrollElement>()[0].get_button);
		Assert.Equal(3, a.items.Single(i => i.item_index == 81001).item_count);
		Assert.Equal(3, GameHost.Player.getItem_ConsumableItems().Single(i => i.ItemIdx == "81001").HaveCount);
		Assert.Empty(a.mails);
		Assert.Empty(GameHost.Net.MessageList);
		Assert.Empty(GameHost.All<MessageScrollElement>());
	}

	static void Search(string nickname)
	{
		GameHost.Tap("FriendScene", "pressedBtn_friend_search");
		GameHost.Type("FriendSearch", "nickname_input", nickname);
		GameHost.Tap("FriendSearch", "pressedBtn_search");
	}

	[Fact]
	public void FriendsAreAskedFoundAcceptedRefusedAndDeleted()
	{
		string gusPrefs = GameHost.NewPlayer("t6Gus");
		GameHost.NewPlayer("t6Hal");
		GameHost.Tap("Lobby", "pressedFriendBtn");
		Search("t6Gus");
		GameHost.NewPlayer("t6Fay");
		GameHost.Tap("Lobby", "pressedFriendBtn");
		Search("t6Nobody");
		Assert.True(GameHost.ScreenShows("Player not found."));
		Search("t6Gus");
		Assert.True(GameHost.ScreenShows("Friend request sent."));
		Account gus = GameHost.Account("t6Gus"), hal = GameHost.Account("t6Hal"), fay = GameHost.Account("t6Fay");
		Assert.Equal(new[] { hal.uid, fay.uid }, gus.friend_reqs);

		// recommended: other accounts, not yet asked; a request goes to the one tapped
		GameHost.Tap("FriendScene", "pressedBtn_friend_recommend");
		Assert.True(GameHost.RunUntil(() => GameHost.All<FriendRecScrollElement>().Length > 0));
		Assert.DoesNotContain(GameHost.Net.FriendRecList, f => f.name == "t6Fay" || f.name == "t6Gus");
		string rec = GameHost.Net.FriendRecList[0].name;
		GameHost.Press(GameHost.All<FriendRecScrollElement>().First(e => e.name_text.text == rec).get_button);
		Assert.Contains(fay.uid, GameHost.Account(rec).friend_reqs);
		Assert.DoesNotContain(GameHost.Net.FriendRecList, f => f.name == rec);

		// Gus: the requests arrive by event 40; he accepts Fay and refuses Hal
		GameHost.Restart(gusPrefs);
		GameHost.Tap("Lobby", "pressedFriendBtn");
		Assert.True(GameHost.RunUntil(() => GameHost.Net.FriendReqList.Count == 2));
		Assert.True(GameHost.Find<FriendScene>().Alert_friend_req.activeSelf);
		GameHost.Tap("FriendScene", "pressedBtn_friend_req");
		Assert.True(GameHost.RunUntil(() => GameHost.All<FriendReqScrollElement>().Length == 2));
		GameHost.Press(GameHost.All<FriendReqScrollElement>().First(e => e.name_text.text == "t6Fay").accept_button);
		GameHost.Press(GameHost.All<FriendReqScrollElement>().First(e => e.name_text.text == "t6Hal").reject_button);
		Assert.Equal(new[] { fay.uid }, gus.friends);
		Assert.Equal(new[] { gus.uid }, fay.friends);
		Assert.Empty(gus.friend_reqs);
		Assert.Empty(hal.friends);
		Assert.Empty(GameHost.All<FriendReqScrollElement>());

		// the friend list (event 39) shows Fay; deleting her changes both accounts
		GameHost.Tap("FriendRequest", "pressedBtn_close");
		FriendCurScrollElement row = GameHost.All<FriendCurScrollElement>().Single();
		Assert.Equal("t6Fay", row.name_text.text);
		GameHost.Press(row.get_button);
		Assert.Empty(gus.friends);
		Assert.Empty(fay.friends);
		Assert.Empty(GameHost.Net.FriendCurList);
		Assert.Empty(GameHost.All<FriendCurScrollElement>());
	}

	static int SkillLevels(Account a)
	{
		return a.heroes.Sum(h => h.skill_1_level + h.skill_2_level);
	}

	[Fact]
	public void AchievementsRiseOnTheirTriggerAndAnEndedOneIsClaimed()
	{
		string prefs = GameHost.NewPlayer("t6Ace");
		Account a = GameHost.Account("t6Ace");
		// the start counts the heroes' skill levels
		Assert.Equal(SkillLevels(a), a.achieves.Single(x => x.index == 30001).value_cur);

		// a hero from the mail raises the total at the next start; hero opening has ended
		Mail(a, 1, "t6 hero", 7, 1);
		GameHost.Tap("Lobby", "pressedMailBtn");
		Assert.True(GameHost.RunUntil(() => GameHost.All<MessageScrollElement>().Length == 1));
		GameHost.Press(GameHost.All<MessageScrollElement>()[0].get_button);
		Assert.NotNull(a.FindHero(7));
		a.achieves.Single(x => x.index == 10004).value_cur = 1;
		int before = a.achieves.Single(x => x.index == 30001).value_cur;
		GameHost.Restart(prefs);
		Assert.Equal(before + 2, a.achieves.Single(x => x.index == 30001).value_cur);

		int cash = a.cashFree;
		GameHost.Tap("Lobby", "pressedAchievemantsBtn");
		Assert.True(GameHost.RunUntil(() => GameHost.All<AchieveScrollElement>().Length > 0));
		AchieveScrollElement level = GameHost.All<AchieveScrollElement>().Single(e => e.desc_text.text == "Reach the player level.");
		Assert.Equal("0/2", level.value_text.text);
		Assert.False(level.get_button.gameObject.activeSelf);
		AchieveScrollElement open = GameHost.All<AchieveScrollElement>().Single(e => e.desc_text.text == "Open a new hero.");
		Assert.Equal("1/1", open.value_text.text);

		GameHost.Press(open.get_button);
		Assert.Equal(cash + 10, a.cashFree);
		Assert.Equal(cash + 10, GameHost.Net.kPlayerInfo.cashFree);
		Assert.Equal(1, a.achieves.Single(x => x.index == 10004).reward_ok);
		Assert.Equal(1, GameHost.Net.AchieveList_find(10004).reward_ok);
		Assert.NotNull(GameHost.Find<RewardWindow3>());
		Assert.False(GameHost.ScreenShows("Open a new hero."));
	}

	[Fact]
	public void QuestDeckChangeMovesTheQuestOnAndMailsItsReward()
	{
		string prefs = GameHost.NewPlayer("t6Quin");
		Account a = GameHost.Account("t6Quin");
		// quests 1000-1001 done: a hero opened, the next quest asks for a deck change
		a.quest_cur = 1002;
		a.heroes.Add(new Account.Hero { heroIdx = 7, star = 2 });
		GameHost.Restart(prefs);

		// the new hero, tapped in the deck window's list, goes into the deck's free slot
		GameHost.Tap("Lobby", "pressedDeckBtn");
		GameHost.Press(GameHost.All<HeroScrollElement>()[0].buttonComponent);
		Assert.Equal(1003, a.quest_cur);
		Assert.Equal(1003, GameHost.Net.kPlayerInfo.quest_cur);
		Account.Mail m = a.mails.Single();
		Assert.Equal("Quest reward", m.text);
		Assert.Equal(80001, m.reward_index);
		Assert.Equal(500, m.reward_count);
		Assert.True(GameHost.ScreenShows("Check your reward in your mailbox."));

		GameHost.Tap("CWindowOk", "pressedOkBtn");
		Assert.True(GameHost.RunUntil(() => GameHost.Scene == "scLobby" && GameHost.Find<Lobby>() != null));

		// the same change again (the card out of its slot and back): not the current quest any more
		GameHost.Tap("Lobby", "pressedDeckBtn");
		EngineHost.RunSeconds(0.5f);
		GameHost.All<DeckHeroBtn>().Single(b => b.HeroIdx == a.DeckHero(1, 3).heroIdx.ToString()).pressedSelf();
		GameHost.Press(GameHost.All<HeroScrollElement>()[0].buttonComponent);
		Assert.NotNull(a.DeckHero(1, 3));
		Assert.Equal(1003, a.quest_cur);
		Assert.Single(a.mails);
		Assert.Null(GameHost.Find<CWindowOk>());

		GameHost.Tap("Lobby", "pressedMailBtn");
		Assert.True(GameHost.RunUntil(() => GameHost.ScreenShows("Quest reward")));
	}

	[Fact]
	public void MissionScreenSwitchesItsTabs()
	{
		GameHost.NewPlayer("t6Max");
		GameHost.Tap("Lobby", "pressedMissionBtn");
		Assert.True(GameHost.RunUntil(() => GameHost.Find<MissionWindow>() != null));
		Assert.Equal(0, GameHost.Find<MissionWindow>().SelectType);
		GameHost.Tap("MissionWindow", "pressedTabBtn", "1");
		Assert.Equal(1, GameHost.Find<MissionWindow>().SelectType);
		GameHost.Tap("MissionScene", "pressedBackBtn");
		Assert.True(GameHost.RunUntil(() => GameHost.Scene == "scLobby"));
	}
}
