/*
 * Builds the scrollable friend rows for the raid friend picker. Awake creates a pool for row
 * objects. Setup stores the callback that rows report to and calls RefreshDisplay, which returns
 * every current row to the pool and rebuilds itemList from the player's RaidFriendList, giving
 * each item a pooled element. Sorting works on a uid array ordered by a descending two-key
 * comparer.
 */
using UnityEngine;
using System.Collections.Generic; // Needed for Lists
using System.Collections;
using UnityEngine.UI; // Needed for the UI stuff

public class RaidFriendScrollList : MonoBehaviour
{
	public List<RaidFriendScrollItem> itemList;
	public Transform contentPanel; // Need to know where our items are going to be placed
	public GameObject element;
	private RaidFriendScrollObjectPool ObjectPool;
	
	public delegate void EventCallback(long _uid,string _order);
	/// <summary>
	/// Invoked by each row with its uid and an order string such as "get"; Setup must set it before
	/// any row is clicked.
	/// </summary>
	public EventCallback OnEventCallback;	
	
	private MyPlayer kPlayer;
	
	private void Awake()
	{
		// The pool is added at runtime and takes element as the prefab it clones.
		ObjectPool = gameObject.AddComponent<RaidFriendScrollObjectPool>();
		ObjectPool.prefab = element;
	}	

	// Use this for initialization
	void Start ()
	{
	}
	
	public void Setup(EventCallback _callback,string _mode)
	{
		OnEventCallback = _callback;
		RefreshDisplay();
	}	
	
	private void Sort()
	{
		List<RaidFriendScrollItem> sortList = new List<RaidFriendScrollItem>();
		sortList.Clear();
		
		int itemCount = itemList.Count;
		long[] uid_list = new long[itemCount];
		
		for(int i=0;i<itemCount;i++)
		{
			sortList.Add(itemList[i]);
		}
		
		for(int i=0;i<itemCount;i++)
		{
			uid_list[i] = itemList[i].uid;
		}
		
		SortByOrder(0,uid_list);
		
		itemList.Clear();
		
		for(int i=0;i<itemCount;i++)
		{
			long uid = uid_list[i];
			// Items are put back in uid_list order; Find returns the first match, so duplicate
			// uids would repeat one item.
			RaidFriendScrollItem item = sortList.Find(d=>d.uid==uid);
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
		// ReturnObject either reparents each child to the pool or destroys it, so childCount drops
		// on each pass and the loop ends.
		while (contentPanel.childCount > 0)
		{
			GameObject toRemove = contentPanel.GetChild(0).gameObject;
			ObjectPool.ReturnObject(toRemove);
		}
	}
	
	private void AddButtons()
	{
		// itemList is rebuilt from scratch on each refresh, so it mirrors the player's current
		// RaidFriendList.
		itemList.Clear();
		kPlayer = CGame.Instance.GetPlayer();
		
		foreach(RaidFriendInfo kRaidFriendInfo in kPlayer.RaidFriendList)
		{
			RaidFriendScrollItem item = new RaidFriendScrollItem();
			item.uid = kRaidFriendInfo.player_uid;
			item.player_uid = kRaidFriendInfo.player_uid;
			item.nicknmame = kRaidFriendInfo.name;
			item.iconIdx = kRaidFriendInfo.iconIdx;
			item.level_cur = kRaidFriendInfo.level_cur;
			// Hero data is copied through ToString then SetString into the item's own new HeroInfo
			// objects, so items do not share the friend's instances.
			item.kHeroInfo1.SetString(kRaidFriendInfo.kHeroInfo1.ToString());
			item.kHeroInfo2.SetString(kRaidFriendInfo.kHeroInfo2.ToString());
			item.kHeroInfo3.SetString(kRaidFriendInfo.kHeroInfo3.ToString());
			item.kHeroInfo4.SetString(kRaidFriendInfo.kHeroInfo4.ToString());
			itemList.Add(item);
		}
		
		for(int i = 0; i < itemList.Count; i++)
		{
			RaidFriendScrollItem item = itemList[i];
			GameObject newRaidFriendScrollElement = ObjectPool.GetObject();
			newRaidFriendScrollElement.transform.SetParent(contentPanel);
			// SetParent keeps the world transform by default, which can change local scale, so
			// local scale is reset to 1.
			newRaidFriendScrollElement.transform.localScale = new Vector3(1f,1f,1f);
			RaidFriendScrollElement raidFriendScrollElement = newRaidFriendScrollElement.GetComponent<RaidFriendScrollElement>();
			raidFriendScrollElement.Setup(item, this);
		}
	}
	
	public void TryTransferItemToOtherShop(RaidFriendScrollElement item)
	{
		Debug.Log("attempted");
	}
	
	private void AddItem(RaidFriendScrollItem itemToAdd, RaidFriendScrollList list)
	{		
		list.itemList.Add(itemToAdd);
	}
	
	private void RemoveItem(RaidFriendScrollItem itemToRemove, RaidFriendScrollList list)
	{
		// Walks backward so RemoveAt does not shift entries not yet visited; every entry equal to
		// itemToRemove is removed.
		for (int i = list.itemList.Count - 1; i >= 0; i--)
		{
			if (list.itemList[i] == itemToRemove)
				list.itemList.RemoveAt(i);
		}
	}
	
	public class SortunitClass
	{
		public int m_value1 { get; set; }
		public int m_value2 { get; set; }
		public long m_uid { get; set; }
	}
	
	public class SortunitClassCompare : System.Collections.IComparer
	{
		public int Compare(object x, object y) 
		{
			return Compare((SortunitClass)x, (SortunitClass)y);
		}
		
		/// <summary>
		/// Sorts descending by m_value1, then by m_value2: (5,2) comes before (5,1), which comes
		/// before (3,9).
		/// </summary>
		public int Compare(SortunitClass x, SortunitClass y)
		{
			int result = y.m_value1.CompareTo(x.m_value1);
			
			if(result==0)
			{
				result = y.m_value2.CompareTo(x.m_value2);
			}
			
			return result;
		}	
	}
	
	private void SortByOrder(int _sort, long[] _uid_list)
	{
		ArrayList list = new ArrayList();
				
		for(int i=0;i<_uid_list.Length;i++)
		{
			long uid = _uid_list[i];
			RaidFriendScrollItem item = this.itemList.Find(d=>d.uid ==uid);
		}	
		
		// When list holds no entries, _uid_list keeps its incoming order; otherwise it is
		// overwritten in sorted order.
		if(list.Count>0)
		{
			list.Sort(new SortunitClassCompare());
			int i = 0;
			foreach(SortunitClass kSortunitClass in list)
			{
				_uid_list[i] = kSortunitClass.m_uid;
				
				i++;
			}
		}		
	}	
}
