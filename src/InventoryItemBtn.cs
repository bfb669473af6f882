/*
 * Holds one inventory slot's item data and shows it through one of three child views, chosen by
 * item kind. SetEquip, SetConsumable and SetSoulStone each activate their view through selectProxy
 * first. They then copy the item's fields into privately set properties and parent the object
 * under the given transform with unit scale and zero local position. The print and mark methods
 * store a value where a field exists and pass it on to the active view, so one of the Set methods
 * must have run first. Other classes read the stored properties from instantiated copies of this
 * object to fill info and sell panels.
 */
using UnityEngine;
using System;

public class InventoryItemBtn : MonoBehaviour
{
    /// <summary>
    /// Three alternative child views; selectProxy leaves exactly one of them active.
    /// </summary>
    public InventoryItemProxy equipProxy;
    public InventoryItemProxy consumableProxy;
    public InventoryItemProxy soulStoneProxy;

    /// <summary>
    /// The active view, null until a Set method runs. Every forwarding method except setSelected
    /// uses it without checking.
    /// </summary>
    InventoryItemProxy currentProxy;

    /// <summary>
    /// Fields marked SerializeField are carried into Instantiate copies, unlike the plain private
    /// ones. InventoryItemInfo and InventorySellPopup read these values from such copies.
    /// </summary>
    [SerializeField]
    int inventoryIdx = 0;      //인벤 순서 .

    string itemIdx;             //아이템 인덱스.

    [SerializeField]
    long useIdx;              //아이템 유저인덱스.

    int enchantNum;         //강화치.

    int level;              //장비레벨

    int grade;              //장비 랭크

    [SerializeField]
    int count;              //아이템카운트 

    [SerializeField]
    int inventoryType;      //0: consumable, 1: equip, 2: soul stone

    [SerializeField]
    string itemName;        //아읻템 이름

    [SerializeField]
    string itemDesc;        //아이템 설명

    [SerializeField]
    int itemPrice;          //아이템 가격

    [SerializeField]
    int slotIdx;          //아이템 slotIdx

    /// <summary>
    /// Copied from the equipment item by SetEquip; the other Set methods leave it unchanged.
    /// </summary>
    public int BasicAbility;
    public float BasicAbilityValue;

    /// <summary>
    /// InventoryItemWindow's grid provider assigns pressedItemBtn here.
    /// </summary>
    public System.Action<GameObject> callback;

    /// <summary>
    /// The source item, or null for soul stones. InventoryItemWindow compares it by reference to
    /// decide which slot is highlighted.
    /// </summary>
    public BaseItem item
    {
        get;
        set;
    }

    public int InventoryIdx
    {
        get
        {
            return inventoryIdx;
        }
        private set
        {
            inventoryIdx = value;
        }
    }

    public string ItemIdx
    {
        get
        {
            return itemIdx;
        }
        private set
        {
            itemIdx = value;
        }
    }

    public long UseIdx
    {
        get
        {
            return useIdx;
        }
        private set
        {
            useIdx = value;
        }
    }

    public int EnchantNum
    {
        get
        {
            return enchantNum;
        }
        private set
        {
            enchantNum = value;
        }
    }

    public int Level
    {
        get
        {
            return level;
        }
        private set
        {
            level = value;
        }

    }

    public int Grade
    {
        get
        {
            return grade;
        }
        private set
        {
            grade = value;
        }
    }

    public int Count
    {
        get
        {
            return count;
        }
        private set
        {
            count = value;
        }
    }

    public int InventoryType
    {
        get
        {
            return inventoryType;
        }
        private set
        {
            inventoryType = value;
        }
    }

    public string ItemName
    {
        get
        {
            return itemName;
        }
        private set
        {
            itemName = value;
        }
    }

    public string ItemDesc
    {
        get
        {
            return itemDesc;
        }
        private set
        {
            itemDesc = value;
        }
    }

    public int ItemPrice
    {
        get
        {
            return itemPrice;
        }
        private set
        {
            itemPrice = value;
        }
    }

    /// <summary>
    /// Unlike the other field-backed properties, this one has a public setter.
    /// </summary>
    public int SlotIdx
    {
        get
        {
            return slotIdx;
        }
        set
        {
            slotIdx = value;
        }
    }

    void Awake()
    {

    }

    /// <summary>
    /// Stores the enchant level and passes it on; the view shows text only for values above zero.
    /// </summary>
    public void printEnchantNum(int iEnchant)
    {
        enchantNum = iEnchant;
        currentProxy.printEnchantNum(iEnchant);

    }

    public void printGrade(int iGrade)
    {
        grade = iGrade;
        currentProxy.printGrade(grade);
    }

    public void printLevel(int iLevel)
    {
        level = iLevel;
        currentProxy.printLevel(iLevel);
    }

    /// <summary>
    /// The parameter hides the field, hence this.count.
    /// </summary>
    public void printCount(int count)
    {
        this.count = count;
        currentProxy.printCount(count);

    }

    /// <summary>
    /// The stone type is not stored; only the view's mark image changes.
    /// </summary>
    public void markItem(int itemStonType)
    {
        currentProxy.markItem(itemStonType);
    }

    public void showEquipMark(bool isShow)
    {
        currentProxy.showEquipMark(isShow);
    }

    /// <summary>
    /// This is the only forwarding method that checks currentProxy, so it can be called before any
    /// Set method.
    /// </summary>
    public void setSelected(bool selected)
    {
        if (currentProxy)
        {
            currentProxy.setSelected(selected);
        }
    }

    /// <summary>
    /// Turns off all three views, then turns on the chosen one. The early return skips this when
    /// the same kind is set again.
    /// </summary>
    void selectProxy(InventoryItemProxy proxy)
    {
        if (currentProxy == proxy)
        {
            return;
        }
        equipProxy.gameObject.SetActive(false);
        consumableProxy.gameObject.SetActive(false);
        soulStoneProxy.gameObject.SetActive(false);
        proxy.gameObject.SetActive(true);
        currentProxy = proxy;
    }

    /// <summary>
    /// Soul stones have no source item. The idx goes into UseIdx, the name doubles as the
    /// description, and the price is a system table value truncated to int, e.g. 12.9 gives 12. The
    /// icon is looked up by the same idx through getHeroIconImage.
    /// </summary>
    internal void SetSoulStone(int idx, int count, string itemName, Transform parent, int inventoryIdx)
    {
        selectProxy(soulStoneProxy);
        item = null;
        InventoryIdx = inventoryIdx;
        UseIdx = idx;
        printCount(count);
        InventoryType = 2;
        ItemName = itemName;
        ItemDesc = itemName;
        float value = CGameTable.Instance.Get_system_value(1008);
        ItemPrice = (int)value;

        currentProxy.printImage(GlobalSingleton<GameData>.instance.getHeroIconImage(idx));

        UnityHelper.setParent(this.transform, parent);
        transform.localScale = new Vector3(1, 1, 1);
        transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// The count is never printed here, so Count keeps whatever value it had before. Callers ignore
    /// it for type 1.
    /// </summary>
    internal void SetEquip(EquipItem item, Transform parent, int inventoryIdx)
    {
        selectProxy(equipProxy);

        this.item = item;
        InventoryIdx = inventoryIdx;
        UseIdx = item.UseIdx;
        ItemName = item.ItemName;
        ItemDesc = item.Desc;
        ItemPrice = item.SellPrice;
        currentProxy.printImage(item.IconImage);
        InventoryType = 1;
        BasicAbility = item.BasicAbility;
        BasicAbilityValue = item.BasicAbilityValue;
        SlotIdx = item.SlotType;
        printGrade(item.Grade);
        printLevel(item.Level);
        printEnchantNum(item.EnchantNum);

        // Mirrors the item's equipped flag. Hiding the mark also hides the image that consumables
        // use for their stone type.
        if (item.IsEquip)
        {
            showEquipMark(true);
        }
        else
        {
            showEquipMark(false);
        }

        // Reset after parenting so the slot sits at the parent's origin at unit scale, whatever
        // transform it had before.
        UnityHelper.setParent(this.transform, parent);
        transform.localScale = new Vector3(1, 1, 1);
        transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Only this path sets ItemIdx. The count and the stone mark go to the view, and the mark is
    /// always shown with one of three icons.
    /// </summary>
    internal void SetConsumable(ConsumableItem item, Transform parent, int inventoryIdx)
    {
        selectProxy(consumableProxy);

        {
        this.item = item;
        InventoryIdx = inventoryIdx;
        UseIdx = item.UseIdx;
        ItemIdx = item.ItemIdx;
        ItemName = item.ItemName;
        ItemDesc = item.Desc;
        ItemPrice = item.SellPrice;
        currentProxy.printImage(item.IconImage);
        InventoryType = 0;
        printCount(item.HaveCount);
        markItem(item.StoneType);
        UnityHelper.setParent(this.transform, parent);
        transform.localScale = new Vector3(1, 1, 1);
        transform.localPosition = Vector3.zero;
        }
    }
}
