// The scene table: what each scene of the game holds at its root, as the Unity editor's scenes would.
// Art and inspector references are left to the engine stand-in's blank placeholders.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public const string Version = "1.0.0";

	public static void Register()
	{
		EngineHost.RegisterScene("scLogo", () => { GameRoot(); Root("Logo", typeof(Logo)); Root("StoreIapManager", typeof(StoreIAPManager)); Windows(); });
		Scene("scLobby", typeof(Lobby), "PStore_root", "IapSample", "DeckWindow");
		Scene("scStore", typeof(Store), "IapSample");
		Scene("scHeroManager", typeof(HeroManager), "DeckWindow");
		Scene("scInventory", typeof(InventoryScene));
		Scene("scLetter", typeof(LetterScene));
		Scene("scFriend", typeof(FriendScene));
		Scene("scAchievements", typeof(AchievementScene));
		Scene("scMission", typeof(MissionScene));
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
				if (s == "IapSample") Root(s, typeof(IapSample));
				else if (s == "DeckWindow") DeckWindowRoot(go.GetComponent(main));
				else Root(s);
			}
			if (main == typeof(Lobby)) LobbyPopups(go.GetComponent<Lobby>());
			if (main == typeof(WorldMap)) WorldMapPages(go);
			if (main == typeof(ResultScene)) ResultWindows(go.GetComponent<ResultScene>());
			if (main == typeof(DarkArea)) DarkAreaWindows(go.GetComponent<DarkArea>());
			if (main == typeof(Tower)) TowerPanels(go.GetComponent<Tower>());
			if (main == typeof(Raid)) RaidPanels(go.GetComponent<Raid>());
		});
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
		map.scrollMap.contentFrameObj = Child("content", map.scrollMap.transform);
		for (int r = 1; r <= 7; r++)
		{
			GameObject page = Child("region_" + r, map.scrollMap.contentFrameObj.transform, typeof(Region), typeof(UnityEngine.UI.Image));
			GameObject subs = page.GetComponent<Region>().subRegionsObj = Child("subRegions", page.transform);
			for (int s = 1; s <= 10; s++) Child("subRegion_" + s, subs.transform, typeof(SubRegion));
		}
	}

	// The result's windows, closed until ResultScene opens the one for the outcome; its deck window is the scene's.
	static void ResultWindows(ResultScene result)
	{
		result.winResultWindowObj = Child("ResultWindowWin", result.transform, typeof(ResultWindowWin));
		result.defeatResultWindowObj = Child("ResultWindowDefeat", result.transform, typeof(ResultWindowDefeat));
		result.raidResultWindowObj = Child("ResultRaid", result.transform, typeof(ResultRaid));
		foreach (GameObject w in new[] { result.winResultWindowObj, result.defeatResultWindowObj, result.raidResultWindowObj }) w.SetActive(false);
		result.deckWindowObj = GameObject.Find("DeckWindow");
	}

	// The dark area's day list and the ready window it opens, one window as the scene wires it.
	static void DarkAreaWindows(DarkArea area)
	{
		area.selectDungeonWindow = Child("SelectDungeonWindow", area.transform, typeof(SelectDungeonWindow)).GetComponent<SelectDungeonWindow>();
		area.readyDungeonWindow = Child("ReadyDungeonWindow", area.transform, typeof(ReadyDungeonWindow)).GetComponent<ReadyDungeonWindow>();
		area.selectDungeonWindow.readyDungeonWindow = area.readyDungeonWindow;
	}

	// The tower's panels: the tower choice open (its five tower slots), the floor panel with its detail window,
	// the rank panel with its list and the store closed.
	static void TowerPanels(Tower tower)
	{
		tower.kTowerSelect = Child("TowerSelect", tower.transform, typeof(TowerSelect)).GetComponent<TowerSelect>();
		tower.kTowerSelect.boss_slot_1 = Child("boss_slot_1", tower.kTowerSelect.transform);
		foreach (int m in new[] { 10001, 20001, 30001, 40001, 50001 })
			Child("slot_" + m, tower.kTowerSelect.boss_slot_1.transform, typeof(TowerSlot)).GetComponent<TowerSlot>().mission_index = m;
		tower.kTowerMain = Child("TowerMain", tower.transform, typeof(TowerMain)).GetComponent<TowerMain>();
		tower.kTowerMain.kTowerDetail = Child("TowerDetail", tower.kTowerMain.transform, typeof(TowerDetail)).GetComponent<TowerDetail>();
		tower.kTowerRank = Child("TowerRank", tower.transform, typeof(TowerRank)).GetComponent<TowerRank>();
		tower.kTowerRank.kRankScroll = Child("RankScrollList", tower.kTowerRank.transform, typeof(RankScrollList)).GetComponent<RankScrollList>();
		tower.kTowerStore = Child("TowerStore", tower.transform, typeof(TowerStore)).GetComponent<TowerStore>();
		foreach (Component c in new Component[] { tower.kTowerMain, tower.kTowerRank, tower.kTowerStore }) c.gameObject.SetActive(false);
	}

	// The raid's boss slots on its two tabs (normal 10001-10005, hard 20001-20005) and the friend window with its
	// list (Raid.Start closes the window).
	static void RaidPanels(Raid raid)
	{
		raid.boss_slot_1 = Child("boss_slot_1", raid.transform);
		raid.boss_slot_2 = Child("boss_slot_2", raid.transform);
		for (int m = 1; m <= 5; m++)
		{
			Child("slot_1000" + m, raid.boss_slot_1.transform, typeof(RaidBossSlot)).GetComponent<RaidBossSlot>().mission_index = 10000 + m;
			Child("slot_2000" + m, raid.boss_slot_2.transform, typeof(RaidBossSlot)).GetComponent<RaidBossSlot>().mission_index = 20000 + m;
		}
		raid.kRaidFriend = Child("RaidFriend", raid.transform, typeof(RaidFriend)).GetComponent<RaidFriend>();
		raid.kRaidFriend.kRaidFriendScrollList = Child("RaidFriendScrollList", raid.kRaidFriend.transform, typeof(RaidFriendScrollList)).GetComponent<RaidFriendScrollList>();
	}

	static GameObject Child(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.SetParent(parent, false);
		return go;
	}

	// The object that CGame, MyServer and CGameTable share; it stays across scene loads.
	static void GameRoot()
	{
		GameObject go = Root("CGame", typeof(CGame), typeof(MyServer), typeof(CGameTable));
		go.GetComponent<CGame>().sVersion_client = Version;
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
