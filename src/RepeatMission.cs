/*
 * Holds one repeatable mission's index, type, title, counts and completion as plain get/set
 * properties with no logic; counts start at 0 and completion at false.
 */
using UnityEngine;

public class RepeatMission : MonoBehaviour
{
    private int missionIdx = 0;
    private int missionType = 0;
    private string title;
    private int totCount = 0;
    private int completedCount = 0;
    private bool isCompleted = false;

    public int MissionIdx { get { return missionIdx; } set { missionIdx = value; } }
    public int MissionType { get { return missionType; } set { missionType = value; } }
    public string Title { get { return title; } set { title = value; } }
    public int TotCount { get { return totCount; } set { totCount = value; } }
    public int CompletedCount { get { return completedCount; } set { completedCount = value; } }
    public bool IsCompleted { get { return isCompleted; } set { isCompleted = value; } }
}
