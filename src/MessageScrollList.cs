/*
 * Draws the mailbox from pooled row objects. Awake creates the pool, and Setup keeps the callback
 * and redraws. Each redraw first returns every row to the pool, then refills itemList from the
 * player's MessageList and binds one pooled row to each item, in list order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mailbox list, rebuilt from the player's MessageList on every Setup. A row's get button sends the
/// message uid through OnEventCallback.
/// </summary>
public class MessageScrollList : MonoBehaviour
{
    public List<MessageScrollItem> itemList = new List<MessageScrollItem>();
    public Transform contentPanel;
    public GameObject element;

    MessageScrollObjectPool ObjectPool;
    public delegate void EventCallback(long _uid, string _order);
    public EventCallback OnEventCallback;

    void Awake()
    {
        ObjectPool = gameObject.AddComponent<MessageScrollObjectPool>();
        ObjectPool.prefab = element;
    }

    /// <summary>
    /// _mode is not read.
    /// </summary>
    public void Setup(EventCallback _callback, string _mode)
    {
        OnEventCallback = _callback;
        RefreshDisplay();
    }

    public void RefreshDisplay()
    {
        RemoveButtons();
        AddButtons();
    }

    void RemoveButtons()
    {
        // ReturnObject must take the child off contentPanel; otherwise childCount never falls and
        // this loop never ends.
        while (contentPanel.childCount > 0)
        {
            GameObject toRemove = contentPanel.GetChild(0).gameObject;
            ObjectPool.ReturnObject(toRemove);
        }
    }

    void AddButtons()
    {
        // Cleared first, so a second redraw shows the current messages rather than adding them
        // after the old ones.
        itemList.Clear();

        foreach (MessageInfo p in CGame.Instance.GetPlayer().MessageList)
        {
            MessageScrollItem item = new MessageScrollItem();
            item.uid = p.uid;
            item.desc = p.text;
            item.time = p.regist_time;
            itemList.Add(item);
        }

        for (int i = 0; i < itemList.Count; i++)
        {
            GameObject newButton = ObjectPool.GetObject();
            newButton.transform.SetParent(contentPanel);
            newButton.transform.localScale = new Vector3(1, 1, 1);
            MessageScrollElement messageButton = newButton.GetComponent<MessageScrollElement>();
            // Passing this list lets the row's get button reach OnEventCallback, which Setup must
            // have set before any tap.
            messageButton.Setup(itemList[i], this);
        }
    }
}
