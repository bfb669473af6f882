// The scene table: what each scene of the game holds at its root, as the Unity editor's scenes would.
// Art and inspector references are left to the engine stand-in's blank placeholders.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public const string Version = "1.0.0";
	public static string Market;	// the build's market (CGame.sMarket), as its scene sets it; null keeps CGame's own

	public static void Register()
	{
		EngineHost.RegisterScene("scLogo", () => { GameRoot(); Root("Logo", typeof(Logo)); Root("StoreIapManager", typeof(StoreIAPManager)); Windows(); });
		Scene("scLobby", typeof(Lobby), "PStore_root", "IapSample", "DeckWindow", "Guider");
		Scene("scStore", typeof(Store), "IapSample");
		Scene("scHeroManager", typeof(HeroManager), "DeckWindow");
		Scene("scInventory", typeof(InventoryScene), "InventoryWindow", "InventoryItemWindow", "InventoryItemInfo");
		Scene("scLetter", typeof(LetterScene), "MessageScrollList");
		Scene("scFriend", typeof(FriendScene), "FriendCurScrollList", "FriendReqScrollList", "FriendRecScrollList");
		Scene("scAchievements", typeof(AchievementScene), "AchieveScrollList");
		Scene("scMission", typeof(MissionScene), "MissionWindow");
		Scene("scWorldMap", typeof(WorldMap), "DeckWindow");
		Scene("scSearch", typeof(Search));
		Scene("scStory", typeof(StoryScene));
		Scene("scBattle", typeof(Battle));
		Scene("scResult", typeof(ResultScene), "DeckWindow");
		Scene("scDungeon", typeof(Dungeon), "DeckWindow");
		Scene("scDarkArea", typeof(DarkArea), "DeckWindow");
		Scene("scTower", typeof(Tower), "DeckWindow");
		Scene("scRaid", typeof(Raid), "DeckWindow");
		Scene("scPvp", typeof(PvpMain), "Player1Node", "Player2Node");
		Scene("scArena", typeof(Arena), "DeckWindow");
		Scene("scRuinedBuildings", typeof(RuinedBuildings), "DeckWindow");
		Scene("scFallenHero", typeof(FallenHero), "DeckWindow");
		Scene("scExplorer", typeof(Explorer));
		// The admin tool and the load-test client are scenes of their own, holding the game objects too.
		EngineHost.RegisterScene("Tool", () => { GameRoot(); Root("Tool", typeof(Tool)); Windows(); });
		EngineHost.RegisterScene("ToolDummy", () => { GameRoot(); Root("ToolDummy", typeof(ToolDummy)); Root("ChattingScrollList", typeof(ChattingScrollList)); Windows(); });
		// The test scene: a sprite whose shader TestClass swaps, and TestScene's mouse handlers.
		EngineHost.RegisterScene("TestScene", () => { Root("TestScene", typeof(TestScene)); Root("TestClass", typeof(SpriteRenderer), typeof(TestClass)); });
	}

	static void Scene(string name, Type main, params string[] extra)
	{
		EngineHost.RegisterScene(name, () =>
		{
			GameObject go = Root(main == typeof(Tower) ? "SceneTower" : main == typeof(Raid) ? "SceneRaid" : main.Name, main);
			Root("topBar", typeof(TopBar));
			Root("CQuest", typeof(CQuest));
			Windows();
			foreach (string s in extra)
			{
				if (s == "DeckWindow") DeckWindowRoot(go.GetComponent(main));
				else if (main.Assembly.GetType(s) != null) Root(s, main.Assembly.GetType(s));
				else Root(s);
			}
			if (main == typeof(HeroManager)) HeroDetail(go);
			if (main == typeof(Lobby)) LobbyPopups(go.GetComponent<Lobby>());
			if (main == typeof(WorldMap)) WorldMapPages(go);
			if (main == typeof(ResultScene)) ResultWindows(go.GetComponent<ResultScene>());
			if (main == typeof(PvpMain)) PvpPanels(go.GetComponent<PvpMain>());
			if (main == typeof(DarkArea)) DarkAreaWindows(go.GetComponent<DarkArea>());
			if (main == typeof(Tower)) TowerPanels(go.GetComponent<Tower>());
			if (main == typeof(Raid)) RaidPanels(go.GetComponent<Raid>());
		});
	}

	// The rank panel with its list, the duel panel and its buff shop, closed; the shop's start button names the
	// same duel panel.
	static void PvpPanels(PvpMain main)
	{
		main.kPvpInit = Child<PvpInit>(main);
		PvpRank rank = main.kPvpInit.kPvpRank = Child<PvpRank>(main.kPvpInit);
		rank.kRankScroll = Child<RankScrollList>(rank);
		rank.gameObject.SetActive(false);
		PvpBattle battle = main.kPvpBattle = Child<PvpBattle>(main);
		battle.kPvpShop = Child<PvpShop>(battle);
		battle.kPvpShop.kPvpBattle = battle;
		battle.kPvpShop.gameObject.SetActive(false);
		battle.gameObject.SetActive(false);
	}

	// The world map's pages under the ScrollMap (seven regions of ten stages, each a Region of SubRegions) and the
	// stage detail window, wired as the scene wires them.
	static void WorldMapPages(GameObject go)
	{
		WorldMap map = go.GetComponent<WorldMap>();
		map.scrollMap = Root("ScrollMap", typeof(ScrollMap)).GetComponent<ScrollMap>();
		map.detailWindow = Root("DetailWindow", typeof(DetailWindow)).GetComponent<DetailWindow>();
		map.scrollMap.detailWindow = map.detailWindow.gameObject;
		map.detailWindow.worldMapObj = go;
		map.scrollMap.contentFrameObj = Child(map.scrollMap.gameObject, "content");
		for (int r = 1; r <= 7; r++)
		{
			GameObject page = Child(map.scrollMap.contentFrameObj.gameObject, "region_" + r, typeof(Region), typeof(Image));
			GameObject subs = page.GetComponent<Region>().subRegionsObj = Child(page, "subRegions");
			for (int s = 1; s <= 10; s++) Child(subs, "subRegion_" + s, typeof(SubRegion));
		}
	}

	// The result's windows, closed until ResultScene opens the one for the outcome.
	static void ResultWindows(ResultScene result)
	{
		result.winResultWindowObj = Child(result.gameObject, "ResultWindowWin", typeof(ResultWindowWin));
		result.defeatResultWindowObj = Child(result.gameObject, "ResultWindowDefeat", typeof(ResultWindowDefeat));
		result.raidResultWindowObj = Child(result.gameObject, "ResultRaid", typeof(ResultRaid));
		foreach (GameObject w in new[] { result.winResultWindowObj, result.defeatResultWindowObj, result.raidResultWindowObj }) w.SetActive(false);
	}

	// The dark area's day list and the ready window it opens, one window as the scene wires it.
	static void DarkAreaWindows(DarkArea area)
	{
		area.selectDungeonWindow = Child<SelectDungeonWindow>(area);
		area.readyDungeonWindow = Child<ReadyDungeonWindow>(area);
		area.selectDungeonWindow.readyDungeonWindow = area.readyDungeonWindow;
	}

	// The tower's panels: the tower choice open (its five tower slots), the floor panel with its detail window,
	// the rank panel with its list and the store closed.
	static void TowerPanels(Tower tower)
	{
		tower.kTowerSelect = Child<TowerSelect>(tower);
		tower.kTowerSelect.boss_slot_1 = Child(tower.kTowerSelect.gameObject, "boss_slot_1");
		foreach (int m in new[] { 10001, 20001, 30001, 40001, 50001 })
			Child(tower.kTowerSelect.boss_slot_1.gameObject, "slot_" + m, typeof(TowerSlot)).GetComponent<TowerSlot>().mission_index = m;
		tower.kTowerMain = Child<TowerMain>(tower);
		tower.kTowerMain.kTowerDetail = Child<TowerDetail>(tower.kTowerMain);
		tower.kTowerRank = Child<TowerRank>(tower);
		tower.kTowerRank.kRankScroll = Child<RankScrollList>(tower.kTowerRank);
		tower.kTowerStore = Child<TowerStore>(tower);
		foreach (Component c in new Component[] { tower.kTowerMain, tower.kTowerRank, tower.kTowerStore }) c.gameObject.SetActive(false);
	}

	// The raid's boss slots on its two tabs (normal 10001-10005, hard 20001-20005) and the friend window with its
	// list (Raid.Start closes the window).
	static void RaidPanels(Raid raid)
	{
		raid.boss_slot_1 = Child(raid.gameObject, "boss_slot_1");
		raid.boss_slot_2 = Child(raid.gameObject, "boss_slot_2");
		for (int m = 1; m <= 5; m++)
		{
			Child(raid.boss_slot_1.gameObject, "slot_1000" + m, typeof(RaidBossSlot)).GetComponent<RaidBossSlot>().mission_index = 10000 + m;
			Child(raid.boss_slot_2.gameObject, "slot_2000" + m, typeof(RaidBossSlot)).GetComponent<RaidBossSlot>().mission_index = 20000 + m;
		}
		raid.kRaidFriend = Child<RaidFriend>(raid);
		raid.kRaidFriend.kRaidFriendScrollList = Child<RaidFriendScrollList>(raid.kRaidFriend);
	}

	// scHeroManager's list and detail view: the left windows in LeftSideType order, the right ones in RightSideType
	// order, one popup node in HeroManagerPopupType order, grids with room for their items, the references between them.
	static void HeroDetail(GameObject m)
	{
		GameObject d = Child(m, "heroDetailObj", typeof(HeroDetailWindow)), popup = Child(m, "popupWindow", typeof(BasePopup));
		GameObject view = Child(d, "heroView", typeof(HeroViewWindow), typeof(HeroBaseInfo), typeof(HeroSkillPointInfo), typeof(HeroAttributeInfo), typeof(HeroItemSlotInfo), typeof(HeroSkillSlotInfo));
		GameObject[] left = { view, Child(d, "itemLevelUp", typeof(HeroItemLevelUpWindow)), Child(d, "itemEnchant", typeof(HeroItemEnchantWindow)), Child(d, "heroLevelUp", typeof(HeroLevelUpWindow)), Child(d, "itemSell", typeof(HeroItemSellWindow)) };
		GameObject[] right = { Child(d, "equipInfo", typeof(EquipInfoWindow)), Child(d, "itemInfo", typeof(ItemInfoWindow)) };
		HeroManager hm = m.GetComponent<HeroManager>();
		hm.heroDetailObj = d;
		hm.heroList = Child(m, "heroList", typeof(HeroList)).GetComponent<HeroList>();
		hm.heroList.heroList = Grid(hm.heroList.gameObject);
		HeroDetailWindow w = d.GetComponent<HeroDetailWindow>();
		w.heroManagerObj = m;
		w.leftWindows = left;
		w.rightWindows = right;
		EquipInfoWindow equip = right[0].GetComponent<EquipInfoWindow>();
		equip.heroViewObj = view;
		equip.grid = Grid(right[0]);
		ItemInfoWindow info = right[1].GetComponent<ItemInfoWindow>();
		info.heroDetailWindowObj = d;
		info.heroItemLevelUpWindowObj = left[1];
		info.heroItemEnchantWindowObj = left[2];
		info.heroLevelUpWindowObj = left[3];
		info.itemSellWindowObj = left[4];
		info.grid = Grid(right[1]);
		left[1].GetComponent<HeroItemLevelUpWindow>().itemInfoWindowObj = right[1];
		left[1].GetComponent<HeroItemLevelUpWindow>().materialItemGridObj = Slots(left[1]);
		left[2].GetComponent<HeroItemEnchantWindow>().itemInfoWindowObj = right[1];
		left[3].GetComponent<HeroLevelUpWindow>().itemInfoWindowObj = right[1];
		left[3].GetComponent<HeroLevelUpWindow>().materialItemGridObj = Slots(left[3]);
		left[4].GetComponent<HeroItemSellWindow>().heroDetailWindowObj = d;
		left[4].GetComponent<HeroItemSellWindow>().grid = Grid(left[4]);
		GameObject item = Child(popup, "itemDetail", typeof(ItemDetailPopup));
		item.GetComponent<ItemDetailPopup>().heroDetailObj = d;
		item.GetComponent<ItemDetailPopup>().itemInfoWindowObj = right[1];
		popup.GetComponent<BasePopup>().popupList = new[] { Child(popup, "skillDetail", typeof(SkillDetailPopup)), item,
			Child(popup, "buySkillPoint", typeof(BuySkillPointPopup)), Child(popup, "notice"), Child(popup, "sell", typeof(SellPopup)) };
	}

	// A material grid of six empty slots
	static GameObject Slots(GameObject parent)
	{
		GameObject go = Child(parent, "materialItemGridObj");
		for (int i = 0; i < 6; i++) Child(go, "slot" + i);
		return go;
	}

	static SmartGrid Grid(GameObject parent)
	{
		GameObject go = Child(parent, "grid", typeof(SmartGrid));
		((RectTransform)go.transform).sizeDelta = new Vector2(600, 600);
		return go.GetComponent<SmartGrid>();
	}

	// The object that CGame, MyServer and CGameTable share; it stays across scene loads.
	static void GameRoot()
	{
		GameObject go = Root("CGame", typeof(CGame), typeof(MyServer), typeof(CGameTable));
		go.GetComponent<CGame>().sVersion_client = Version;
		if (Market != null) go.GetComponent<CGame>().sMarket = Market;
	}

	static void Windows()
	{
		Root("Canvas_window");
		Root("Reward_root");
	}

	// The deck window, closed: 4 slots, the preset toggles of decks 1-3 and the hero list; the scene
	// script's deckWindowObj names it.
	static void DeckWindowRoot(Component main)
	{
		GameObject go = Root("DeckWindow", typeof(DeckWindow));
		DeckWindow w = go.GetComponent<DeckWindow>();
		w.slotGridObj = Child(go, "slotGrid");
		for (int i = 0; i < 4; i++) Child(w.slotGridObj, "slot" + i, typeof(DeckSlot));
		w.presetGrid = Child(go, "presetGrid", typeof(GridLayoutGroup)).GetComponent<GridLayoutGroup>();
		for (int i = 1; i <= 3; i++) Child(w.presetGrid.gameObject, "deck" + i, typeof(Toggle));
		w.kHeroScrollList = Child(go, "heroList", typeof(HeroScrollList)).GetComponent<HeroScrollList>();
		main.GetType().GetField("deckWindowObj")?.SetValue(main, go);
		go.SetActive(false);
	}

	// The lobby's popup panels, closed, in LobbyPopupSequence order; the calendar holds its 28 day cells.
	static void LobbyPopups(Lobby lobby)
	{
		BasePopup popup = Child(lobby.gameObject, "popupNode", typeof(BasePopup)).GetComponent<BasePopup>();
		Type[] panels = { typeof(PlayerInfoPopup), typeof(ChangePlayerIconPopup), typeof(RectTransform), typeof(AttendanceRewardWindow), typeof(NicknamePopup) };
		popup.popupList = new GameObject[panels.Length];
		for (int i = 0; i < panels.Length; i++)
		{
			popup.popupList[i] = Child(popup.gameObject, ((LobbyPopupSequence)i).ToString(), panels[i]);
			popup.popupList[i].SetActive(false);
		}
		popup.popupList[0].GetComponent<PlayerInfoPopup>().popupNode = popup;
		popup.popupList[1].GetComponent<ChangePlayerIconPopup>().popupNode = popup;
		AttendanceRewardWindow calendar = popup.popupList[3].GetComponent<AttendanceRewardWindow>();
		calendar.popupNode = popup;
		calendar.grid_obj = Child(calendar.gameObject, "grid");
		for (int i = 1; i <= 28; i++) Child(calendar.grid_obj, "day" + i, typeof(AttendanceRewardBtn));
		lobby.popupNode = popup;
	}

	// A child named after its component T
	static T Child<T>(Component parent) where T : Component
	{
		return Child(parent.gameObject, typeof(T).Name, typeof(T)).GetComponent<T>();
	}

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = Root(name, components);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	static GameObject Root(string name, params Type[] components)
	{
		return new GameObject(name, components);
	}
}
