/*
 * Extension helpers for Unity UI: setting alpha, searching up the hierarchy for a component,
 * writing numbers into Text labels, resizing a RectTransform around its pivot, and sizing a
 * GridLayoutGroup to fit its cells. spanSize turns a column and row count, such as one from
 * calcColRow, into a size and passes it to setSize.
 */
using UnityEngine;
using UnityEngine.UI;

public static class GUIHelper
{
    public static void setAlpha(this Component comp, float alpha)
    {
        // Covers the component's own object and its active descendants; only alpha changes, RGB is
        // kept.
        Graphic[] graphics = comp.GetComponentsInChildren<Graphic>();

        for (int c = 0; c < graphics.Length; ++c)
        {
            var gc = graphics[c];
            Color old = gc.color;

            old.a = alpha;
            gc.color = old;
        }
    }
    /// <summary>
    /// Checks tr itself first, then each ancestor up to the root; returns default(T) when none has
    /// a T.
    /// </summary>
    public static T getParent<T>(this Transform tr)
    {
        Transform parent_tr = tr;

        while (parent_tr)
        {
            T com = parent_tr.GetComponent<T>();

            if (com != null)
                return com;

            parent_tr = parent_tr.parent;


        }

        return default(T);
    }
    public static void setInt(this Text label, int val, bool withComma = false)
    {
        if (withComma)
            label.text = val.ToString("###,###,###,###");
        else
            label.text = val.ToString();
    }

    public static void setFloat(this Text label, float number, int places = 1)
    {
        // places indexes this table, so it must be 0 to 5; 0 prints the default format, 2 turns
        // 3.14159 into "3.14".
        string[] formats = new string[] { "{0}", "{0:F1}", "{0:F2}", "{0:F3}", "{0:F4}", "{0:F5}" };
        label.text = string.Format(formats[places], number);
    }

    public static void setAlpha(this Text label, float a)
    {
        Color c = label.color;
        c.a = a;
        label.color = c;
    }

    public static void setSize(this RectTransform trans, Vector2 size)
    {
        Vector2 oldSize = trans.rect.size;
        Vector2 deltaSize = size - oldSize;
        // Splits the change by pivot so the pivot point stays put: growing width 100 to 200 at
        // pivot x 0.5 moves each edge out 50; pivot 0 puts all 100 on the right.
        trans.offsetMin = trans.offsetMin - new Vector2(deltaSize.x * trans.pivot.x, deltaSize.y * trans.pivot.y);
        trans.offsetMax = trans.offsetMax + new Vector2(deltaSize.x * (1f - trans.pivot.x), deltaSize.y * (1f - trans.pivot.y));
    }

    public static void calcColRow(this GridLayoutGroup grid, int childnum, out int col, out int row)
    {
        row = 0;
        col = 0;

        if (grid.constraint == GridLayoutGroup.Constraint.FixedRowCount)
        {
            row = grid.constraintCount;
            // Rounds up to whole rows or columns: 6 children in 3 rows gives 2 columns, 7 gives 3.
            col = Mathf.Max(1, (childnum + row - 1) / row);
        }
        else if (grid.constraint == GridLayoutGroup.Constraint.FixedColumnCount)
        {
            col = grid.constraintCount;
            row = Mathf.Max(1, (childnum + col - 1) / col);
        }
        else if (grid.startAxis == GridLayoutGroup.Axis.Vertical)
        {
            col = 1;
            row = childnum;
        }
        else
        {
            col = childnum;
            row = 1;
        }
    }

    public static void spanSize(this GridLayoutGroup grid, int col, int row)
    {
        Vector2 size = Vector2.zero;

        // Cells plus the gaps between them: 3 columns of width 100 with spacing 10 give 320.
        size.x = (col * grid.cellSize.x) + ((col - 1) * grid.spacing.x);
        size.y = (row * grid.cellSize.y) + ((row - 1) * grid.spacing.y);

        grid.GetComponent<RectTransform>().setSize(size);
    }
    public static void AddButtonAndAddListener(GameObject gameObject, UnityEngine.Events.UnityAction action)
    {
        Button btn = gameObject.GetComponent<Button>();
        if (!btn)
        {
            btn = gameObject.AddComponent<Button>();
        }
        // Listeners accumulate, so two calls on one object run action twice per click.
        btn.onClick.AddListener(action);
    }

}
