using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Log lines of the dummy tool (ToolDummy): one row per ChattingInfo, its message in the row's
/// Text. AddItem appends a single row without rebuilding the others.
/// </summary>
public class ChattingScrollList : MonoBehaviour
{
    public List<ChattingInfo> itemList = new List<ChattingInfo>();
    public Transform contentPanel;
    public GameObject element;

    public delegate void EventCallback(long _uid, string _order);
    public EventCallback OnEventCallback;

    /// <summary>
    /// Copies _list, since the caller keeps adding to its own list as well as calling AddItem.
    /// </summary>
    public void Setup(EventCallback _callback, List<ChattingInfo> _list)
    {
        OnEventCallback = _callback;

        while (contentPanel.childCount > 0)
        {
            GameObject toRemove = contentPanel.GetChild(0).gameObject;
            toRemove.transform.SetParent(null);
            Destroy(toRemove);
        }

        itemList.Clear();
        foreach (ChattingInfo kInfo in _list)
        {
            AddItem(kInfo);
        }
    }

    public void AddItem(ChattingInfo _kInfo)
    {
        itemList.Add(_kInfo);

        GameObject newRow = Instantiate(element);
        newRow.transform.SetParent(contentPanel);
        newRow.transform.localScale = new Vector3(1, 1, 1);
        newRow.SetActive(true);
        newRow.GetComponent<Text>().text = _kInfo.message;
    }
}
