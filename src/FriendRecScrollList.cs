/*
 * Rebuilds a scroll view of recommended-friend rows from the player's FriendRecList each time
 * RefreshDisplay runs. Setup stores the event callback and triggers the first refresh.
 * RemoveButtons hands every current row back to a FriendRecScrollObjectPool. AddButtons turns each
 * FriendInfo into a FriendRecScrollItem, runs Sort, then takes one pooled object per item and
 * passes it the item and this list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class FriendRecScrollList : MonoBehaviour
{
    public List<FriendRecScrollItem> itemList;
    public Transform contentPanel;
    public GameObject element;
    FriendRecScrollObjectPool ObjectPool;
    public EventCallback OnEventCallback;
    private MyPlayer kPlayer = null;

    //-------------------------------------------------------
    void Awake()
    {
        // The pool is created in Awake so it exists before Setup can run. element must already
        // hold the row prefab here, because the pool instantiates prefab whenever its stack is
        // empty.
        ObjectPool = this.gameObject.AddComponent<FriendRecScrollObjectPool>();
        ObjectPool.prefab = element;
    }

    void Start()
    {
    }

    //-------------------------------------------------------
    public void Setup(EventCallback _callback, string _mode)
    {
        OnEventCallback = _callback;
        RefreshDisplay();
    }

    private void Sort()
    {
        // Sort copies itemList into item_list and its uids into uid_list, lets SortByOrder rewrite
        // uid_list in place, then rebuilds itemList by looking up each uid in the copy. List.Find
        // returns the first match, so two items with the same uid both come back as the first of
        // them.
        List<FriendRecScrollItem> item_list = new List<FriendRecScrollItem>();
        item_list.Clear();
        int cnt = itemList.Count;
        long[] uid_list = new long[cnt];
        for (int i = 0; i < cnt; i++)
        {
            item_list.Add(itemList[i]);
        }
        for (int i = 0; i < cnt; i++)
        {
            uid_list[i] = itemList[i].uid;
        }
        this.SortByOrder(0, uid_list);
        itemList.Clear();
        for (int i = 0; i < cnt; i++)
        {
            long uid = uid_list[i];
            FriendRecScrollItem item = item_list.Find(match:(FriendRecScrollItem d) => d.uid == uid);
            itemList.Add(item);
        }
    }

    public void RefreshDisplay()
    {
        RemoveButtons();
        AddButtons();
    }

    //-------------------------------------------------------
    private void RemoveButtons()
    {
        // The loop relies on ReturnObject taking the child out of contentPanel, either by moving
        // it under the pool or by DestroyImmediate. If the child stayed, childCount would never
        // fall and the loop would not end.
        while (contentPanel.childCount > 0)
        {
            GameObject toRemove = contentPanel.GetChild(0).gameObject;
            ObjectPool.ReturnObject(toRemove);
        }
    }

    private void AddButtons()
    {
        itemList.Clear();

        kPlayer = CGame.Instance.GetPlayer();
        foreach (FriendInfo friend_info in kPlayer.FriendRecList)
        {
            FriendRecScrollItem item = new FriendRecScrollItem();
            item.uid = friend_info.player_uid;
            item.nicknmame = friend_info.name;
            item.iconIdx = friend_info.iconIdx;
            item.sLastDateTime = friend_info.sLastDateTime;
            item.level_cur = friend_info.level_cur;
            itemList.Add(item);
        }
        this.Sort();

        for (int i = 0; i < itemList.Count; i++)
        {
            FriendRecScrollItem item = itemList[i];
            GameObject newObj = ObjectPool.GetObject();
            newObj.transform.SetParent(contentPanel);
            // SetParent keeps world transform by default, which can change the local scale under a
            // scaled panel, so the scale is reset to 1 after reparenting.
            newObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            FriendRecScrollElement shopItem = newObj.GetComponent<FriendRecScrollElement>();
            shopItem.Setup(item, this);
        }
    }
    //-------------------------------------------------------
    public void TryTransferItemToOtherShop(FriendRecScrollElement item)
    {
        Debug.Log("attempted");
    }

    private void AddItem(FriendRecScrollItem itemToAdd, FriendRecScrollList list)
    {
        list.itemList.Add(itemToAdd);
    }

    private void RemoveItem(FriendRecScrollItem itemToRemove, FriendRecScrollList list)
    {
        for (int i = list.itemList.Count - 1; i >= 0; i--)
        {
            if (list.itemList[i] == itemToRemove)
            {
                list.itemList.RemoveAt(i);
            }
        }
    }
    //-------------------------------------------------------
    public delegate void EventCallback(long _uid, string _order);

    //-------------------------------------------------------
    public class SortunitClass
    {
        public int m_value1 { get; set; }
        public int m_value2 { get; set; }
        public long m_uid { get; set; }
    }
    //-------------------------------------------------------
    public class SortunitClassCompare : IComparer
    {
        public int Compare(object x, object y)
        {
            return Compare((SortunitClass)x, (SortunitClass)y);
        }
        //-------------------------------------------------------
        public int Compare(SortunitClass x, SortunitClass y)
        {
            // Comparing y to x sorts in descending order. With x.m_value1 = 3 and y.m_value1 = 5
            // the result is 1, so x comes after y. m_value2 breaks ties the same way, and entries
            // equal on both keys have no fixed order because ArrayList.Sort is not stable.
            int RetVal = y.m_value1.CompareTo(x.m_value1);
            if(RetVal == 0)
            {
                RetVal = y.m_value2.CompareTo(x.m_value2);
            }
            return RetVal;
        }
    }
    //-------------------------------------------------------
    private void SortByOrder(int _sort, long[] _uid_list)
    {
        ArrayList MyList = new ArrayList();
        for (int index = 0; index < _uid_list.Length; index++)
        {
            long uid = _uid_list[index];
            FriendRecScrollItem item = itemList.Find(match:(FriendRecScrollItem d) => d.uid == uid);
        }
        // When MyList is empty the array keeps the order it was passed in. Otherwise the sorted
        // m_uid values overwrite _uid_list starting at index 0.
        if (MyList.Count > 0)
        {
            MyList.Sort(new SortunitClassCompare());
            int _index = 0;
            foreach (SortunitClass item in MyList)
            {
                _uid_list[_index] = item.m_uid;
                ++_index;
            }
        }
    }
}
