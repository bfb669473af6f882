/*
 * Keeps a list of equipment useIdx values queued for sale, shows them in a grid that this class
 * feeds itself, and shows their summed sell price. Pressing a queued item takes it off the queue
 * and tells the ItemInfoWindow to list it again. Selling removes each item from PlayerData, adds
 * its SellPrice as coin, empties the queue and resets the info window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemSellWindow : MonoBehaviour, SmartGrid.IDataProvider
{

    public TopBar topbar;

    public ItemInfoWindow infoWindow;

    public GameObject heroDetailWindowObj;

    public Text price;

    public SmartGrid grid;

    public BasePopup popupNode;

    /// <summary>
    /// Queued equipment ids; initItemSellWindow creates the list, so it must run before the grid or
    /// any other method reads it.
    /// </summary>
    List<long> list;

    int SmartGrid.IDataProvider.count { get { return list.Count; } }

    /// <summary>
    /// Leaves the button untouched when the id no longer matches any owned equipment.
    /// </summary>
    void SmartGrid.IDataProvider.Set(int idx, GameObject obj)
    {
        long useIdx = list[idx];

        EquipItem item = GlobalSingleton<GameData>.instance.PlayerData.getItem_equip(useIdx);
        if (item == null)
        {
            print("no item");
            return;
        }

        HeroManagerItemBtn itemBtnScript = obj.GetComponent<HeroManagerItemBtn>();
        itemBtnScript.name = "HeroManagerItemBtn_" + idx;
        itemBtnScript.UseIdx = useIdx;
        itemBtnScript.printImage(item.IconImage);
        itemBtnScript.printLevel(item.Level);
        itemBtnScript.printCount(0);
        itemBtnScript.printGrade(item.Grade);
        itemBtnScript.printEnchantNum(item.EnchantNum);
        itemBtnScript.transform.Find("emptyText").gameObject.SetActive(false);
        itemBtnScript.callback = pressedItemBtn;
    }

    /// <summary>
    /// Removes the item from the queue first, then refreshes the grid and the price. After that it
    /// clears the item's exclusion in infoWindow so the rebuilt equipment list shows it again.
    /// </summary>
    public void pressedItemBtn(HeroManagerItemBtn btn)
    {

        if (CGame.Instance.TimeDelay_is(0.3f))
        {
            return;
        }

        print("ItemSellWindow pressedItemBtn");

        var useIdx = btn.UseIdx;
        list.Remove(useIdx);
        grid.Refresh(true);
     
        refreshPrice();

        infoWindow.subEquipExceptionItem(useIdx);           //인포 윈도우에 장비선택해제 알림
        infoWindow.showHaveEquipItems(true);                       //인포 윈도우에 아이템리스트 갱신 알림

        SoundManager.instance.PlaySound("eff_ui_botton_com");
    }


    /// <summary>
    /// Starts a new queue; a negative useIdx starts it empty, while 0 or more puts that one item in
    /// it.
    /// </summary>
    internal void initItemSellWindow(long useIdx)
    {
        print("ItemSellWindow initWindow");

        list = new List<long>();

        if (useIdx >= 0)
        {
            list.Add(useIdx);
        }

        grid.SetData(this);

        refreshPrice();
    }



    /// <summary>
    /// Ids whose item is already gone are skipped, so they add no coin. After the loop the queue is
    /// emptied. resetItemInfoWindow then clears the info window's exclusions, since the sold items
    /// are no longer owned.
    /// </summary>
    public void pressedSellBtn()
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
        {
            return;
        }


        foreach (long useIdx in list)
        {
            EquipItem item = GlobalSingleton<GameData>.instance.PlayerData.getItem_equip(useIdx);
            if (item == null)
            {
                continue;
            }

            GlobalSingleton<GameData>.instance.PlayerData.subItem(useIdx, true);
            GlobalSingleton<GameData>.instance.PlayerData.addCoin(item.SellPrice, true);
            Debug.Log("sell item : " + item.ItemName);
        }

        list.Clear();
        grid.Refresh(true);

        topbar.updateTopBar();

        refreshPrice();

        infoWindow.resetItemInfoWindow();

    }

    public void pressedCloseBtn()
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
        {
            return;
        }

        HeroDetailWindow heroDetailWindowScript = heroDetailWindowObj.GetComponent<HeroDetailWindow>();
        heroDetailWindowScript.pressedItemInfoCloseBtn();

        SoundManager.instance.PlaySound("eff_ui_botton_com");
    }



    //====== 장비 선택 추가삭제 함수들

    public bool isEquipExceptionItem(int useIdx)
    {
        foreach (int idx in list)
        {
            if (useIdx == idx)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Appends without a duplicate check, then refreshes the grid and the total.
    /// </summary>
    public void addEquipItem(long useIdx)
    {
        list.Add(useIdx);
        grid.Refresh(true);
        refreshPrice();
    }

    /// <summary>
    /// Sums SellPrice over the queued items still owned; for example, prices 100 and 250 show
    /// "350", and an empty queue shows "0".
    /// </summary>
    void refreshPrice()
    {

        int sum = 0;

        foreach (long useIdx in list)
        {
            EquipItem item = GlobalSingleton<GameData>.instance.PlayerData.getItem_equip(useIdx);
            if (item == null)
            {
                continue;
            }

            sum += item.SellPrice;

        }

        price.text = "" + sum;

    }

}
