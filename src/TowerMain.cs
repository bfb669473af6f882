/*
 * Shows the chosen tower's summary (highest floor, points, coins) and guards the ways into a floor
 * before passing control to TowerDetail. Setup may overwrite kTower.start_mission_index, then
 * reads the mission row and player values and enables the skip buttons from tower_max. Each start
 * handler first requires at least one tower ticket. The two skip handlers also require an unlocked
 * floor and a yes in a confirmation dialog, then move the start index to floor 31 or 61 of the
 * same tower before calling kTowerDetail.Setup.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class TowerMain : MonoBehaviour
{
    public Tower kTower;

    public TowerDetail kTowerDetail;

    public Image Tower_attr;

    #region 텍스트 컴포넌트 
    public Text tower_max;
    public Text tower_point;
    public Text tower_coin;

    public Button rank_button;
    public Button store_button;
    public Button start_button;
    public Button start_button_skip1;
    public Button start_button_skip2;
    #endregion

    #region private
    TowerBattleManager missionManager;
    List<string> missionList;
    MyPlayer kPlayer;
    #endregion

    // Use this for initialization
    void Start()
    {




    }

    /// <summary>
    /// An _index of 0 keeps the current start index, so reopening from the back button stays on the
    /// same tower and floor.
    /// </summary>
    public void Setup(int _index = 0)
    {

        this.gameObject.SetActive(true);
        kTowerDetail.gameObject.SetActive(false);

        if (_index != 0)
        {
            kTower.start_mission_index = _index;
        }

        missionManager = GlobalSingleton<BattleModeManager>.instance.currentBattleMode() as TowerBattleManager;
        missionList = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.TowerBattle_dic, kTower.start_mission_index.ToString());

        kPlayer = GlobalSingleton<GameData>.instance.PlayerData.kPlayer;

        tower_max.text = string.Empty + kPlayer.kPlayerInfo.tower_max;
        tower_point.text = string.Empty + kPlayer.kPlayerInfo.tower_point;
        tower_coin.text = string.Empty + kPlayer.kPlayerInfo.tower_coin;


        // The tower sprite changes only when _index is exactly one of these base indexes; a call
        // with 0 leaves the previous sprite in place.
        if (_index == 10001)
            Tower_attr.sprite = Resources.Load("Tower_Fire", typeof(Sprite)) as Sprite;

        if (_index == 20001)
            Tower_attr.sprite = Resources.Load("Tower_Water", typeof(Sprite)) as Sprite;

        if (_index == 40001)
            Tower_attr.sprite = Resources.Load("Tower_Wind", typeof(Sprite)) as Sprite;

        if (_index == 50001)
            Tower_attr.sprite = Resources.Load("Tower_Lightning", typeof(Sprite)) as Sprite;

        if (_index == 30001)
            Tower_attr.sprite = Resources.Load("Tower_Ground", typeof(Sprite)) as Sprite;



        // The first skip button is enabled once tower_max reaches 30, and the second once it
        // reaches 60.
        if (kPlayer.kPlayerInfo.tower_max >= 30)
           start_button_skip1.interactable = true;
        else
            start_button_skip1.interactable = false;

        if (kPlayer.kPlayerInfo.tower_max >= 60)
            start_button_skip2.interactable = true;
        else
            start_button_skip2.interactable = false;


    }

    public void pressed_TowerMain_StartBtn()
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
            return;

        print("pressedStartBtn");
        // Fewer than one tower ticket blocks the entry before the detail panel opens.
        if (kPlayer.kPlayerInfo.ticket_tower < 1)
        {
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(1205), null); //도전권이 부족합니다.
            return;
        }


        kTowerDetail.Setup();
    }

    public void pressedStartBtn1()
    {
        if (kPlayer.kPlayerInfo.ticket_tower < 1)
        {
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(1205), null); //도전권이 부족합니다.
            return;
        }
        // Confirming this skip requires tower_max of at least 31.
        if (kPlayer.kPlayerInfo.tower_max < 31)
        {
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2042), null); //해당 층수의 해금조건을 만촉하지 못했습니다.
            return;
        }

        CGame.Instance.Window_yesno("Notice", CGameTable.Instance.Get_text(2043),
            (rt) => {
                if (rt == "yes") {

                    // The index is set inside the yes branch, so cancelling leaves it unchanged.
                    kTower.start_mission_index = TowerBaseIndex() + 30;
                    kTowerDetail.Setup();
                }
        });


    }
    public void pressedStartBtn2()
    {
        if (kPlayer.kPlayerInfo.ticket_tower < 1)
        {
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(1205), null); //도전권이 부족합니다.
            return;
        }
        // Confirming this skip requires tower_max of at least 61.
        if (kPlayer.kPlayerInfo.tower_max < 61)
        {
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2044), null); //해당 층수의 해금조건을 만촉하지 못했습니다.
            return;
        }

        CGame.Instance.Window_yesno("Notice", CGameTable.Instance.Get_text(2045),
            (rt) => {
                if (rt == "yes")
                {

                    kTower.start_mission_index = TowerBaseIndex() + 60;
                    kTowerDetail.Setup();
                }
            });
    }


    /// <summary>
    /// Rounds the index down to floor 1 of its tower; for example, 10031 - (10030 % 10000) = 10031
    /// - 30 = 10001, so adding 30 gives 10031, floor 31.
    /// </summary>
    private int TowerBaseIndex()
    {
        return kTower.start_mission_index - (kTower.start_mission_index - 1) % 10000;
    }

    /// <summary>
    /// Adds the column-7 points and column-8 coins of rows 10001 to 10000 + _floor to the player;
    /// for example, _floor 3 sums rows 10001, 10002 and 10003, and 0 adds nothing.
    /// </summary>
    void TowerTotalReward(int _floor)
    {
        int sum = 0;
        int summoney = 0;
        for (int i = 0; i < _floor; i++)
        {
            int missionIndex = 10001 + i;
            List<string> missionList = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.TowerBattle_dic, missionIndex.ToString());

            // 포인트
            int point = int.Parse(missionList[7]);
            sum += point;

            // 코인
            int coin = int.Parse(missionList[8]);
            summoney += coin;

        }


        kPlayer.TowerPoint_add(sum, 0);
        kPlayer.TowerCoin_add(summoney, 0);
    }

}
