using UnityEngine;

/// <summary>
/// 项目数据
/// </summary>

[System.Serializable]
public class PStoreScrollItem
{
    /// <summary>
    /// Holds the table index and is compared against the list's selected value.
    /// </summary>
    public long uid;       			//物品ID
    public string name;         	//名称
    public string url;         		//背景
    public int pay_value;			//价格
	public int pay_count;			//价格
}
