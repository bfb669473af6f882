/*
 * Rebuilds the inventory grid from the player's data whenever the tab changes or a sale happens.
 * refreshGrid destroys every child of contentNodeObj and creates slot buttons for the tabs that
 * selectType picks. It numbers them with a running counter and sizes the content height for seven
 * columns. Clicks go to pressedItemBtn, which records the slot's source item, fills the info panel
 * and repaints highlights by reference comparison. The SmartGrid provider members instead fill
 * recycled objects from the consumable list by position.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Lists consumables with a count above zero and equipment, by tab, under contentNodeObj. It also works as a
/// SmartGrid data provider, indexed into the player's consumable list.
/// </summary>
public class InventoryItemWindow : MonoBehaviour, SmartGrid.IDataProvider
{
    public SmartGrid grid;

#region ####  Item Inventory


    public GameObject itemBtn_prefab;

    public InventoryItemInfo itemInfo;

    public GameObject selectGridObj;

    public GameObject contentNodeObj;

    /// <summary>
    /// Source item of the highlighted slot, compared by reference; null when nothing is selected.
    /// </summary>
    BaseItem selected;

    /// <summary>
    /// Running slot number. resetItemGrid sets it back to 0, and it advances once per created
    /// button.
    /// </summary>
    int inventoryIdx;


    /// <summary>
    /// Tab number, compared against InventoryTabSequence.All, Consumable and Equip.
    /// </summary>
    int selectType = -1;
	public int SelectType
	{
		get
		{
			return this.selectType;
		}
		set
		{
			this.selectType = value;
		}
	}

	int consumableCount
	{
		get
		{
			return GlobalSingleton<GameData>.instance.PlayerData.getHaveConsumableItemCount();
		}
	}

	int SmartGrid.IDataProvider.count {
		get
		{
			return consumableCount;
		}
	}

	/// <summary>
	/// Fills the recycled obj from the consumable at position idx, parents it under grid, and
	/// highlights it when it holds the selected item.
	/// </summary>
	void SmartGrid.IDataProvider.Set(int idx, GameObject obj)
	{
		Debug.Log ("Set " + idx);
		var btn = obj.GetComponent<InventoryItemBtn> ();
		var consumableItem = GlobalSingleton<GameData>.instance.PlayerData.getItem_ConsumableItems() [idx];
		btn.SetConsumable(consumableItem, grid.transform, idx);
        btn.callback = pressedItemBtn;
		btn.setSelected (object.ReferenceEquals(selected, consumableItem));
	}

    public void initInventoryItemWindow(int tabIdx=0)
    {
        Debug.Log("initInventoryItemWindow");
        selectType = tabIdx;
        refreshGrid();
    }

    /// <summary>
    /// Orders by ItemIdx as text, not as a number, e.g. "10" sorts before "9".
    /// </summary>
    int sortByIndex(ConsumableItem x, ConsumableItem y)
    {
        return x.ItemIdx.CompareTo(y.ItemIdx);
    }

    public void refreshGrid()
    {
        resetItemGrid();
        {
            int count = 0;
            // The consumable part of count comes from PlayerData, not from the buttons created
            // below.
            if (selectType == (int)InventoryTabSequence.All || selectType == (int)InventoryTabSequence.Consumable)
            {
            count += GlobalSingleton<GameData>.instance.PlayerData.getHaveConsumableItemCount();
            {
                var consumableItems = GlobalSingleton<GameData>.instance.PlayerData.getItem_ConsumableItems();
                // Sorted by ItemIdx before any buttons are made, so the slots appear in that
                // order.
                consumableItems.Sort(sortByIndex);
                foreach (var consumableItem in consumableItems)
                {
                    {
                        setConsumableItemBtn(consumableItem);
                    }
                }
            }
            }
            // On the All tab, equipment follows the consumables and continues the same slot
            // numbering.
            if (selectType == (int)InventoryTabSequence.All || selectType == (int)InventoryTabSequence.Equip)
            {
                var equipItems = GlobalSingleton<GameData>.instance.PlayerData.getItem_Equips();
                count += equipItems.Count;
                foreach (var equipItem in equipItems)
                    setEquipItemBtn(equipItem);
            }

			itemGridSizeUpdate(count);
        }
    }

    /// <summary>
    /// Post-increment returns the current number and then advances, so the first slot gets 0.
    /// </summary>
    int addInventoryIdx()
    {
        return inventoryIdx++;
    }

    public void resetItemGrid()
    {
        inventoryIdx = 0;

        // Children are collected first because destroying them while enumerating the transform
        // would change the set being iterated.
        List<GameObject> list = new List<GameObject>();
        foreach (Transform child in contentNodeObj.transform)
        {
            list.Add(child.gameObject);
        }

        foreach (GameObject child in list)
        {
            DestroyImmediate(child);
        }

        list.Clear();
    }

    /// <summary>
    /// The row count is count divided by seven, rounded up. The height is rows × cell height plus
    /// spacing between rows. E.g. 15 items give 2 full rows and a remainder of 1, so 3 rows, and
    /// the height is 3 × cell + 2 × spacing.
    /// </summary>
    public void itemGridSizeUpdate(int count)
    {
        int y = count / 7;
        int yy = count % 7;
        if (yy > 0)
            y++;

        GridLayoutGroup gridLayout = contentNodeObj.GetComponent<GridLayoutGroup>();
        Vector2 cellSize = gridLayout.cellSize;
        Vector2 spacing = gridLayout.spacing;
        Vector2 contentSizeDelta = contentNodeObj.GetComponent<RectTransform>().sizeDelta;

        contentSizeDelta.y = cellSize.y * y + spacing.y * (y - 1);
        contentNodeObj.GetComponent<RectTransform>().sizeDelta = contentSizeDelta;
    }

    void setConsumableItemBtn(ConsumableItem item)
    {
        if (item.HaveCount > 0)
        {
            InventoryItemBtn itemBtn = Instantiate(itemBtn_prefab).GetComponent<InventoryItemBtn>();
            itemBtn.SetConsumable(item, contentNodeObj.transform, addInventoryIdx());
			// The delegate captures this itemBtn, so each listener passes its own slot's
			// GameObject.
			itemBtn.GetComponent<Button>().onClick.AddListener(delegate() { pressedItemBtn(itemBtn.gameObject); });
        }
    }

    void setEquipItemBtn(EquipItem item)
    {
        InventoryItemBtn itemBtn = Instantiate(itemBtn_prefab).GetComponent<InventoryItemBtn>();
        itemBtn.SetEquip(item, contentNodeObj.transform, addInventoryIdx());
		itemBtn.GetComponent<Button>().onClick.AddListener(delegate() { pressedItemBtn(itemBtn.gameObject); });
    }

    /// <summary>
    /// The name is column 1 of the hero info line looked up by idx, with " Soul Stone" appended. A
    /// count of 0 or less creates nothing.
    /// </summary>
    void setSoulStoneBtn(int idx, int count)
    {
        if (count > 0)
        {
            Debug.Log("----- soulStone idx : " + idx + " strIdx : " + idx.ToString());
            List<string> iconLines = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, idx.ToString());
            InventoryItemBtn itemBtn = Instantiate(itemBtn_prefab).GetComponent<InventoryItemBtn>();
            itemBtn.SetSoulStone(idx, count, iconLines[1] + " Soul Stone", contentNodeObj.transform, addInventoryIdx());
			itemBtn.GetComponent<Button>().onClick.AddListener(delegate() { pressedItemBtn(itemBtn.gameObject); });
        }
    }


    /// <summary>
    /// Changes the tab and rebuilds the grid; the selection and info panel stay as they are.
    /// </summary>
    public void pressedTabBtn(int iTabIdx)
    {
        Debug.Log("pressed tab btn : " + iTabIdx);
        selectType = iTabIdx;
        refreshGrid();
    }
    /// <summary>
    /// Drops the selection and blanks the info panel, then repaints highlights against a null
    /// selection.
    /// </summary>
    public void ClearItemBtn()
    {
        selected = null;
        itemInfo.initInventoryItemInfo(null);
        checkSelectBtn();
    }

    public void pressedItemBtn(GameObject itemObj)
    {
        if (CGame.Instance.TimeDelay_is())
            return;

		Debug.Log ("pressedItemBtn");
        // A null object clears the selection the same way ClearItemBtn does.
        if (itemObj == null)
        {
            selected = null;
            itemInfo.initInventoryItemInfo(null);
        }
        else
        {
            InventoryItemBtn itemBtn = itemObj.GetComponent<InventoryItemBtn>();
            selected = itemBtn.item;
            itemInfo.initInventoryItemInfo(itemBtn);
        }
        checkSelectBtn();
    }

    /// <summary>
    /// Every child of contentNodeObj must carry InventoryItemBtn. A soul-stone slot's item is null,
    /// so it matches a null selection.
    /// </summary>
    public void checkSelectBtn()
    {
        for (int i = 0; i < contentNodeObj.transform.childCount; ++i)
        {
            InventoryItemBtn itemBtn = contentNodeObj.transform.GetChild(i).GetComponent<InventoryItemBtn>();
            itemBtn.setSelected(object.ReferenceEquals(itemBtn.item, selected));
        }
    }
#endregion
}
