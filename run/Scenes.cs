// The scene table: what each scene of the game holds at its root, as the Unity editor's scenes would.
// Art and inspector references are left to the engine stand-in's blank placeholders.
using System;
using UnityEngine;

public static class Scenes
{
	public const string Version = "1.0.0";

	public static void Register()
	{
		EngineHost.RegisterScene("scLogo", () => { GameRoot(); Root("Logo", typeof(Logo)); Root("StoreIapManager", typeof(StoreIAPManager)); Windows(); });
		Scene("scLobby", typeof(Lobby), "PStore_root", "IapSample", "DeckWindow");
		Scene("scStore", typeof(Store), "IapSample");
		Scene("scHeroManager", typeof(HeroManager), "DeckWindow", "HeroDetail");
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
		EngineHost.RegisterScene("ToolDummy", () => { GameRoot(); Root("ToolDummy", typeof(ToolDummy)); Windows(); });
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
				else if (s == "DeckWindow") Root(s, typeof(DeckWindow));
				else if (s == "HeroDetail") HeroDetail(go);
				else Root(s);
			}
		});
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

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = Root(name, components);
		go.transform.SetParent(parent.transform, false);
		return go;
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
	}

	static void Windows()
	{
		Root("Canvas_window");
		Root("Reward_root");
	}

	static GameObject Root(string name, params Type[] components)
	{
		return new GameObject(name, components);
	}
}
