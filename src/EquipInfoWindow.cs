/*
 * Shows the unequipped items of one slot type in a SmartGrid, and lets the player select one to
 * see its details, equip it on the hero open in HeroDetailWindow, release it, or open level-up,
 * enchant and sell views. The window is the grid's data provider: refrashGrid loads, filters and
 * sorts slotItemList, then SetData and Refresh make the grid call count and Set for each visible
 * cell. selectUseIdx holds the selected item's UseIdx, with -1 meaning none, and it drives both
 * the highlights and the action checks. Equip and release change the hero, report the changed
 * items to the server through PlayerData, and then redraw the hero view and the grid.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

public class EquipInfoWindow : MonoBehaviour, SmartGrid.IDataProvider
{
    public TopBar topbar;
    public BasePopup popupNode;
    public HeroDetailWindow heroDetailWindow;
    public GameObject heroViewObj;
    public GridLayoutGroup selectGrid;
    public SmartGrid grid;
    public GameObject equipBtnObj;
    public GameObject releaseBtnObj;

    public enum SortMethod
    {
        Grade,
        Level,
        Name,
        Attr,
    }
    private SortMethod sortMethod;
    public Dropdown sortDropdown;

    public Text descNameLabel;
    public Text descLevelLabel;
    public Text descEnchantLabel;
    public Text descAbilityLabel;

    private int selectType;
    /// <summary>
    /// -1 means no item is selected; the action buttons compare it with &lt; 0 and printItemDesc
    /// compares it with == -1.
    /// </summary>
    private long selectUseIdx = -1;

    /// <summary>
    /// Stays null until refrashGrid first runs; Awake sets it up through initEquipInfoWindow before
    /// the grid asks for count.
    /// </summary>
    private List<EquipItem> slotItemList;

    public int SelectType
    {
        get { return selectType; }
    }
    public long SelectUseIdx
    {
        get { return selectUseIdx; }
        set { selectUseIdx = value; }
    }


    int SmartGrid.IDataProvider.count { get { return slotItemList.Count; } }
    /// <summary>
    /// Fills a grid cell with the data of item idx, points its press callback at pressedItemBtn,
    /// and shows the selection image only when the item's UseIdx equals selectUseIdx.
    /// </summary>
    void SmartGrid.IDataProvider.Set(int idx, GameObject obj)
    {
        EquipItem item = slotItemList[idx];

        HeroManagerItemSelectBtn btn = obj.GetComponent<HeroManagerItemSelectBtn>();
        btn.name = "heroManager_itemSelectBtn_" + idx;
        btn.UseIdx = item.UseIdx;
        btn.ItemName = item.ItemName;
        btn.BasicAbility = item.BasicAbility;
        btn.BasicAbilityValue = item.BasicAbilityValue;
        btn.SlotIdx = item.SlotType;
        btn.printImage(item.IconImage);
        btn.printLevel(item.Level);
        btn.printGrade(item.Grade);
        btn.printEnchantNum(item.EnchantNum);

        // Needs a child named "emptyText" under the cell; Find returns null without it, and the
        // SetActive call then throws.
        btn.transform.Find("emptyText").gameObject.SetActive(false);
        btn.callback = pressedItemBtn;
        if (selectUseIdx == btn.UseIdx)
        {
            btn.selectImageObj.SetActive(true);
        }
        else
        {
            btn.selectImageObj.SetActive(false);
        }
    }

    void Awake()
    {
        sortDropdown.onValueChanged.AddListener(onSortChanged);
        sortDropdown.captionText.text = "grade";
        sortDropdown.options[0].text = "grade";
        sortDropdown.options[1].text = "level";
        sortDropdown.options[2].text = "name";

        // selectType starts at 5, so the first initEquipInfoWindow call, with tabIdx 0, opens the
        // tab whose slotType is 5.
        selectType = 5;
        initEquipInfoWindow();
    }

    /// <summary>
    /// Selects the tab for tabIdx, where 0 means keep the current selectType. It then clears the
    /// item selection and the description before reloading the grid. If no tab has a matching
    /// slotType, selectType keeps its old value.
    /// </summary>
    public void initEquipInfoWindow(int tabIdx = 0)
    {
        Debug.Log("---initEquipInfoWindow : " + tabIdx);
        if (tabIdx == 0)
        {
            tabIdx = selectType;
        }
        foreach (Transform child in selectGrid.transform)
        {
            SlotTab child_slotTab = child.GetComponent<SlotTab>();
            if (child_slotTab.slotType == tabIdx)
            {
                Toggle toggle = child_slotTab.GetComponent<Toggle>();
                toggle.isOn = true;
                selectType = tabIdx;
            }
        }

        selectUseIdx = -1;
        printItemDesc(null);
        refrashGrid();
    }

    //togle 활용
    public void pressedTabBtn(int tabIdx)
    {
        selectType = tabIdx;
        refrashGrid();
    }

    /// <summary>
    /// Fetches the player's items of selectType, removes those with IsEquip true, and sorts the
    /// rest. It then hands the list to the grid and scrolls back to position 0.
    /// </summary>
    public void refrashGrid()
    {
        slotItemList = GlobalSingleton<GameData>.instance.PlayerData.getHaveSlotItem(selectType);
        slotItemList.RemoveAll(i => i.IsEquip == true);
        switch (sortMethod)
        {
            case SortMethod.Grade:
                slotItemList.Sort(new Comparison<EquipItem>(sortByGrade));
                break;
            case SortMethod.Level:
                slotItemList.Sort(new Comparison<EquipItem>(sortByLevel));
                break;
            case SortMethod.Name:
                slotItemList.Sort(new Comparison<EquipItem>(sortByName));
                break;
            case SortMethod.Attr:
                slotItemList.Sort(new Comparison<EquipItem>(sortByAttr));
                break;
        }

        grid.SetData(this);
        grid.setPos(0);
    }

    public void tempToggle(bool isToggle)
    {
    }

    public void showEquipBtn(bool isEquip)
    {
        if (isEquip)
        {
            equipBtnObj.SetActive(true);
            releaseBtnObj.SetActive(false);
        }
        else
        {
            equipBtnObj.SetActive(false);
            releaseBtnObj.SetActive(true);
        }
    }

    /// <summary>
    /// Selects the pressed item, shows the equip button instead of release, resets the hero view's
    /// SelectType to 0, fills the description, and redraws the grid so the highlight moves.
    /// </summary>
    public void pressedItemBtn(HeroManagerItemBtn btn)
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
        {
            return;
        }
        SoundManager.instance.PlaySound("eff_ui_botton_com");
        Debug.Log("pressedItemBtn : " + btn.UseIdx);

        selectUseIdx = btn.UseIdx;
        showEquipBtn(true);

        heroViewObj.GetComponent<HeroItemSlotInfo>().SelectType = 0;
        heroViewObj.GetComponent<HeroItemSlotInfo>().checkSelectBtn();

        printItemDesc(btn);
        grid.Refresh(true);
    }

    /// <summary>
    /// Moves the highlight by walking the grid's current child cells directly instead of calling
    /// Set through Refresh. Every child must have a HeroManagerItemSelectBtn.
    /// </summary>
    public void checkSelectBtn()
    {
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            HeroManagerItemSelectBtn btn = grid.transform.GetChild(i).GetComponent<HeroManagerItemSelectBtn>();
            if (selectUseIdx == btn.UseIdx)
            {
                btn.selectImageObj.SetActive(true);
            }
            else
            {
                btn.selectImageObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Needs a selected item whose level is below the player's level. With player level 10, an item
    /// at level 10 shows text 2015 instead of opening the level-up view.
    /// </summary>
    public void pressedItemLevelUpBtn()
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
        {
            return;
        }
        SoundManager.instance.PlaySound("eff_ui_botton_com");
        Debug.Log("pressedItemLevelUpBtn");

        if (selectUseIdx < 0)
        {
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2014));
            return;
        }
        EquipItem item = GlobalSingleton<GameData>.instance.PlayerData.getItem_equip(selectUseIdx);
        if (item.Level >= GlobalSingleton<GameData>.instance.PlayerData.Level)
        {
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2015));
            return;
        }


        // The stack is switched with changeStack(3) before the detail window shows the level-up
        // view.
        topbar.changeStack(3);
        heroDetailWindow.showItemLevelUp(selectUseIdx);
    }

    /// <summary>
    /// Needs only a selection to open the enchant view; no level check is made here.
    /// </summary>
    public void pressedItemEnchantBtn()
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
        {
            return;
        }

        SoundManager.instance.PlaySound("eff_ui_botton_com");

        if (selectUseIdx < 0)
        {
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2014));
            return;
        }
        topbar.changeStack(3);
        heroDetailWindow.showItemEnchant(selectUseIdx);
    }

    public void pressedItemSellBtn()
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
        {
            return;
        }

        SoundManager.instance.PlaySound("eff_ui_botton_com");

        // Clears the selection and calls showItemSell with -1, so this path never passes a chosen
        // item.
        selectUseIdx = -1;
        topbar.changeStack(3);
        heroDetailWindow.showItemSell(-1);
    }

    /// <summary>
    /// Equips the selected item on the hero open in HeroDetailWindow. Any item already in that slot
    /// type is released first, and the old and new items are each sent with equipItemInfoToServer.
    /// The hero detail, the hero view and the grid are redrawn afterwards.
    /// </summary>
    public void pressedItemEquipBtn()
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
        {
            return;
        }
        SoundManager.instance.PlaySound("eff_ui_botton_com");
        if (selectUseIdx < 0)
        {
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2014));
            return;
        }

        EquipItem item = GlobalSingleton<GameData>.instance.PlayerData.getItem_equip(selectUseIdx);
        string curHeroIdx = heroDetailWindow.HeroIdx;
        Hero curHero = GlobalSingleton<GameData>.instance.PlayerData.getHero(curHeroIdx);
        print("pressedItemEquipBtn " + item.SlotType + "               " + item.BasicAbility + " " + curHero.Attr);

        if (!CheckWeaponAttr(item, curHero))
        {
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2118));
            return;
        }

        EquipItem curSlotItem = curHero.getEquipItem(item.SlotType);
        if (curSlotItem != null)
        {
            // 장착 된 슬롯에 다른 아이템이 있다면 해제해주고 서버에 보냄
            curHero.itemRelease(curSlotItem.SlotType);
            GlobalSingleton<GameData>.instance.PlayerData.equipItemInfoToServer(curSlotItem);
        }
        curHero.itemEquip(item.SlotType, item);
        GlobalSingleton<GameData>.instance.PlayerData.equipItemInfoToServer(item);
        heroDetailWindow.showHeroDetail(true, curHeroIdx);

        heroViewObj.GetComponent<HeroItemSlotInfo>().refrashHeroItemSlotInfo(curHero);

        // refrashGrid drops items with IsEquip true when it reloads the list.
        refrashGrid();
        // Quest 1006 is checked the same way as in the deck window, and a "0" reply loads
        // "scLobby".
        if (CQuest.Instance.QuestCheck(1006))
        {
            CGame.Instance.Quest_ok("", (string rtn) =>
            {
                if (rtn == "0")
                {
                    LoadingGirl.instance.changeScene("scLobby");
                }
            });
        }
    }

    /// <summary>
    /// Items of any slot type other than 5 pass. For slot type 5, hero Attr 1 to 5 needs
    /// BasicAbility 4, 5, 7, 6 and 8 in that order. A hero with Attr 3 and an item with
    /// BasicAbility 6 fails, and any other Attr value passes.
    /// </summary>
    private bool CheckWeaponAttr(EquipItem _Item, Hero _hero)
    {
        if (_Item.SlotType != 5)
        {
            return true;
        }
        if (_hero.Attr == 1 && _Item.BasicAbility != 4)
        {
            return false;
        }
        if (_hero.Attr == 2 && _Item.BasicAbility != 5)
        {
            return false;
        }
        if (_hero.Attr == 3 && _Item.BasicAbility != 7)
        {
            return false;
        }
        if (_hero.Attr == 4 && _Item.BasicAbility != 6)
        {
            return false;
        }
        if (_hero.Attr == 5 && _Item.BasicAbility != 8)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Releases the selected item from its slot type on the current hero, clears the selection,
    /// sends the item with equipItemInfoToServer, and redraws as equip does.
    /// </summary>
    public void pressedItemReleaseBtn()
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
        {
            return;
        }

        SoundManager.instance.PlaySound("eff_ui_botton_com");
        if (selectUseIdx < 0)
        {
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2014));
            return;
        }

        EquipItem item = GlobalSingleton<GameData>.instance.PlayerData.getItem_equip(selectUseIdx);
        string curHeroIdx = heroDetailWindow.HeroIdx;
        Hero curHero = GlobalSingleton<GameData>.instance.PlayerData.getHero(curHeroIdx);
        curHero.itemRelease(item.SlotType);
        selectUseIdx = -1;
        GlobalSingleton<GameData>.instance.PlayerData.equipItemInfoToServer(item);
        heroDetailWindow.showHeroDetail(true, curHeroIdx);

        heroViewObj.GetComponent<HeroItemSlotInfo>().SelectType = 0;
        heroViewObj.GetComponent<HeroItemSlotInfo>().refrashHeroItemSlotInfo(curHero);
        refrashGrid();
    }

    /// <summary>
    /// Blanks all four labels when there is no button or no selection. The {1:P1} format multiplies
    /// by 100 and keeps one decimal, so abilities 15, 16 and 1 show 0.125 as 12.5%. Every other
    /// ability is shown after subtracting 1, so 1.2 becomes 20.0%.
    /// </summary>
    public void printItemDesc(HeroManagerItemBtn btn)
    {
        if (btn == null || selectUseIdx == -1)
        {
            descNameLabel.text = string.Empty;
            descLevelLabel.text = string.Empty;
            descEnchantLabel.text = string.Empty;
            descAbilityLabel.text = string.Empty;
            return;
        }
        descNameLabel.text = btn.ItemName;
        descLevelLabel.text = "Level : " + btn.Level;
        descEnchantLabel.text = "+" + btn.EnchantNum;
        string basicString = GlobalSingleton<Common>.instance.itemBasicAbilityToString(btn.BasicAbility);
        switch (btn.BasicAbility)
        {
            case 15:
            case 16:
            case 1:
                descAbilityLabel.text = string.Format("{0} {1:P1}", basicString, btn.BasicAbilityValue);
                break;
            default:
                descAbilityLabel.text = string.Format("{0} {1:P1}", basicString, btn.BasicAbilityValue - 1.0f);
                break;
        }
    }

    void onSortChanged(int option)
    {
        sortMethod = (SortMethod)option;
        refrashGrid();
    }

    /// <summary>
    /// Orders by name ascending, then ItemIdx descending.
    /// </summary>
    int sortByName(EquipItem x, EquipItem y)
    {
        int ret = x.ItemName.CompareTo(y.ItemName);
        if (ret != 0)
            return ret;

        return y.ItemIdx.CompareTo(x.ItemIdx);
    }

    int sortByLevel(EquipItem x, EquipItem y)
    {
        int ret = y.Level.CompareTo(x.Level);
        if (ret != 0)
            return ret;

        return y.ItemIdx.CompareTo(x.ItemIdx);
    }

    int sortByGrade(EquipItem x, EquipItem y)
    {
        int ret = y.Grade.CompareTo(x.Grade);
        if (ret != 0)
            return ret;

        return y.ItemIdx.CompareTo(x.ItemIdx);
    }

    /// <summary>
    /// Orders by BasicAbility descending, which is the reverse of the Attr order in the deck
    /// window, then ItemIdx descending.
    /// </summary>
    int sortByAttr(EquipItem x, EquipItem y)
    {
        int ret = y.BasicAbility.CompareTo(x.BasicAbility);
        if (ret != 0)
            return ret;

        return y.ItemIdx.CompareTo(x.ItemIdx);
    }
}
