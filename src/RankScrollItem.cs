using UnityEngine;

/// <summary>
/// 项目数据
/// </summary>

[System.Serializable]
public class RankScrollItem
{
    /// <summary>
    /// Sent to the list callback when the row's get button is clicked.
    /// </summary>
    public long uid;       			//物品ID
    public string nickname;         //昵称
    public int rank_num;       		//名次
    public int rank_point;       	//积分
}
