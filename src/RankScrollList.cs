using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rank list. TowerRank and PvpRank both store the server's list in kPlayer.TowerRankList before
/// Setup, and the rows are built from it. There is no pool for this list, so rows are created and
/// destroyed.
/// </summary>
public class RankScrollList : MonoBehaviour
{
    public List<RankScrollItem> itemList = new List<RankScrollItem>();
    public Transform contentPanel;
    public GameObject element;

    public delegate void EventCallback(long _uid, string _order);
    public EventCallback OnEventCallback;

    /// <summary>
    /// _mode is not read.
    /// </summary>
    public void Setup(EventCallback _callback, string _mode = null)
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
        // Rows leave the panel at once; Destroy itself waits for the end of the frame.
        while (contentPanel.childCount > 0)
        {
            GameObject toRemove = contentPanel.GetChild(0).gameObject;
            toRemove.transform.SetParent(null);
            Destroy(toRemove);
        }
    }

    void AddButtons()
    {
        itemList.Clear();

        foreach (TowerRankInfo p in CGame.Instance.GetPlayer().TowerRankList)
        {
            RankScrollItem item = new RankScrollItem();
            item.uid = p.player_uid;
            item.nickname = p.nickname;
            item.rank_num = p.rank_num;
            item.rank_point = p.rank_point;
            itemList.Add(item);
        }

        for (int i = 0; i < itemList.Count; i++)
        {
            GameObject newButton = Instantiate(element);
            newButton.transform.SetParent(contentPanel);
            newButton.transform.localScale = new Vector3(1, 1, 1);
            newButton.SetActive(true);
            RankScrollElement rankButton = newButton.GetComponent<RankScrollElement>();
            rankButton.Setup(itemList[i], this);
        }
    }
}
