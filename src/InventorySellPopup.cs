/*
 * Lets the player choose how many of a slot's item to sell, then completes the sale.
 * initInventorySellPopup clones the given slot into itemImageNode and sets the slider range: fixed
 * at 1 for equipment, 1 to the held count otherwise, starting at the maximum. sliderValueChanged
 * keeps sellCount and totPrice in step with the slider. pressedSellBtn pays totPrice and removes
 * the items, then refreshes the top bar and grid, clears the selection and closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventorySellPopup : MonoBehaviour
{
    public TopBar topbar;

    public BasePopup popupNode;

    public InventoryItemWindow itemWindow;

    public GameObject itemImageNode;

    public Text itemNameLabel;

    public Text itemTotCountLabel;

    public Text itemDescLabel;

    public Slider countSlider;

    public Text selectCountLabel;

    public Text onePriceLabel;

    public Text totalPricLabel;

    public Text onePriceText;
    public Text totalPriceText;
    public Text sellButtonText;

    InventoryItemBtn sellItemBtn;

    /// <summary>
    /// Price of one unit, kept so slider changes can recompute the total.
    /// </summary>
    int itemOnePrice = 0;

    int sellCount = 0;
    int totPrice = 0;

    public void initInventorySellPopup(GameObject btnObj)
    {
        // Removes the previous preview before the new clone is added.
        CGame.Instance.GameObject_del_child(itemImageNode);

        GameObject newObj = Instantiate(btnObj) as GameObject;
        sellItemBtn = newObj.GetComponent<InventoryItemBtn>();
        UnityHelper.setParent(sellItemBtn.transform, itemImageNode.transform);
        sellItemBtn.transform.localScale = new Vector3(1, 1, 1);

        itemNameLabel.text = sellItemBtn.ItemName;
        if (sellItemBtn.InventoryType == 1)
        {
            itemTotCountLabel.text = "";
            itemOnePrice = sellItemBtn.ItemPrice;
            onePriceLabel.text = "" + itemOnePrice;
            totalPricLabel.text = "" + itemOnePrice;

            countSlider.minValue = 1;
            countSlider.maxValue = 1;
            countSlider.value = countSlider.maxValue;
            selectCountLabel.text = countSlider.value.ToString();

            sellCount = (int)countSlider.value;
        }
        else
        {
            itemTotCountLabel.text = "Count : " + sellItemBtn.Count;
            itemOnePrice = sellItemBtn.ItemPrice;
            onePriceLabel.text = "" + itemOnePrice;
            totalPricLabel.text = "" + (itemOnePrice * sellItemBtn.Count);

            countSlider.minValue = 1;
            countSlider.maxValue = sellItemBtn.Count;
            // Starting at the maximum makes the default sale everything held; for a count of 5,
            // the total is 5 × price.
            countSlider.value = countSlider.maxValue;
            selectCountLabel.text = countSlider.value.ToString();

            sellCount = (int)countSlider.value;
        }
        totPrice = itemOnePrice * sellCount;

        itemDescLabel.text = sellItemBtn.ItemDesc;



        onePriceText.text = CGameTable.Instance.Get_text(2110);
        totalPriceText.text = CGameTable.Instance.Get_text(2111);
        sellButtonText.text = CGameTable.Instance.Get_text(2112);


    }

    public void pressedSellBtn()
    {
        if (CGame.Instance.TimeDelay_is())
            return;

        Debug.Log("sell item : " + sellItemBtn.ItemName + "  " + sellCount + " 개");
        
        // Type 2 matches neither branch, so no coins or items change, but the refresh and close
        // below still run.
        if ( sellItemBtn.InventoryType == 1)        //장비
        {
            GlobalSingleton<GameData>.instance.PlayerData.addCoin(totPrice, true);
            GlobalSingleton<GameData>.instance.PlayerData.subItem(sellItemBtn.UseIdx, true);
        } else if ( sellItemBtn.InventoryType == 0)     //소비아이템
        {
            GlobalSingleton<GameData>.instance.PlayerData.addCoin(totPrice, true);
            // Consumables lose sellCount units by UseIdx, while equipment loses its single item.
            GlobalSingleton<GameData>.instance.PlayerData.subConsumableItem(sellItemBtn.UseIdx, sellCount, true);
        }

        topbar.updateTopBar();
        // The grid is rebuilt before ClearItemBtn, so the highlight pass runs over the new slots.
        itemWindow.refreshGrid();
        itemWindow.ClearItemBtn();
        popupNode.closePopup();
    }

    public void pressedCloseBtn()
    {
        if (CGame.Instance.TimeDelay_is())
            return;

        popupNode.closePopup();
    }

    /// <summary>
    /// The slider value is truncated to int, e.g. 3.7 counts as 3.
    /// </summary>
    public void sliderValueChanged()
    {
        selectCountLabel.text = ((int)countSlider.value).ToString();
        totPrice = itemOnePrice * (int)countSlider.value;
        totalPricLabel.text = "" + totPrice;

        sellCount = (int)countSlider.value;
    }

}
