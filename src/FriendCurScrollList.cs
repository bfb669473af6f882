/*
 * Builds the scrolling friend list from the player's FriendCurList each time it is refreshed. Rows
 * come from a pooled prefab, and every row is returned to the pool before new ones are handed out.
 * Items are ordered through Sort, which rebuilds itemList from a uid array. Each row reports
 * button presses through the EventCallback passed to Setup.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using ExitGames.Client.Photon;

[Serializable]
public class FriendCurScrollItem
{
	public long uid;
	public int player_uid;
	public string nicknmame;
	public string sLastDateTime;
	public int iconIdx;
	public int level_cur;
	
}

public class FriendCurScrollList : MonoBehaviour
{
    public class SortunitClass
    {
        public int m_value1 { get; set; }
        public int m_value2 { get; set; }
        public long m_uid { get; set; }
    }

    public class SortunitClassCompare : IComparer
    {
        public int Compare(System.Object x, System.Object y)
        {
            // Either argument that is not a SortunitClass throws an InvalidCastException.
            return Compare((SortunitClass)x, (SortunitClass)y);
        }

        /// <summary>
        /// Sorts in descending order by m_value1, and by m_value2 on a tie, so (5,1) comes before
        /// (3,9), and (3,9) before (3,2).
        /// </summary>
        public int Compare(SortunitClass x, SortunitClass y)
        {
            //유닛의 정렬은 내림차순으로
            var result = y.m_value1.CompareTo(x.m_value1);
            if (result == 0)
                result = y.m_value2.CompareTo(x.m_value2);

            return result;
        }
    }

    public List<FriendCurScrollItem> itemList;
	public Transform contentPanel;
	public GameObject element;
	/// <summary>
	/// Added in Awake and given the element prefab, so it exists before Setup or RefreshDisplay can
	/// run.
	/// </summary>
	private FriendCurScrollObjectPool ObjectPool;
	public EventCallback OnEventCallback;

	private MyPlayer kPlayer;

	void Awake()
	{
		ObjectPool = gameObject.AddComponent<FriendCurScrollObjectPool>();
		ObjectPool.prefab = element;
	}

	// Use this for initialization
	void Start ()
    {
		
	}

	public void Setup(EventCallback _callback, string _mode)
	{
		OnEventCallback = _callback;

		RefreshDisplay();
	}

	/// <summary>
	/// Copies the items, lets SortByOrder rewrite the uid array in place, then rebuilds itemList in
	/// that uid order. Find returns the first match, so two items with the same uid would both come
	/// back as the first one.
	/// </summary>
	void Sort()
	{
		var list = new List<FriendCurScrollItem>();
		list.Clear();

		int iCount = itemList.Count;
		long[] uid_list = new long[iCount];

		for (int i = 0; i < iCount; i++)
		{
			list.Add(itemList[i]);
		}

		for (int i = 0; i < iCount; i++)
		{
			uid_list[i] = itemList[i].uid;
		}

		SortByOrder(0, uid_list);

		itemList.Clear();
		for (int i = 0; i < iCount; i++)
		{

			long uid = uid_list[i];
			FriendCurScrollItem item = list.Find((FriendCurScrollItem d) => { return d.uid == uid; });
			itemList.Add(item);
		}

	}

	public void RefreshDisplay()
	{
		RemoveButtons();
		AddButtons();
	}

	private void RemoveButtons()
	{

		// The loop ends because ReturnObject always takes the child off contentPanel, either by
		// moving it under the pool or by destroying it.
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

		foreach(FriendInfo info in kPlayer.FriendCurList)
		{
			print("friend add             " + info.player_uid + " " + info.iconIdx);
            FriendCurScrollItem item = new FriendCurScrollItem();
            // The int player_uid is widened to the long uid that rows report back through the
            // callback.
            item.uid = info.player_uid;
            item.nicknmame = info.name;
            item.iconIdx = info.iconIdx;
            item.sLastDateTime = info.sLastDateTime;
            item.level_cur = info.level_cur;
		    itemList.Add(item);
		}        

        Sort();

		for (int i = 0; i < itemList.Count; i++)
		{
			FriendCurScrollItem item = itemList[i];
			GameObject newButton = ObjectPool.GetObject();
			newButton.transform.SetParent(contentPanel);
			// SetParent keeps the world scale by default, so the local scale is set back to 1 to
			// match the panel.
			newButton.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

			FriendCurScrollElement button = newButton.GetComponent<FriendCurScrollElement>();
			button.Setup(item, this);
			
		}

	}

	public void TryTransferItemToOtherShop(FriendCurScrollElement item)
	{
		Debug.Log("attempted");
	}

	private void AddItem(FriendCurScrollItem itemToAdd, FriendCurScrollList list)
	{
		list.itemList.Add(itemToAdd);
	}

	private void RemoveItem(FriendCurScrollItem itemToRemove, FriendCurScrollList list)
	{
		for (int i = list.itemList.Count - 1; i >= 0; i--)
		{
			if (list.itemList[i] == itemToRemove)
				list.itemList.RemoveAt(i);
		}
	}

    private void SortByOrder(int _sort, long[] _uid_list)
    {
        ArrayList _arrayList_1 = new ArrayList();

        for (int i = 0; i < _uid_list.Length; i++)
        {
            long uid = _uid_list[i];
            FriendCurScrollItem item = itemList.Find((FriendCurScrollItem d) => { return d.uid == uid; });
        }

        // Only when the array list holds entries are they sorted with SortunitClassCompare and
        // their uids written back over _uid_list in that order.
        if (_arrayList_1.Count > 0)
        {
            _arrayList_1.Sort(new SortunitClassCompare());

            int iii = 0;
            foreach (SortunitClass info in _arrayList_1)
            {
                _uid_list[iii] = info.m_uid;
                iii += 1;
            }
        }
    }
    /// <summary>
    /// The handler receives the row's uid and an order string such as "get".
    /// </summary>
    public delegate void EventCallback(long _uid,string _order);
}
