/*
 * Shows one ranking row. Setup stores the item and its owning list and writes nickname, rank
 * number and points as text, converting the ints by string concatenation.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 项目UI配置
/// </summary>

public class RankScrollElement : MonoBehaviour
{
    public Button buttonComponent;
    public Text nickname_text;							//昵称文本
    public Text rank_num_text;							//名次文本
    public Text rank_point_text;						//积分文本

    private RankScrollItem item;
    private RankScrollList scrollList;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Setup(RankScrollItem currentItem, RankScrollList currentScrollList)
    {
        item = currentItem;
        scrollList = currentScrollList;

        //框架初始化
        nickname_text.text = item.nickname;
        rank_num_text.text = string.Empty + item.rank_num;
        rank_point_text.text = string.Empty + item.rank_point;
    }

    public void HandleClick()
    {
        print ("" + "click");
    }

    public void onClick_get_button()
    {
        print ("" + "click get " + item.uid);
		// Reports the row's uid with an empty order string through the owning list's
		// OnEventCallback, which must be assigned before this runs.
		scrollList.OnEventCallback(item.uid, string.Empty);

    }
}
