using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Log lines of the dummy tool (ToolDummy): one row per ChattingInfo, its message in the row's
/// Text. The rows take no taps, so the callback is not kept.
/// </summary>
public class ChattingScrollList : MonoBehaviour
{
    public Transform contentPanel;
    public GameObject element;

    public delegate void EventCallback(long _uid, string _order);

    public void Setup(EventCallback _callback, List<ChattingInfo> _list)
    {
        foreach (ChattingInfo kInfo in _list)
        {
            AddItem(kInfo);
        }
    }

    public void AddItem(ChattingInfo _kInfo)
    {
        GameObject newRow = Instantiate(element);
        newRow.transform.SetParent(contentPanel);
        newRow.transform.localScale = new Vector3(1, 1, 1);
        newRow.SetActive(true);
        newRow.GetComponent<Text>().text = _kInfo.message;
    }
}
