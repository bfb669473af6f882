/*
 * Displays one mission row: a "done / total" label, a gauge filled to the done fraction, and
 * either the receive button or the completed marker chosen by a state value.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MissionListSlot : MonoBehaviour
{
    public Image missionIconImage;
    public Text titleLabel;
    public Text missionLabel;
    public Text completedCountLabel;

    public BaseProgress missionGage;

    public Image heroIconImage;
    public Button receiveBtn;

    public GameObject completedObj;

    public RewardWidget reward;

    private DateTime startDate;
    private bool completed = false;

    private int missionTotCount;

    public int idx = 0;

    public DateTime StartDate
    {
        get { return startDate; }
        set { startDate = value; }
    }

    public bool Completed
    {
        get { return completed; }
        set { completed = value; }
    }

    public int MissionTotCount
    {
        get { return missionTotCount; }
        set { missionTotCount = value; }
    }

    public void completedMissionCount(int count, int completedState)
    {
        completedCountLabel.text = count.ToString() + " / " + missionTotCount;

        float percent = 0;
        // Example: 3 of 10 gives "3 / 10" and 0.3; a count of 0 gives 0 without dividing.
        if(count > 0)
        {
            percent = (float)count / (float)missionTotCount;
        }
        Debug.Log("count : " + count + "  percent : " + percent);
        missionGage.setProgressPercent(percent);

        completedMission(completedState);

    }

    public void completedMission(int val)
    {
        // State 1 shows the receive button, 2 the completed marker, and 0 neither; any positive
        // value counts as completed.
        completed = val > 0;
        receiveBtn.gameObject.SetActive(val == 1);

        completedObj.SetActive(val == 2);
    }

    public void pressedReceiveReward()
    {
    }
}
