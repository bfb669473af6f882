/*
 * Manages the mission window's tab toggles and its list grid, sizing the grid for a row count and
 * clearing its slots when a tab is chosen.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionWindow : MonoBehaviour
{
    //! 상단 탭 버튼 리스트
    public GridLayoutGroup tabBtnGrid;

    //! 업적 미션 리스트
    public GameObject missionListPanelObj;
    public GameObject missionListNodeObj;
    public GameObject missionListSlot_prefab;
    private int selectType = 0;

    public int SelectType { get { return selectType; } }

    public void initMissionWindow(int tabIdx = 0)
    {
        toggleBtnIsOn(tabIdx);

    }

    public void resetGridSize(int count)
    {
        Vector2 cellSize = missionListNodeObj.GetComponent<GridLayoutGroup>().cellSize;
        Vector2 spacing = missionListNodeObj.GetComponent<GridLayoutGroup>().spacing;
        int childCount = missionListNodeObj.transform.childCount;

        float width = cellSize.x;
        // Example: cell height 100, spacing 10 and 3 rows give 320, with spacing only between
        // rows.
        float height = (cellSize.y * count) + (spacing.y * (count - 1));

        missionListNodeObj.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
    }



    public void resetItemGrid()
    {
        foreach (Transform child in missionListNodeObj.transform)
        {
            // Destroy takes effect at the end of the frame, so the children still exist until
            // then.
            Destroy(child.gameObject);
        }
    }


    public void toggleBtnIsOn(int tabIdx)
    {
        for (int i = 0; i < tabBtnGrid.transform.childCount; i++)
        {
            Toggle btn = tabBtnGrid.transform.GetChild(i).GetComponent<Toggle>();
            // Only the matching toggle is changed; the others are left as they are.
            if (i == tabIdx)
            {
                btn.isOn = true;
            }
        }
    }

    public void toggleBtnIsOff(int tabIdx)
    {
        for (int i = 0; i < tabBtnGrid.transform.childCount; i++)
        {
            Toggle btn = tabBtnGrid.transform.GetChild(i).GetComponent<Toggle>();
            if (i == tabIdx)
            {
                btn.isOn = false;
            }
        }
    }

    //////////////////////////////////
    // pressed
    //////////////////////////////////
    public void pressedTabBtn(int iTab)
    {
        SoundManager.instance.PlaySound("eff_ui_botton_com");

        Debug.Log("pressed tab btn : " + iTab);
        resetItemGrid();
        // Clears the list before recording the new tab, so no slots from the previous tab remain.
        selectType = iTab;
    }
}
