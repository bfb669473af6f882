/*
 * Builds a scrolling list of guide tips from the game's guide tip table and shows each tip as a
 * pooled row element. Awake attaches a pool that spawns the assigned element prefab. Setup stores
 * the click callback, rebuilds itemList from the table, then refreshes. RefreshDisplay returns
 * every current row to the pool before taking one row per item and parenting it under
 * contentPanel. Rows compare their uid with selected to draw the highlight and report clicks
 * through OnEventCallback, while Sort and SortByOrder reorder items by uid, largest first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]  //tag this class to show in inspector editor
public class GuideScrollItem
{
    public long uid;
    public string tip_name;
    public string tip_url;
}

public class GuideScrollList : MonoBehaviour {

	public List<GuideScrollItem> itemList;  //a list of all our items that we want to show
	public Transform contentPanel;  //this will hold the layout groups
	
	public GameObject element;  //this should be the element object to spawn in for each item we have in the lists
	private GuideScrollObjectPool ObjectPool;

	public delegate void EventCallback(long _uid, string _order);
    public EventCallback OnEventCallback = null;

    MyPlayer kPlayer;

	public long selected;

	void Awake()
	{
		// Awake runs before Start, so the pool and its prefab are in place before any later
		// RefreshDisplay asks it for rows.
		ObjectPool = gameObject.AddComponent<GuideScrollObjectPool>();
		ObjectPool.prefab = element;
	}

	void Start() 
	{
		kPlayer = CGame.Instance.GetPlayer();
	}

    public void Setup(EventCallback _callback, string _mode)
    {
        OnEventCallback = _callback;
		// Clearing first makes repeated Setup calls replace the list rather than append to it;
		// null table rows are skipped below.
		itemList.Clear();

		foreach(var kData in CGameTable.Instance.kInfo_guidetip)
		{
			if(kData == null) continue;

			GuideScrollItem item = new GuideScrollItem();
			item.uid = kData.index;
			item.tip_name = kData.tip_name;
			item.tip_url = kData.tip_url;
			
			itemList.Add(item);
		}

		RefreshDisplay();
    }

    void Sort()
    {
        var size_0 = itemList.Count;
        long[] _list = new long[size_0];

        for (int i = 0; i < size_0; ++i )
        {
            _list[i] = itemList[i].uid;
        }

        // SortByOrder rewrites _list in place, so after this call it holds the uids in their new
        // order.
        SortByOrder(0, _list);

        for (int i = 0; i < size_0; ++i)
        {
            print(string.Empty + _list[i]);
        }
        
        // The list is rebuilt from the sorted uids alone, so each new item carries only its uid.
        itemList.Clear();

        for (int i = 0; i < size_0; ++i)
        {
            var uid = _list[i];
            GuideScrollItem item = new GuideScrollItem();
            item.uid = uid;
            AddItem(item, this);
        }
    }
    
    public class SortunitClass
    {
        public int m_value1{set;get;}
        public int m_value2{set;get;} 
        public long m_uid{set;get;}
    }
    
    public class SortunitClassCompare:IComparer
    {
        public int Compare(object x, object y)
        {
            return Compare((SortunitClass)x,(SortunitClass)y);
        }

        public int Compare(SortunitClass x, SortunitClass y)
        {
            //將會回傳大小比較的結果
            int _tmp = y.m_value1.CompareTo(x.m_value1);
            // The comparison runs y against x, which gives descending order, and ties on m_value1
            // fall through to m_value2; for example, uids 3, 7, 5 come out as 7, 5, 3.
            if (_tmp == 0) _tmp = y.m_value2.CompareTo(x.m_value2);
            return _tmp;
        }
    }

    void SortByOrder(int _sort,long[] _uid_list)
    {
        ArrayList _list = new ArrayList();

        for (int i=0;i<_uid_list.Length;++i )
        {
			long _role_uid = _uid_list[i];
            // Both sort keys are the uid cast to int, so the order follows that int value.
            int _match = (int)_role_uid;
            int _cur_game_level = (int)_role_uid;

            _list.Add(new SortunitClass() { m_value1 = _match, m_value2 = _cur_game_level, m_uid = _role_uid });
        }

        if (_list.Count > 0)
        {
            _list.Sort(new SortunitClassCompare());

            int _cnt = 0;

            foreach (SortunitClass _uid in _list)
            {
                _uid_list[_cnt] = _uid.m_uid;
                ++_cnt;
            }
        }
    }

	public void RefreshDisplay()
	{
		RemoveButtons();
 		AddButtons();
	}

	private void RemoveButtons()
	{
		// GetChild(0) is read on each pass because ReturnObject reparents the row to the pool, or
		// destroys a row the pool did not spawn, so childCount drops by one each time.
		while (contentPanel.childCount > 0) 
        {
			GameObject toRemove = contentPanel.GetChild(0).gameObject;
			ObjectPool.ReturnObject (toRemove); 
		} 
	}

	private void AddButtons()
	{
		for (int i=0; i<itemList.Count; i++) 
        {
            GuideScrollItem item = itemList[i];
			var kObject = ObjectPool.GetObject();
			kObject.transform.SetParent (contentPanel);
			// SetParent keeps world scale by default, so the local scale is reset to 1 after
			// parenting.
			kObject.transform.localScale = new Vector3(1,1,1);

			GuideScrollElement shopButton = kObject.GetComponent<GuideScrollElement>();
			shopButton.Setup(item, this);
		}
	}

	public void TryTransferItemToOtherShop(GuideScrollElement item)
	{
		Debug.Log ("attempted");
	}

	void AddItem(GuideScrollItem itemToAdd, GuideScrollList shopList)
	{
        shopList.itemList.Add(itemToAdd);
	}
	
	void RemoveItem(GuideScrollItem itemToRemove, GuideScrollList shopList)
	{
		// Walking backwards keeps RemoveAt from skipping entries, and every entry that is
		// reference-equal to itemToRemove is removed.
		for (int i = shopList.itemList.Count - 1; i >= 0; i --) 
        {
			if (shopList.itemList[i] == itemToRemove)
				shopList.itemList.RemoveAt(i);
		}
	}
}
