/*
 * Keeps a list of ShopScrollItem entries and mirrors it as buttons under contentPanel, taking the
 * buttons from a ShopScrollObjectPool it adds to itself. Setup stores the callback, replaces the
 * list with one entry, and calls RefreshDisplay. RefreshDisplay returns every current child to the
 * pool, then pulls one button per entry. Sort orders the entries by uid, descending, through
 * SortunitClassCompare, and rebuilds the list from the sorted uids.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ShopScrollItem
{
    public long uid;
    public string itemName;
    public Sprite icon;
    public float price = 1f;
}

public class ShopScrollList : MonoBehaviour
{
    public List<ShopScrollItem> itemList;
    public Transform contentPanel;
    private ShopScrollObjectPool ObjectPool;
    public EventCallback OnEventCallback;
    public GameObject element;
    public float gold = 20f;

    void Awake()
    {
        // The pool is made in Awake so that it exists before Setup, and its prefab is element.
        ObjectPool = this.gameObject.AddComponent<ShopScrollObjectPool>();
        ObjectPool.prefab = element;
    }

    void Start()
    {

    }
    public void Setup(EventCallback _callback, string _mode)
    {
        OnEventCallback = _callback;

        itemList.Clear();

        ShopScrollItem item = new ShopScrollItem();
        item.uid = 1;
        item.itemName = "test1";
        item.price = 100;
        itemList.Add(item);

        RefreshDisplay();
    }

    private void Sort()
    {
        int len = itemList.Count;
        long[] uid_list = new long[len];

        for (int i = 0; i < len; i++)
        {
            uid_list[i] = itemList[i].uid;
        }

        SortByOrder(0, uid_list);

        for (int i = 0; i < len; i++)
        {
            print("" + uid_list[i]);

        }

        itemList.Clear();

        for (int i = 0; i < len; i++)
        {
            long uid = uid_list[i];
            ShopScrollItem newItem = new ShopScrollItem();
            newItem.uid = uid;
            // The rebuilt entries keep only their uid, with the name and icon dropped and the
            // price set to the uid: uid 7 priced 100 becomes uid 7 priced 7.
            newItem.price = uid;


            // This only appends to the list, and the buttons are not refreshed.
            AddItem(newItem, this);

        }

    }

    private void RefreshDisplay()
    {
        RemoveButtons();
        AddButtons();
    }

    private void RemoveButtons()
    {
        // The loop ends only if ReturnObject moves each child out of contentPanel and so lowers
        // childCount.
        while (contentPanel.childCount > 0)
        {
            GameObject toRemove = contentPanel.GetChild(0).gameObject;
            ObjectPool.ReturnObject(toRemove);
        }
    }

    private void AddButtons()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            ShopScrollItem item = itemList[i];
            GameObject newButton = ObjectPool.GetObject();
            newButton.transform.SetParent(contentPanel);
            newButton.transform.localScale = new Vector3(1, 1, 1);
            ShopScrollElement newScrollElement = newButton.GetComponent<ShopScrollElement>();
            newScrollElement.Setup(item, this);
        }
    }

    public void TryTransferItemToOtherShop(ShopScrollElement item)
    {
        Debug.Log("attempted");
    }

    private void AddItem(ShopScrollItem itemToAdd, ShopScrollList shopList)
    {
        shopList.itemList.Add(itemToAdd);
    }

    private void RemoveItem(ShopScrollItem itemToRemove, ShopScrollList shopList)
    {
        // Iterate through the items and remove that one
        for (int i = shopList.itemList.Count - 1; i >= 0; i--)
        {
            if (shopList.itemList[i] == itemToRemove)
            {
                shopList.itemList.RemoveAt(i);
            }
        }
    }




    private void SortByOrder(int _sort, long[] _uid_list)
    {
        System.Collections.ArrayList sortunitlist = new System.Collections.ArrayList();

        for (int i = 0; i < _uid_list.Length; i++)
        {

            long uid = _uid_list[i];

            // In C#'s default unchecked context, a uid beyond int range wraps: 4294967297 becomes
            // 1.
            int value1 = (int)uid;
            int value2 = (int)uid;

            sortunitlist.Add(new SortunitClass { m_value1 = value1, m_value2 = value2, m_uid = uid });

        }


        if (sortunitlist.Count > 0)
        {
            // ArrayList.Sort is not stable, so entries with equal uids may end in any order.
            sortunitlist.Sort(new SortunitClassCompare());

            int k = 0;
            foreach (SortunitClass sortunit in sortunitlist)
            {
                _uid_list[k] = sortunit.m_uid;
                k = k + 1;
            }

        }
    }





    public class SortunitClass
    {
        public int m_value1
        {
            get;
            set;
        }
        public int m_value2
        {
            get;
            set;
        }
        public long m_uid
        {
            get;
            set;
        }
    }

    public class SortunitClassCompare : System.Collections.IComparer
    {
        public int Compare(object x, object y)
        {
            return Compare((SortunitClass)x, (SortunitClass)y);
        }
        public int Compare(SortunitClass x, SortunitClass y)
        {


            // Comparing y to x gives descending order, so uids 3, 10, 7 come out as 10, 7, 3.
            int returnvalue = y.m_value1.CompareTo(x.m_value1);

            if (returnvalue == 0)
            {
                // m_value2 is filled with the same value as m_value1, so this tie-break never
                // changes the result.
                returnvalue = y.m_value2.CompareTo(x.m_value2);

            }

            return returnvalue;
        }
    }

    /// <summary>
    /// The callback signature that Setup stores, taking a uid and an order string.
    /// </summary>
    public delegate void EventCallback(long _uid, string _order);
}
