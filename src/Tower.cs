/*
 * Drives the tower screen by switching between the tower select, tower main, rank and store panels
 * and keeping the top bar's stack and title in step with the visible panel. Start initialises game
 * data if needed, fills the labels from the text table, shows the tower ticket count and sets the
 * battle mode to Tower in both BattleModeManager and the player data. The button handlers push
 * stack codes onto the top bar: 3 for the store and 4 for the rank panel. pressedBackBtn pops
 * these codes to decide which panel to restore, or returns to the lobby. start_mission_index is
 * shared state that TowerMain and TowerDetail read and overwrite to choose which tower and floor
 * to enter.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tower : MonoBehaviour
{
    public TopBar topbar;
    public BasePopup popupNode;

    public TowerSelect kTowerSelect;
    public TowerMain kTowerMain;

    public TowerRank kTowerRank;	//약진기록
    public TowerStore kTowerStore;	//교환소


	//덱설정 팝업 인스턴스
    public GameObject deckWindowObj;

    public Text m_btn_text_battle;
    public Text m_btn_text_elemental;
    public Text m_btn_text_step;
    public Text m_btn_text_rankpoint;
    public Text tower_store_btn;
    public Text tower_rank_btn;
    public Text ticket_text;
    public Text ticket_value;
    public Text m_selext_tab1;
    public Text slot_attr1;
    public Text slot_attr2;
    public Text slot_attr3;
    public Text slot_attr4;
    public Text slot_attr5;


    MyPlayer kPlayer;
    /// <summary>
    /// Mission index of the form tower base plus floor; the default 10001 is floor 1 of the tower
    /// whose base is 10001.
    /// </summary>
    public int start_mission_index = 10001;

    // Use this for initialization
    void Start()
	{



        if (!GlobalSingleton<GameData>.instance.IsGameDataInit)
        {
            GlobalSingleton<GameData>.instance.initGameData();
        }

        // Requires GameData.PlayerData to exist after initGameData; the ticket label below reads
        // from this player.
        kPlayer = GlobalSingleton<GameData>.instance.PlayerData.kPlayer;

        // The shared popup starts out closed each time the screen starts.
        popupNode.GetComponent<BasePopup>().closePopup();

        // Topbar 초기화
        topbar.initTopBar(10);
        // Stack level 1 is the tower select level; pressedBackBtn returns here for code 2.
        topbar.changeStack(1);
        topbar.titleLabel.text = GlobalSingleton<Common>.instance.topbarTitleToString(7);

        m_btn_text_battle.text = CGameTable.Instance.Get_text(1064);        //직접전투
        m_btn_text_elemental.text = CGameTable.Instance.Get_text(2114);     //< 원소 시련 탑 >
        m_btn_text_step.text = CGameTable.Instance.Get_text(2115);          //도전 층수
        m_btn_text_rankpoint.text = CGameTable.Instance.Get_text(2116);     //약진 포인트
        tower_store_btn.text = CGameTable.Instance.Get_text(1005);          //교환소
        tower_rank_btn.text = CGameTable.Instance.Get_text(1028);           //약진 기록
        ticket_text.text = CGameTable.Instance.Get_text(1206);              //탑입장권
        ticket_value.text = string.Empty + kPlayer.kPlayerInfo.ticket_tower;   //탑입장권

        m_selext_tab1.text = CGameTable.Instance.Get_text(1014);            //전투덱
        slot_attr1.text = CGameTable.Instance.Get_text(1211);                //화염
        slot_attr2.text = CGameTable.Instance.Get_text(1215);                //대지
        slot_attr3.text = CGameTable.Instance.Get_text(1214);                //풍
        slot_attr4.text = CGameTable.Instance.Get_text(1213);                //폭풍'
        slot_attr5.text = CGameTable.Instance.Get_text(1212);                //냉기

        // Both battle-mode holders are set so that the battle scene and the player data agree on
        // Tower mode.
        GlobalSingleton<BattleModeManager>.instance.BattleMode = (int)BattleModeType.Tower;
        GlobalSingleton<GameData>.instance.PlayerData.BattleMode = (int)BattleModeType.Tower;

    }
 
    /* 기능 함수: 팝업창에서 공용으로 사용할 수 있음. */
    public void pressedBackBtn()
    {
        // TimeDelay_is with 0.3 swallows a back press that arrives too soon after the previous
        // one.
        if (CGame.Instance.TimeDelay_is(0.3f))
            return;

        // The value popped from the top bar tells which screen to restore: 1 leaves for the lobby,
        // 2 goes back to the tower select panel, and 3 or 4 close the store or rank panel and
        // reopen the tower main panel.
        switch (topbar.popBackAction())
        {
            case 1:
                LoadingGirl.instance.changeScene("scLobby");
                break;

            case 2:
                topbar.changeStack(1);
                topbar.titleLabel.text = GlobalSingleton<Common>.instance.topbarTitleToString(7);
                kTowerSelect.gameObject.SetActive(true);
                kTowerSelect.Setup();

                kTowerMain.gameObject.SetActive(false);
                kTowerRank.gameObject.SetActive(false);
                kTowerStore.gameObject.SetActive(false);
                break;
            case 4:
                // Here CurStack is set directly to 2, the level of the main panel, instead of
                // calling changeStack.
                topbar.CurStack = 2;
                topbar.titleLabel.text = GlobalSingleton<Common>.instance.topbarTitleToString(7);
                kTowerMain.gameObject.SetActive(true);
                kTowerMain.Setup();
                kTowerRank.gameObject.SetActive(false);
                kTowerStore.gameObject.SetActive(false);
                break;
            case 3:
                topbar.CurStack = 2;
                topbar.titleLabel.text = GlobalSingleton<Common>.instance.topbarTitleToString(7);
                kTowerMain.gameObject.SetActive(true);
                kTowerMain.Setup();
                kTowerRank.gameObject.SetActive(false);
                kTowerStore.gameObject.SetActive(false);
                break;
        }

    }

    public void pressedRankBtn()
	{
        SoundManager.instance.PlaySound("eff_ui_botton_com");
        // Pushes code 4, which makes pressedBackBtn return to the main panel through case 4.
        topbar.changeStack(4);
        topbar.titleLabel.text = GlobalSingleton<Common>.instance.topbarTitleToString(9);

        kTowerMain.gameObject.SetActive(false);
        kTowerRank.gameObject.SetActive(true);
        kTowerStore.gameObject.SetActive(false);
        // The rank panel is activated before Init runs.
        kTowerRank.Init();

    }

    public void pressedStoreBtn()
    {
        SoundManager.instance.PlaySound("eff_ui_botton_com");
        // Pushes code 3, the store code handled by case 3 in pressedBackBtn.
        topbar.changeStack(3);
        topbar.titleLabel.text = GlobalSingleton<Common>.instance.topbarTitleToString(8);

        kTowerMain.gameObject.SetActive(false);
        kTowerRank.gameObject.SetActive(false);
        kTowerStore.gameObject.SetActive(true);
        kTowerStore.Init();
    }

    public void pressedDeckBtn()
    {
        SoundManager.instance.PlaySound("eff_ui_botton_com");
        deckWindowObj.SetActive(true);
        // Each time the deck window opens, resetDeckWindow refreshes it.
        deckWindowObj.GetComponent<DeckWindow>().resetDeckWindow();
    }

}
