/*
 * Main screen of the admin tool. Each button opens one panel through its Setup method, and a
 * startup coroutine prepares data and connects to the servers. The coroutine waits one frame and
 * loads the game tables, including the item-send table that Panel_message's batch send reads. It
 * initialises GameData if needed, waits for the server object, switches it to tool mode, then
 * connects to the master server and after that the game server, waiting on a ready flag before
 * each next step. The loading overlay is hidden once the game server is ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class Tool : MonoBehaviour {
    
    public Button player_button;
    public Button player_del_button;
    public Button message_button;
    public Button broadcast_button;
    public Button tower_button;
    public Button raid_button;    
    public Button perchase_button;
    public Button store_button;

    public Panel_playerinfo kPanel_playerinfo;
    public Panel_player_del kPanel_player_del;
    public Panel_message kPanel_message;
    public Panel_broadcast kPanel_broadcast;
    public Panel_perchase kPanel_perchase;
    public Panel_store kPanel_store;
    public Panel_tower kPanel_tower;
    public Panel_raid kPanel_raid;

    void Start()
    {
            player_button.onClick.AddListener(onClick_player_button);
            player_del_button.onClick.AddListener(onClick_player_del_button);
            message_button.onClick.AddListener(onClick_message_button);
            broadcast_button.onClick.AddListener(onClick_broadcast_button);
            tower_button.onClick.AddListener(onClick_tower_button);
            raid_button.onClick.AddListener(onClick_raid_button);

            // Panels start hidden. Each one shows when its button calls Setup and hides again
            // through its own close button.
            kPanel_playerinfo.gameObject.SetActive(false);
            kPanel_message.gameObject.SetActive(false);
            kPanel_broadcast.gameObject.SetActive(false);
            kPanel_player_del.gameObject.SetActive(false);

            kPanel_tower.gameObject.SetActive(false);
            kPanel_raid.gameObject.SetActive(false);

        StartCoroutine(GameStart());
    }

    private IEnumerator GameStart()
    {
        // Runs the setup at the end of the first frame instead of inside Start.
        yield return new WaitForEndOfFrame();
        
        CGameTable.Instance.InitTableData();

        CGameTable.Instance.Load_TableInfo_itemsend();

        // GameData is initialised only if it isn't already.
        if(!GlobalSingleton<GameData>.instance.IsGameDataInit)
        {
            GlobalSingleton<GameData>.instance.initGameData();
        }
        // ConnectToMasterServer runs only after bServerInit is true, and ConnectToGameServer only
        // after bMasterServer_ok is true.
        yield return new WaitUntil(()=>MyServer.Instance.bServerInit);

        MyServer.Instance.bToolMode = true;
        MyServer.Instance.ConnectToMasterServer();

		yield return new WaitUntil(()=>MyServer.Instance.bMasterServer_ok);

        MyServer.Instance.ConnectToGameServer();

		yield return new WaitUntil(()=>MyServer.Instance.bGameServer_ok);

        LoadingGirl.instance.hideLoadingGirl();

        print("GOH Tool Started");
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.T))
        {
            
        }
    }

    void onClick_close()
    {
        
    }
    
    /// <summary>
    /// Each button handler logs, then calls the matching panel's Setup, which activates it. Any
    /// reset of fields is up to that panel.
    /// </summary>
    void onClick_player_button()
    {
        print("onClick_player_button");
        kPanel_playerinfo.Setup();
    }

    void onClick_message_button()
    {
        print("onClick_message_button");
        kPanel_message.Setup();
    }
    
    void onClick_player_del_button()
    {
        print("onClick_player_del_button");
        kPanel_player_del.Setup();
    }

    void onClick_broadcast_button()
    {
        print("onClick_broadcast_button");
        kPanel_broadcast.Setup();
    }

	void onClick_tower_button()
	{
        print("onClick_tower_button");
        kPanel_tower.Setup();
	}
    void onClick_raid_button()
	{
        print("onClick_raid_button");
        kPanel_raid.Setup();
	}
}
