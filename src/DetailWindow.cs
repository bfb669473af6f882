/*
 * Shows the detail panel for one stage and starts it. initDetailWindow loads the stage's mission
 * row into cached fields and labels, then rebuilds the enemy and reward icon grids. It must run
 * before any other method, because the start buttons and grid builders read missionManager,
 * missionIdx and clearRewardIdx from it. Both start buttons run the same deck, ticket and level
 * checks before passing the stage index to the MissionManager taken from BattleModeManager. Enemy
 * and reward presses open popups 0 and 1 of popupNode. Closing the panel turns world-map scrolling
 * back on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DetailWindow : MonoBehaviour
{
    public GameObject worldMapObj;

    public BasePopup popupNode;

    public Text titleObj;
    public Text descObj;
    public GameObject enemyGrid;
    public GameObject rewardGrid;


    public GameObject detailMonsterBtn_prefab;
    public GameObject detailRewardBtn_prefab;


    public Text needBattleticketLabel;


    /// <summary>
    /// Index of the stage last passed to initDetailWindow. pressedStartBtn2 looks up its clear
    /// count with it, and Mission_start hands it to MissionManager.
    /// </summary>
    int missionIdx;
    /// <summary>
    /// Reward keys from the mission row. Only clearRewardIdx is looked up here, by
    /// battleRewardGridSetting. firstClearRewardIdx is read only through its property.
    /// </summary>
    string firstClearRewardIdx;
    string clearRewardIdx;
    /// <summary>
    /// Parsed from the same req_point cell that needBattleticketLabel shows, so the check and the
    /// label always agree.
    /// </summary>
    int needBattleticket;
    int limitedPlayerLevel;
    List<string> mission;
    /// <summary>
    /// Re-read at each initDetailWindow from BattleModeManager's current mode. It is null when that
    /// mode is not a MissionManager.
    /// </summary>
    MissionManager missionManager;
    public string FirstClearRewardIdx
    {
        get { return firstClearRewardIdx; }
    }
    public string ClearRewardIdx
    {
        get { return clearRewardIdx; }
    }
    public int NeedBattleTicket
    {
        get { return needBattleticket; }
    }
    public int LimitedPlayerLevel
    {
        get { return limitedPlayerLevel; }
    }

    /// <summary>
    /// Takes every cached value from the stage's mission row before rebuilding the grids, so nothing
    /// from the previously opened stage carries over.
    /// </summary>
    public void initDetailWindow(int idx)
    {
        Debug.Log("initDetailWindow " + idx);
        // The as cast gives null rather than throwing when the current mode is a different battle
        // mode. That case is only logged.
        missionManager = GlobalSingleton<BattleModeManager>.instance.currentBattleMode() as MissionManager;

        if (missionManager == null)
        {
            Debug.Log("ERROR: initDetailWindow  missionManager " + idx);
        }
        missionIdx = idx;

        // The row is a list of strings indexed by MissionSequence columns.
        mission = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.MissionSequence_dic, idx.ToString());
        firstClearRewardIdx = mission[(int)MissionSequence.firstClear_rwd];
        clearRewardIdx = mission[(int)MissionSequence.clear_rwd];
        titleObj.text = mission[(int)MissionSequence.name_en];
        descObj.text = mission[(int)MissionSequence.desc_en];
        // int.Parse throws FormatException if the cell is not a plain integer.
        needBattleticket = int.Parse(mission[(int)MissionSequence.req_point]);
        needBattleticketLabel.text = mission[(int)MissionSequence.req_point];
        limitedPlayerLevel = int.Parse(mission[(int)MissionSequence.limmited_playerlevel]);

        battleEnemyGridSetting();
        // Each grid goes back to its origin after a rebuild, so a grid scrolled for the previous
        // stage starts at its first cell.
        enemyGrid.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        battleRewardGridSetting();
        rewardGrid.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
    }

    /// <summary>
    /// Runs the checks in order and stops at the first failure with its table message: empty deck,
    /// then too few tickets, then player level below the stage limit. It returns true only if all
    /// three pass. For example, with a cost of 5 and 4 tickets held, the second message shows and
    /// false is returned.
    /// </summary>
    bool Mission_start_is()
    {
        if (GlobalSingleton<GameData>.instance.PlayerData.isEmptyDeck())
        {
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2005), null);
            return false;
        }

        if (needBattleticket > GlobalSingleton<GameData>.instance.PlayerData.BattleTicket)
        {
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2006), null);
            return false;
        }

        if (limitedPlayerLevel > GlobalSingleton<GameData>.instance.PlayerData.Level)
        {
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2039), null);
            return false;
        }

        return true;
    }

    public void pressedStartBtn()
    {
        // When TimeDelay_is(0.3f) is true, the press is dropped before any sound or state change.
        if (CGame.Instance.TimeDelay_is(0.3f))
        {
            return;
        }
        SoundManager.instance.PlaySound("eff_battle_readystart");
        // Cleared before the checks, so the flag stays false even when a check then blocks the
        // start.
        GlobalSingleton<GameData>.instance.PlayerData.bMissionContinue = false;

        if (!Mission_start_is())
        {
            return;
        }

        Mission_start();
    }

    /// <summary>
    /// Start path for replaying a stage already cleared. It needs a clear count of at least 1, then
    /// the same checks, then a yes/no dialog.
    /// </summary>
    public void pressedStartBtn2()
    {
        SoundManager.instance.PlaySound("eff_battle_readystart");

        // MissionList_find gives null for a stage never played. That is treated the same as zero
        // clears.
        MissionInfo t = CGame.Instance.GetPlayer().MissionList_find(missionIdx);
        if (t == null || t.clear_count < 1)
        {
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2048), null);
            return;
        }


        if (!Mission_start_is())
        {
            return;
        }

        // Either answer starts the mission with bMissionContinue true and the isAutoBattle pref
        // set to 1. A yes also opens the fake screen with BGM stopped and muted, and its callback
        // undoes both.
        CGame.Instance.Window_yesno("Notice", CGameTable.Instance.Get_text(2049), delegate (string rt)
        {
            if (rt == "yes")
            {
                GlobalSingleton<GameData>.instance.PlayerData.bFakeScreen = true;
                SoundManager.instance.fakescreenMute = true;
                SoundManager.instance.StopBGM();
                CGame.Instance.Window_FakeScreen(String.Empty, delegate (string rtn) 
                {                    
                    GlobalSingleton<GameData>.instance.PlayerData.bFakeScreen = false;
                    SoundManager.instance.fakescreenMute = false;
                    SoundManager.instance.resumeBGM();
                });                
            }
            else
            {
                // Clears a fake-screen flag that an earlier yes may have left set.
                GlobalSingleton<GameData>.instance.PlayerData.bFakeScreen = false;
            }
            GlobalSingleton<GameData>.instance.PlayerData.bMissionContinue = true;
            PlayerPrefs.SetInt("isAutoBattle", 1);
            Mission_start();
        });

    }

    /// <summary>
    /// Turns on the loading overlay, then sets MissionIdx before startMission runs the mission's
    /// first action.
    /// </summary>
    void Mission_start()
    {
        LoadingGirl.instance.gameObject.SetActive(true);
        missionManager.MissionIdx = missionIdx;
        missionManager.startMission(missionIdx);
    }

    /// <summary>
    /// Replaces the enemy cells with one button per unique enemy index from
    /// MissionManager.enemyIdxList, in that list's order.
    /// </summary>
    public void battleEnemyGridSetting()
    {
        foreach (Transform child in enemyGrid.transform)
        {
            Destroy(child.gameObject);
        }
        // Destroy only takes effect at the end of the frame. Detaching the children now keeps
        // resizeEnemyGrid from counting the old cells.
        enemyGrid.transform.DetachChildren();

        List<string> dic_mission_enemy_idx; 

        dic_mission_enemy_idx = missionManager.enemyIdxList(missionIdx.ToString());

        foreach (string enemyIdx in dic_mission_enemy_idx)
        {
            string ceachIdx = enemyIdx;
            List<string> tempList = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.MonsterListSequence_dic, enemyIdx);
            // In the monster row, column 2 is the hero index, 4 the star and 5 the level.
            // pressedMonsterBtn reads the same columns.
            int star = int.Parse(tempList[4]);
            int level = int.Parse(tempList[5]);
            string heroIdx = tempList[2];

            // A temporary Hero is built only to get the icon for that hero at that star and level.
            Hero tempHero = new Hero();
            tempHero.initHero(heroIdx, star, level);

            HeroManagerHeroBtn heroBtn = Instantiate(detailMonsterBtn_prefab).GetComponent<HeroManagerHeroBtn>();
            UnityHelper.setParent(heroBtn.transform, enemyGrid.transform, true);
            // The scale is reset to 1 after parenting, so the cell is not drawn at a scale
            // inherited from the parent change.
            heroBtn.transform.localScale = new Vector3(1f, 1f, 1f);
            heroBtn.printHeroImage(tempHero.IconImage);
            heroBtn.printLevel(level);
            heroBtn.printStar(star);

            // Each listener captures its own copy of the enemy index, so a press reports that
            // cell's enemy.
            heroBtn.GetComponent<Button>().onClick.AddListener(() => pressedMonsterBtn(ceachIdx));
        }

        // Resizes only after every cell is attached, so the width counts all of them.
        resizeEnemyGrid();
    }

    /// <summary>
    /// Sizes the grid width to fit its children in one row, e.g. 3 cells of 100 with spacing 10
    /// give 3*100 + 2*10 = 320.
    /// </summary>
    public void resizeEnemyGrid()
    {
        int childCnt = enemyGrid.transform.childCount;
        Vector2 cellSize = enemyGrid.GetComponent<GridLayoutGroup>().cellSize;
        Vector2 padding = enemyGrid.GetComponent<GridLayoutGroup>().spacing;

        Vector2 newGridSize = cellSize;
        newGridSize.x = cellSize.x * childCnt + padding.x * (childCnt - 1);

        enemyGrid.GetComponent<RectTransform>().sizeDelta = newGridSize;
    }

    public void battleRewardGridSetting()
    {
        foreach (Transform child in rewardGrid.transform)
        {
            Destroy(child.gameObject);
        }
        rewardGrid.transform.DetachChildren();

        List<string> tempList2 = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.RewardListSequence_dic, clearRewardIdx);
        // The reward row holds up to 10 entries of three columns each, starting at column 1: item
        // index, then count. The third column is not read here. An item index of "0" ends the list
        // early. For example, entry i=2 reads columns 7 and 8.
        for (int i = 0; i < 10; i++)
        {
            string itemIdx = tempList2[1 + i * 3];
            string ct = tempList2[1 + i * 3 + 1];

            if (itemIdx == "0")
            {
                break;
            }
            // RewardButtonDisplay gets the prefab and the grid. resizeRewardGrid then sizes the
            // grid by rewardGrid's child count.
            CGame.Instance.RewardButtonDisplay(int.Parse(itemIdx), int.Parse(ct), detailRewardBtn_prefab, rewardGrid);
        }

        resizeRewardGrid();
    }

    public void resizeRewardGrid()
    {
        // Same one-row width formula as resizeEnemyGrid, applied to the reward grid.
        int childCnt = rewardGrid.transform.childCount;
        Vector2 cellSize = rewardGrid.GetComponent<GridLayoutGroup>().cellSize;
        Vector2 padding = rewardGrid.GetComponent<GridLayoutGroup>().spacing;

        Vector2 newGridSize = cellSize;
        newGridSize.x = cellSize.x * childCnt + padding.x * (childCnt - 1);

        rewardGrid.GetComponent<RectTransform>().sizeDelta = newGridSize;
    }

    /// <summary>
    /// Fills the enemy popup from two lookups: the monster row gives the hero index, level and
    /// star, and the hero info row gives the image, name, description and type.
    /// </summary>
    public void pressedMonsterBtn(string enemyIdx)
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
        {
            return;
        }
        Debug.Log("pressed monster btn : " + enemyIdx);

        List<string> tempList3 = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.MonsterListSequence_dic, enemyIdx);
        string heroIdx = tempList3[2];

        List<string> tempList4 = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, heroIdx);
        // Column 4 of the hero info row is the icon image name passed to ImageHelper.setIconImage.
        string heroImgName = tempList4[4];


        // showPopup(0) must leave the enemy popup active, because getActivePopup is expected to
        // carry a WorldMapEnemyDetailPopup.
        popupNode.showPopup(0);

        WorldMapEnemyDetailPopup p = popupNode.getActivePopup().GetComponent<WorldMapEnemyDetailPopup>();

        ImageHelper.setIconImage(p.enemyImage, heroImgName);
        // The English name and description in columns 17 and 18 are the defaults. Only when
        // sLanguage is "Korean" are they replaced by columns 1 and 2.
        p.enemyNameLabel.text = tempList4[17];
        switch (CGame.Instance.sLanguage)
        {
            case "Korean": p.enemyNameLabel.text = tempList4[1]; break;
            default: break;
        }

        p.enemyDescLabel.text = tempList4[18];
        switch (CGame.Instance.sLanguage)
        {
            case "Korean": p.enemyDescLabel.text = tempList4[2]; break;
            default: break;
        }

        // Column 7 is parsed as an int and turned into text by attrTypeToString.
        p.enemyJobLabel.text = GlobalSingleton<Common>.instance.attrTypeToString(int.Parse(tempList4[7]));
        p.enemyLevelLabel.text = "Lv " + tempList3[5];

        p.setStar(int.Parse(tempList3[4]));

        SoundManager.instance.PlaySound("eff_ui_botton_com");
    }

    /// <summary>
    /// Fills the item popup from the item index alone. The name, description, ability text and icon
    /// all come from CGame by the parsed id.
    /// </summary>
    public void pressedRewardBtn(string itemIdx)
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
        {
            return;
        }

        // Popup 1 must carry a WorldMapItemDetailPopup component.
        popupNode.showPopup(1);

        WorldMapItemDetailPopup p = popupNode.getActivePopup().GetComponent<WorldMapItemDetailPopup>();
        int id = int.Parse(itemIdx);
        CGame.Instance.IconImage_set(p.itemImage, id);

        p.itemNameLabel.text = CGame.Instance.Item_name_get(id);
        p.itemDescLabel.text = CGame.Instance.Item_desc_get(id);
        p.itemAbilityLabel.text = CGame.Instance.Item_ability_get(id);

        SoundManager.instance.PlaySound("eff_ui_botton_com");
    }

    public void pressedCloseBtn()
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
        {
            return;
        }
        // Hiding the panel and re-enabling map scrolling go together, so the map pages again once
        // the panel is gone.
        gameObject.SetActive(false);
        worldMapObj.GetComponent<WorldMap>().setScrollMapEnable(true);

        SoundManager.instance.PlaySound("eff_ui_botton_com");
    }

    public void pressedPopupCloseBtn()
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
        {
            return;
        }
        SoundManager.instance.PlaySound("eff_ui_botton_com");
        // Closes only the open popup. The detail panel itself stays open.
        popupNode.closePopup();
    }
}
