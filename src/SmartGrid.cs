/*
 * Recycles a small set of cell objects to show a long list inside a GridLayoutGroup, usually under
 * a ScrollRect. Refresh works out how many items fit per line and how many lines are visible, and
 * sizes the grid to hold every item. It then binds only the visible window of items to pooled
 * objects and shifts them into place with extra leading padding. An IDataProvider supplies the
 * item count and binds items; Update re-runs Refresh every frame, but the work is redone only when
 * the first visible line changes.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

[RequireComponent(typeof(GridLayoutGroup))]
public class SmartGrid : MonoBehaviour
{
    bool inited = false;

    ScrollRect scroll;
    RectTransform scrollRectTr;
    RectTransform gridRectTr;
    GridLayoutGroup grid;
    /// <summary>
    /// Copy taken in Init; Refresh adds its scroll offset to this base each time, so the offset
    /// never accumulates.
    /// </summary>
    RectOffset initPadding;
    /// <summary>
    /// Local position taken in Init, restored by setPos before it scrolls.
    /// </summary>
    Vector3 initPos;
    /// <summary>
    /// Null until SetData is called; Refresh treats null the same as an empty list.
    /// </summary>
    IDataProvider provider;

    public GameObject prefab;
    /// <summary>
    /// Optional placeholder, shown only while there are no items.
    /// </summary>
    public GameObject nothing;
    public Vector3 localScale = Vector3.one;

    /// <summary>
    /// When set, reserveObj puts each new instance at the front of objs instead of at the end.
    /// </summary>
    public bool reverse = false;
    /// <summary>
    /// Chooses between sizing the RectTransform directly (never below initSize) and using
    /// GUIHelper.spanSize.
    /// </summary>
    public bool keepInitialSize = true;
    /// <summary>
    /// Data index shown by objs[0]; FindIndex adds it to a pooled object's list position.
    /// </summary>
    int objStartIdx = 0;
    List<GameObject> objs = new List<GameObject>();
    Vector2 initSize;

    /// <summary>
    /// Scroll direction: the ScrollRect's vertical flag, or the grid's start axis when there is no
    /// ScrollRect.
    /// </summary>
    private bool scroll_vertical
    {
        get
        {
            return scroll != null ? scroll.vertical : grid.startAxis == GridLayoutGroup.Axis.Vertical; ;
        }
    }
    private bool grid_vertical
    {
        get
        {
            return grid.startAxis == GridLayoutGroup.Axis.Vertical;
        }
    }
    /// <summary>
    /// A line is a column when the start axis is vertical and a row otherwise. Length runs along
    /// the axis the lines are stacked on, and breadth runs along a single line, so a vertical start
    /// axis makes length the width.
    /// </summary>
    float getLength(RectTransform tr)
    {
        return grid_vertical ? tr.rect.width : tr.rect.height;
    }
    float getLength(Vector2 v)
    {
        return grid_vertical ? v.x : v.y;
    }
    float getScrollLength(RectTransform tr)
    {
        return scroll_vertical ? tr.rect.width : tr.rect.height;
    }
    float getScrollLength(Vector2 v)
    {
        return scroll_vertical ? v.x : v.y;
    }
    float getBreadth(RectTransform tr)
    {
        return grid_vertical ? tr.rect.height : tr.rect.width;
    }
    float getBreadth(Vector2 v)
    {
        return grid_vertical ? v.y : v.x;
    }

    public int calcCountPerLine()
    {
        // With one fixed line along the start axis, every item sits in that single line.
        if (grid_vertical && grid.constraint == GridLayoutGroup.Constraint.FixedColumnCount && grid.constraintCount == 1)
        {
            return provider.count;
        }

        if (!grid_vertical && grid.constraint == GridLayoutGroup.Constraint.FixedRowCount && grid.constraintCount == 1)
        {
            return provider.count;
        }

        // A fixed count across the lines sets the number of items per line directly.
        if (!grid_vertical && grid.constraint == GridLayoutGroup.Constraint.FixedColumnCount)
        {
            return grid.constraintCount;
        }

        if (grid_vertical && grid.constraint == GridLayoutGroup.Constraint.FixedRowCount)
        {
            return grid.constraintCount;
        }

        float breadth = getBreadth(gridRectTr) - (grid_vertical ? initPadding.vertical : initPadding.horizontal);
        float objBreadth = getBreadth(grid.cellSize);
        float spacingBreadth = getBreadth(grid.spacing);
        // Whole cells, with spacing between them, that fit across the grid inside the padding. For
        // example, a breadth of 500 with 120-wide cells and no spacing or padding gives 4. The
        // result is at least 1.
        int countPerLine = (int)((breadth + spacingBreadth) / (objBreadth + spacingBreadth));
        if (countPerLine < 1) countPerLine = 1;


        return countPerLine;
    }

    /// <summary>
    /// Gives the number of lines needed for all items. A fixed count along the start axis is the
    /// line count itself. Otherwise 10 items at 4 per line give ceil(2.5) = 3; countPerLine is a
    /// float so the division keeps its fraction.
    /// </summary>
    int calcLineCount()
    {
        if (grid_vertical && grid.constraint == GridLayoutGroup.Constraint.FixedColumnCount)
        {
            return grid.constraintCount;
        }

        if (!grid_vertical && grid.constraint == GridLayoutGroup.Constraint.FixedRowCount)
        {
            return grid.constraintCount;
        }

        if (provider == null) return 0;

        int object_num = provider.count;
        float countPerLine = calcCountPerLine();
        int lineCount = Mathf.CeilToInt(object_num / countPerLine);

        return lineCount;
    }

    /// <summary>
    /// Number of pooled objects needed: visible lines times items per line.
    /// </summary>
    int calcViewObjCount()
    {
        int viewLineNum = calcViewLineCount();
        int countPerLine = calcCountPerLine();

        return viewLineNum * countPerLine;
    }

    int calcViewLineCount()
    {
        if (grid_vertical && grid.constraint == GridLayoutGroup.Constraint.FixedColumnCount)
        {
            return grid.constraintCount;
        }

        if (!grid_vertical && grid.constraint == GridLayoutGroup.Constraint.FixedRowCount)
        {
            return grid.constraintCount;
        }

        // Measures the viewport when there is a ScrollRect, or else the grid itself. The extra
        // line covers a partial line at each edge: a 500-long viewport with 100 cells and 20
        // spacing gives ceil(4.17) + 1 = 6.
        RectTransform baseRectTr = (scrollRectTr) ? scrollRectTr : gridRectTr;
        float baseLength = getLength(baseRectTr);
        float cellWithSpacing = getLength(grid.cellSize) + getLength(grid.spacing);

        return Mathf.CeilToInt(baseLength / cellWithSpacing) + 1;
    }

    /// <summary>
    /// Index of the first line at least partly in view, derived from the ScrollRect's normalized
    /// position; 0 when there is no ScrollRect.
    /// </summary>
    int calcStartViewLine()
    {
        if (scroll == null) return 0;

        float pivotPos = (!scroll_vertical) ? scroll.normalizedPosition.x : scroll.normalizedPosition.y;
        // Negative positions are clamped to 0. On a vertical scroll the position is 1 at the top,
        // so it is flipped to measure from the top.
        if (pivotPos < 0) pivotPos = 0;
        if (scroll_vertical) pivotPos = 1f - pivotPos;


        float totalLength = getLength(gridRectTr);
        float baseLength = getLength(scrollRectTr);
        float diff = pivotPos * (totalLength - baseLength);

        float cellWithSpacing = getLength(grid.cellSize) + getLength(grid.spacing);
        int startLine = (int)(diff / cellWithSpacing);
        if (startLine < 0) startLine = 0;

        return startLine;
    }

    public bool HasData()
    {
        return provider != null;
    }

    /// <summary>
    /// -1 matches no real line, so the first unforced Refresh always rebuilds.
    /// </summary>
    int lastStartLine = -1;

    public IEnumerable<GameObject> Objs
    {
        get
        {
            return objs;
        }
    }

    void Start()
    {
        Init();
        Refresh(true);
    }

    /// <summary>
    /// Cheap each frame, because Refresh returns early unless the first visible line has moved.
    /// </summary>
    void Update()
    {
        Refresh(false);
    }

    /// <summary>
    /// Source of items: count is the total, and Set binds item idx to a pooled object.
    /// </summary>
    public interface IDataProvider
    {
        int count { get; }
        void Set(int idx, GameObject obj);
    }

    /// <summary>
    /// Adapts a list to IDataProvider by binding each item through the widget's IView Set, then
    /// through the optional initFunc.
    /// </summary>
    public class DataProvider<DataType, WidgetType> : IDataProvider where WidgetType : Component, IView<DataType>
    {
        public List<DataType> datas;
        public Action<DataType, WidgetType> initFunc;


        public DataProvider() { }

        public DataProvider(List<DataType> datas) { this.datas = datas; }

        public DataProvider(List<DataType> datas, Action<DataType, WidgetType> initFunc) { this.datas = datas; this.initFunc = initFunc; }

        public int count
        {
            get
            {
                return datas.Count;
            }
        }

        /// <summary>
        /// An index past the end of the list hides the object instead of binding it.
        /// </summary>
        public void Set(int idx, GameObject obj)
        {
            if (datas.Count <= idx)
            {
                obj.SetActive(false);
                return;
            }
            obj.SetActive(true);

            var t = datas[idx];
            var widget = obj.GetComponent<WidgetType>();
            widget.Set(t);

            if (initFunc != null)
            {
                initFunc(t, widget);
            }
        }
    }

    public void Init()
    {
        // Runs once only; Refresh also calls it in case Start has not run yet.
        if (inited) return;

        initPos = transform.localPosition;

        inited = true;
        grid = GetComponent<GridLayoutGroup>();
        // Copied field by field because Refresh changes grid.padding; this keeps the values set in
        // the editor.
        initPadding = new RectOffset(grid.padding.left, grid.padding.right, grid.padding.top, grid.padding.bottom);

        gridRectTr = GetComponent<RectTransform>();
        initSize = gridRectTr.rect.size;
        scroll = GUIHelper.getParent<ScrollRect>(transform);
        scrollRectTr = (scroll != null) ? scroll.GetComponent<RectTransform>() : null;

        // With no prefab, the grid's first child serves as the template and is hidden so it never
        // shows as a cell.
        if (prefab == null && transform.childCount > 0)
        {
            prefab = transform.GetChild(0).gameObject;
            prefab.SetActive(false);
        }
    }

    public void setInitSize(Vector2 size)
    {
        initSize = size;
    }

    /// <summary>
    /// Replaces the data source and rebuilds at once.
    /// </summary>
    public void SetData(IDataProvider provider)
    {
        this.provider = provider;
        Refresh(true);
    }

    public void SetData<DataType, WidgetType>(List<DataType> datas, Action<DataType, WidgetType> initFunc = null) where WidgetType : Component, IView<DataType>
    {
        provider = new DataProvider<DataType, WidgetType>(datas, initFunc);
        Refresh(true);
    }

    public void Refresh(bool force = true)
    {
        if (!inited)
        {
            Init();
        }

        // Empty data: shows the placeholder, hides every pooled object and stops before any layout
        // work.
        if (provider == null || provider.count == 0)
        {
            objStartIdx = 0;
            if (nothing) nothing.SetActive(true);

            for (int i = 0; i < objs.Count; i++)
            {
                objs[i].SetActive(false);
            }

            return;
        }

        if (nothing) nothing.SetActive(false);

        int startLine = calcStartViewLine();
        // Unforced calls skip all work while the first visible line is unchanged.
        if (lastStartLine == startLine && !force)
        {
            return;
        }

        int lineNum = calcLineCount();
        int viewLineNum = calcViewLineCount();
        int countPerLine = calcCountPerLine();
        int viewObjNum = viewLineNum * countPerLine;

        reserveObj(viewObjNum);

        // Sizes the grid for every item so the scroll range matches the whole list. Example with a
        // horizontal start axis, 3 lines of 4, 100x50 cells and 10 spacing: 4*100+3*10 = 430 wide
        // and 3*50+2*10 = 170 tall. Each size is then raised to initSize if it is smaller.
        if (keepInitialSize)
        {
            int gridCount_vertical = (grid_vertical) ? lineNum : countPerLine;
            int gridCount_horizon = (grid_vertical) ? countPerLine : lineNum;
            Vector2 newSize = Vector2.zero;
            newSize.x = gridCount_vertical * grid.cellSize.x + (gridCount_vertical - 1) * grid.spacing.x;
            newSize.y = gridCount_horizon * grid.cellSize.y + (gridCount_horizon - 1) * grid.spacing.y;
            if (newSize.x < initSize.x) { newSize.x = initSize.x; }
            if (newSize.y < initSize.y) { newSize.y = initSize.y; }

            GUIHelper.setSize(gridRectTr, newSize);
        }
        else
        {
            if (grid_vertical)
            {
                GUIHelper.spanSize(grid, lineNum, countPerLine);
            }
            else
            {
                GUIHelper.spanSize(grid, countPerLine, lineNum);
            }
        }

        // objs[idx] shows item startLine*countPerLine + idx, so with startLine 2 and 4 per line,
        // objs[0] shows item 8. Slots past the last item are hidden.
        objStartIdx = startLine * countPerLine;
        for (int row = 0; row < viewLineNum; row++)
        {
            for (int col = 0; col < countPerLine; col++)
            {
                int idx = row * countPerLine + col;
                int index = startLine * countPerLine + idx;

                if (index < provider.count)
                {
                    provider.Set(index, objs[idx]);
                }
                else
                {
                    objs[idx].SetActive(false);
                }
            }
        }

        lastStartLine = startLine;

        // Leading padding stands in for the lines scrolled past, so the first pooled object sits
        // where line startLine belongs. For example, startLine 2 at 120 per line adds 240 to the
        // original padding.
        float cellWithSpacing = getLength(grid.cellSize) + getLength(grid.spacing);
        float offset = cellWithSpacing * startLine;
        RectOffset _padding = grid.padding;
        if (scroll_vertical)
        {
            _padding.top = (int)offset + initPadding.top;
        }
        else
        {
            _padding.left = (int)offset + initPadding.left;
        }
        grid.padding = _padding;

        // Lays the cells out now rather than waiting for the next layout pass.
        UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(gridRectTr);

    }

    /// <summary>
    /// Keeps exactly needObjNum objects active. Surplus ones are hidden rather than destroyed, and
    /// only the shortfall is instantiated under the grid.
    /// </summary>
    void reserveObj(int needObjNum)
    {
        for (int i = 0; i < objs.Count; i++)
        {
            objs[i].SetActive(i < needObjNum);
        }

        for (int i = objs.Count; i < needObjNum; i++)
        {
            GameObject obj = Instantiate(prefab) as GameObject;
            obj.transform.SetParent(grid.transform);
            obj.transform.localScale = localScale;
            obj.transform.localPosition = Vector3.zero;
            if (reverse)
            {
                // The new instance is the grid's last child but becomes objs[0].
                objs.Insert(0, obj);
            }
            else
            {
                objs.Add(obj);
            }

        }
    }

    public void setPos(int idx)
    {
        if (scroll == null) return;

        int lineNum = calcLineCount();
        int viewLineNum = calcViewLineCount();
        int countPerLine = calcCountPerLine();
        int startLine = idx / countPerLine;

        float ret = (lineNum > viewLineNum) ? Mathf.Clamp01((float)startLine / (lineNum - viewLineNum)) : 0;
        Vector2 pos = scroll.normalizedPosition;
        if (scroll_vertical)
        {
            pos.y = 1 - ret;
        }
        else
        {
            pos.x = ret;
        }
        // Restores the position from Init before the new scroll position is set.
        transform.localPosition = initPos;
        scroll.normalizedPosition = pos;
    }

    /// <summary>
    /// Maps a pooled object back to its data index, or -1 if it is not one of the pool's objects.
    /// List position 3 with objStartIdx 8 gives item 11.
    /// </summary>
    public int FindIndex(GameObject obj)
    {
        int idx = objs.FindIndex(o => o == obj);
        if (idx < 0) return -1;
        return objStartIdx + idx;
    }
}
