/*
 * Shows the entry panel for the chosen tower floor and starts the mission when it is confirmed.
 * Setup reads the player, forces Tower battle mode, takes the current battle mode object as a
 * TowerBattleManager and fills the labels. UI_reset shows a cash entry price when the floor
 * (start_mission_index % 10000) is 31, 61 or 91. pressedStartBtn checks the deck, then charges any
 * cash price, then spends one tower ticket, notifies the server and hands the index to the mission
 * manager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TowerDetail : MonoBehaviour
{
    public Tower kTower;

    public Image pay_type;              //입장료 재화
    public Text pay_value;              //입장료 값

    /// <summary>
    /// Set by the as-cast in Setup; it is null if the current battle mode object is not a
    /// TowerBattleManager.
    /// </summary>
    TowerBattleManager missionManager;
    int mission_index;
    List<string> missionList;

    public Text m_btn_text_title;
    public Text m_btn_text_desc;
    public Text m_btn_text_deck;
    public Text m_btn_text_battle;
    MyPlayer kPlayer;

    /// <summary>
    /// Uses kTower.start_mission_index as it stands, so callers must set that index before calling
    /// this method.
    /// </summary>
    public void Setup() 
    {
        kPlayer = GlobalSingleton<GameData>.instance.PlayerData.kPlayer;

        this.gameObject.SetActive(true);

        GlobalSingleton<BattleModeManager>.instance.BattleMode = (int)BattleModeType.Tower;
        GlobalSingleton<GameData>.instance.PlayerData.BattleMode = (int)BattleModeType.Tower;

		mission_index = kTower.start_mission_index;
        // The battle mode is set to Tower just above, so currentBattleMode is read after that
        // change.
        missionManager = GlobalSingleton<BattleModeManager>.instance.currentBattleMode() as TowerBattleManager;

        missionList = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.TowerBattle_dic, mission_index.ToString());

        m_btn_text_title.gameObject.GetComponent<Text>().text = CGameTable.Instance.Get_text(1026);     //탑 
        m_btn_text_desc.gameObject.GetComponent<Text>().text = CGameTable.Instance.Get_text(2113);      // 해금미션
        m_btn_text_deck.gameObject.GetComponent<Text>().text = CGameTable.Instance.Get_text(1007);      //덱설정
        m_btn_text_battle.gameObject.GetComponent<Text>().text = CGameTable.Instance.Get_text(1064);    //직접전투

		UI_reset();
    }

	public void UI_reset()
	{
        if (kTower.start_mission_index % 10000 == 1)        //입장료 지불품 유무
        {
        }

        // Floors 31, 61 and 91 each read their price from a separate system value, 1033, 1034 and
        // 1035, and show the cash icon.
        if (kTower.start_mission_index % 10000 == 31)
        {
            pay_type.sprite = Resources.Load("icon_cash", typeof(Sprite)) as Sprite;
            pay_value.text = string.Empty + (int)CGameTable.Instance.Get_system_value(1033);

        }
        if (kTower.start_mission_index % 10000 == 61)
        {
            pay_type.sprite = Resources.Load("icon_cash", typeof(Sprite)) as Sprite;
            pay_value.text = string.Empty + (int)CGameTable.Instance.Get_system_value(1034);

        }
        if (kTower.start_mission_index % 10000 == 91)
        {
            pay_type.sprite = Resources.Load("icon_cash", typeof(Sprite)) as Sprite;
            pay_value.text = string.Empty + (int)CGameTable.Instance.Get_system_value(1035);

        }
    }

    public void pressedStartBtn()
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
            return;

        SoundManager.instance.PlaySound("eff_ui_botton_com");


        // An empty deck stops the start before any currency or ticket is spent.
        if(GlobalSingleton<GameData>.instance.PlayerData.isEmptyDeck()){
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2005), null); //덱이 비었습니다.
            return;
        }

        if (kTower.start_mission_index % 10000 == 1)
        {
       }
        if (kTower.start_mission_index % 10000 == 31)
        {
            int a = (int)CGameTable.Instance.Get_system_value(1033);

            // If the player's cash is below the price, a message is shown and nothing is deducted.
            if (GlobalSingleton<GameData>.instance.PlayerData.Cash < a)
            {
                CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2040), null); //캐쉬가 부족합니다.
                return;
            }

            // Cash is taken before the ticket, so a cash shortfall returns with the ticket
            // untouched.
            GlobalSingleton<GameData>.instance.PlayerData.subCash(a, true);
        }
        if (kTower.start_mission_index % 10000 == 61)
        {
            int a = (int)CGameTable.Instance.Get_system_value(1034);

            if (GlobalSingleton<GameData>.instance.PlayerData.Cash < a)
            {
                CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2040), null); //캐쉬가 부족합니다.
                return;
            }

            GlobalSingleton<GameData>.instance.PlayerData.subCash(a, true);
        }
        if (kTower.start_mission_index % 10000 == 91)
        {
            int a = (int)CGameTable.Instance.Get_system_value(1035);

            if (GlobalSingleton<GameData>.instance.PlayerData.Cash < a)
            {
                CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2040), null); //캐쉬가 부족합니다.
                return;
            }

            GlobalSingleton<GameData>.instance.PlayerData.subCash(a, true);
        }


        // One tower ticket is removed locally. This method does not check the ticket count,
        // because the TowerMain buttons check it before opening this panel.
        kPlayer.Ticket_add_tower(-1, 0);
        MyServer.Instance.Rq_Tower_start(kTower.start_mission_index, null);

        LoadingGirl.instance.gameObject.SetActive(true);
        // The loading overlay is activated first; startMission then records the floor and loads
        // the first battle scene.
        missionManager.startMission(kTower.start_mission_index);
        print(">>> Tower Mission Start : " + kTower.start_mission_index);

        SoundManager.instance.PlaySound("eff_battle_readystart");

    }

    public void pressedCloseBtn()
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
            return;

        SoundManager.instance.PlaySound("eff_ui_botton_com");


        // Closing only hides the panel; no currency or ticket has been spent at this point.
        this.gameObject.SetActive(false);
    }

}
