/*
 * Fills a scroll view with one selectable element per row of the cast table. Setup stores the
 * callback and turns each non-null table row into a CastScrollItem stamped with the start index.
 * RefreshDisplay then returns every child of contentPanel to the pool and requests one pooled
 * element per item. Elements report clicks through OnEventCallback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Row data for one element. active_index holds the uid currently selected, and an element shows
/// its active image only when the two match.
/// </summary>
[Serializable]

public class CastScrollItem
{
    public long uid;
    public string name;
    public int active_index;
}

public class CastScrollList : MonoBehaviour
{
    public List<CastScrollItem> itemList;
    public Transform contentPanel;
    public GameObject element;

    CastScrollObjectPool ObjectPool;
    public delegate void EventCallback(long _uid, string _order);
    public EventCallback OnEventCallback;
    private MyPlayer kPlayer;

    public long selected;

    void Awake()
    {
        // 사용할 ObjectPool을 등록
        ObjectPool = gameObject.AddComponent<CastScrollObjectPool>();
        // Must be set before the first refresh, because the pool clones this prefab whenever it
        // has no inactive row to reuse.
        ObjectPool.prefab = element;
    }

    // Use this for initialization
    void Start()
    {
        kPlayer = CGame.Instance.GetPlayer();
    }

    public void Setup(EventCallback _callback, int _start_index)
    {
        OnEventCallback = _callback;

        itemList.Clear();
        foreach (TableInfo_cast p in CGameTable.Instance.kInfo_cast)
        {
            if (p == null) continue;

            CastScrollItem item = new CastScrollItem();
            item.uid = p.index;
            item.name = p.name;
            // Every item gets the same start index. For example, with 7002 only the element whose
            // uid is 7002 is drawn as selected.
            item.active_index = _start_index;
            itemList.Add(item);
        }

        RefreshDisplay();
    }

    /// <summary>
    /// Sorts uids in descending order and rebuilds itemList as new items that carry only their uid.
    /// For example, 7001 to 7004 become 7004, 7003, 7002, 7001.
    /// </summary>
    void Sort()
    {
        int list_cnt = itemList.Count;
        long[] uid_list = new long[list_cnt];

        for (int i = 0; i < list_cnt; i++)
        {
            uid_list[i] = itemList[i].uid;
        }

        SortByOrder(0, uid_list);

        for (int i = 0; i < list_cnt; i++)
        {
            print("" + uid_list[i]);
        }

        itemList.Clear();

        for (int i = 0; i < list_cnt; i++)
        {
            long uid = uid_list[i];
            CastScrollItem newItem = new CastScrollItem();
            newItem.uid = uid;
            AddItem(newItem, this);
        }
    }

    public void RefreshDisplay()
    {
        RemoveButtons();
        AddButtons();
    }

    void RemoveButtons()
    {
        // The loop ends because ReturnObject takes each child out of contentPanel, either by
        // moving it under the pool or by destroying it.
        while (contentPanel.childCount > 0) //child가 있으면
        {
            GameObject toRemove = contentPanel.GetChild(0).gameObject;
            ObjectPool.ReturnObject(toRemove);
        }
    }

    void AddButtons()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            CastScrollItem cur = itemList[i];
            GameObject newButton = ObjectPool.GetObject();
            newButton.transform.SetParent(contentPanel);
            // SetParent keeps world scale by default and can change the local scale, so it is
            // reset to one after reparenting.
            newButton.transform.localScale = new Vector3(1, 1, 1);
            CastScrollElement sampleButton = newButton.GetComponent<CastScrollElement>();
            sampleButton.Setup(cur, this);
        }
    }

    public void TryTransferItemToOtherShop(CastScrollElement item) //미사용
    {
        Debug.Log("attempted");
    }

    void AddItem(CastScrollItem itemToAdd, CastScrollList shopList)
    {
        shopList.itemList.Add(itemToAdd);
    }

    void RemoveItem(CastScrollItem itemToRemove, CastScrollList shopList)
    {
        for (int i = shopList.itemList.Count - 1; i >= 0; i--)
        {
            if (shopList.itemList[i] == itemToRemove)
            {
                shopList.itemList.RemoveAt(i);
            }
        }
    }


    public class SortunitClass
    {
        public int m_value1 { get; set; } = 0;
        public int m_value2 { get; set; } = 0;
        public long m_uid { get; set; } = 0;
    }

    public class SortunitClassCompare : IComparer
    {
        public int Compare(object x, object y)
        {
            return Compare((SortunitClass)x, (SortunitClass)y);
        }

        public int Compare(SortunitClass x, SortunitClass y)
        {
            // Comparing y to x puts larger values first; m_value2 breaks ties.
            int ret = y.m_value1.CompareTo(x.m_value1);
            if (ret == 0)
            {
                ret = y.m_value2.CompareTo(x.m_value2);
            }
            return ret;
        }
    }

    void SortByOrder(int _sort, long[] _uid_list)
    {
        ArrayList ls = new ArrayList();

        for (int i = 0; i < _uid_list.Length; i++)
        {
            long uid = _uid_list[i];

            // The uid is the sort key. Casting to int keeps only its low 32 bits, so uids beyond
            // the int range would sort by a wrapped value.
            int sort_value1 = (int)uid;
            int sort_value2 = (int)uid;

            ls.Add(new SortunitClass() { m_value1 = sort_value1, m_value2 = sort_value2, m_uid = uid });
        }

        if (ls.Count > 0)
        {
            // ArrayList.Sort is not stable, so equal keys may change relative order. The sorted
            // uids are then written back into the caller's array.
            ls.Sort(new SortunitClassCompare());

            int cnt = 0;
            foreach (SortunitClass p in ls)
            {
                _uid_list[cnt] = p.m_uid;
                cnt++;
            }
        }
    }

}
