/*
 * Shows the player's owned items in one shared grid, as four tabs: equipment, enchant stones,
 * tickets and other consumables. It also turns a press on an item into a choice for whichever
 * window opened it, which it reads from HeroDetailWindow.windowStatus. Items already chosen for
 * another window are remembered: equipment by useIdx in equipExceptionList, and consumables as a
 * per-useIdx count in consumableExceptionDic. Every list rebuild filters these out or subtracts
 * them, so each choice makes the item vanish or its count drop. resetItemInfoWindow or
 * pressedCloseBtn clears them, and the use*ExceptionItem methods take the chosen items out of
 * PlayerData.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemInfoWindow : MonoBehaviour
{
    // Tabs in the order of pressedTabBtn's index.
    public enum TYPE { EQUIP, ENCHNAT, HAVE_TICKET, ETC }

    /// <summary>
    /// Its bItemLeveling, bHeroLeveling and bEnchanting flags are read in pressedItemBtn; while any
    /// of them is set, item presses are ignored.
    /// </summary>
    public HeroManager kHeroManager;

    /// <summary>
    /// Its HeroDetailWindow.windowStatus picks the action: 0 opens a detail popup, while 1, 2, 3
    /// and 4 send the item to the window held in the fields below.
    /// </summary>
    public GameObject heroDetailWindowObj;
    public GameObject heroItemLevelUpWindowObj;
    public GameObject heroItemEnchantWindowObj;
	public GameObject heroLevelUpWindowObj;
	public GameObject itemSellWindowObj;

	public GameObject tabBtnGridObj;
    /// <summary>
    /// Shown only while windowStatus is 1; resetItemInfoWindow and showHaveEtc set it, and
    /// initItemInfoWindow hides it.
    /// </summary>
    public GameObject tabBtnGridObj2;

    /// <summary>
    /// All tabs share this grid; each show method replaces its data provider, so only the most
    /// recent list is displayed.
    /// </summary>
    public SmartGrid grid;

    public BasePopup popupNode;

    /// <summary>
    /// Both collections are made by initItemInfoWindow, and most of the methods below call it first
    /// when the field is still null.
    /// </summary>
    List<long> equipExceptionList;          //선택한 장비 아이템 리스트
    Dictionary<long, int> consumableExceptionDic;   //선택한 소비 아이템 리스트

    /// <summary>
    /// The useIdx of an item kept out of every tab's list; resetItemInfoWindow and pressedCloseBtn
    /// set it back to 0.
    /// </summary>
    long selectUseIdx;
    /// <summary>
    /// Current tab index, 0 to 3, matching TYPE; pressedItemBtn uses it to choose the popup and the
    /// exclusion kind.
    /// </summary>
    int selectedType;

    public long SelectUseIdx
    {
        get { return selectUseIdx; }
        set { selectUseIdx = value; }
    }

    public int SelectedType
    {
        get { return selectedType; }
        set { selectedType = value; }
    }

    /// <summary>
    /// Creates only the collections that are missing, so calling it again keeps the current
    /// choices, but the second tab grid is always hidden.
    /// </summary>
    public void initItemInfoWindow()
    {
        if (equipExceptionList == null)
        {
            equipExceptionList = new List<long>();
        }
        if (consumableExceptionDic == null)
        {
            consumableExceptionDic = new Dictionary<long, int>();
        }

        tabBtnGridObj2.SetActive(false);
    }

    /// <summary>
    /// Stores the tab index, then rebuilds the grid for it; an index outside 0 to 3 is stored but
    /// leaves the grid as it was.
    /// </summary>
    public void pressedTabBtn(int tabIdx)
    {
        SoundManager.instance.PlaySound("eff_ui_botton_com");

        selectedType = tabIdx;

        Debug.Log("pressedTabBtn   selectedType: " + tabIdx);         //0 장비아이템 탭, 1 인챈트탭, 2 개인정보에서 넘어온 티켓탭(보류), 3 개인정보에서 넘어온 기타탭

        var windowScript = heroDetailWindowObj.GetComponent<HeroDetailWindow>();

        // Equipped items are dropped from the list only for the level-up (1) and sell (4) flows;
        // the other flows list them too.
        if (selectedType == 0)
        {
            if (windowScript.windowStatus == 4
                || windowScript.windowStatus == 1)     //시세대로나 장착변경창으로 넘어온 경우 장비리스트를 보여줌
            {
                showHaveEquipItems(true);
            }
            else            //이외의 경우 착용중인 장비리스트는 선택불가
            {
                showHaveEquipItems(false);
            }
        }
        else if (selectedType == 1)
        {
            showHaveEnchantStones();
        }
        else if (selectedType == 2)
        {
            showHaveTickets();
        }
        else if (selectedType == 3)             //기타보유아이템
        {
            showHaveEtc();
        }
    }

    /// <summary>
    /// Turns on only the child toggle at tabIdx and leaves the rest as they are; an index past the
    /// last child changes nothing.
    /// </summary>
    public void toggleBtnIsOn(int tabIdx)           //토글버튼을 선택 상태로
    {
        for (int i = 0; i < tabBtnGridObj.transform.childCount; i++)
        {
            var toggle = tabBtnGridObj.transform.GetChild(i).GetComponent<Toggle>();
            if (i == tabIdx)
            {
                toggle.isOn = true;
            }
        }
    }

    /// <summary>
    /// Mirror of toggleBtnIsOn; pressedCloseBtn uses it to clear the current tab's toggle.
    /// </summary>
    public void toggleBtnIsOff(int tabIdx)      //토글버튼을 선택해제 상태로
    {
        for (int i = 0; i < tabBtnGridObj.transform.childCount; i++)
        {
            var toggle = tabBtnGridObj.transform.GetChild(i).GetComponent<Toggle>();
            if (i == tabIdx)
            {
                toggle.isOn = false;
            }
        }
    }

    /// <summary>
    /// Clears both exclusion collections before the rebuild, so items chosen earlier show again. It
    /// always returns to the equipment list, whatever tab was open. selectUseIdx is cleared only
    /// after the rebuild, so that list still hides the previous compare item.
    /// </summary>
    public void resetItemInfoWindow()
    {
        var windowScript = heroDetailWindowObj.GetComponent<HeroDetailWindow>();

        if (windowScript.windowStatus == 1)
        {
            tabBtnGridObj2.SetActive(true);
        }
        else
        {
            tabBtnGridObj2.SetActive(false);
        }

        resetEquipExceptionList();
        resetConsumableExceptionDic();

        if (windowScript.windowStatus == 4
            || windowScript.windowStatus == 1)     //시세대로나 장착변경창으로 넘어온 경우 장비리스트를 보여줌
        {
            showHaveEquipItems(true);
        }
        else            //이외의 경우 착용중인 장비리스트는 선택불가
        {
            showHaveEquipItems(false);
        }

        selectUseIdx = 0;
    }

    /// <summary>
    /// Sorts the list returned by getItem_Equips in place with sortBy, then binds a filtered copy.
    /// An item is left out if it is the compare item, is already chosen, or, when bEquipExcept is
    /// true, is equipped.
    /// </summary>
    public void showHaveEquipItems(bool bEquipExcept = false)       //보유장비 표시
    {
        var itemList = GlobalSingleton<GameData>.instance.PlayerData.getItem_Equips();

        //장비 정렬
        itemList.Sort(sortBy);

        var win = this;

        grid.SetData(new EquipList
        {
            wnd = win,
            list = itemList.FindAll(item =>
                {
                    if (selectUseIdx == item.UseIdx)    //비교카드 제외
                    {
                        return false;
                    }
                    if (isEquipExceptionItem(item.UseIdx))      //선택했던 카드 제외
                    {
                        return false;
                    }
                    if (bEquipExcept && item.IsEquip)       //착용중인 카드 제외
                    {
                        return false;
                    }
                    return true;
                })
        });

    }
    /// <summary>
    /// Ascending by Grade, then ItemIdx, then Level; for example grade 2 comes before grade 3, and
    /// among equal grade and ItemIdx, level 1 comes before level 5.
    /// </summary>
    int sortBy(EquipItem x, EquipItem y)
    {
        int ret = x.Grade.CompareTo(y.Grade);
        if (ret != 0)
        {
            return ret;
        }

        ret = x.ItemIdx.CompareTo(y.ItemIdx);
        if (ret != 0)
        {
            return ret;
        }

        return x.Level.CompareTo(y.Level);
    }

    public void showHaveTickets()   //보유티켓 표시         
    {
        var itemList = new List<ConsumableItem>();

        var win = this;
        grid.SetData(new ConsumableList
        {
            wnd = win,
            list = itemList
        });
    }

    /// <summary>
    /// Lists consumables except StoneType 3 and the compare item. Each is shown only while
    /// HaveCount minus its chosen count is above zero; for example, HaveCount 5 with 5 chosen gives
    /// 0, so the item is hidden.
    /// </summary>
    public void showHaveEnchantStones()     //풀룹이나 용기열매 표시
    {
        var itemList = GlobalSingleton<GameData>.instance.PlayerData.getItem_ConsumableItems();

        grid.SetData(new ConsumableList
        {
            wnd = this,
            list = itemList.FindAll(item =>
                {
                    if (selectUseIdx == item.UseIdx)
                    {
                        return false;
                    }
                    if (item.StoneType == 3)
                    {
                        return false;
                    }

                    int iHaveCount = item.HaveCount;
                    int count = iHaveCount - getConsumableExceptionCount(item.UseIdx);
                    if (count <= 0)                             //개수가 0보다 작으면 제외
                    {
                        return false;
                    }
                    return true;
                })
        });
    }

    /// <summary>
    /// Same counting filter as showHaveEnchantStones, but it leaves out StoneType 1 and 2 instead
    /// of 3. It also resets tabBtnGridObj2 from windowStatus, since this tab can be opened from any
    /// flow.
    /// </summary>
    public void showHaveEtc()   //기타아이템 표시
    {
        var windowScript = heroDetailWindowObj.GetComponent<HeroDetailWindow>();

        if (windowScript.windowStatus == 1)
        {
            tabBtnGridObj2.SetActive(true);
        }
        else
        {
            tabBtnGridObj2.SetActive(false);
        }

        var itemList = GlobalSingleton<GameData>.instance.PlayerData.getItem_ConsumableItems();

        grid.SetData(new ConsumableList
        {
            wnd = this,
            list = itemList.FindAll(item =>
                {
                    var useIdx = item.UseIdx;
                    var cnt = item.HaveCount;

                    if (selectUseIdx == useIdx)
                    {
                        return false;
                    }
                    if (item.StoneType == 1 || item.StoneType == 2)
                    {
                        return false;
                    }

                    cnt -= getConsumableExceptionCount(useIdx);
                    if (cnt <= 0)                             //개수가 0보다 작으면 제외
                    {
                        return false;
                    }
                    return true;
                })
        });

    }

    /// <summary>
    /// Handles a press on a grid button; the windowStatus of the detail window picks the action,
    /// and each accepting branch first records the exclusion and then rebuilds the current tab so
    /// the item drops out.
    /// </summary>
    public void pressedItemBtn(HeroManagerItemBtn btn)
    {

        // Returns before anything else while the shared time delay or any HeroManager busy flag is
        // active; in that case no sound plays.
        if (CGame.Instance.TimeDelay_is(0.3f))
        {
            return;
        }
        if (kHeroManager.bItemLeveling)
        {
            return;
        }
        if (kHeroManager.bHeroLeveling)
        {
            return;
        }

        if (kHeroManager.bEnchanting)
        {
            return;
        }

        var useIdx = btn.UseIdx;

        print("pressedItemBtn " + useIdx);

        var windowScript = heroDetailWindowObj.GetComponent<HeroDetailWindow>();


        // Browsing only: opens popup 1 and fills it as an equipment popup for tab 0, or as a
        // consumable popup for tabs 1 to 3.
        if (windowScript.windowStatus == 0)
        {
            //팝업에 아이템 정보 출력
            Debug.Log("pressed item btn : " + useIdx);

            popupNode.showPopup(1);

            var popupItemDetailScript = popupNode.getActivePopup().GetComponent<ItemDetailPopup>();
            if (selectedType == 0)
                popupItemDetailScript.initEquipPopup(false, useIdx);
            else if (selectedType == 1)
                popupItemDetailScript.initConsumablePopup(useIdx);
            else if (selectedType == 2)          //개인정보에서 넘어온 티켓탭(보류)
                popupItemDetailScript.initConsumablePopup(useIdx);
            else if (selectedType == 3)           //기타아이템탭
                popupItemDetailScript.initConsumablePopup(useIdx);
        }
        else if (windowScript.windowStatus == 1)        //강화창에서 넘어온 경우   
        {
            HeroItemLevelUpWindow itemLevelUpWindowScript = heroItemLevelUpWindowObj.GetComponent<HeroItemLevelUpWindow>();

            // The press is accepted only while a material slot is free; a full set of slots makes
            // it do nothing apart from the sound.
            if (itemLevelUpWindowScript.isEmptyMaterialSlot())            //슬롯이 열려있는 상황
            {
                itemLevelUpWindowScript.addMaterialItem(useIdx);          //강화재료 아이템을 추가
                if (selectedType == 0)
                {
                    addEquipExceptionItem(useIdx);
                    showHaveEquipItems(true);                       //아이템리스트에서 감소
                }
                else if (selectedType == 1)
                {
                    addConsumableExceptionItem(useIdx);
                    showHaveEnchantStones();                        //아이템리스트에서 감소
                }
                else if (selectedType == 2)
                {
                    // Tab 2 records no exclusion, so the rebuilt ticket list is not reduced.
                    showHaveTickets();                              //아이템리스트에서 감소
                }
                else if (selectedType == 3)
                {
                    addConsumableExceptionItem(useIdx);
                    showHaveEtc();                                  //아이템리스트에서 감소
                }

            }
        }
        else if (windowScript.windowStatus == 4)          //시세대로에서 넘어온 경우
        {
            // Only existing equipment is accepted, and at most 15 items may be chosen; the 16th
            // press is ignored.
            var target = GlobalSingleton<GameData>.instance.PlayerData.getItem_equip(useIdx);
            if (target == null)
            {
                return;
            }
            if (equipExceptionList != null)
            {
                if (equipExceptionList.Count >= 15)
                {
                    return;
                }
            }

            HeroItemSellWindow itemSellWindowScript = itemSellWindowObj.GetComponent<HeroItemSellWindow>();
            itemSellWindowScript.addEquipItem(useIdx);          //선택한 장비를 추가
            addEquipExceptionItem(useIdx);
            showHaveEquipItems(true);       //아이템리스트에서 감소

        }
        else if (windowScript.windowStatus == 2)           //강화 창에서 넘어온 경우
        {
            // Only the enchant tab does anything here: StoneType 1 needs a free enchant stone slot
            // and StoneType 2 a free lucky stone slot, though both go through addEnchantStone.
            if (selectedType == 1)
            {
                HeroItemEnchantWindow itemEnchantWindowScript = heroItemEnchantWindowObj.GetComponent<HeroItemEnchantWindow>();
                var item = GlobalSingleton<GameData>.instance.PlayerData.getItem_consumable(useIdx);
                if (item.StoneType == 1)
                {
                    if (itemEnchantWindowScript.isEmptyEnchantStoneSlot())
                    {
                        addConsumableExceptionItem(useIdx);
                        itemEnchantWindowScript.addEnchantStone(useIdx);          //강화재료 아이템을 추가                                                            
                        showHaveEnchantStones();                                //아이템리스트에서 감소
                    }
                }
                else if (item.StoneType == 2)
                {
                    if (itemEnchantWindowScript.isEmptyLuckyStoneSlot())
                    {
                        addConsumableExceptionItem(useIdx);
                        itemEnchantWindowScript.addEnchantStone(useIdx);          //강화재료 아이템을 추가
                        showHaveEnchantStones();                                //아이템리스트에서 감소
                    }
                }
            }
        }
        else if (windowScript.windowStatus == 3)         //레벨업 창에서 넘어온 경우
        {
            // Only tab 3 items with StoneType 3 can fill the hero level-up material slot; a press
            // from any other tab opens an OK window with a text from the game table.
            if (selectedType == 3)
            {
                HeroLevelUpWindow heroLevelUpWindowScript = heroLevelUpWindowObj.GetComponent<HeroLevelUpWindow>();
                var item = GlobalSingleton<GameData>.instance.PlayerData.getItem_consumable(useIdx);
                if (item.StoneType == 3)
                {
                    if (heroLevelUpWindowScript.isEmptyMaterialSlot())
                    {
                        heroLevelUpWindowScript.addMaterialItem(useIdx);          //강화재료 아이템을 추가                                                            
                        addConsumableExceptionItem(useIdx);
                        showHaveEtc();                                            //아이템리스트에서 감소
                    }
                }
            }
            else
            {
                CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2024), null);
            }
        }

        SoundManager.instance.PlaySound("eff_ui_botton_com");
    }

    /// <summary>
    /// Clears the current toggle, the choices and the compare item before handing control back to
    /// HeroDetailWindow, so the next opening starts with empty choices.
    /// </summary>
    public void pressedCloseBtn()
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
        {
            return;
        }

        toggleBtnIsOff(selectedType);

        resetEquipExceptionList();
        resetConsumableExceptionDic();
        selectUseIdx = 0;

        HeroDetailWindow heroDetailWindowScript = heroDetailWindowObj.GetComponent<HeroDetailWindow>();
        heroDetailWindowScript.pressedItemInfoCloseBtn();

        SoundManager.instance.PlaySound("eff_ui_botton_com");
    }


    //=== equipExceptionList 과 관련된 함수
    public void resetEquipExceptionList()
    {
        if (equipExceptionList == null)
        {
            initItemInfoWindow();
        }
        equipExceptionList.Clear();
        print("---- equipExceptionList.Clear");
    }

    /// <summary>
    /// Appends without checking for duplicates; callers rebuild the list right after, which hides
    /// the item, so a second press on it cannot normally happen.
    /// </summary>
    public void addEquipExceptionItem(long useIdx)
    {
        if (equipExceptionList == null)
        {
            initItemInfoWindow();
        }
        equipExceptionList.Add(useIdx);
        Debug.Log("---- add equip useIdx : " + useIdx);
    }

    /// <summary>
    /// List.Remove drops only the first matching entry, and an id that was never added is ignored.
    /// </summary>
    public void subEquipExceptionItem(long useIdx)
    {
        if (equipExceptionList == null)
        {
            initItemInfoWindow();
        }
        equipExceptionList.Remove(useIdx);
        Debug.Log("---- sub equip useIdx : " + useIdx);
    }

    /// <summary>
    /// Linear scan over the chosen equipment ids.
    /// </summary>
    public bool isEquipExceptionItem(long useIdx)
    {
        foreach (long idx in equipExceptionList)
        {
            if (useIdx == idx)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Takes every chosen equipment item out of PlayerData, then empties the list so the same ids
    /// are not removed twice.
    /// </summary>
    public void useEquipExceptionItem()
    {
        Debug.Log("---- use equip useIdx");
        foreach (long useIdx in equipExceptionList)
        {
            GlobalSingleton<GameData>.instance.PlayerData.subItem(useIdx, true);
        }
        equipExceptionList.Clear();
    }

    //=== consumableExceptionDic 과 관련된 함수

    public void resetConsumableExceptionDic()
    {
        if (consumableExceptionDic == null)
        {
            initItemInfoWindow();
        }
        consumableExceptionDic.Clear();
    }

    /// <summary>
    /// Counts one more chosen unit per press: the first press stores 1, and a second press on the
    /// same useIdx makes it 2.
    /// </summary>
    public void addConsumableExceptionItem(long useIdx)
    {
        if (consumableExceptionDic == null)
        {
            initItemInfoWindow();
        }

        var isContain = consumableExceptionDic.ContainsKey(useIdx);
        if (isContain)
        {
            int count = consumableExceptionDic[useIdx];
            count++;
            consumableExceptionDic[useIdx] = count;
        }
        else
        {
            consumableExceptionDic.Add(useIdx, 1);
        }
        Debug.Log("----- add consumable useIdx:" + useIdx + "  Except count:" + consumableExceptionDic[useIdx]);
    }

    /// <summary>
    /// Lowers the count but never below 0. The key stays in the dictionary, and a count of 0 acts
    /// as not chosen. An id with no entry is ignored.
    /// </summary>
    public void subConsumableExceptionItem(long useIdx)
    {
        if (consumableExceptionDic == null)
        {
            initItemInfoWindow();
        }

        var isContain = consumableExceptionDic.ContainsKey(useIdx);
        if (isContain)
        {
            int count = consumableExceptionDic[useIdx];
            count--;
            if (count < 0)
            {
                count = 0;
            }
            consumableExceptionDic[useIdx] = count;
            Debug.Log("---- sub consumable useIdx: " + useIdx + "  Except count: " + consumableExceptionDic[useIdx]);
        }
    }

    /// <summary>
    /// Returns 0 for an id that has never been chosen, so callers can subtract the result directly.
    /// </summary>
    public int getConsumableExceptionCount(long useIdx)
    {
        if (consumableExceptionDic == null)
        {
            initItemInfoWindow();
        }

        int count = 0;

        var isContain = consumableExceptionDic.ContainsKey(useIdx);
        if (isContain)
        {
            count = consumableExceptionDic[useIdx];
        }
        return count;
    }

    /// <summary>
    /// Subtracts each stored count from PlayerData, including entries that went back to 0, then
    /// clears the dictionary.
    /// </summary>
    public void useConsumableExceptionItem()
    {
        Debug.Log("useConsumableExceptionItem ");
        foreach (long useIdx in consumableExceptionDic.Keys)
        {
            var count = consumableExceptionDic[useIdx];
            GlobalSingleton<GameData>.instance.PlayerData.subConsumableItem(useIdx, count, true);
        }
        consumableExceptionDic.Clear();
    }


    /// <summary>
    /// Grid adapter for equipment: count comes from the filtered list, and Set fills the button at
    /// idx with that item's image, level, grade and enchant number, and points its callback back to
    /// pressedItemBtn.
    /// </summary>
    class EquipList : SmartGrid.IDataProvider
    {
        public ItemInfoWindow wnd;
        public List<EquipItem> list;
        int SmartGrid.IDataProvider.count { get { return list.Count; } }

        void SmartGrid.IDataProvider.Set(int idx, GameObject obj)
        {

            var item = list[idx];

            HeroManagerItemBtn itemBtnScript = obj.GetComponent<HeroManagerItemBtn>();
            itemBtnScript.name = "HeroManagerItemBtn_" + idx;
            itemBtnScript.UseIdx = item.UseIdx;
            itemBtnScript.printImage(item.IconImage);
            itemBtnScript.printLevel(item.Level);
            itemBtnScript.printCount(0);
            itemBtnScript.printGrade(item.Grade);
            itemBtnScript.printEnchantNum(item.EnchantNum);
            itemBtnScript.markItem(0);
            itemBtnScript.transform.Find("emptyText").gameObject.SetActive(false);
            itemBtnScript.callback = wnd.pressedItemBtn;
        }
    }

    /// <summary>
    /// Grid adapter for consumables; the count it shows is HaveCount minus the chosen count,
    /// computed the same way as in the list filters.
    /// </summary>
    class ConsumableList : SmartGrid.IDataProvider
    {
        public ItemInfoWindow wnd;
        public List<ConsumableItem> list;
        int SmartGrid.IDataProvider.count { get { return list.Count; } }

        void SmartGrid.IDataProvider.Set(int idx, GameObject obj)
        {

            var item = list[idx];

            var count = item.HaveCount;
            count -= wnd.getConsumableExceptionCount(item.UseIdx);

            HeroManagerItemBtn itemBtnScript = obj.GetComponent<HeroManagerItemBtn>();
            itemBtnScript.name = "HeroManagerItemBtn_" + idx;
            itemBtnScript.UseIdx = item.UseIdx;
            itemBtnScript.printImage(item.IconImage);
            itemBtnScript.printLevel(0);
            itemBtnScript.printCount(count);
            itemBtnScript.printGrade(0);
            itemBtnScript.printEnchantNum(item.EnchantNum);
            // The stone type is passed on so the button can mark the item by its kind.
            itemBtnScript.markItem(item.StoneType);
            itemBtnScript.callback = wnd.pressedItemBtn;
        }
    }

}
