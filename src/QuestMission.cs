/// <summary>
/// Holds one quest mission's data. Every field is read and written through a pass-through property
/// that does no checking. The empty constructor leaves the numbers at zero, Title null, both dates
/// at DateTime.MinValue and IsAccept false.
/// </summary>
public class QuestMission {

    public QuestMission(){}


    private int missionIdx;  //미션 번호
    public int MissionIdx {
        get { return missionIdx; }
        set { missionIdx = value; }
    }

    private int missionType;  //미션 타입
    public int MissionType {
        get { return missionType; }
        set { missionType = value; }
    }


    private string title;  //제목
    public string Title {
        get { return title; }
        set { title = value; }
    }

    /// <summary>
    /// Nothing here checks that LimitTime falls after StartTime.
    /// </summary>
    private System.DateTime limitTime; //마감 기한
    public System.DateTime LimitTime {
        get { return limitTime; }
        set { limitTime = value; }
    }

    private System.DateTime startTime;  //시작 시점
    public System.DateTime StartTime {
        get { return startTime; }
        set { startTime = value; }
    }

    private int totCount;    //총 목표
    public int TotCount {
        get { return totCount; }
        set { totCount = value; }
    }

    /// <summary>
    /// CompletedCount is not capped at TotCount, and nothing here compares the two.
    /// </summary>
    private int completedCount; //목표 진행 수치
    public int CompletedCount { 
        get { return completedCount; }
        set { completedCount = value; }
    }

    private bool isAccept;
    public bool IsAccept { 
        get { return isAccept; }
        set { isAccept = value; }
    }
}
