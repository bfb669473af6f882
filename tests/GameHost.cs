// Starts the game as a player does: the scenes registered as run/ does, the server stand-in
// listening, a fresh PlayerPrefs folder; then frames, taps and the screen's texts.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class GameHost
{
	public static string NewFolder()
	{
		string d = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(d);
		return d;
	}

	// Boots the engine in a PlayerPrefs folder (a new one unless given) and loads the scene.
	public static string Start(string prefs = null, string scene = "scLogo")
	{
		prefs = prefs ?? NewFolder();
		Program.Boot(prefs, null);
		if (scene != null) EngineHost.LoadScene(scene);
		return prefs;
	}

	// A new player from the first start to the lobby: terms, nickname, login, Start button.
	public static string NewPlayer(string nickname)
	{
		string prefs = Start();
		Assert.True(RunUntil(() => Find<CWindowTerm2>() != null));
		Tap("CWindowTerm2", "pressedOkBtn");
		Assert.True(RunUntil(() => Find<CWindowNickname>() != null));
		Type("CWindowNickname", "m_input", nickname);
		Tap("CWindowNickname", "pressedOkBtn");
		ToLobby();
		return prefs;
	}

	// From the logo screen's Start button to the lobby, once the account is loaded.
	public static void ToLobby()
	{
		EngineHost.RunSeconds(0.5f);	// a player taps no sooner than the game's 0.3 s tap guard allows
		Assert.True(RunUntil(() => Find<Logo>() != null && Find<Logo>().startBtnObj.activeSelf));
		Tap("Logo", "pressedStartBtn");
		Assert.True(RunUntil(() => Scene == "scLobby" && Find<Lobby>() != null));
		EngineHost.RunSeconds(1);
	}

	// The same player starts the game again (what the server changed arrives with the login).
	public static void Restart(string prefs)
	{
		Start(prefs);
		ToLobby();
	}

	// A lobby button to its scene, and time for the scene to start.
	public static void Enter(string button, string scene)
	{
		Tap("Lobby", button);
		Assert.True(RunUntil(() => Scene == scene));
		EngineHost.RunSeconds(1);
	}

	// The store's "One random equipment" bought with the pay button, then back to the lobby: the account's new item.
	public static GameServer.Account.Item BuyEquipment(GameServer.Account a)
	{
		int count = a.items.Count;
		Enter("pressedStoreBtn", "scStore");
		Tap("StoreWindow", "pressedTabBtn", ((int)StoreItemTypeSequence.Equipment).ToString());
		Press(Find<StoreItemSlot>().payBtn);
		Assert.True(RunUntil(() => a.items.Count == count + 1 && Player.getItem_equip(a.items[count].item_uid) != null));
		Tap("Store", "pressedBackBtn");
		Assert.True(RunUntil(() => Scene == "scLobby" && Find<Lobby>() != null));
		EngineHost.RunSeconds(1);
		return a.items[count];
	}

	public static CPlayer Player { get { return GlobalSingleton<GameData>.instance.PlayerData; } }

	// The player as the server's replies fill it.
	public static MyPlayer Net { get { return CGame.Instance.GetPlayer(); } }

	public static string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

	// The server stand-in's account of that nickname.
	public static GameServer.Account Account(string nickname)
	{
		return Program.Server.FindAccount(nickname);
	}

	public static bool RunUntil(Func<bool> done, float seconds = 60f)
	{
		return EngineHost.RunUntil(done, (int)(seconds * 60));
	}

	// A player's tap: after the game's 0.3 s tap guard (CGame.TimeDelay_is), then time for what it starts.
	public static void Tap(string component, string method, string argument = null)
	{
		EngineHost.RunSeconds(0.4f);
		Program.Tap(component, method, argument);
		EngineHost.RunSeconds(0.5f);
	}

	// A player's press on a button, timed as a tap.
	public static void Press(Button b)
	{
		EngineHost.RunSeconds(0.4f);
		b.onClick.Invoke();
		EngineHost.RunSeconds(0.5f);
	}

	public static Battle BattleStarted()
	{
		Assert.True(RunUntil(() => Scene == "scBattle" && Find<BattleHeroSlot>() != null));
		return Find<Battle>();
	}

	// The auto-battle toggle on: the battles play themselves out to the result scene.
	public static void AutoBattleToResult()
	{
		BattleStarted().autoToggleBtn.isOn = true;
		Assert.True(RunUntil(() => Scene == "scResult" && Find<ResultScene>() != null, 600));
		EngineHost.RunSeconds(0.5f);
	}

	public static void Type(string component, string field, string text)
	{
		Program.Type(component, field, text);
	}

	public static T Find<T>() where T : UnityEngine.Object
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	public static T[] All<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	}

	public static bool ScreenShows(string text)
	{
		return All<Text>().Any(t => t.text != null && t.text.Contains(text));
	}

	public static void Says(string text)
	{
		Assert.True(RunUntil(() => ScreenShows(text), 5));
	}
}
