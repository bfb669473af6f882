using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owned heroes outside the deck. DeckWindow fills itemList through Hero_add and calls
/// RefreshDisplay; a tapped row sends the hero index through OnEventCallback.
/// </summary>
public class HeroScrollList : MonoBehaviour
{
    public List<HeroScrollItem> itemList = new List<HeroScrollItem>();
    public Transform contentPanel;
    public GameObject element;

    HeroScrollObjectPool ObjectPool;
    public delegate void EventCallback(long _uid, string _order);
    public EventCallback OnEventCallback;

    void Awake()
    {
        ObjectPool = gameObject.AddComponent<HeroScrollObjectPool>();
        ObjectPool.prefab = element;
    }

    /// <summary>
    /// Only keeps the callback: DeckWindow calls this from its own Awake, before the pool may exist,
    /// and builds the rows later. _mode is not read.
    /// </summary>
    public void Setup(EventCallback _callback, string _mode)
    {
        OnEventCallback = _callback;
    }

    public void Hero_add(int _uid, string _imageName, int _level, int _star, int _attr)
    {
        HeroScrollItem item = new HeroScrollItem();
        item.uid = _uid;
        item.imageName = _imageName;
        item.level = _level;
        item.star = _star;
        item.attr = _attr;
        itemList.Add(item);
    }

    public void RefreshDisplay()
    {
        RemoveButtons();
        AddButtons();
    }

    void RemoveButtons()
    {
        // ReturnObject moves each child under the pool, which ends the loop.
        while (contentPanel.childCount > 0)
        {
            GameObject toRemove = contentPanel.GetChild(0).gameObject;
            ObjectPool.ReturnObject(toRemove);
        }
    }

    void AddButtons()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            GameObject newButton = ObjectPool.GetObject();
            newButton.transform.SetParent(contentPanel);
            newButton.transform.localScale = new Vector3(1, 1, 1);
            HeroScrollElement heroButton = newButton.GetComponent<HeroScrollElement>();
            heroButton.Setup(itemList[i], this);
        }
    }
}
