/*
 * Runs the dungeon lobby screen: on Start it caches the local player, sets up the top bar, fills
 * every label from the text table and player info, then resolves the current mission row and the
 * DungeonBattleManager through Mission_set. Both battle buttons need at least one dungeon ticket;
 * the plain start spends one locally, notifies the server and hands missionIdx to the battle
 * manager. The retry button first asks for confirmation and a server reset, and only on an "ok"
 * reply rewinds to stage 10001, reruns Mission_set and starts the same way. Mission_set must have
 * run before any start so that missionIdx and missionManager are set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class Dungeon : MonoBehaviour
{
    public TopBar topbar;

    public GameObject deckWindowObj;

    public Text battlestart_btn_text;
    public Text battlestart2_btn_text;
    public Text ticket_text;
    public Text ticket_value;

    public Text battlestart2_pay_text;
    public Text stage_cur_text;
    public Text stage_max_text;
    public Text stage_cur_desc_text;
    public Text stage_max_desc_text;
    public Text m_btn_text_deck;

    /// <summary>
    /// Set by Mission_set from the active battle mode; it stays null when that mode is not a
    /// DungeonBattleManager.
    /// </summary>
    private DungeonBattleManager missionManager;
    /// <summary>
    /// Raw stage id taken from dungeon_cur, such as 10001; it is also the row key into the dungeon
    /// table.
    /// </summary>
    private int missionIdx;
    private List<string> missionList;

    private MyPlayer kPlayer;

    // Use this for initialization
    void Start()
    {
        kPlayer = GlobalSingleton<GameData>.instance.PlayerData.kPlayer;

        topbar.initTopBar(8);
        topbar.changeStack(1);

        topbar.titleLabel.text = GlobalSingleton<Common>.instance.topbarTitleToString(5);

        UI_reset();
        Mission_set();
    }

    /// <summary>
    /// Server reply handler: key 0 is the result string, and only on "ok" are keys 1 to 3 read as
    /// current stage, best stage and ticket count. It updates player info but does not redraw the
    /// labels.
    /// </summary>
    public void Rq_Dungeon_info(Hashtable _data)
	{
		string result = (string)_data[0];
		Debug.Log("Callback_Rq_Dungeon_start : " + result);

		if(result == "ok")
		{
			kPlayer.kPlayerInfo.dungeon_cur = (int)_data[1];
			kPlayer.kPlayerInfo.dungeon_max = (int)_data[2];
			kPlayer.kPlayerInfo.ticket_dungeon = (int)_data[3];
		}
	}

    void UI_reset()
    {
        battlestart_btn_text.text = CGameTable.Instance.Get_text(1064); //"BATTLE";
        battlestart2_btn_text.text = CGameTable.Instance.Get_text(1203); //"Challenge Again";
        // Stage ids carry a 10000 offset, so dungeon_cur 10001 is shown as "1".
        stage_cur_text.text = "" + ( kPlayer.kPlayerInfo.dungeon_cur - 10000 );
        stage_max_text.text = "" + ( kPlayer.kPlayerInfo.dungeon_max - 10000 );
        stage_cur_desc_text.text = CGameTable.Instance.Get_text(1201); //"현재 스테이지";
        stage_max_desc_text.text = CGameTable.Instance.Get_text(1202); //"최대 스테이지";
        m_btn_text_deck.text = CGameTable.Instance.Get_text(1024);
        ticket_text.text = CGameTable.Instance.Get_text(1206); // 티켓;
        ticket_value.text = "" + kPlayer.kPlayerInfo.ticket_dungeon;
        // The system value is truncated to an int before it is shown, so 2.9 would display as "2".
        battlestart2_pay_text.text = "" + (int)CGameTable.Instance.Get_system_value(3025);
    }

    void Mission_set()
    {
        missionIdx = kPlayer.kPlayerInfo.dungeon_cur;
        print("Mission_set " + missionIdx);

        // The mode is set in both places before currentBattleMode() is read, so that the lookup
        // below resolves the dungeon manager.
        GlobalSingleton<BattleModeManager>.instance.BattleMode = 1;
        GlobalSingleton<GameData>.instance.PlayerData.BattleMode = 1;

        missionManager =
            GlobalSingleton<BattleModeManager>.instance.currentBattleMode() as DungeonBattleManager;
        // A null result is only logged here, so a later startMission call on it would throw a
        // NullReferenceException.
        if (missionManager == null)
        {
            print("ERROR: Dungeon  missionManager " + missionIdx);
        }

        // The row is keyed by the stage id as a string; column 13 is read only for the log below.
        missionList = GlobalSingleton<GameData>.instance.getDataDicLine(
            DicSequenceType.DungeonBattle_dic,
            missionIdx.ToString());

        if (missionList != null)
        {
            string aa = missionList[13];
            print(aa);
        }
    }

    // Update is called once per frame
    void Update(){}

    //BUTTON EVENTS
    public void pressedBackBtn()
    {
        // When TimeDelay_is(0.3f) returns true, the press is ignored.
        if(CGame.Instance.TimeDelay_is(0.3f))
        {
            return;
        }

        int backActionType = topbar.popBackAction();
        Debug.Log("backActionType : " + backActionType);
        // The scene goes back to the lobby only when the top bar reports action 1; any other value
        // leaves this screen as it is.
        if (backActionType != 1)
        {
            return;
        }

        LoadingGirl.instance.changeScene("scLobby");
    }

    public void pressedDeckBtn()
    {
        SoundManager.instance.PlaySound("eff_ui_botton_com");

        deckWindowObj.SetActive(true);
        deckWindowObj.GetComponent<DeckWindow>().resetDeckWindow();
    }

    public void pressedBattleStart()
    {
        SoundManager.instance.PlaySound("eff_ui_botton_com");

        // With 0 tickets, a message window opens and nothing is spent or sent.
        if (kPlayer.kPlayerInfo.ticket_dungeon < 1)
        {
            CGame.Instance.Window_ok(
                CGameTable.Instance.Get_text(1205), /*던전 입장권 없음*/
                null);
            return;
        }

        // dungeon start 입장료 -1 
        kPlayer.Ticket_add_dungeon(-1, 0);

        MyServer.Instance.Rq_Dungeon_start(missionIdx, null);
        // The battle manager loads the same row again and moves on to the story or battle scene
        // itself.
        missionManager.startMission(missionIdx);
    }

    public void pressedBattleStart2()
    {
        SoundManager.instance.PlaySound("eff_ui_botton_com");

        // The ticket count is checked before the confirmation, but no ticket is spent until the
        // reset reply comes back "ok".
        if (kPlayer.kPlayerInfo.ticket_dungeon < 1)
        {
            CGame.Instance.Window_ok(
                CGameTable.Instance.Get_text(1205), /*던전 입장권 없음*/
                null);
            return;
        }

        CGame.Instance.Window_yesno(
            "Notice",
            CGameTable.Instance.Get_text(1204), //던전 다시 도전
            _rt => {
                if (_rt == "yes")
                {
                    // The reset request is sent only when the dialog returns "yes"; any other
                    // answer closes it with no effect.
                    MyServer.Instance.Rq_Dungeon_reset(0, new ExitGames.Client.MyClient.CallbackFunction(Callback_Rq_Dungeon_reset));
                }
                return;
            });
    }

    public void Callback_Rq_Dungeon_reset(Hashtable _data)
    {
        string result = (string)_data[0];
        Debug.Log("Callback_Rq_Dungeon_reset : " + result);

        if (result == "ok")
        {
            kPlayer.kPlayerInfo.dungeon_cur = (int)_data[1];
            kPlayer.kPlayerInfo.dungeon_max = (int)_data[2];
            // The stage is forced to 10001 after the reply values are stored, and Mission_set then
            // reloads missionIdx and the row to match before the ticket is spent and the mission
            // starts.
            kPlayer.kPlayerInfo.dungeon_cur = 10001;
            Mission_set();

            // dungeon start 입장료 -1 
            kPlayer.Ticket_add_dungeon(-1, 0);

            MyServer.Instance.Rq_Dungeon_start(missionIdx, null);
            missionManager.startMission(missionIdx);
        }
    }
}
