/*
 * A horizontal pager of region maps laid out under contentFrameObj. Start and SetPage place the
 * children one width apart and measure the spacing between pages. Update scales and dims each item
 * by its distance from center, turns a mouse press and release into a swipe, and eases the content
 * toward the current page. Arrow presses and swipes clamp curPage, then refresh the arrow buttons
 * and show only the current region's children with its star total. When isEnable is false, all
 * per-frame work stops.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollMap : MonoBehaviour
{
    public GameObject mapImage_prefab;
    public GameObject detailWindow;


    public Transform center;
    public GameObject contentFrameObj;
    /// <summary>
    /// Map items in child order. Update returns early until ScrollMapItem_init has filled this
    /// list.
    /// </summary>
    List<GameObject> ScrollMapitemList;
    /// <summary>
    /// Per-item distance from center, refilled every frame. Its length must match
    /// ScrollMapitemList.
    /// </summary>
    float[] distance;
    bool dragging;
    bool isSwip;

    public int curPage = -1;
    float pageDistance;
    Vector3 dragStartPos = Vector3.zero;
    Vector3 dragEndPos = Vector3.zero;
    bool isEnable = true;

    public UnityEngine.UI.Button leftBtn;
    public UnityEngine.UI.Button rightBtn;
    public UnityEngine.UI.Text totStarLabel;

    public bool IsEanble
    {
        get { return isEnable; }
        set { isEnable = value; }
    }
    // Use this for initialization
    void Start()
    {
        ScrollMapItem_init();

        int itemList = ScrollMapitemList.Count;
        distance = new float[itemList];

        // The page step is the x gap between the first two items, so at least two maps are needed.
        pageDistance = Mathf.Abs(ScrollMapitemList[1].transform.localPosition.x - ScrollMapitemList[0].transform.localPosition.x);

        curPage = 0;

        updatePageBtnOnOff();
        activeMapButton();


    }


    public void SetPage(int _page)
    {
        // A request for the page already shown is ignored, so no relayout happens.
        if (curPage == _page)
        {
            return;
        }

        print("ScrollMap      SetPage " + _page);
        ScrollMapItem_init();

        int itemList = ScrollMapitemList.Count;
        distance = new float[itemList];

        pageDistance = Mathf.Abs(ScrollMapitemList[1].transform.localPosition.x - ScrollMapitemList[0].transform.localPosition.x);

        curPage = _page;

        updatePageBtnOnOff();
        activeMapButton();
    }

    /// <summary>
    /// Child i is placed at x = i times its own width. For example, widths of 800 put the third
    /// child at 1600.
    /// </summary>
    void ScrollMapItem_init()
    {
        ScrollMapitemList = new List<GameObject>();


        int idx = 0;
        foreach (Transform child in contentFrameObj.transform)
        {
            UnityHelper.setParent(child, contentFrameObj.transform, true);
            child.localScale = new Vector3(1f, 1f, 1f);

            Vector2 cellSize = child.gameObject.GetComponent<RectTransform>().sizeDelta;
            if (idx < 1)
            {
                child.localPosition = Vector3.zero;
            }
            else
            {
                Vector3 newPos = Vector3.zero;
                float newPosX = cellSize.x * (idx); // 일단 구현용입니다.
                newPos.x = newPosX;
                child.localPosition = newPos;
            }
            ScrollMapitemList.Add(child.gameObject);
            idx++;
        }
    }

    void itemScaleModify()
    {
        foreach (Transform child in contentFrameObj.transform)
        {
            GameObject go = child.gameObject;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isEnable == false)
        {
            return;
        }
        if (ScrollMapitemList == null)
        {
            return;
        }
        for (int i = 0; i < ScrollMapitemList.Count; i++)
        {
            distance[i] = Mathf.Abs(center.transform.position.x - ScrollMapitemList[i].transform.position.x);
            Vector3 scale = new Vector3(1f, 1f, 1f);
            // The scale and brightness factor is 1 − 0.0005·d. For example, 400 units from center
            // gives 0.8.
            scale.x = 1 - 0.0005f * distance[i];
            scale.y = 1 - 0.0005f * distance[i];
            ScrollMapitemList[i].transform.localScale = scale;

            float alpha = 1 - 0.0005f * distance[i];
            Color newColor = ScrollMapitemList[i].GetComponent<UnityEngine.UI.Image>().color;
            newColor.r = alpha;
            newColor.g = alpha;
            newColor.b = alpha;
            newColor.a = alpha;
            ScrollMapitemList[i].GetComponent<UnityEngine.UI.Image>().color = newColor;
        }

        if (Input.GetMouseButtonDown(0) && !dragging)
        {
            startDrag();
        }

        if (Input.GetMouseButtonUp(0) && dragging)
        {
            endDrag();
        }

        // A swipe counts only past 100 pixels. Dragging left (start x greater than end x) goes to
        // the next page, and dragging right goes to the previous one. Shorter drags just settle
        // back.
        if (isSwip == true)
        {
            float distance = dragStartPos.x - dragEndPos.x;

            if (Mathf.Abs(distance) > 100f && distance > 0)
            {
                pressedRightBtn();
            }
            else if (Mathf.Abs(distance) > 100f && distance < 0)
            {
                pressedLeftBtn();
            }
            isSwip = false;
        }

        if (!dragging)
        {
            // Eases toward −curPage·pageDistance. For example, page 2 with a spacing of 800 aims
            // at −1600, covering deltaTime·5 of the remaining gap each frame.
            LerpToPage(curPage * -pageDistance);
        }
    }

    void LerpToPage(float position)
    {
        float newX = Mathf.Lerp(contentFrameObj.transform.localPosition.x, position, Time.deltaTime * 5f);
        Vector2 newPosition = new Vector2(newX, contentFrameObj.transform.localPosition.y);
        contentFrameObj.transform.localPosition = newPosition;
    }

    public void startDrag()
    {
        // Drags are ignored while the detail window is open, so taps on it do not page the map.
        if (detailWindow.activeSelf == true)
        {
            return;
        }
        dragStartPos = Input.mousePosition;
        dragging = true;
    }

    public void endDrag()
    {
        if (detailWindow.activeSelf == true)
        {
            return;
        }
        dragEndPos = Input.mousePosition;
        dragging = false;
        isSwip = true;
    }

    public void pressedLeftBtn() //목록의 낮은곳으로
    {
        if (CGame.Instance.TimeDelay_is(0.3f) == true)
        {
            return;
        }
        // Clamped at 0. Going out of range leaves the page where it was.
        curPage--;
        if (curPage < 0)
        {
            curPage = 0;
        }

        updatePageBtnOnOff();
        activeMapButton();
    }

    public void pressedRightBtn() //높은  참조
    {
        if (CGame.Instance.TimeDelay_is(0.3f) == true)
        {
            return;
        }
        curPage++;
        // Clamped to the last item.
        if (curPage > ScrollMapitemList.Count - 1)
        {
            curPage = ScrollMapitemList.Count - 1;
        }
        Debug.Log("curPage : " + curPage);

        updatePageBtnOnOff();
        activeMapButton();
    }

    /// <summary>
    /// The left arrow hides on the first page and the right arrow hides on the last. Both show in
    /// between.
    /// </summary>
    void updatePageBtnOnOff()
    {
        if (curPage == 0)
        {
            leftBtn.gameObject.SetActive(false);
            rightBtn.gameObject.SetActive(true);
        }
        else if (curPage == ScrollMapitemList.Count - 1)
        {
            leftBtn.gameObject.SetActive(true);
            rightBtn.gameObject.SetActive(false);
        }
        else
        {
            leftBtn.gameObject.SetActive(true);
            rightBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the children of the current page's region and hides those of every other page. The
    /// star label uses the difficulty saved in PlayerPrefs and the current page's Region.RegionIdx.
    /// </summary>
    public void activeMapButton()
    {
        int difficaltLevel = PlayerPrefs.GetInt("mapDifficultLevel");
        for (int i = 0; i < contentFrameObj.transform.childCount; i++)
        {
            Transform child = contentFrameObj.transform.GetChild(i);
            if (i == curPage)
            {


                Region region = child.GetComponent<Region>();
                int totStarCount = GlobalSingleton<GameData>.instance.PlayerData.getTotalStarCountForRegion(region.RegionIdx, difficaltLevel);
                totStarLabel.text = "" + totStarCount + "/30";
                foreach (Transform child2 in child)
                {
                    child2.gameObject.SetActive(true);
                }
            }
            else
            {
                foreach (Transform child2 in child)
                {
                    child2.gameObject.SetActive(false);
                }
            }
        }
    }
}
