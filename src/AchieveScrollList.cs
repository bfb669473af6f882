/*
 * Builds the achievement list in a scroll view from the player's achievement records and the
 * achievement table. RefreshDisplay returns every child of contentPanel to the pool. AddButtons
 * then rebuilds itemList with the entries still open, sorts it, and takes one pooled element per
 * entry. Elements report back through OnEventCallback, which Setup stores before the first
 * refresh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class AchieveScrollList : MonoBehaviour
{
    public List<AchieveScrollItem> itemList;
    public Transform contentPanel;
    public GameObject element;

    AchieveScrollObjectPool ObjectPool;
    public delegate void EventCallback(long _uid, string _order);
    public EventCallback OnEventCallback;
    private MyPlayer kPlayer;

    void Awake()
    {
        // 사용할 ObjectPool을 등록
        ObjectPool = gameObject.AddComponent<AchieveScrollObjectPool>();
        // The pool clones this prefab whenever its stack of inactive rows is empty, so the prefab
        // must be set before the first GetObject call.
        ObjectPool.prefab = element;
    }

    // Use this for initialization
    void Start()
    {
    }

    public void Setup(EventCallback _callback, string _mode)
    {
        OnEventCallback = _callback;
        RefreshDisplay();
    }

    /// <summary>
    /// Reorders itemList by state without losing the items. It copies them, sorts their uids in
    /// SortByOrder, then looks each uid up in the copy. Uids must be distinct, since Find returns
    /// the first match.
    /// </summary>
    void Sort()
    {
        List <AchieveScrollItem> tmp_list = new List<AchieveScrollItem>();
        tmp_list.Clear();

        int list_cnt = itemList.Count;
        long[] uid_list = new long[list_cnt];

        for (int i = 0; i < list_cnt; i++)
        {
            tmp_list.Add(itemList[i]);
        }

        for (int i = 0; i < list_cnt; i++)
        {
            uid_list[i] = itemList[i].uid;
        }

        SortByOrder(0, uid_list);

        itemList.Clear();

        for (int i = 0; i < list_cnt; i++)
        {
            long uid = uid_list[i];
            AchieveScrollItem find_item = tmp_list.Find(item => item.uid == uid);
            itemList.Add(find_item);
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
        // moving it under the pool or by destroying it, so index 0 is a new child each pass.
        while (contentPanel.childCount > 0) //child가 있으면
        {
            GameObject toRemove = contentPanel.GetChild(0).gameObject;
            ObjectPool.ReturnObject(toRemove);
        }
    }

    void AddButtons()
    {
        itemList.Clear();

        kPlayer = CGame.Instance.GetPlayer();

        foreach (AchieveInfo p in kPlayer.AchieveList)
        {
            // Claimed rewards are left out, so the state test below only has to check progress.
            if (p.reward_ok != 0) continue;

            TableInfo_achieve kInfo = CGameTable.Instance.Get_TableInfo_achieve(p.index);
            if (kInfo == null) continue;

            if (kInfo.req_open != 0)
            {
                // An achievement with a prerequisite appears only after the achievement named by
                // req_open has ended.
                AchieveInfo kInfo_prev = kPlayer.AchieveList_find(kInfo.req_open);
                if (kInfo_prev.IsEnd() == false) continue;
            }

            AchieveScrollItem itemToAdd = new AchieveScrollItem();
            itemToAdd.uid = p.index;
            itemToAdd.index = p.index;
            itemToAdd.value_cur = p.value_cur;
            itemToAdd.value_max = p.value_max;
            itemToAdd.reward_ok = p.reward_ok;

            // State 1 marks a finished but unclaimed entry. For example, value_cur 10 of value_max
            // 10 gives 1, while 9 of 10 stays 0. Sort puts state 1 entries first.
            if (p.value_cur >= p.value_max && p.reward_ok == 0)
            {
                itemToAdd.state = 1;
            }
            else
            {
                itemToAdd.state = 0;
            }
            itemToAdd.desc = CGameTable.Instance.Get_text(kInfo.sDesc);
            itemToAdd.reward_index = kInfo.reward_index;
            itemToAdd.reward_count = kInfo.reward_count;

            itemList.Add(itemToAdd);
        }

        Sort();

        for (int i = 0; i < itemList.Count; i++)
        {
            AchieveScrollItem cur = itemList[i];
            GameObject newButton = ObjectPool.GetObject();
            newButton.transform.SetParent(contentPanel);
            // SetParent keeps world scale by default, which can change the local scale under a
            // scaled canvas, so it is reset to one.
            newButton.transform.localScale = new Vector3(1, 1, 1);
            AchieveScrollElement sampleButton = newButton.GetComponent<AchieveScrollElement>();
            sampleButton.Setup(cur, this);
        }
    }

    public void TryTransferItemToOtherShop(AchieveScrollElement item) //미사용
    {
        Debug.Log("attempted");
    }

    void AddItem(AchieveScrollItem itemToAdd, AchieveScrollList list)
    {
        list.itemList.Add(itemToAdd);
    }

    void RemoveItem(AchieveScrollItem itemToRemove, AchieveScrollList list)
    {
        for (int i = list.itemList.Count - 1; i >= 0; i--)
        {
            if (list.itemList[i] == itemToRemove)
            {
                list.itemList.RemoveAt(i);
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
            // Comparing y to x gives descending order, so higher values come first; m_value2 only
            // breaks ties.
            int ret = y.m_value1.CompareTo(x.m_value1);
            if (ret == 0)
            {
                ret = y.m_value2.CompareTo(x.m_value2);
            }
            return ret;
        }
    }

    /// <summary>
    /// Rewrites _uid_list in place so that state 1 comes first. ArrayList.Sort is not stable, so
    /// entries with equal state may change relative order. An empty array is left as it is.
    /// </summary>
    void SortByOrder(int _sort, long[] _uid_list)
    {
        ArrayList ls = new ArrayList();

        for (int i = 0; i < _uid_list.Length; i++)
        {
            long uid = _uid_list[i];
            AchieveScrollItem kItem = itemList.Find(item => item.uid == uid);

            int sort_value1 = kItem.state;
            int sort_value2 = kItem.state;

            ls.Add(new SortunitClass() { m_value1 = sort_value1, m_value2 = sort_value2, m_uid = uid });
        }

        if (ls.Count > 0)
        {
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
