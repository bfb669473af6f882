/*
 * Runs a loop that drives repeated dummy requests against the game server and logs its progress
 * into an on-screen chat list. Start sizes the window, binds the chat list and launches GameStart.
 * GameStart loads tables, waits for the game and server to report ready, then connects to the
 * master server and the game server in turn. GameStart2 then copies the server-side player into
 * GameData and sets bInit. From then on, Update starts DummyStart whenever none is running, so a
 * fresh request cycle begins as soon as the previous one clears bPlaying.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.UI;
using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;





public class ToolDummy : MonoBehaviour
{
    public ChattingScrollList kChattingScrollList;

    public GameObject kChatting_content;
    public MyPlayer kPlayer;


    /// <summary>
    /// Set only at the end of GameStart2 and cleared by onClick_close; Update starts cycles only
    /// while it is true.
    /// </summary>
    bool bInit = false;
    /// <summary>
    /// True while a DummyStart cycle is running, so that Update never overlaps two cycles.
    /// </summary>
    bool bPlaying = false;
    /// <summary>
    /// The scroll list receives this same list in Start, and Chatting_AddMessage appends every
    /// message to it.
    /// </summary>
    public List<ChattingInfo> kChattingList = new List<ChattingInfo>();


    // Use this for initialization
    void Start()
    {
        // Fixed 640x360 windowed resolution.
        Screen.SetResolution(640, 360, false);

        kChattingScrollList.Setup(EventCallback, kChattingList);
        StartCoroutine(GameStart());
    }

    private void EventCallback(long _uid, string _order)
    {
        print("EventCallback " + _uid);
    }

    IEnumerator GameStart()
    {
        yield return new WaitForEndOfFrame();

        CGameTable.Instance.InitTableData();
        CGameTable.Instance.Load_TableInfo_itemsend();

        // Each WaitUntil polls its flag once per frame, and the coroutine waits for as long as a
        // flag stays false.
        yield return new WaitUntil(() => CGame.Instance.bGameInit == true);
        yield return new WaitUntil(() => MyServer.Instance.bServerInit == true);

        // Both modes are set on the server object before either connection is opened.
        MyServer.Instance.bToolMode = true;
        MyServer.Instance.bDummyMode = true;

        LoadingGirl.instance.printLoadingLabel("서버 접속 중...");
        MyServer.Instance.ConnectToMasterServer();
        // The game server connection starts only after the master server reports ok.
        yield return new WaitUntil(() => MyServer.Instance.bMasterServer_ok == true);

        MyServer.Instance.ConnectToGameServer();
        yield return new WaitUntil(() => MyServer.Instance.bGameServer_ok == true);


        print("--------------------> GOH Dummy Started");

        StartCoroutine(GameStart2());
    }

    IEnumerator GameStart2()
    {
        yield return new WaitForEndOfFrame();

        LoadingGirl.instance.printLoadingLabel("게임데이타 초기화 중...");
        // Game data is initialised only if nothing else has done so already.
        if (!GlobalSingleton<GameData>.instance.IsGameDataInit)
        {
            GlobalSingleton<GameData>.instance.initGameData();
        }

        CPlayer player = GlobalSingleton<GameData>.instance.PlayerData;

        // If GameData holds no player yet, a new CPlayer is built and then filled from the player
        // info received from the server.
        if (player == null)
            player = new CPlayer();

        player.initPlayerInfo(CGame.Instance.GetPlayer().kPlayerInfo);

        LoadingGirl.instance.printLoadingLabel("플레이어 정보 ...");
        GlobalSingleton<GameData>.instance.initPlayerData(player);
        Debug.Log("initPlayerData   nickname : " + player.NickName + "   puid: " + player.puid);
        List<HeroInfo> HeroList = CGame.Instance.GetPlayer().HeroList;
        foreach (HeroInfo item in HeroList)
        {
            // Heroes, decks and items are added to GameData.PlayerData only after initPlayerData
            // has run.
            GlobalSingleton<GameData>.instance.PlayerData.HeroAddFromServer(item);
        }

        List<DeckInfo> DeckList = CGame.Instance.GetPlayer().DeckList;
        foreach (DeckInfo item in DeckList)
        {
            GlobalSingleton<GameData>.instance.PlayerData.addHeroToDeck(item.deckType, item.deckSlot, item.heroIdx.ToString(), false);
        }

        List<ItemInfo> ItemList = CGame.Instance.GetPlayer().ItemList;
        foreach (ItemInfo item in ItemList)
        {
            GlobalSingleton<GameData>.instance.PlayerData.addItemFromServer(item);
        }

        List<MissionInfo> MissionList = CGame.Instance.GetPlayer().MissionList;
        foreach (MissionInfo item in MissionList)
        {
        }

        List<AchieveInfo> AchieveList = CGame.Instance.GetPlayer().AchieveList;
        foreach (AchieveInfo item in AchieveList)
        {
        }

        GlobalSingleton<GameData>.instance.PlayerData.Achieve_add_hero_skill();

        LoadingGirl.instance.hideLoadingGirl();

        kPlayer = CGame.Instance.GetPlayer();
        // bInit is set last, so Update cannot start a cycle until all player data above has been
        // copied.
        bInit = true;
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            // Pressing S resends the player's current coin, free-cash and paid-cash values
            // unchanged.
            MyServer.Instance.Rq_PlayerInfo_set_money(kPlayer.kPlayerInfo.coin, kPlayer.kPlayerInfo.cashFree, kPlayer.kPlayerInfo.cashPaid);
        }

        if (bInit && !bPlaying)
        {
            bPlaying = true;
            // bPlaying is cleared at the end of DummyStart, so the next frame after that starts
            // another cycle and the loop repeats until bInit is cleared.
            StartCoroutine(DummyStart());
        }
    }

    void Chatting_AddMessage(string _msg)
    {

        ChattingInfo kInfo = new ChattingInfo();
        kInfo.message = _msg;
        kChattingList.Add(kInfo);
        kChattingScrollList.AddItem(kInfo);

        // The scroll-position fix runs as a coroutine owned by the scroll list component, not by
        // this one.
        kChattingScrollList.StartCoroutine(Chatting_ContentReset());
    }
    IEnumerator Chatting_ContentReset()
    {
        // Waiting until the end of the frame lets the newly added item appear as a child of the
        // content before the children are counted.
        yield return new WaitForEndOfFrame();


        int count = 0;
        foreach (RectTransform rect in kChatting_content.transform)
            count++;

        if (count > 10)
        {
            // Beyond 10 children, each extra child raises the content by 60 units; for example, 13
            // children give an offset of (13 - 10) * 60 = 180.
            float _offset = (count - 10) * 60.0f;
            RectTransform rt = (RectTransform)kChatting_content.transform;

            Vector3 kPos = rt.localPosition;
            kPos.y = _offset;
            rt.localPosition = kPos;
        }
    }


    void onClick_close()
    {
        // Clearing bInit prevents Update from starting another cycle.
        bInit = false;

        Application.Quit();
    }




    /// <summary>
    /// Each cycle sends a fixed series of requests spaced by waits that add up to about 2 seconds:
    /// 0.1 s, four waits of 0.2 s, seven waits of 0.1 s, and two final waits of 0.2 s.
    /// </summary>
    IEnumerator DummyStart()
    {
        yield return new WaitForEndOfFrame();

        Chatting_AddMessage("Mission Start ....................................");
        MyServer.Instance.Rq_PlayerInfo_set(kPlayer.kPlayerInfo);

        yield return new WaitForSeconds(0.1f);

        Chatting_AddMessage("Search ...");


        MyServer.Instance.Rq_PlayerInfo_set_money(kPlayer.kPlayerInfo.coin, kPlayer.kPlayerInfo.cashFree, kPlayer.kPlayerInfo.cashPaid);

        yield return new WaitForSeconds(0.2f);
        MyServer.Instance.Rq_PlayerInfo_set_money(kPlayer.kPlayerInfo.coin, kPlayer.kPlayerInfo.cashFree, kPlayer.kPlayerInfo.cashPaid);

        yield return new WaitForSeconds(0.2f);
        MyServer.Instance.Rq_PlayerInfo_set_money(kPlayer.kPlayerInfo.coin, kPlayer.kPlayerInfo.cashFree, kPlayer.kPlayerInfo.cashPaid);

        yield return new WaitForSeconds(0.2f);
        MyServer.Instance.Rq_PlayerInfo_set_soulstone(kPlayer.kPlayerInfo.soulstone);

        yield return new WaitForSeconds(0.2f);

        Chatting_AddMessage("Battle ...");
        yield return new WaitForSeconds(0.1f);
        Chatting_AddMessage("Reward ...");
        // Both reward requests report back through the callbacks below, which post to the chat
        // list only when the result is ok.
        MyServer.Instance.Rq_MissionReward(101, "win", 3, Callback_Rq_MissionReward);
        yield return new WaitForSeconds(0.1f);
        MyServer.Instance.Rq_AchieveValueAdd(52001, 1, Callback_Rq_AchieveValueAdd);

        yield return new WaitForSeconds(0.1f);

        // Needs at least four entries in HeroList; with fewer, indexing throws and the cycle stops
        // before bPlaying is cleared.
        MyServer.Instance.Rq_HeroInfo_update(kPlayer.HeroList[0]);
        yield return new WaitForSeconds(0.1f);
        MyServer.Instance.Rq_HeroInfo_update(kPlayer.HeroList[1]);
        yield return new WaitForSeconds(0.1f);
        MyServer.Instance.Rq_HeroInfo_update(kPlayer.HeroList[2]);
        yield return new WaitForSeconds(0.1f);
        MyServer.Instance.Rq_HeroInfo_update(kPlayer.HeroList[3]);

        yield return new WaitForSeconds(0.1f);

        // Experience is added locally first, then the same amount of 10 is sent to the server.
        kPlayer.Exp_add(10);
        MyServer.Instance.Rq_PlayerInfo_set_value("exp_add", 10);
        yield return new WaitForSeconds(0.2f);


        Chatting_AddMessage("Tower Start ....................................");

        kPlayer.TowerPoint_add(1,0);
        kPlayer.TowerCoin_add(1, 0);

        // No callback is passed here, so a reply to this tower reward request is not applied
        // locally.
        MyServer.Instance.Rq_Tower_reward(kPlayer.kPlayerInfo.tower_cur, 1, 1, null);

        yield return new WaitForSeconds(0.2f);

        bPlaying = false;
    }

    public void Callback_Rq_MissionReward(Hashtable _data)
    {
        // Entry 0 of the reply carries the result string, and "ok" is the only value that is
        // logged to the chat.
        string result = (string)_data[0];

        Debug.Log("Callback_Rq_MissionReward : " + result);

        if (result == "ok")
        {
            Chatting_AddMessage("Callback_Rq_MissionReward");
        }
    }

    private void Callback_Rq_AchieveValueAdd(Hashtable _data)
    {
        string result = (string)_data[0];

        Debug.Log("Callback_Rq_AchieveValueAdd : " + result);

        if (result == "ok")
        {
            Chatting_AddMessage("Callback_Rq_AchieveValueAdd");
        }
    }
}
