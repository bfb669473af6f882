/*
 * Picks the reward index for an exploration from the explorer table, given the player's total
 * level and the chosen duration. initInfo first maps the level to one of the table's band levels
 * with totLevelToListLevel, then scans the rows for a matching band and duration.
 */
using System.Collections.Generic;


public class ExplorerInfo
{
    private int explorerIdx;
    private int totLevel;
    private int explorerTime;
    private int rewardIdx;
    private string startTime;

    public ExplorerInfo()
    {
    }

    public int ExplorerIdx
    {
        get { return this.explorerIdx; }
        set { this.explorerIdx = value; }
    }

    public int TotLevel
    {
        get { return this.totLevel; }
        set { this.totLevel = value; }
    }

    public int ExplorerTime
    {
        get { return this.explorerTime; }
        set { this.explorerTime = value; }
    }

    public int RewardIdx
    {
        get { return this.rewardIdx; }
        set { this.rewardIdx = value; }
    }

    public string StartTime
    {
        get { return this.startTime; }
        set { this.startTime = value; }
    }

    //  레벨, 탐험시간
    public void initInfo(int level, int selectTime)
    {
        int listLevel = totLevelToListLevel(level);

        rewardIdx = 0;

        List<string> list = null;

        // Rows are matched on column 1 (band level) and column 2 (duration); the first match in
        // dictionary order supplies column 3 and ends the scan. If none matches, rewardIdx stays
        // 0.
        Dictionary<string, List<string>> dic = GlobalSingleton<GameData>.instance.getDataDic( DicSequenceType.ExplorerListSequence_dic );

        foreach (string key in dic.Keys)
        {
            list = dic[key];

            int explorerLevel = int.Parse(list[1]);
            int explorerTime = int.Parse(list[2]);

            if(explorerLevel == listLevel && explorerTime == selectTime)
            {
                rewardIdx = int.Parse(list[3]);

                break;
            }
        }
    }

    //  전체레벨로 Explorer.csv 레벨 찾기
    private int totLevelToListLevel( int level )
    {
        // Maps a level to the lower edge of its band: 75 gives 60, 30 gives 1, 31 gives 30, and
        // anything above 180 gives 180. Levels below 1 fall through to 1.
        if (level >= 1 && level <= 30)
            return 1;
        else if (level > 30 && level <= 60)
            return 30;
        else if (level > 60 && level <= 100)
            return 60;
        else if (level > 100 && level <= 130)
            return 100;
        else if (level > 130 && level <= 150)
            return 130;
        else if (level > 150 && level <= 180)
            return 150;
        else if (level > 180)
            return 180;

        return 1;
    }
}
