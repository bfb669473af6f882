/// <summary>
/// One achievement row as AchieveScrollList builds it. state 1 means the reward can be claimed.
/// </summary>
[System.Serializable]
public class AchieveScrollItem
{
    public long uid;
    public int index;
    public int value_cur;
    public int value_max;
    public int reward_ok;
    public int state;
    public string desc;
    public int reward_index;
    public int reward_count;
}
