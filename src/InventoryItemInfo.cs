/*
 * Shows details of the selected inventory slot and opens the sell popup for it.
 * initInventoryItemInfo replaces the preview under itemBtnNode with a fresh copy of the chosen
 * slot and fills the labels from that copy. A null slot blanks the labels instead. pressedSellBtn
 * hands the stored copy to the popup and does nothing while selectObj is null.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryItemInfo : MonoBehaviour
{
    public BasePopup popupNode;

    public GameObject itemBtnNode;

    public Text itemNameLabel;

    public Text itemCountLabel;

    public Text itemDescLabel;

    public Text onePriceLabel;

    public Text totalPriceLabel;

    public Text onePriceText;
    public Text totalPriceText;
    public Text sellButtonText;

    GameObject selectObj;

    public void initInventoryItemInfo(InventoryItemBtn selectItemBtn)
    {
        // DestroyImmediate removes the old preview right away rather than at frame end, so it is
        // gone before the new copy is parented.
        if (itemBtnNode.transform.childCount > 0)
        {
            DestroyImmediate(itemBtnNode.transform.GetChild(0).gameObject);
        }

        // The captions are refilled from the text table on every call, even for an empty
        // selection.
        onePriceText.text = CGameTable.Instance.Get_text(2110);
        totalPriceText.text = CGameTable.Instance.Get_text(2111);
        sellButtonText.text = CGameTable.Instance.Get_text(2112);

        if (selectItemBtn == null)
        {
            itemNameLabel.text = "";
            itemCountLabel.text = "";
            onePriceLabel.text = "";
            totalPriceLabel.text = "";
            itemDescLabel.text = "";
            return;
        }

        // Uses a clone, so the preview is independent of the grid slot. The clone carries the
        // serialized name, price, count and type.
        InventoryItemBtn newObj = Instantiate(selectItemBtn);
        selectObj = newObj.gameObject;
        UnityHelper.setParent(newObj.transform, itemBtnNode.transform);
        newObj.transform.localScale = new Vector3(1, 1, 1);

        itemNameLabel.text = newObj.ItemName;

        // Equipment (type 1) shows no count, and its total equals one price. Other types multiply
        // the price by the count, e.g. 30 × 4 = 120.
        if (newObj.InventoryType == 1)
        {
            itemCountLabel.text = "";
            onePriceLabel.text = "" + newObj.ItemPrice;
            totalPriceLabel.text = "" + newObj.ItemPrice;
        }
        else
        {
            itemCountLabel.text = "Count : " + newObj.Count;
            onePriceLabel.text = "" + newObj.ItemPrice;
            totalPriceLabel.text = "" + (newObj.ItemPrice * newObj.Count);

            Debug.Log("item index : " + newObj.ItemIdx);
            Debug.Log("item price : " + newObj.ItemPrice);
            Debug.Log("item count : " + newObj.Count);
        }

        itemDescLabel.text = newObj.ItemDesc;
    }

    public void pressedSellBtn()
    {
        if (CGame.Instance.TimeDelay_is())
            return;

        if (selectObj == null)
        {
            return;
        }

        // GetComponent must find an InventorySellPopup on the popup opened as index 0. That popup
        // clones the preview again.
        popupNode.showPopup(0);
        GameObject popupObj = popupNode.getActivePopup();
        InventorySellPopup sellPopup = popupObj.GetComponent<InventorySellPopup>();
        sellPopup.initInventorySellPopup(selectObj);
    }
}
