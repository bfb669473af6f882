/*
 * Connects a Unity client to a Photon LoadBalancing master server and game server through a single
 * MyClient instance, and wraps the game's request and event protocol around it. Start builds the
 * client, picks server addresses from DatabaseServer and ServerType, and attaches OnServer and
 * OnEventCallback; Update then pumps the client once per frame. OnServer drives login: joining the
 * lobby calls Nickname_check, which leads to Rq_Login, whose success joins a room, and joining the
 * game calls Rq_PlayerInfo, whose success sets bGameServer_ok. Each Rq_ method packs its arguments
 * into a Photon Hashtable keyed by small integers and sends it with a numeric request code through
 * Rq_Packet, while pushed events are routed by byte code to OnEvent_ handlers that copy the
 * payload into the player models.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text;

using ExitGames.Client;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.LoadBalancing;


/// <summary>
/// rpc, event gui and management functionality as well as editor settings
/// </summary>
public class MyServer : MonoBehaviour
{
	/// <summary>
	/// Set to true only as the last step of Start, after localGame exists and both callbacks are
	/// attached, so other code can poll it before touching localGame.
	/// </summary>
	public bool bServerInit = false;

    /// <summary>
    /// When true, a successful login only sets bMasterServer_ok; the local DB save and the room
    /// join that normally follow are skipped.
    /// </summary>
    public bool bToolMode = false;
    /// <summary>
    /// When true, Nickname_check overwrites the nickname for the current ServerType with a
    /// generated "_dmmy_" name and empties the matching user id before deciding how to log in.
    /// </summary>
    public bool bDummyMode = false;

    /// <summary>
    /// Cleared by ConnectToMasterServer and GameReStart; the only place that sets it to true is
    /// Callback_Rq_Login, and only in tool mode.
    /// </summary>
    public bool bMasterServer_ok = false;
    /// <summary>
    /// Cleared by ConnectToGameServer and GameReStart; set to true only when Callback_Rq_PlayerInfo
    /// receives "ok".
    /// </summary>
    public bool bGameServer_ok = false;

    /// <summary>
    /// Start compares this with two literals, and only the first of them leads to address
    /// assignments; any other value assigns no addresses in Start.
    /// </summary>
    public string DatabaseServer = "VALSANEX001";
    /// <summary>
    /// Selects which of the three parallel nickname and user id fields ("Live", "Test", "Deve") are
    /// read and written throughout this class. With any other string every branch skips, so
    /// GetPlayerNickname and GetPlayerUserID return string.Empty, Nickname_is returns false, and
    /// Rq_Login leaves keys 1 and 2 unset.
    /// </summary>
    public string ServerType = "Deve";

    // 로컬 게임 클라이언트
    public ExitGames.Client.MyClient localGame { get; private set; } = null;
    // 백그라운드 클라이언트
	public static Dictionary<string, ExitGames.Client.MyClient> backgroundGames = new Dictionary<string, ExitGames.Client.MyClient>();

    // 원격 플레이어 
	public static Dictionary<string, MyPlayer> remotePlayers = null;

    // 서버 어드레스 세팅 
    public static string ServerAddress { get; set; } = null;
    /// <summary>
    /// Both values are overwritten with fixed strings in Start and again with the caller's
    /// arguments in StartGame.
    /// </summary>
    public static string AppId { get; set; } = null;
    public static string GameVersion { get; set; } = null;

    /// <summary>
    /// Cache for the Instance property; filled on the first successful lookup.
    /// </summary>
    private static MyServer s_instance = null;



    // Unity object instance
    public static MyServer Instance
    {
        // The scene is searched only while the cache is null, so after one success the same object
        // is returned without another search. If no MyServer exists, null is returned and the next
        // call searches again.
        get
        {
            if (s_instance == null)
            {
                // The as cast yields null rather than throwing when nothing is found.
                s_instance = FindObjectOfType(typeof(MyServer)) as MyServer;
            }
            return s_instance;
        }
    }


    /// <summary>
    /// Builds and configures the client but does not connect; ConnectToMasterServer or StartGame
    /// must be called afterwards to start the login chain.
    /// </summary>
    void Start()
	{
        // Unity run in background
        Application.runInBackground = true;

        // Keeps the device screen from dimming or sleeping while the client runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// singleton
		DontDestroyOnLoad(this);
		
        // These fixed values replace whatever the static properties held, and the client below is
        // created with them.
        AppId = "LoadBalancing";
        GameVersion = "1.0";


        // Addresses are assigned after construction, so they must be set on this instance before
        // any connect call uses them.
        localGame = new ExitGames.Client.MyClient(AppId, GameVersion);
        

        // Only this branch assigns addresses; inside it ServerType picks the master and game
        // server endpoints, and a ServerType outside the three literals assigns none.
        if (DatabaseServer == "VALSANEX001")
        {
            
            if (ServerType == "Deve")
            {
                
                // The development setup points the master and game servers at the local machine on
                // adjacent ports.
                localGame.MasterServerAddress = "127.0.0.1:4530";
                localGame.GameServerAddress_custom = "127.0.0.1:4531";


            }

            // Test and Live assign the same master and game endpoint pair, so only the nickname
            // and user id fields the rest of the class selects differ between them.
            if (ServerType == "Test")
            {
                localGame.MasterServerAddress = "203.0.113.10:54530";
                localGame.GameServerAddress_custom = "203.0.113.10:54531";
            }

            if (ServerType == "Live")
            {
                localGame.MasterServerAddress = "203.0.113.10:54530";
                localGame.GameServerAddress_custom = "203.0.113.10:54531";
            }

        }
        
        // test 서버 
        if (DatabaseServer == "HRGB002")
        {
        }

        // OnServer receives status messages keyed by a string at index 0; OnEventCallback receives
        // pushed events keyed by a byte code.
        localGame.OnServerCallback = OnServer;
        localGame.OnEventCallback = OnEventCallback;


		bServerInit = true;			
	}


    /// <summary>
    /// The disconnect is issued first, then the peer's background thread is stopped so it does not
    /// keep running after the application quits.
    /// </summary>
    private void OnApplicationQuit()
    {
        localGame.Disconnect();

        // stop pgoton thread 
        LoadBalancingPeer current = localGame.loadBalancingPeer;
        current.StopThread();
    }

 
    #region Unity_Functions
    
	/// <summary>
	/// Pumps localGame once per frame through UpdateLocal, then advances the stamina time point and
	/// copies its current value into the player info.
	/// </summary>
	void Update()
	{
		UpdateLocal();

        // Stamina work is skipped while kPlayer is null.
        if(localGame.kPlayer != null)
        {
            // TimePoint 
            localGame.kPlayer.kTP_stamina.TimePoint_update_client();
       
            // battleTicket is recomputed every frame from the stamina point that was just updated,
            // so it always mirrors the latest value rather than being stored independently.
            localGame.kPlayer.kPlayerInfo.battleTicket = localGame.kPlayer.kTP_stamina.Get_point_cur();
        }


        if (Input.GetKeyDown(KeyCode.T))
        {
        }

        if (Input.GetKeyDown(KeyCode.L))
        {
        }
    }
      

	#endregion

	#region Server_Fuctions

    /// <summary>
    /// The flag is cleared before ConnectCall so it reflects only this attempt; it becomes true
    /// again only through Callback_Rq_Login in tool mode.
    /// </summary>
    public void ConnectToMasterServer()
    {
        bMasterServer_ok = false;

        localGame.ConnectCall();
    }

    /// <summary>
    /// The flag is cleared before joining; Callback_Rq_PlayerInfo sets it once the player's
    /// detailed info has arrived after the JoinGame status.
    /// </summary>
    public void ConnectToGameServer()
    {
        bGameServer_ok = false;
        localGame.JoinOrCreateRoom();
    }


    /// <summary>
    /// 현재 사용 안함 
    /// </summary>
    /// <param name="serverAddress"></param>
    /// <param name="appId"></param>
    /// <param name="gameVersion"></param>
    public void StartGame(string serverAddress, string appId, string gameVersion)
	{
		// Stores the connection parameters in the static properties before building a new client
		// with them.
		ServerAddress = serverAddress;
        AppId = appId;
        GameVersion = gameVersion;

		// Both static dictionaries are replaced with new empty ones, so Move, DisconnectAllClients
		// and SwitchUseInterestGroups start with no background clients afterwards.
		backgroundGames = new Dictionary<string, ExitGames.Client.MyClient>();
		remotePlayers = new Dictionary<string, MyPlayer>();

        // A new client replaces the one built in Start; the join and leave handlers are attached
        // to this new instance.
        localGame = new ExitGames.Client.MyClient(appId, gameVersion);
        localGame.OnEventJoin = OnJoinedPlayer;
        localGame.OnEventLeave = OnLeavedPlayer;


		// if we didn't override the masterserver address, perhaps through the menu, then we character the once in the editor.
		if (!String.IsNullOrEmpty(serverAddress))
        {
			localGame.MasterServerAddress = serverAddress;
		}

        // Connects right away, unlike Start, which only prepares the client.
        localGame.ConnectCall();

     
    }



	#endregion

	void OnJoinedPlayer(MyPlayer particlePlayer)
	{
    }
	
	void OnLeavedPlayer(MyPlayer particlePlayer)
	{
	}

    /// <summary>
    /// Called every frame from Update; the null check skips pumping when no client has been built.
    /// </summary>
    public void UpdateLocal()
    {
        if (this.localGame != null)
        {
            this.localGame.UpdateLoop();
        }
    }

	/// <summary>
	/// Pumps every background client, but only while LocalPlayerJoined reports the local client is
	/// in a room.
	/// </summary>
	void Move()
	{
		if (this.LocalPlayerJoined())
        {
			// backgroundGames starts empty and is replaced in StartGame. Before that call this
			// loop, DisconnectAllClients and SwitchUseInterestGroups find no background clients.
			foreach (MyClient game in backgroundGames.Values)
            {
				game.UpdateLoop ();
			}
		}
	}

	/// <summary>
	/// All three conditions must hold: the client exists, its state is Joined, and it has a
	/// LocalRoom; the &amp;&amp; order means a null client stops the check before State is read.
	/// </summary>
	public bool LocalPlayerJoined()
	{
		return this.localGame != null && this.localGame.State == ClientState.Joined && this.localGame.LocalRoom != null;
	}

	public void AddClient()
	{
       
    }

	public void RemoveClient()
	{
        
    }

    /// <summary>
    /// Disconnects every background client and skips null entries; localGame itself is not
    /// disconnected here.
    /// </summary>
    public void DisconnectAllClients()
	{
		foreach (MyClient game in backgroundGames.Values)
        {
			if (game != null)
            {
				game.Disconnect();
			}
		}
	}
	
	/// <summary>
	/// Flips the local client's setting, then pushes the new value to every background client so
	/// they all end up matching it. Example: local false becomes true, and each background client
	/// is set to true whatever it had before.
	/// </summary>
	public void SwitchUseInterestGroups()
	{
		localGame.SetUseInterestGroups(!localGame.UseInterestGroups);
		foreach (MyClient game in backgroundGames.Values)
        {
			game.SetUseInterestGroups(localGame.UseInterestGroups);
		}
	}
	
	public void ChangeGridSize()
	{
	}
		


    




    #region Callback

    /// <summary>
    /// Photon 정보 전달 
    /// </summary>
    /// <param name="_data"></param>
    void OnServer(ExitGames.Client.Photon.Hashtable _data)
    {
        // Index 0 holds a status string and must be one, or the cast throws; strings other than
        // the three cases fall through with no action.
        switch ((string)_data[0])
        {
            // Joining the lobby starts the login chain: Nickname_check either logs in directly or
            // first obtains a nickname or a market id lookup.
            case "JoinLobby":
                {
                    print("OnServer------------- master server : " + localGame.MasterServerAddress);



                    // 닉네임을 체크한다. 
                    Nickname_check();
                  }
                break;


		    // Joining the game requests the player's detailed info; Callback_Rq_PlayerInfo then
		    // marks the game server as ready.
		    case "JoinGame":
			    {
                    print("OnServer------------- game server : " + localGame.GameServerAddress);
                    print("OnServer----GameServerAddress_org : " + localGame.GameServerAddress_org);

                    Rq_PlayerInfo();


                }
			    break;


            // Index 1 carries the message text. Answering "yes" restarts through GameReStart, "no"
            // quits the application, and any other answer does nothing.
            case "Disconnect":
                {
                    string msg = (string)_data[1];

                    CGame.Instance.Window_yesno("Notice : " + msg, CGameTable.Instance.Get_text(2001), (string rt) =>
                    {
                        if (rt == "yes")
                            GameReStart();

                        if (rt == "no")
                            Application.Quit();
                    });

                }
                break;


        }

    }

    /// <summary>
    /// Disconnects, clears both readiness flags and bGameFirst, then loads the "scLogo" scene;
    /// because this object survives scene loads, the same localGame instance is reused after the
    /// restart.
    /// </summary>
    public void GameReStart()
    {
        localGame.Disconnect();

        bMasterServer_ok = false;
        bGameServer_ok = false;
        

        CGame.Instance.bGameFirst = false;


        LoadingGirl.instance.changeScene("scLogo");
    }


    /// <summary>
    /// Sends request code 1 with two int values; the reply is handled by Callback_Rq_Test.
    /// </summary>
    public void Rq_Test()
	{
		Hashtable _data = new Hashtable();

		_data[0] = 0;
		_data[1] = 1;

		localGame.Rq_Packet(1, _data, Callback_Rq_Test);
	}

	public void Callback_Rq_Test(Hashtable _data)
	{
		// The reply is expected to carry a string result at key 0; a different type makes the cast
		// throw.
		string _result = (string)_data[0];

		print("Callback_Rq_Test : " + _result);
	}
	#endregion
	
	
	#region Photon_event
    /// <summary>
    /// Codes 30 through 41 each map to exactly one handler and any other code is ignored. These
    /// event codes are dispatched separately from the request codes passed to Rq_Packet, so the
    /// same number can appear in both.
    /// </summary>
    void OnEventCallback(byte _code, Hashtable _data)
    {
        switch (_code)
        {

		    // Server Notice
            case 30:
			    OnEvent_BroadCast_notice(_data);
			    break;


		    // PlayerInfo
		    case 31:
			    OnEvent_PlayerInfo_time(_data);
			    break;
		
		    case 32:
			    OnEvent_PlayerInfo_level(_data);
			    break;
			
		    case 33:
			    OnEvent_PlayerInfo_money(_data);
			    break;

            case 34:
                OnEvent_PlayerInfo_hero(_data);
			    break;

            case 35:
                OnEvent_PlayerInfo_item(_data);
			    break;
            
            case 36:
                OnEvent_PlayerInfo_shop(_data);
			    break;
            
            case 37:
                OnEvent_PlayerInfo_mission(_data);
			    break;

            case 38:
                OnEvent_PlayerInfo_message(_data);
			    break;

            case 39:
                OnEvent_PlayerInfo_friend_cur(_data);
			    break;                

            case 40:
                OnEvent_PlayerInfo_friend_req(_data);
			    break;

            case 41:
                OnEvent_ServerNotice(_data);
                break;


        }
    }



    /// <summary>
    /// Event Notice 
    /// </summary>
    /// <param name="data"></param>
    public void OnEvent_BroadCast_notice(Hashtable data)
    {
        // The notice text sits at key 1 and is shown in a notice window with no follow-up
        // callback.
        string _text = (string)data[1];

        // 메시지 출력
        print("OnEvent_BroadCast_notice " + _text);
        CGame.Instance.Window_notice(_text, null);
    }

	public void OnEvent_PlayerInfo_time(Hashtable data)
	{
		// Key 2 holds the current stamina as an int and key 3 the last-consumption time as a
		// string; any other boxed type makes the cast throw.
		string _stamina_day = (string)data[1];
		int _stamina_cur = (int)data[2];
        string _stamina_lastconsum = (string)data[3];
        // The time point is reinitialised with the constants 300 and 500 and the two server
        // values; Update then advances it every frame and copies its value into battleTicket.
        localGame.kPlayer.kTP_stamina.TimePoint_init_client(300, _stamina_cur, 500, _stamina_lastconsum);
    }

    public void OnEvent_PlayerInfo_level(Hashtable data)
    {
        // Level comes from key 1 and experience from key 2, both as boxed ints.
        localGame.kPlayer.kPlayerInfo.level = (int)data[1];
        localGame.kPlayer.kPlayerInfo.exp = (int)data[2];
    }

	public void OnEvent_PlayerInfo_money(Hashtable data)
	{
        // The event carries int values at keys 1 through 8; each cast throws InvalidCastException
        // if the boxed value is not an int. They are written into the network player's info and
        // then mirrored into GameData's local player so both models hold the same amounts.
        int iOrder = (int)data[1];
        int iValue = (int)data[2];
        
        int _coin = (int)data[3];


        // 네트워크 유저 정보 
        localGame.kPlayer.kPlayerInfo.coin = (int)data[1];
		// Keys 1 to 8 map in order to coin, free cash, paid cash, soulstone and then the dungeon,
		// tower, raid and pvp ticket counts.
		localGame.kPlayer.kPlayerInfo.cashFree = (int)data[2];
		localGame.kPlayer.kPlayerInfo.cashPaid = (int)data[3];
        localGame.kPlayer.kPlayerInfo.soulstone = (int)data[4];

        localGame.kPlayer.kPlayerInfo.ticket_dungeon = (int)data[5];
        localGame.kPlayer.kPlayerInfo.ticket_tower = (int)data[6];
        localGame.kPlayer.kPlayerInfo.ticket_raid = (int)data[7];
        localGame.kPlayer.kPlayerInfo.ticket_pvp = (int)data[8];

        //// 로컬 유저 정보 
        GlobalSingleton<GameData>.instance.PlayerData.kPlayer.kPlayerInfo.coin = localGame.kPlayer.kPlayerInfo.coin;
        // The local copy is filled from localGame's fields rather than from data, so it always
        // equals what was just stored on the network player.
        GlobalSingleton<GameData>.instance.PlayerData.kPlayer.kPlayerInfo.cashFree = localGame.kPlayer.kPlayerInfo.cashFree;
        GlobalSingleton<GameData>.instance.PlayerData.kPlayer.kPlayerInfo.cashPaid = localGame.kPlayer.kPlayerInfo.cashPaid;
        GlobalSingleton<GameData>.instance.PlayerData.kPlayer.kPlayerInfo.soulstone = localGame.kPlayer.kPlayerInfo.soulstone;

        GlobalSingleton<GameData>.instance.PlayerData.kPlayer.kPlayerInfo.ticket_dungeon = localGame.kPlayer.kPlayerInfo.ticket_dungeon;
        GlobalSingleton<GameData>.instance.PlayerData.kPlayer.kPlayerInfo.ticket_tower = localGame.kPlayer.kPlayerInfo.ticket_tower;
        GlobalSingleton<GameData>.instance.PlayerData.kPlayer.kPlayerInfo.ticket_raid = localGame.kPlayer.kPlayerInfo.ticket_raid;
        GlobalSingleton<GameData>.instance.PlayerData.kPlayer.kPlayerInfo.ticket_pvp = localGame.kPlayer.kPlayerInfo.ticket_pvp;

    }


    public void OnEvent_PlayerInfo_hero(Hashtable data)
    {
        // Key 1 holds the serialized hero list, which SetString_HeroList parses into the network
        // player.
        string sValue = (string)data[1];

        localGame.kPlayer.SetString_HeroList(sValue);


        // The list is then read from CGame.Instance.GetPlayer(). Heroes already present in
        // GameData, matched by heroIdx converted to a string, are skipped and the rest are added,
        // so this pass only adds heroes and never removes local ones missing from the server list.
        List<HeroInfo> kList = CGame.Instance.GetPlayer().HeroList;
        foreach (var heroInfo in kList)
        {
            // 이미 가지고 있는 영웅인지 본다. 
            if (GlobalSingleton<GameData>.instance.PlayerData.isHaveHero(heroInfo.heroIdx.ToString()))
            {
                continue;
            }

            // 로컬에 없는 영웅이라면 추가한다.
            GlobalSingleton<GameData>.instance.PlayerData.HeroAddFromServer(heroInfo);
        }

    }

    public void OnEvent_PlayerInfo_item(Hashtable data)
    {
        // Key 1 holds the serialized item list, which SetString_ItemList parses before the merge
        // below.
        string sValue = (string)data[1];

        localGame.kPlayer.SetString_ItemList(sValue);

        GlobalSingleton<GameData>.instance.PlayerData.EquipItem_clear();



        // Items with item_index below 82000 take the consumable path and all others the equipment
        // path; both look items up by item_uid. Example: index 81999 is treated as consumable,
        // 82000 as equipment.
        List<ItemInfo> kList = CGame.Instance.GetPlayer().ItemList;
        foreach (var itemInfo in kList)
        {
            if (itemInfo.item_index < 82000)
            {
                ConsumableItem kItem = GlobalSingleton<GameData>.instance.PlayerData.getItem_consumable(itemInfo.item_uid);
                // An unknown uid is added from the server data; a known one only has its count
                // overwritten, and only when it differs from the server count.
                if (kItem == null)
                {
                    GlobalSingleton<GameData>.instance.PlayerData.addItemFromServer(itemInfo);
                }
                else
                {
                    // 로컬의 머지에 카운트가 틀린경우라면 서버 카운트로 맞춘다. 
                    if (kItem.HaveCount != itemInfo.item_count)
                    {
                        kItem.HaveCount = itemInfo.item_count;
                    }
                }
            }
            else
            {
                // An unknown equipment uid is added; a known one has level, enchant, exp, slot and
                // equipped hero overwritten from the server values, so the server wins on every
                // one of these fields.
                EquipItem item = GlobalSingleton<GameData>.instance.PlayerData.getItem_equip(itemInfo.item_uid);
                if (item == null)
                {
                    GlobalSingleton<GameData>.instance.PlayerData.addItemFromServer(itemInfo);
                }
                else
                {
                    // Logs the server-side values before they overwrite the local item.
                    print("reset Item: " + itemInfo.item_index + " " + itemInfo.enchantNum + " " + itemInfo.equipSlot + " " + itemInfo.equipHeroIdx);
                    // 장착 영웅 정보 
                    item.Level = itemInfo.level_cur;
                    item.EnchantNum = itemInfo.enchantNum;
                    item.Exp = itemInfo.exp_cur;
                    item.SlotType = itemInfo.equipSlot;
                    item.EquipHeroIdx = itemInfo.equipHeroIdx;
                }
            }
        }
    }


    public void OnEvent_PlayerInfo_mission(Hashtable data)
    {
        // Key 1 holds the serialized mission list, stored on the network player as is.
        string sValue = (string)data[1];

        localGame.kPlayer.SetString_MissionList(sValue);

    }

    public void OnEvent_PlayerInfo_message(Hashtable data)
    {
        // Key 1 holds the serialized message list, stored on the network player as is.
        string sValue = (string)data[1];

        localGame.kPlayer.SetString_MessageList(sValue);
    }



    /// <summary>
    /// MyClient 에 FriendList를 저장 한다. 
    /// </summary>
    /// <param name="data"></param>
    public void OnEvent_PlayerInfo_friend_cur(Hashtable data)
    {
        // Key 1 holds the serialized current friend list.
        string sValue = (string)data[1];

        localGame.kPlayer.SetString_FriendCurList(sValue);
    }

    /// <summary>
    /// MyClient 에 FriendReqList를 저장 한다. 
    /// </summary>
    /// <param name="data"></param>
    public void OnEvent_PlayerInfo_friend_req(Hashtable data)
    {
        // Key 1 holds the serialized pending friend request list.
        string sValue = (string)data[1];

        localGame.kPlayer.SetString_FriendReqList(sValue);
    }



    public void OnEvent_PlayerInfo_shop(Hashtable data)
    {
        // The shop event is only logged; no player state changes.
        print("OnEvent_PlayerInfo_shop " + data.ToString());

    }


    /// <summary>
    /// Server notice 입력 
    /// </summary>
    /// <param name="_msg"></param>
    /// <param name="_callback"></param>
    public void Rq_ServerNotice(string _msg, MyClient.CallbackFunction _callback)
    {
        // Sends request code 80 with key 0 set to 0 and the notice text at key 1; the caller's
        // callback receives the reply.
        Hashtable _data = new Hashtable();
        _data[0] = 0;
        _data[1] = _msg;    // news

        localGame.Rq_Packet(80, _data, _callback);
    }

    public void OnEvent_ServerNotice(Hashtable data)
    {
        // This event is only logged, unlike code 30, which shows its text in a notice window.
        print("OnEvent_ServerNotice " + data.ToString());

    }



    /// <summary>
    /// 다른 유저 및 자신에게 메시지 전달 
    /// </summary>
    /// <param name="_msg"></param>
    /// <param name="_callback"></param>
    public void Rq_BroadCast_msg(string _msg, string _param, MyClient.CallbackFunction _callback)
    {
        // Sends request code 5 with the message at key 1 and the extra parameter at key 2.
        Hashtable _data = new Hashtable();
        _data[0] = 0;
        _data[1] = _msg;
        _data[2] = _param;

        localGame.Rq_Packet(5, _data, _callback);
    }

    
    /// <summary>
    /// Master Rq
    /// </summary>
    /// <param name="_msg"></param>
    /// <param name="_param"></param>
    public void Rq_MasterRequest(string _msg, string _param, MyClient.CallbackFunction _callback)
    {
        // Unlike most requests, this one leaves key 0 unset and sends only keys 1 and 2, under
        // request code 6.
        Hashtable _data = new Hashtable();
        _data[1] = _msg;
        _data[2] = _param;

        localGame.Rq_Packet(6, _data, _callback);
    }



    /// <summary>
    /// 닉네임 유무 체크 
    /// </summary>
    /// <param name="_name"></param>
    /// <param name="_callback"></param>
    public void Rq_PlayerNameCheck(string _name, MyClient.CallbackFunction _callback)
    {
        // Sends request code 12 with the name to check at key 1; the answer goes to the caller's
        // callback.
        Hashtable _data = new Hashtable();
        _data[0] = 0;
        _data[1] = _name;

        localGame.Rq_Packet(12, _data, _callback);
    }



    /// <summary>
    /// Decides how to log in: if a nickname for the current ServerType is stored it logs in at
    /// once; otherwise, on Live with a market id, it asks the server for the account by market id;
    /// in every other case it opens the nickname window and logs in after the user answers.
    /// </summary>
    public void Nickname_check()
    {
        Debug.Log("Nickname_check");


        // nickname check
        if (bDummyMode)
        {

            // The generated name is "_dmmy_" followed by the 16-character result of GetGuid.
            string sNickname = "_dmmy_" + CGameDef.GetGuid(16);


            if(ServerType == "Live")
                localGame.kPlayer.nickname = sNickname;

            if (ServerType == "Test")
                localGame.kPlayer.nickname_Test = sNickname;

            if (ServerType == "Deve")
                localGame.kPlayer.nickname_Deve = sNickname;



            // Emptying the user id makes the following Rq_Login send an empty id together with the
            // new dummy name.
            if (ServerType == "Live")
                localGame.kPlayer.user_id = string.Empty;

            if (ServerType == "Test")
                localGame.kPlayer.user_id_Test = string.Empty;

            if (ServerType == "Deve")
                localGame.kPlayer.user_id_Deve = string.Empty;
        }


        // Logs the nickname and user id pair for the active ServerType only.
        if (ServerType == "Live")
        {
            Debug.Log("nickname    " + localGame.kPlayer.nickname + "   " + localGame.kPlayer.user_id);
        }
        if (ServerType == "Test")
        {
            Debug.Log("nickname    " + localGame.kPlayer.nickname_Test + "   " + localGame.kPlayer.user_id_Test);
        }
        if (ServerType == "Deve")
        {
            Debug.Log("nickname    " + localGame.kPlayer.nickname_Deve + "   " + localGame.kPlayer.user_id_Deve);
        }



        // Nickname_is only checks the nickname, so a stored nickname with an empty user id still
        // goes straight to login.
        if (this.Nickname_is())
        {
            this.Rq_Login();
        }
        else
        {
            // The market id lookup is tried only when ServerType is "Live" and sMarket_id differs
            // from string.Empty; otherwise the nickname window path runs.
            if (ServerType == "Live" && CGame.Instance.sMarket_id != string.Empty)
            {
                Rq_PlayerMarketID(CGame.Instance.sMarket_id, Callback_Rq_PlayerMarketID);
            }
            else
            {

                // 클라이언트 닉네임을 생성 UDID 검색
                Nickname_make((string rt) =>
                {
                    // Login
                    this.Rq_Login();

                });
            }

        }
         
    }

    /// <summary>
    /// On "ok" the Live user id and nickname are taken from keys 1 and 2 and login follows; any
    /// other result falls back to the nickname window. It writes the Live fields whatever
    /// ServerType is, but Nickname_check only reaches it on Live.
    /// </summary>
    public void Callback_Rq_PlayerMarketID(Hashtable _data)
    {
        string result = (string)_data[0];
        print("Callback_Rq_PlayerMarketID : " + result);


        if (result == "ok")
        {

            localGame.kPlayer.user_id = (string)_data[1];
            localGame.kPlayer.nickname = (string)_data[2];


            // Login
            this.Rq_Login();
        }
        else
        {
            // 클라이언트 닉네임을 생성 UDID 검색
            Nickname_make((string rt) =>
            {
                // Login
                this.Rq_Login();

            });
        }


    }

    /// <summary>
    /// MarketID로 계정 정보 가져오기 요청
    /// </summary>
    /// <param name="_market_id"></param>
    /// <param name="_callback"></param>
    public void Rq_PlayerMarketID(string _market_id, MyClient.CallbackFunction _callback)
    {

        // Sends request code 13 with the market id at key 1.
        Hashtable _data = new Hashtable();

        _data[0] = 0;
        _data[1] = _market_id;

        localGame.Rq_Packet(13, _data, _callback);
    }




    /// <summary>
    /// 클라이언트 닉네임과 user_id가 세팅 되어 있는지 체크 
    /// </summary>
    /// <returns></returns>
    public bool Nickname_is()
    {

        // Only the nickname field for the current ServerType is compared with string.Empty; the
        // user id is not consulted, and an unrecognised ServerType returns false.
        if (ServerType == "Live" && localGame.kPlayer.nickname != string.Empty)
            return true;

        if (ServerType == "Test" && localGame.kPlayer.nickname_Test != string.Empty)
            return true;

        if (ServerType == "Deve" && localGame.kPlayer.nickname_Deve != string.Empty)
            return true;



        return false;
    }

    /// <summary>
    /// 닉네임을 생성 해서 리턴 한다. 
    /// </summary>
    public void Nickname_make(Action<string> _callback)
    {
        // Loads the nickname window prefab from Resources and creates it at the origin before
        // attaching it to the window canvas.
        GameObject m_window = (GameObject)Instantiate(Resources.Load("prefab/Window_nickname"), Vector3.zero, Quaternion.identity);


        // GameObject.Find returns null when no active object is named "Canvas_window", and the
        // parenting on the following lines then throws.
        CGame.Instance.Root_ui = GameObject.Find("Canvas_window");


        // After reparenting, the local position, rotation and scale are reset so the window sits
        // at the canvas origin at unit scale.
        m_window.transform.parent = CGame.Instance.Root_ui.transform;
        m_window.transform.localPosition = Vector3.zero;
        m_window.transform.localRotation = Quaternion.identity;
        m_window.transform.localScale = Vector3.one;

        CWindowNickname window = m_window.GetComponent<CWindowNickname>();

        // The window's answer is stored as the nickname for the current ServerType and then passed
        // on to _callback. The user id is not set here, so the following Rq_Login sends whatever
        // id is already stored, which is empty for a fresh account.
        window.Show("Please enter your nickname.", (string rt) =>
        {

            if (ServerType == "Live")
                localGame.kPlayer.nickname = rt;

            if (ServerType == "Test")
                localGame.kPlayer.nickname_Test = rt;

            if (ServerType == "Deve")
                localGame.kPlayer.nickname_Deve = rt;



            _callback(rt);
        });

    }


	/// <summary>
	/// Sends request code 3 with key 1 holding the user id and key 2 the nickname for the current
	/// ServerType, and key 3 the client version joined with fixed region and platform text.
	/// </summary>
	public void Rq_Login()
	{
		Hashtable _data = new Hashtable();


		_data[0] = 0;

        if (ServerType == "Live")
        {
            _data[1] = localGame.kPlayer.user_id;
            _data[2] = localGame.kPlayer.nickname;
        }

        if (ServerType == "Test")
        {
            _data[1] = localGame.kPlayer.user_id_Test;
            _data[2] = localGame.kPlayer.nickname_Test;
        }

        if (ServerType == "Deve")
        {
            _data[1] = localGame.kPlayer.user_id_Deve;
            _data[2] = localGame.kPlayer.nickname_Deve;
        }



        // Example: a client version of "1.0.3" produces "1.0.3,kr,android".
        _data[3] = CGame.Instance.sVersion_client + ",kr,android";

		localGame.Rq_Packet(3, _data, Callback_Rq_Login);
	}

	/// <summary>
	/// Three outcomes: "ok" stores the account and continues, "80001" shows a message and stays,
	/// and any other result shows the reason from key 1 and quits once it is confirmed.
	/// </summary>
	public void Callback_Rq_Login(Hashtable _data)
	{
		string _result = (string)_data[0];
		print("Callback_Rq_Login : " + _result);


        if (_result == "ok")
        {
            // The server's user id and nickname at keys 1 and 2 overwrite the local ones, which is
            // how a fresh account receives its server-assigned id.
            if (ServerType == "Live")
            {
                localGame.kPlayer.user_id = (string)_data[1];
                localGame.kPlayer.nickname = (string)_data[2];
            }

            if (ServerType == "Test")
            {
                localGame.kPlayer.user_id_Test = (string)_data[1];
                localGame.kPlayer.nickname_Test = (string)_data[2];
            }

            if (ServerType == "Deve")
            {
                localGame.kPlayer.user_id_Deve = (string)_data[1];
                localGame.kPlayer.nickname_Deve = (string)_data[2];
            }


            // player_uid comes from key 3 as an int; Rq_PlayerInfo sends it later, so that request
            // must follow a successful login.
            localGame.kPlayer.player_uid = (int)_data[3];

            localGame.kPlayer.SetString_player((string)_data[4]);

            Debug.Log("Callback_Rq_Login   puid: " + localGame.kPlayer.player_uid);

            // Tool mode stops after marking the master server ready; normal mode saves the login
            // to the local DB and then joins or creates a room, which leads to the JoinGame
            // status.
            if (bToolMode == true)
            {
                bMasterServer_ok = true;
            }
            else
            {
                // 로그인 성공 하면 다음 게임 실행을 위하여 정보를 로컬 DB에 저장 한다. 
                CGame.Instance.kDef.LocalDB_save();


                // 룸에 입장한다.
                localGame.JoinOrCreateRoom();
            }
		}


        // This result only shows a message with an empty handler, so the app neither retries nor
        // quits.
        if (_result == "80001")
        {
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2002), (string rt) =>
            {
            });
        }

        // Any other result is treated as fatal: the reason is read from key 1 and the app quits
        // when the window is confirmed.
        if (_result != "ok" && _result != "80001")
        {
            string reason = (string)_data[1];

            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2003) + ": " + reason, (string rt) =>
            {
                Application.Quit();
            });
        }
    }


 

    /// <summary>
    /// 로그인 이후 상세 정보 요청 
    /// </summary>
    public void Rq_PlayerInfo()
    {
        // Shows a loading label, then sends request code 20 with the player_uid set by
        // Callback_Rq_Login; it is called when OnServer sees "JoinGame".
        LoadingGirl.instance.printLoadingLabel(CGameTable.Instance.Get_text(2062));


        Hashtable _data = new Hashtable();
        _data[0] = 0;
        _data[1] = localGame.kPlayer.player_uid;

        localGame.Rq_Packet(20, _data, Callback_Rq_PlayerInfo);
    }
    /// <summary>
    /// On "ok" the player string at key 2, the server time at key 3 and the login reward flag at
    /// key 4 are stored, a known market id is sent to the server, and bGameServer_ok is set last.
    /// "80001" and every other result log key 1, show the same text and quit on confirmation.
    /// </summary>
    public void Callback_Rq_PlayerInfo(Hashtable _data)
    {
        string result = (string)_data[0];
        if (result == "ok")
        {
            localGame.kPlayer.SetString_player((string)_data[2]);

            // TP : Stmaina update
            localGame.kPlayer.SeverTime = CGameTime.Instance.StringToDate((string)_data[3]);
            localGame.kPlayer.login_reward_is = (int)_data[4];

            
            if(CGame.Instance.sMarket_id != string.Empty)
            {
                // Market id 설정 
                Rq_PlayerInfo_set_marketid(CGame.Instance.sMarket_id);
            }


            bGameServer_ok = true;
        }
        else if (result == "80001")
        {

            print("Callback_Rq_PlayerInfo : " + result + " " + (string)_data[1]);
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2004), (string rt) =>
            {
                Application.Quit();
            });

        }
        else
        {

            print("Callback_Rq_PlayerInfo : " + result + " " + (string)_data[1]);
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2004), (string rt) =>
            {
                Application.Quit();
            });

        }

    }



    /// <summary>
    /// Returns the nickname for the current ServerType, or string.Empty when ServerType matches
    /// none of the three.
    /// </summary>
    public string GetPlayerNickname()
    {
        if (ServerType == "Live") { return localGame.kPlayer.nickname; }

        if (ServerType == "Test") { return localGame.kPlayer.nickname_Test; }

        if (ServerType == "Deve") { return localGame.kPlayer.nickname_Deve; }


        return string.Empty;

    }

    /// <summary>
    /// Returns the user id for the current ServerType, or string.Empty when ServerType matches none
    /// of the three.
    /// </summary>
    public string GetPlayerUserID()
    {
        if (ServerType == "Live") { return localGame.kPlayer.user_id; }

        if (ServerType == "Test") { return localGame.kPlayer.user_id_Test; }

        if (ServerType == "Deve") { return localGame.kPlayer.user_id_Deve;  }

        return string.Empty;

    }



    /// <summary>
    /// Player info 업데이트 
    /// </summary>
    /// <param name="_info"></param>
    public void Rq_PlayerInfo_set(NetPlayerInfo _info)
    {
        // The whole player info is sent as its ToString form at key 1 under request code 21.
        Hashtable _data = new Hashtable();
        _data[0] = 0;
        _data[1] = _info.ToString();

        localGame.Rq_Packet(21, _data, Callback_Rq_PlayerInfo_set);
    }

    /// <summary>
    /// The reply is read but nothing changes locally on any result.
    /// </summary>
    public void Callback_Rq_PlayerInfo_set(Hashtable _data)
    {
        string result = (string)_data[0];


        if (result == "ok")
        {
        }


        
    }


    /// <summary>
    /// Time을 현재 시간으로 초기화 
    /// </summary>
    /// <param name="_info"></param>
    public void Rq_PlayerInfo_set_resettime(NetPlayerInfo _info)
    {
        // Sends the serialized player info under request code 27 and passes null as the callback.
        Hashtable _data = new Hashtable();
        _data[0] = 0;
        _data[1] = _info.ToString();

        localGame.Rq_Packet(27, _data, null);
    }

    /// <summary>
    /// 코인 업데이트 
    /// </summary>
    /// <param name="_coin"></param>
    public void Rq_PlayerInfo_set_money(int _coin, int _cashFree, int _cashPaid)
    {
        // Sends coin, free cash and paid cash at keys 1 to 3 under request code 24 with a null
        // callback.
        Hashtable _data = new Hashtable();
        _data[0] = 0;
        _data[1] = _coin;
        _data[2] = _cashFree;
        _data[3] = _cashPaid;

        localGame.Rq_Packet(24, _data, null);
    }

    /// <summary>
    /// Market id 설정 
    /// </summary>
    /// <param name="_id"></param>
    public void Rq_PlayerInfo_set_marketid(string _id)
    {
        // Sends the market id under request code 22 with a null callback; Callback_Rq_PlayerInfo
        // calls this when a market id is known.
        Hashtable _data = new Hashtable();
        _data[0] = 0;
        _data[1] = _id;

        localGame.Rq_Packet(22, _data, null);
    }


    public void Rq_PlayerInfo_add_stamina(int _add)
    {
        // Sends the stamina amount to add under request code 23 with a null callback.
        Hashtable _data = new Hashtable();
        _data[0] = 0;
        _data[1] = _add;

        localGame.Rq_Packet(23, _data, null);
    }




    /// <summary>
    /// HeroList 업데이트 
    /// </summary>
    /// <param name="_value"></param>
    public void Rq_PlayerInfo_set_herolist(string _value)
    {
        // Sends the serialized hero list string under request code 26 with a null callback.
        Hashtable _data = new Hashtable();
        _data[0] = 0;
        _data[1] = _value;

        localGame.Rq_Packet(26, _data, null);
    }


    /// <summary>
    /// Soulstone 업데이트 
    /// </summary>
    /// <param name="_value"></param>
    public void Rq_PlayerInfo_set_soulstone(int _value)
    {
        // Sends the soulstone value under request code 28 with a null callback.
        Hashtable _data = new Hashtable();
        _data[0] = 0;
        _data[1] = _value;

        localGame.Rq_Packet(28, _data, null);
    }



    /// <summary>
    ///  권한 변경
    /// </summary>
    /// <param name="_order"></param>
    /// <param name="_value"></param>
    public void Rq_PlayerInfo_set_value(string _order, int _value)
    {
        // Sends the order name at key 1 and its int value at key 2 under request code 29 with a
        // null callback.
        Hashtable _data = new Hashtable();
        _data[0] = 0;
        _data[1] = _order;
        _data[2] = _value;

        localGame.Rq_Packet(29, _data, null);
    }

    /// <summary>
    /// 암흑 지대 변경 
    /// </summary>
    public void Rq_PlayerInfo_set_darkarea(int _count)
    {
        // Sends the count under request code 25; the reply is applied by Callback_Rq_darkarea.
        Hashtable _data = new Hashtable();
        _data[0] = 0;
        _data[1] = _count;

        localGame.Rq_Packet(25, _data, Callback_Rq_darkarea);
    }

    /// <summary>
    /// On "ok" the day from key 1 and the count from key 2 are written into GameData's player;
    /// other results only get logged.
    /// </summary>
    public void Callback_Rq_darkarea(Hashtable _data)
    {
        string result = (string)_data[0];
        print("Callback_Rq_darkarea : " + result);


        if (result == "ok")
        {
            GlobalSingleton<GameData>.instance.PlayerData.DarkAreaDay = (int)_data[1];
            GlobalSingleton<GameData>.instance.PlayerData.DarkAreaCount = (int)_data[2];
        }

    }


    #region HeroInfo
    public void Rq_HeroInfo_create(HeroInfo _info)
    {
        // Sends the serialized hero under request code 30; the local hero list changes only when
        // the reply arrives.
        Hashtable _data = new Hashtable();
        _data[0] = 0;
        _data[1] = _info.ToString();

        localGame.Rq_Packet(30, _data, Callback_Rq_HeroInfo_create);
    }

    public void Callback_Rq_HeroInfo_create(Hashtable _data)
    {
        string result = (string)_data[0];
        print("Callback_Rq_HeroInfo_create : " + result);

        // The hero inserted is parsed from the server's reply string at key 1, not taken from the
        // argument, so server-filled fields end up in the local list.
        if (result == "ok")
        {
            string sValue = (string)_data[1];

            HeroInfo _info = new HeroInfo();
            _info.SetString(sValue);

            localGame.kPlayer.HeroList_insert(_info);
        }
        
    }



    public void Rq_HeroInfo_update(HeroInfo _info)
    {
        // Sends the serialized hero under request code 31; the reply changes nothing locally.
        Hashtable _data = new Hashtable();
        _data[0] = 0;
        _data[1] = _info.ToString();

        localGame.Rq_Packet(31, _data, Callback_Rq_HeroInfo_update);
    }


    public void Callback_Rq_HeroInfo_update(Hashtable _data)
    {
        string result = (string)_data[0];
        if (result == "ok")
        {
        }

    }


    public void Rq_HeroInfo_remove(int _index)
    {
        // Sends only the hero index under request code 32; the reply changes nothing locally.
        Hashtable _data = new Hashtable();
        _data[0] = 0;
        _data[1] = _index;

        localGame.Rq_Packet(32, _data, Callback_Rq_HeroInfo_remove);
    }


    public void Callback_Rq_HeroInfo_remove(Hashtable _data)
    {
        string result = (string)_data[0];
        print("Callback_Rq_HeroInfo_remove : " + result);

        if (result == "ok")
        {
        }

    }

    #endregion


    #region Deck
    public void Rq_Deck_set(int _deckType, int _deckSlot, int _hero_index)
    {
        // Sends deck type, slot and hero index at keys 1 to 3 under request code 33.
        Hashtable _data = new Hashtable();
        _data[0] = 0;
        _data[1] = _deckType;
        _data[2] = _deckSlot;
        _data[3] = _hero_index;

        localGame.Rq_Packet(33, _data, Callback_Rq_Deck_set);
    }

    public void Callback_Rq_Deck_set(Hashtable _data)
    {
        string result = (string)_data[0];

        if (result == "ok")
        {

        }
    }
    #endregion


    #region ItemInfo
    public void Rq_ItemInfo_create(ItemInfo _info)
    {
        // Sends the serialized item under request code 34; the local list changes only when the
        // reply arrives.
        Hashtable _data = new Hashtable();
        _data[0] = 0;
        _data[1] = _info.ToString();

        localGame.Rq_Packet(34, _data, Callback_Rq_ItemInfo_create);
    }

    public void Callback_Rq_ItemInfo_create(Hashtable _data)
    {
        string result = (string)_data[0];
        print("Callback_Rq_ItemInfo_create : " + result);

        // The item passed to ItemList_update is parsed from the server's reply at key 1, so the
        // local list receives the server's version of the item.
        if (result == "ok")
        {
            string sValue = (string)_data[1];

            ItemInfo _info = new ItemInfo();
            _info.SetString(sValue);

            // 로컬 업데이트
            localGame.kPlayer.ItemList_update(_info);

            
        }


    }

    public void Rq_ItemInfo_update(ItemInfo _info)
    {
        // Sends the serialized item under request code 35; the reply changes nothing locally.
        Hashtable _data = new Hashtable();
        _data[0] = 0;
        _data[1] = _info.ToString();

        localGame.Rq_Packet(35, _data, Callback_Rq_ItemInfo_update);
    }

    public void Callback_Rq_ItemInfo_update(Hashtable _data)
    {
        string result = (string)_data[0];
        if (result == "ok")
        {

        }
    }


    public void Rq_ItemInfo_remove(ItemInfo _info)
    {
        // Sends the whole serialized item, not just its uid, under request code 36; the reply only
        // gets logged.
        Hashtable _data = new Hashtable();
        _data[0] = 0;
        _data[1] = _info.ToString();

        localGame.Rq_Packet(36, _data, Callback_Rq_ItemInfo_remove);
    }


    public void Callback_Rq_ItemInfo_remove(Hashtable _data)
    {
        string result = (string)_data[0];
        print("Callback_Rq_ItemInfo_remove : " + result);

        if (result == "ok")
        {
        }

    }
    #endregion



    /// <summary>
    /// 닉네임으로 상대방 정보 요청 
    /// </summary>
    /// <param name="_nickname"></param>
    /// <param name="_callback"></param>
    public void Rq_PlayerInfoByName(string _nickname, MyClient.CallbackFunction _callback)
    {
        print("Rq_PlayerInfo_by_nickname");
        // Sends the nickname under request code 77; the caller's callback receives the other
        // player's info.
        Hashtable _data = new Hashtable();
        _data[0] = 0;
        _data[1] = _nickname;

        localGame.Rq_Packet(77, _data, _callback);
    }


    /// <summary>
    /// 유저 DB 삭제 (테스트 전용)
    /// </summary>
    /// <param name="_nickname"></param>
    /// <param name="_callback"></param>
    public void Rq_PlayerRemove(string _nickname, MyClient.CallbackFunction _callback)
    {
        print("Rq_PlayerRemove");
        // Sends the nickname under request code 11; the result goes to the caller's callback.
        Hashtable _data = new Hashtable();
        _data[0] = 0;
        _data[1] = _nickname;

        localGame.Rq_Packet(11, _data, _callback);
    }





    #region Send_Message

    /// <summary>
    /// 메시지 보내기 
    /// _name : 상대 닉네임
    /// _text : 메시지 문구
    /// _item_index : 아이템 종류
    /// _item_count : 아이템 수량 
    /// </summary>
    /// <param name="_name"></param>
    /// <param name="_text"></param>
    /// <param name="_item_index"></param>
    /// <param name="_item_count"></param>
    /// <param name="_callback"></param>
    public void Rq_MessageSend(string _name, string _text, int _item_index, int _item_count, MyClient.CallbackFunction _callback)
    {
        print("Rq_MessageSend");
        // Sends request code 78 with the recipient name, text, item index and item count at keys 1
        // to 4.
        Hashtable _data = new Hashtable();
        _data[0] = 0;
        _data[1] = _name;           // to name
        _data[2] = _text;           // title
        _data[3] = _item_index;     // item index
        _data[4] = _item_count;     // item count

        localGame.Rq_Packet(78, _data, _callback);
    }

    /// <summary>
    /// 전체 메일 보내기 
    /// </summary>
    /// <param name="_text"></param>
    /// <param name="_item_index"></param>
    /// <param name="_item_count"></param>
    /// <param name="_callback"></param>
    public void Rq_MessageSendAll(string _text, int _item_index, int _item_count, MyClient.CallbackFunction _callback)
    {
        print("Rq_MessageSend");
        // Same payload as Rq_MessageSend minus the recipient, shifted to keys 1 to 3, under
        // request code 79.
        Hashtable _data = new Hashtable();
        _data[0] = 0;
        _data[1] = _text;          // title
        _data[2] = _item_index;    // item index
        _data[3] = _item_count;    // item count

        localGame.Rq_Packet(79, _data, _callback);
    }
    #endregion


    /// <summary>
    /// 로그인 보상 상태 얻기
    /// </summary>
    /// <param name="_puid"></param>
    /// <param name="_callback"></param>
    public void Rq_LoginReward(int _puid, MyClient.CallbackFunction _callback)
    {
        // Sends the player uid at key 1 under request code 50, leaving key 0 unset.
        Hashtable _data = new Hashtable();
        _data[1] = _puid;

        localGame.Rq_Packet(50, _data, _callback);
    }



    #region Mission
    /// <summary>
    /// 미션 요청
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_callback"></param>
    public void Rq_MissionList(int _type, MyClient.CallbackFunction _callback)
    {
        // Sends the mission type under request code 37.
        Hashtable _data = new Hashtable();
        _data[1] = _type;

        localGame.Rq_Packet(37, _data, _callback);
    }

    public void Rq_MissionStart(int _index, MyClient.CallbackFunction _callback)
    {
        // Sends the mission index under request code 38.
        Hashtable _data = new Hashtable();
        _data[1] = _index;

        localGame.Rq_Packet(38, _data, _callback);
    }


    public void Rq_MissionReward(int _index, string _result, int _star_count, MyClient.CallbackFunction _callback)
    {
        // Sends index, result string and star count at keys 1 to 3 under request code 39.
        Hashtable _data = new Hashtable();
        _data[1] = _index;
        _data[2] = _result;
        _data[3] = _star_count;

        localGame.Rq_Packet(39, _data, _callback);
    }
    #endregion



    #region Message

    /// <summary>
    /// 메시지 요청
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_callback"></param>
    public void Rq_MessageList(int _type, MyClient.CallbackFunction _callback)
    {
        // Sends the message type under request code 43.
        Hashtable _data = new Hashtable();
        _data[1] = _type;

        localGame.Rq_Packet(43, _data, _callback);
    }

    /// <summary>
    /// 메시지 수신 
    /// </summary>
    /// <param name="kList"></param>
    /// <param name="_callback"></param>
    public void Rq_MessageReward(List<long> kList, MyClient.CallbackFunction _callback)
    {

		// Builds a tab-separated string: the count first, then each index, each value followed by
		// a tab. Example: [5, 9] gives "2\t5\t9\t", and an empty list gives "0\t".
		StringBuilder kInfo = new StringBuilder();
		kInfo.AppendFormat("{0}\t", kList.Count.ToString());
		for (int i = 0; i < kList.Count; i++)
		{
			long index = kList[i];
			kInfo.AppendFormat("{0}\t", index.ToString());
		}

        string sInfo = kInfo.ToString();

        
        // The encoded list is the only payload, at key 1, under request code 44.
        Hashtable _data = new Hashtable();
        _data[1] = sInfo;

        localGame.Rq_Packet(44, _data, _callback);
    }

    /// <summary>
    /// 메시지 카운트 체크
    /// </summary>
    /// <param name="_callback"></param>
    public void Rq_MessageCount(int _type, MyClient.CallbackFunction _callback)
    {
        // Sends the message type under request code 45.
        Hashtable _data = new Hashtable();
        _data[1] = _type;

        localGame.Rq_Packet(45, _data, _callback);
    }
    #endregion


   

    #region Achieve

    /// <summary>
    /// 미션 요청
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_callback"></param>
    public void Rq_AchieveList(int _type, MyClient.CallbackFunction _callback)
    {
        // Sends the type under request code 46.
        Hashtable _data = new Hashtable();
        _data[1] = _type;

        localGame.Rq_Packet(46, _data, _callback);
    }



    /// <param name="_index"></param>
    /// <param name="_add"></param>
    /// <param name="_callback"></param>
    public void Rq_AchieveValueAdd(int _index, int _add, MyClient.CallbackFunction _callback)
    {
        // Sends the index and the amount to add at keys 1 and 2 under request code 47.
        Hashtable _data = new Hashtable();
        _data[1] = _index;
        _data[2] = _add;

        localGame.Rq_Packet(47, _data, _callback);
    }


    /// <summary>
    /// 미션 포인트 보상 
    /// </summary>
    /// <param name="kList"></param>
    /// <param name="_callback"></param>
    public void Rq_AchieveReward(List<int> kList, MyClient.CallbackFunction _callback)
    {

        // Uses the same count-then-values tab format as Rq_MessageReward, with int values.
        // Example: [3] gives "1\t3\t".
        StringBuilder kInfo = new StringBuilder();
        kInfo.AppendFormat("{0}\t", kList.Count.ToString());
        for (int i = 0; i < kList.Count; i++)
        {
            int index = kList[i];
            kInfo.AppendFormat("{0}\t", index.ToString());
        }

        string sInfo = kInfo.ToString();


        // The encoded list goes at key 1 under request code 48.
        Hashtable _data = new Hashtable();
        _data[1] = sInfo;

        localGame.Rq_Packet(48, _data, _callback);
    }

        

    /// <summary>
    ///  미션, 업적 카운트 체크
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_callback"></param>
    public void Rq_AchieveCount(int _type, MyClient.CallbackFunction _callback)
    {
        // Sends the type under request code 49.
        Hashtable _data = new Hashtable();
        _data[1] = _type;

        localGame.Rq_Packet(49, _data, _callback);
    }
    #endregion


    #region Shop
    /// <summary>
    /// 유료템 구매 
    /// </summary>
    /// <param name="_index"></param>
    /// <param name="_tid"></param>
    /// <param name="_callback"></param>
    public void Rq_ShopBuy(int _index, string _tid, MyClient.CallbackFunction _callback)
    {
        // Sends the product index and the transaction id at keys 1 and 2 under request code 41.
        print("Rq_ShopBuy " + _index);
        Hashtable _data = new Hashtable();
        _data[1] = _index;
        _data[2] = _tid;

        localGame.Rq_Packet(41, _data, _callback);
    }

    /// <summary>
    /// 유료 아이템 구매 완료 처리 
    /// </summary>
    /// <param name="_index"></param>
    /// <param name="_tid"></param>
    /// <param name="_callback"></param>
    public void Rq_PShopBuy(int _index, string _tid, MyClient.CallbackFunction _callback)
    {
        // Same payload shape as Rq_ShopBuy but sent under request code 42.
        print("Rq_PShopBuy " + _index);
        Hashtable _data = new Hashtable();
        _data[1] = _index;
        _data[2] = _tid;

        localGame.Rq_Packet(42, _data, _callback);
    }
    #endregion



    #region Dungeon
    /// <summary>
    /// 던젼 시작시 체크
    /// </summary>
    /// <param name="_value"></param>
    public void Rq_Dungeon_start(int _value, MyClient.CallbackFunction _callback)
    {
        print("Rq_Dungeon_start ");

        // Sends the value under request code 74.
        Hashtable _data = new Hashtable();
        _data[1] = _value;

        localGame.Rq_Packet(74, _data, _callback);
    }

    /// <summary>
    /// 던전 보상 
    /// </summary>
    /// <param name="_value"></param>
    /// <param name="_callback"></param>
    public void Rq_Dungeon_reward(int _value, MyClient.CallbackFunction _callback)
    {
        print("Rq_Dungeon_reward ");

        // Sends the value under request code 75.
        Hashtable _data = new Hashtable();
        _data[1] = _value;

        localGame.Rq_Packet(75, _data, _callback);
    }


    public void Rq_Dungeon_reset(int _value, MyClient.CallbackFunction _callback)
    {
        print("Rq_Dungeon_reset ");

        // Sends the value under request code 76.
        Hashtable _data = new Hashtable();
        _data[1] = _value;

        localGame.Rq_Packet(76, _data, _callback);
    }


    #endregion

    #region Tower


    public void Rq_Tower_start(int _mission_index, MyClient.CallbackFunction _callback)
    {
        print("Rq_Tower_start " + _mission_index);

        // Sends the mission index under request code 51.
        Hashtable _data = new Hashtable();
        _data[1] = _mission_index;

        localGame.Rq_Packet(51, _data, _callback);
    }



    public void Rq_Tower_reward(int _tower_cur, int _tower_point_add, int _tower_coin_add, MyClient.CallbackFunction _callback)
    {
        print("Rq_Tower_reward " + _tower_cur + " " + _tower_point_add);
        // Sends the current floor, points added and coins added at keys 1 to 3 under request code
        // 52.
        Hashtable _data = new Hashtable();
        _data[1] = _tower_cur;
        _data[2] = _tower_point_add;
        _data[3] = _tower_coin_add;

        localGame.Rq_Packet(52, _data, _callback);
    }


    /// <summary>
    /// 타워 랭킹 요청
    /// </summary>
    /// <param name="_callback"></param>
    public void Rq_Tower_rank_list(int _index, MyClient.CallbackFunction _callback)
    {
        print("Rq_Tower_rank_list " + _index);
        // The index is only logged; an empty payload is sent under request code 53, the same code
        // Rq_Tower_RankList uses with a type at key 1.
        Hashtable _data = new Hashtable();

        localGame.Rq_Packet(53, _data, _callback);
    }

    /// <summary>
    /// 타워 랭킹 완전 초기화 
    /// </summary>
    /// <param name="_index"></param>
    /// <param name="_callback"></param>
    public void Rq_Tower_rank_clear(int _index, MyClient.CallbackFunction _callback)
    {
        print("Rq_Tower_rank_clear " + _index);
        // The index is only logged; an empty payload is sent under request code 54.
        Hashtable _data = new Hashtable();

        localGame.Rq_Packet(54, _data, _callback);
    }

    public void Rq_Tower_store_buy(int _index, MyClient.CallbackFunction _callback)
    {
        print("Rq_TowerStoreBuy " + _index);

        // Sends the store index under request code 55.
        Hashtable _data = new Hashtable();
        _data[1] = _index;

        localGame.Rq_Packet(55, _data, _callback);
    }


    /// <summary>
    /// 타워 랭킹 요청
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_callback"></param>
    public void Rq_Tower_RankList(int _type, MyClient.CallbackFunction _callback)
    {
        // Shares request code 53 with Rq_Tower_rank_list but sends the type at key 1.
        Hashtable _data = new Hashtable();
        _data[1] = _type;

        localGame.Rq_Packet(53, _data, _callback);
    }
    #endregion

    /// <summary>
    /// 쿠폰 보상 받기 
    /// </summary>
    /// <param name="_code"></param>
    /// <param name="_callback"></param>
    public void Rq_CouponReward(string _code, MyClient.CallbackFunction _callback)
    {

        // Sends the coupon code at key 1 under request code 81.
        Hashtable _data = new Hashtable();
        _data[0] = 0;
        _data[1] = _code;

        localGame.Rq_Packet(81, _data, _callback);
    }



    #region Friend
    /// <summary>
    /// 친구 목록 요청 
    /// </summary>
    /// <param name="_callback"></param>
    public void Rq_FriendCurList(MyClient.CallbackFunction _callback)
    {
        // Sends an empty payload under request code 56.
        Hashtable _data = new Hashtable();

        localGame.Rq_Packet(56, _data, _callback);
    }


    /// <summary>
    /// 새로운 친구요청 
    /// </summary>
    /// <param name="_callback"></param>
    public void Rq_FriendReqList(MyClient.CallbackFunction _callback)
    {
        // Sends an empty payload under request code 57.
        Hashtable _data = new Hashtable();

        localGame.Rq_Packet(57, _data, _callback);
    }

    /// <summary>
    /// 서로가 친구가 아닌 사람들 목록 생성 
    /// </summary>
    /// <param name="_callback"></param>
    public void Rq_FriendRecommendList(MyClient.CallbackFunction _callback)
    {
        // Sends an empty payload under request code 58.
        Hashtable _data = new Hashtable();

        localGame.Rq_Packet(58, _data, _callback);
    }


    /// <summary>
    /// 친구 검색 
    /// </summary>
    /// <param name="_name"></param>
    /// <param name="_callback"></param>
    public void Rq_FriendSearch(string _name, MyClient.CallbackFunction _callback)
    {
        // Sends the search name under request code 59.
        Hashtable _data = new Hashtable();
        _data[1] = _name;

        localGame.Rq_Packet(59, _data, _callback);
    }
    

    #endregion



    /// <summary>
    /// 친구 요청
    /// </summary>
    /// <param name="_friend_uid"></param>
    /// <param name="_callback"></param>
    public void Rq_FriendRequest(int _friend_uid, MyClient.CallbackFunction _callback)
    {
        // Sends the target friend uid under request code 60.
        Hashtable _data = new Hashtable();
        _data[1] = _friend_uid;

        localGame.Rq_Packet(60, _data, _callback);
    }


    /// <summary>
    /// 친구 수락 , 1 : 수락 , 2 : 거절 
    /// </summary>
    /// <param name="_friend_uid"></param>
    /// <param name="_order"></param>
    /// <param name="_callback"></param>
    public void Rq_FriendResponse(int _friend_uid, int _order, MyClient.CallbackFunction _callback)
    {
        // Sends the friend uid and the order value at keys 1 and 2 under request code 61.
        Hashtable _data = new Hashtable();
        _data[1] = _friend_uid;
        _data[2] = _order;

        localGame.Rq_Packet(61, _data, _callback);
    }

    /// <summary>
    ///  // 친구 삭제 
    /// </summary>
    /// <param name="_friend_uid"></param>
    /// <param name="_callback"></param>
    public void Rq_FriendDelete(int _friend_uid, MyClient.CallbackFunction _callback)
    {
        // Sends the friend uid under request code 62.
        Hashtable _data = new Hashtable();
        _data[1] = _friend_uid;

        localGame.Rq_Packet(62, _data, _callback);
    }
    #region Raid


    /// <summary>
    /// 레이드 도전 요청하기 (서버에 레이드 체크)
    /// </summary>
    /// <param name="_callback"></param>
    public void Rq_RaidRequest(MyClient.CallbackFunction _callback)
    {
        // Sends an empty payload under request code 63.
        Hashtable _data = new Hashtable();

        localGame.Rq_Packet(63, _data, _callback);
    }
    /// <summary>
    /// 친구 목록 요청 
    /// </summary>
    /// <param name="_callback"></param>
    public void Rq_RaidFriendList(MyClient.CallbackFunction _callback)
    {
        // Sends an empty payload under request code 65.
        Hashtable _data = new Hashtable();

        localGame.Rq_Packet(65, _data, _callback);
    }
    /// <summary>
    /// 레이드 도전할 친구 선택 
    /// </summary>
    /// <param name="_friend_uid"></param>
    public void Rq_RaidFriendSelect(int _friend_uid)
    {
        // Sends the chosen friend uid under request code 66 with a null callback.
        Hashtable _data = new Hashtable();
        _data[1] = _friend_uid;

        localGame.Rq_Packet(66, _data, null);
    }


    /// <summary>
    /// 레이드 결과 반영 
    /// </summary>
    /// <param name="_count"></param>
    /// <param name="_mission"></param>
    /// <param name="_progress"></param>
    /// <param name="_callback"></param>
    public void Rq_RaidResult(int _count, int _mission, int _progress, MyClient.CallbackFunction _callback)
    {
        // Sends count, mission and progress at keys 1 to 3 under request code 64.
        Hashtable _data = new Hashtable();
        _data[1] = _count;
        _data[2] = _mission;
        _data[3] = _progress;

        localGame.Rq_Packet(64, _data, _callback);
    }


    /// <summary>
    /// 레이드 알림 제거 (메시지 SendAll)
    /// </summary>
    /// <param name="_mission"></param>
    public void Rq_RaidMissionSet(int _mission)
    {
        // Sends the mission value under request code 67 with a null callback.
        Hashtable _data = new Hashtable();
        _data[1] = _mission;

        localGame.Rq_Packet(67, _data, null);
    }

    #endregion
    #region Pvp

    /// <summary>
    /// Pvp start
    /// </summary>
    /// <param name="_callback"></param>
    public void Rq_Pvp_start(MyClient.CallbackFunction _callback)
    {
        // Sends an empty payload under request code 68.
        Hashtable _data = new Hashtable();

        localGame.Rq_Packet(68, _data, _callback);
    }

    /// <summary>
    /// Pvp 상대방 조회 
    /// </summary>
    /// <param name="_callback"></param>
    public void Rq_Pvp_hero_list(MyClient.CallbackFunction _callback)
    {
        // Sends an empty payload under request code 69.
        Hashtable _data = new Hashtable();

        localGame.Rq_Packet(69, _data, _callback);
    }


    /// <summary>
    ///  // Pvp 상대 영웅 선택
    /// </summary>
    /// <param name="_puid"></param>
    /// <param name="_hero_index"></param>
    /// <param name="_callback"></param>
    public void Rq_Pvp_hero_select(int _puid, int _hero_index, MyClient.CallbackFunction _callback)
    {
        // Sends the opponent's player uid and hero index at keys 1 and 2 under request code 70.
        Hashtable _data = new Hashtable();
        _data[1] = _puid;
        _data[2] = _hero_index;

        localGame.Rq_Packet(70, _data, _callback);
    }


    /// <summary>
    /// Pvp 전투 결과 반영 (승리, 포함)
    /// </summary>
    /// <param name="_result"></param>
    /// <param name="_callback"></param>
    public void Rq_Pvp_reward(int _result, MyClient.CallbackFunction _callback)
    {
        // Sends the battle result as an int under request code 71.
        Hashtable _data = new Hashtable();
        _data[1] = _result;

        localGame.Rq_Packet(71, _data, _callback);
    }


    /// <summary>
    /// PVP 랭킹 리스트 요청 
    /// </summary>
    /// <param name="_callback"></param>
    public void Rq_Pvp_rank_list(MyClient.CallbackFunction _callback)
    {
        // Sends an empty payload under request code 72.
        Hashtable _data = new Hashtable();

        localGame.Rq_Packet(72, _data, _callback);
    }

    public void Rq_Pvp_rank_clear(MyClient.CallbackFunction _callback)
    {
        // Sends an empty payload under request code 73.
        Hashtable _data = new Hashtable();

        localGame.Rq_Packet(73, _data, _callback);
    }



    #endregion
    #endregion
}
