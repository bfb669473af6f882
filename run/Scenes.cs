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
				else Root(s);
			}
			if (main == typeof(WorldMap)) WorldMapPages(go);
			if (main == typeof(ResultScene)) ResultWindows(go.GetComponent<ResultScene>());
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

	static GameObject Root(string name, params Type[] components)
	{
		return new GameObject(name, components);
	}
}
