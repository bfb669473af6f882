/*
 * Initializes each SubRegion child of subRegionsObj for one region and difficulty, numbering them
 * from 1 in child order.
 */
using UnityEngine;
using UnityEngine.UI;

public class Region : MonoBehaviour
{
    public GameObject subRegionsObj;

    int regionIdx;
    public int RegionIdx
    {
        get { return regionIdx; }
        set { regionIdx = value; }
    }

    public void initRegion(int rIdx, int difficaltLevel)
    {
        regionIdx = rIdx;
        for (int i = 0; i < subRegionsObj.transform.childCount; i++)
        {
            SubRegion subRegion = subRegionsObj.transform.GetChild(i).GetComponent<SubRegion>();

            // Child i becomes sub-region i+1, so the child order in the scene fixes the stage
            // numbers.
            subRegion.initSubRegion(regionIdx, (1 + i), difficaltLevel);
        }
    }
}
