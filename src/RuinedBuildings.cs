/*
 * Drives the floor-selection screen. Start makes sure game data is loaded, closes the popup and
 * resets the top bar. It then builds one slot per floor up to Constants.MaxFloor and selects floor
 * 1. Picking a floor looks up that floor's table row. The row supplies the ticket label and a
 * BattleMonsterList key for the enemy grid, plus a RewardList key for the reward grid. Each grid
 * is cleared, refilled and resized to its children. pressedFloorBtn stores selectIdx and
 * needBattleticket. pressedStartBtn reads them, checks the deck and ticket balance, then hands
 * selectIdx to the RuinedBuildingsManager taken from BattleModeManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RuinedBuildings : MonoBehaviour {

    public TopBar topbar;
    public BasePopup popupNode;

    public GameObject floorSlot_prefab;
    public GameObject floorGrid;
    public GameObject enemyGrid;
    public GameObject rewardGrid;
    public GameObject monsterBtn_prefab;
    public GameObject rewardBtn_prefab;

    public Text remainTimeLabel;
    public Text floorTitleLabel;
    public Text needBattleticketLabel;


    /// <summary>
    /// This is the ticket cost of the selected floor, parsed in pressedFloorBtn and compared in
    /// pressedStartBtn.
    /// </summary>
    int needBattleticket;
    /// <summary>
    /// This is the 1-based floor number of the last pressed slot, passed to startMission.
    /// </summary>
    int selectIdx;
    RuinedBuildingsManager missionManager;

    private void Start()
    {
        // Game data must be ready here, because initFloor reads table rows through GameData before
        // Start returns.
        if (!GlobalSingleton<GameData>.instance.IsGameDataInit)
        {
            GlobalSingleton<GameData>.instance.initGameData();
        }

        popupNode.GetComponent<BasePopup>().closePopup();

        // The as cast gives null instead of throwing when the current battle mode is of another
        // type.
        missionManager = GlobalSingleton<BattleModeManager>.instance.currentBattleMode() as RuinedBuildingsManager;

        // The top bar is reset here, so its back stack holds only the Lobby entry pushed on the
        // next line.
        topbar.initTopBar(12);
        topbar.changeStack((int)RuinedBuildingsBackStack.Lobby);
        initFloor();
    }

    /// <summary>
    /// Pops the top bar's back stack. Only Lobby leaves the scene; a popped RuinedBuildings just restores
    /// the current stack value.
    /// </summary>
    public void pressedBackBtn()
    {
        // popBackAction removes the entry it returns. After Lobby is popped, the stack set up in
        // Start is empty.
        int backActionType = topbar.popBackAction();
        Debug.Log("backActionType : " + backActionType);

        // Values other than the two cases are popped and otherwise ignored.
        switch (backActionType)
        {
            case (int)RuinedBuildingsBackStack.Lobby:
                LoadingGirl.instance.changeScene("scLobby");
                break;
            case (int)RuinedBuildingsBackStack.RuinedBuildings:
                topbar.CurStack = (int)RuinedBuildingsBackStack.RuinedBuildings;
                break;
        }
    }

    /// <summary>
    /// 제패 층 리스트 생성
    /// </summary>
    private void initFloor()
    {
        // DestroyImmediate removes the old slots at once. The childCount in resizeGrid and the
        // GetChild(0) below then see only the new slots, which a deferred Destroy would not give.
        foreach (Transform child in floorGrid.transform)
        {
            DestroyImmediate(child.gameObject);
        }

        // Slots are numbered 1 to 50. floorIdx.ToString(), for example "1", is then the key used
        // for the table lookup.
        for (int i = 0; i < Constants.MaxFloor; i++)
        {
            GameObject obj = Instantiate(floorSlot_prefab);
            FloorSlot floorSlot = obj.GetComponent<FloorSlot>();

            UnityHelper.setParent(floorSlot.transform, floorGrid.transform, true);
            // Scale is forced back to 1 after parenting, so the slot keeps its prefab size under
            // the grid.
            floorSlot.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            floorSlot.floorLabel.text = string.Empty + (i + 1);
            floorSlot.floorIdx = (i + 1);

            // floorSlot is a fresh local in each pass of the loop, so every listener passes its
            // own slot.
            floorSlot.GetComponent<Button>().onClick.AddListener(() => { pressedFloorBtn(floorSlot.gameObject); });
        }

        resizeGrid();

        // Child 0 is floor 1, because the old children were removed immediately. Pressing it fills
        // the labels and both grids on entry.
        pressedFloorBtn(floorGrid.transform.GetChild(0).gameObject);
    }

    public void resizeGrid()
    {
        int childCount = floorGrid.transform.childCount;
        Vector2 cellSize = floorGrid.GetComponent<GridLayoutGroup>().cellSize;
        Vector2 spacing = floorGrid.GetComponent<GridLayoutGroup>().spacing;
        Vector2 resultSize = cellSize;
        // The column height is n cells plus n-1 gaps. Example: 50 slots, cell height 100 and
        // spacing 10 give 5000 + 490 = 5490. The width stays at one cell.
        resultSize.y = (cellSize.y * childCount) + (spacing.y * (childCount - 1));

        floorGrid.GetComponent<RectTransform>().sizeDelta = resultSize;
    }

    public void focusBtn(int idx)
    {
        foreach (Transform child in floorGrid.transform)
        {
            FloorSlot floorSlot = child.GetComponent<FloorSlot>();

            // Only the slot whose floorIdx matches gets its selection marker. An idx with no slot
            // clears every marker.
            if (floorSlot.floorIdx == idx)
            {
                floorSlot.selectObj.SetActive(true);
            }
            else
            {
                floorSlot.selectObj.SetActive(false);
            }
        }
    }

    public void pressedFloorBtn(GameObject floorBtnObj)
    {
        FloorSlot floorSlot = floorBtnObj.GetComponent<FloorSlot>();
        selectIdx = floorSlot.floorIdx;

        focusBtn(floorSlot.floorIdx);

        // The row key is the floor number as a string, and the columns follow
        // RuinedBuildingsListSequence.
        List<string> missionData = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.RuinedBuildingsListSequence_dic, floorSlot.floorIdx.ToString());
        floorTitleLabel.text = CGameTable.Instance.Get_text(2061) + " : " + floorSlot.floorIdx;
        needBattleticketLabel.text = missionData[(int)RuinedBuildingsListSequence.needBattleticket];
        // The cost comes from the label text just set. A non-numeric table value makes int.Parse
        // throw FormatException.
        needBattleticket = int.Parse(needBattleticketLabel.text);

        // This column holds the BattleMonsterList key used for the enemy grid, not a count.
        int needVp = int.Parse(missionData[(int)RuinedBuildingsListSequence.needBattleMonsterIdx]);
        int rewardIdx = int.Parse(missionData[(int)RuinedBuildingsListSequence.rewardIdx]);

        battleEnemyGridSetting(needVp);
        battleRewardGridSetting(rewardIdx);

    }

    /// <summary>
    /// 적 그리드 생성하기
    /// </summary>
    /// <param name="battleMonsterIdx"></param>
    public void battleEnemyGridSetting(int battleMonsterIdx)
    {
        // The loop walks down from the last child. Each DestroyImmediate shrinks childCount, so a
        // descending index stays valid.
        for (int i = enemyGrid.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(enemyGrid.transform.GetChild(i).gameObject);
        }
        Debug.Log("battle monster idx : " + battleMonsterIdx);
        List<string> dungeonEnemyData = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.BattleMonsterListSequence_dic, battleMonsterIdx.ToString());

        for (int i = 0; i < 3; i++)
        {
            // i = 0, 1, 2 reads columns 1, 4 and 7, which are enemy_idx1, enemy_idx2 and
            // enemy_idx3.
            string enemyIdx = dungeonEnemyData[(int)BattleMonsterListSequence.enemy_idx1 + (i * 3)];
            // "0" marks an empty enemy slot. continue skips it, so later enemies still appear.
            if (enemyIdx == "0") continue;
            // The click handler captures this per-iteration copy, so each button opens its own
            // enemy.
            string selectEnemyIdx = enemyIdx;

            List<string> enemyData = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.MonsterListSequence_dic, enemyIdx);
            int enemyLevel = int.Parse(enemyData[(int)MonsterListSequence.level]);
            int enemyStar = int.Parse(enemyData[(int)MonsterListSequence.star1]);
            string enemyHeroCode = enemyData[(int)MonsterListSequence.hatIcon];

            // The Hero is built only to get IconImage for the button.
            Hero enemyHero = new Hero();
            enemyHero.initHero(enemyHeroCode, enemyStar, enemyLevel);

            GameObject obj = Instantiate(monsterBtn_prefab);
            HeroManagerHeroBtn enemy = obj.GetComponent<HeroManagerHeroBtn>();

            UnityHelper.setParent(enemy.transform, enemyGrid.transform, true);
            enemy.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            enemy.printHeroImage(enemyHero.IconImage);
            enemy.printLevel(enemyLevel);
            enemy.printStar(enemyStar);

            enemy.GetComponent<Button>().onClick.AddListener(() => { pressedMonsterBtn(selectEnemyIdx); });
        }
        resizeEnemyGrid();
    }

    public void resizeEnemyGrid()
    {
        int childCount = enemyGrid.transform.childCount;
        Vector2 cellSize = enemyGrid.GetComponent<GridLayoutGroup>().cellSize;
        Vector2 spacing = enemyGrid.GetComponent<GridLayoutGroup>().spacing;
        Vector2 resultSize = cellSize;
        // The row width is n cells plus n-1 gaps. Example: 3 enemies, cell width 120 and spacing
        // 20 give 360 + 40 = 400.
        resultSize.x = (cellSize.x * childCount) + (spacing.x * (childCount - 1));

        enemyGrid.GetComponent<RectTransform>().sizeDelta = resultSize;
    }

    /// <summary>
    /// 미션 보상 리스트 생성
    /// </summary>
    /// <param name="rewardIdx"></param>
    public void battleRewardGridSetting(int rewardIdx)
    {
        for (int i = rewardGrid.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(rewardGrid.transform.GetChild(i).gameObject);
        }
        Debug.Log("reward idx : " + rewardIdx);

        List<string> rewardData = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.RewardListSequence_dic, rewardIdx.ToString());

        // At most MaxRewardTurm (10) reward triplets are read.
        for (int i = 0; i < Constants.MaxRewardTurm; i++)
        {
            string itemIdx;

            if (i == 0)
            {
                itemIdx = rewardData[(int)RewardListSequence.item_idx1];
            }
            else
            {
                // Slot i reads column 1 + 3i, for example i = 2 reads 7 (Item_idx3). The i == 0
                // branch yields the same column 1.
                itemIdx = rewardData[(int)RewardListSequence.item_idx1 + (i * 3)];
            }

            // Unlike the enemy grid, the first "0" ends the list. Rewards listed after an empty
            // slot are not shown.
            if (itemIdx == "0") break;

            EquipItem ei = new EquipItem();
            ei.initItemEquip(itemIdx, 1, 0, 0);

            GameObject obj = Instantiate(rewardBtn_prefab);
            HeroManagerItemBtn itemBtn = obj.GetComponent<HeroManagerItemBtn>();
            UnityHelper.setParent(itemBtn.transform, rewardGrid.transform, true);
            itemBtn.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            itemBtn.printImage(ei.IconImage);
            itemBtn.printLevel(ei.Level);
            itemBtn.printGrade(ei.Grade);
            itemBtn.printEnchantNum(ei.EnchantNum);

            // itemIdx is declared inside the loop, so each listener keeps its own item key.
            itemBtn.GetComponent<Button>().onClick.AddListener(() => { pressedRewardBtn(itemIdx); });
        }

        resizeRewardGrid();
    }

    public void resizeRewardGrid()
    {
        int childCount = rewardGrid.transform.childCount;
        Vector2 cellSize = rewardGrid.GetComponent<GridLayoutGroup>().cellSize;
        Vector2 spacing = rewardGrid.GetComponent<GridLayoutGroup>().spacing;
        Vector2 resultSize = cellSize;
        resultSize.x = (cellSize.x * childCount) + (spacing.x * (childCount - 1));

        rewardGrid.GetComponent<RectTransform>().sizeDelta = resultSize;
    }

    public void pressedMonsterBtn(string enemyIdx)
    {
        Debug.Log("pressed monster btn : " + enemyIdx);

        List<string> enemyData = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.MonsterListSequence_dic, enemyIdx);
        string enemyHeroCode = enemyData[(int)MonsterListSequence.hatIcon];
        // The hero row is found through the monster's hatIcon column. The popup text comes from
        // HeroInfo, while level and star come from the monster row.
        List<string> enemyHeroData = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, enemyHeroCode);
        string problemIconName = enemyHeroData[(int)HeroInfoSequence.hatIcon];

        popupNode.showPopup((int)ArenaPopupType.EnemyDetail);

        // getActivePopup is called after showPopup, so it refers to the enemy-detail popup just
        // opened.
        WorldMapEnemyDetailPopup detailPopup = popupNode.getActivePopup().GetComponent<WorldMapEnemyDetailPopup>();
        ImageHelper.setIconImage(detailPopup.enemyImage, problemIconName);
        detailPopup.enemyNameLabel.text = enemyHeroData[(int)HeroInfoSequence.name];
        detailPopup.enemyJobLabel.text = GlobalSingleton<Common>.instance.attrTypeToString(int.Parse(enemyHeroData[(int)HeroInfoSequence.attribute_type]));
        detailPopup.enemyLevelLabel.text = "Lv " + enemyData[(int)MonsterListSequence.level];
        detailPopup.enemyDescLabel.text = enemyHeroData[(int)HeroInfoSequence.desc];
        detailPopup.setStar(int.Parse(enemyData[(int)MonsterListSequence.star1]));

        SoundManager.instance.PlaySound("eff_ui_botton_com");
    }

    public void pressedRewardBtn(string itemIdx)
    {
        popupNode.showPopup((int)ArenaPopupType.ItemDetail);

        WorldMapItemDetailPopup detailPopup = popupNode.getActivePopup().GetComponent<WorldMapItemDetailPopup>();

        // Item details come from the ItemList table, not from the EquipItem built for the grid
        // button.
        List<string> itemData = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.ItemListSequence_dic, itemIdx);
        ImageHelper.setIconImage(detailPopup.itemImage, itemData[(int)ItemListSequence.iconImage]);
        detailPopup.itemNameLabel.text = itemData[(int)ItemListSequence.itemName];
        detailPopup.itemAbilityLabel.text = GlobalSingleton<Common>.instance.itemBasicAbilityToString(int.Parse(itemData[(int)ItemListSequence.basicAbility]));
        detailPopup.itemDescLabel.text = itemData[(int)ItemListSequence.desc];

        SoundManager.instance.PlaySound("eff_ui_botton_com");
    }

    public void pressedStartBtn()
    {
        // The deck check comes before the ticket check, so an empty deck shows only message 2005.
        if (GlobalSingleton<GameData>.instance.PlayerData.isEmptyDeck())
        {
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2005), null);
            return;
        }
        // The comparison is strict, so a balance equal to the cost is enough. A cost of 5 with 5
        // tickets starts the mission.
        if (needBattleticket > GlobalSingleton<GameData>.instance.PlayerData.BattleTicket)
        {
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2006), null);
        }
        else
        {
            SoundManager.instance.PlaySound("eff_battle_readystart");

            // The loading overlay is shown before startMission, which changes the scene to
            // scBattle.
            LoadingGirl.instance.gameObject.SetActive(true);
            missionManager.startMission(selectIdx);
        }
    }
}
