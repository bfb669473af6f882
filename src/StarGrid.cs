/*
 * Shows a grade by activating the first grade children of the grid and hiding the rest, e.g. grade
 * 3 of 5 shows three.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarGrid : MonoBehaviour
{

    public GridLayoutGroup grid;

    public void Set(int grade)
    {
        if (!grid)
        {
            grid = GetComponent<GridLayoutGroup>();
        }
        int i = 0;
        foreach (Transform child in grid.transform)
        {
            child.gameObject.SetActive(i < grade);
            i++;
        }
    }
}
