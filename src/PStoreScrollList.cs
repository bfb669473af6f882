/*
 * Builds and redraws a store list from the pstore table. Awake attaches an object pool seeded with
 * the element prefab, so it must run before any redraw. Setup stores the selection callback,
 * refills itemList from the non-null table rows and calls RefreshDisplay. RefreshDisplay returns
 * every panel child to the pool, then takes one pooled element per item. The sort helpers order
 * uids by two descending keys.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 项目调度
/// </summary>

public class PStoreScrollList : MonoBehaviour
{
    /// <summary>
    /// Orders descending by m_value1, then descending by m_value2 on ties, because y is compared to
    /// x. For example, (3,1), (5,0), (3,4) sort to (5,0), (3,4), (3,1).
    /// </summary>
    public class SortunitClassCompare: IComparer
    {
        public int Compare(object x, object y)
        {
            return Compare((SortunitClass)x, (SortunitClass)y);
        }

        public int Compare(SortunitClass x, SortunitClass y)
        {
            int cc = y.m_value1.CompareTo(x.m_value1);

            if (cc == 0)
            {
                cc = y.m_value2.CompareTo(x.m_value2);
            }

            return cc;
        }
    }
    public class SortunitClass
    {
        public int m_value1 { get; set; }      //第1级排序值
        public int m_value2 { get; set; }      //第2级排序值
        public long m_uid { get; set; }   	    //对象UID
    }


    public List<PStoreScrollItem> itemList;			//列表
    public Transform contentPanel;					//内容面板
    public GameObject element;						//预制体
    PStoreScrollObjectPool ObjectPool;				//对象池

	public delegate void EventCallback(long _uid, string _order);
	public EventCallback OnEventCallback;			// 选中回调事件

	MyPlayer kPlayer;
	/// <summary>
	/// Uid of the highlighted entry. Each element reads it in its Setup, so a change shows only
	/// after RefreshDisplay; 0 highlights nothing unless an item has uid 0.
	/// </summary>
	public long selected = 0;

    void Awake()
    {
        ObjectPool = gameObject.AddComponent<PStoreScrollObjectPool>();
        ObjectPool.prefab = element;
    }

    // Use this for initialization
    void Start()
    {
		kPlayer = CGame.Instance.GetPlayer ();					// 我方玩家
    }

	public void Setup(EventCallback _callback, string _mode)
	{
		OnEventCallback = _callback;

        itemList.Clear();
		foreach (TableInfo_pstore it in CGameTable.Instance.kInfo_pstore)
		{
			if (it == null)
			{
				continue;
			}

			PStoreScrollItem item = new PStoreScrollItem();
			item.uid = it.index;
			item.name = CGameTable.Instance.Get_text(it.name_index);
			item.url = it.pimage;
			item.pay_value = it.pay_value;
			item.pay_count = it.pay_count;

			itemList.Add(item);
		}
        RefreshDisplay();
	}

    /// <summary>
    /// 排序结果
    /// </summary>
    private void Sort()
    {
        int count = itemList.Count;
        long[] uid_list = new long[count];

		for (int i = 0; i < count; ++i) 
		{
            uid_list[i] = itemList[i].uid;
		}
		SortByOrder (0, uid_list);
		for (int i = 0; i < count; ++i) 
		{
			print ("" + uid_list[i]);
		}
        
        // Rebuilds itemList in sorted order, but each new item carries only its uid; name, url and
        // prices stay at their defaults.
        itemList.Clear();
		for (int i = 0; i < count; ++i)
		{
			long uid = uid_list[i];
			PStoreScrollItem item = new PStoreScrollItem {uid = uid};

			AddItem (item,this);
		}
    }

    /// <summary>
    /// 刷新显示
    /// </summary>
    public void RefreshDisplay()
    {
        RemoveButtons();
        AddButtons();
    }

    /// <summary>
    /// 移除项目
    /// </summary>
    private void RemoveButtons()
    {
        // Each return either reparents the child to the pool or destroys it, so index 0 is always
        // the next child and the loop stops once the panel is empty.
        while (contentPanel.childCount > 0)
        {
            GameObject toRemove = contentPanel.GetChild(0).gameObject;
            ObjectPool.ReturnObject(toRemove);
        }
    }

    /// <summary>
    /// 设置项目
    /// </summary>
    private void AddButtons()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            PStoreScrollItem item = itemList[i];
            GameObject newElement = ObjectPool.GetObject();
            // Appends elements in itemList order. The scale is reset because reparenting keeps
            // world scale and can change the local scale.
            newElement.transform.SetParent(contentPanel);

            //更新大小
            newElement.transform.localScale = new Vector3(1f, 1f, 1f);

            PStoreScrollElement itemElement = newElement.GetComponent<PStoreScrollElement>();
            itemElement.Setup(item, this);
        }
    }

    /// <summary>
    /// 切换列表
    /// </summary>
    public void TryTransferItemToOtherShop(PStoreScrollElement item)
    {
        Debug.Log("attempted");
    }

    /// <summary>
    /// 插入列表
    /// </summary>
    void AddItem(PStoreScrollItem itemToAdd, PStoreScrollList shopList)
    {
        shopList.itemList.Add(itemToAdd);
    }

    /// <summary>
    /// 移除列表
    /// </summary>
    void RemoveItem(PStoreScrollItem itemToRemove, PStoreScrollList shopList)
    {
        // Walks backwards so RemoveAt does not skip entries, and removes every reference-equal
        // occurrence.
        for (int i = shopList.itemList.Count - 1; i >= 0; i--)
        {
            if (shopList.itemList[i] == itemToRemove)
            {
                shopList.itemList.RemoveAt(i);
            }
        }
    }

    /// 两级排序
    private void SortByOrder(int _sort, long[] _uid_list)
    {
        ArrayList list = new ArrayList();

        // 构建元素
        for (int i = 0; i < _uid_list.Length; ++i)
        {
            long uid = _uid_list[i];

            // 添加数据
            int unit1 = (int)uid;      // 第1级
            // Both keys are the uid cast to int, so the result is descending uid: uids 7, 12, 3
            // become 12, 7, 3.
            int unit2 = (int)uid;      // 第2级

            list.Add(new SortunitClass()
            {
                m_value1 = unit1,
                m_value2 = unit2,
                m_uid = uid
            }
            );
        }

        // 排序数据
        if (list.Count > 0)
        {
            list.Sort(new SortunitClassCompare());

            // 排序输出
            int array_index = 0;        // 队列索引

            foreach (SortunitClass it in list)
            {
                // Overwrites the caller's array in sorted order; list has one entry per array
                // slot.
                _uid_list[array_index] = it.m_uid;

                array_index++;
            }
        }
    }
}
