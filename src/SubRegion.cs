/*
 * One stage marker on a region map. initSubRegion stores the region, sub-region and difficulty,
 * picks one of three looks from getRegionStatus, sets the earned stars and labels the marker
 * "region-sub", for example "2-3". MissionIdx is derived from those three stored values through
 * GameData.makeMissionIdx.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class SubRegion : MonoBehaviour
{
    public GameObject openImageObj;
    public GameObject openFocusObj;
    public GameObject closeObj;

    public GameObject starShadowObj;
    public GameObject[] starObjArray;

    public Text mapNameLbel;


    int regionIdx;
    public int RegionIdx
    {
        get { return regionIdx; }
        set { regionIdx = value; }
    }

    int subRegionIdx;
    public int SubRegionIdx
    {
        get { return subRegionIdx; }
        set { subRegionIdx = value; }
    }

    int difficaltLevel;
    public int DifficaltLevel
    {
        get { return difficaltLevel; }
        set { difficaltLevel = value; }
    }

    public int MissionIdx
    {
        get { return GameData.makeMissionIdx(regionIdx, subRegionIdx, difficaltLevel); }
    }

    // Use this for initialization
    void Start()
    {

    }

    public void initSubRegion(int rIdx, int sIdx, int difficaltLevel)
    {
        int locState = getRegionStatus(rIdx, sIdx, difficaltLevel);
        int clearStarCount = GlobalSingleton<GameData>.instance.PlayerData.getClearStarForSubRegion(rIdx, sIdx, difficaltLevel);

        regionIdx = rIdx;
        subRegionIdx = sIdx;
        this.difficaltLevel = difficaltLevel;
        // State 0 (cleared) shows the open image with its earned stars. State 1 shows the closed
        // image. Any other state shows the focus image. Only state 0 shows stars.
        if (locState == 0)
        {
            openImageObj.SetActive(true);
            openFocusObj.SetActive(false);
            closeObj.SetActive(false);
            clearStar(clearStarCount);
        }
        else if (locState == 1) //클로즈
        {
            openImageObj.SetActive(false);
            openFocusObj.SetActive(false);
            closeObj.SetActive(true);
            clearStar(0);
        }
        else // 풀어지지는 않앗지만 다음이어질 챕터
        {
            openImageObj.SetActive(false);
            openFocusObj.SetActive(true);
            closeObj.SetActive(false);
            clearStar(0);
        }

        mapNameLbel.text = "" + rIdx + "-" + sIdx;

        List<string> mission = GlobalSingleton<GameData>.instance.getMissionLine(rIdx, sIdx, difficaltLevel);
    }

    /// <summary>
    /// Shows the first star objects up to the given count, out of three, and hides the shadow for
    /// 0. A count above 3 shows all three. starObjArray needs at least three entries.
    /// </summary>
    public void clearStar(int star = 3)
    {
        if (star == 0)
        {
            starShadowObj.SetActive(false);
        }
        else
        {
            starShadowObj.SetActive(true);
        }
        for (int i = 0; i < 3; ++i)
        {
            if (i < star)
            {
                starObjArray[i].SetActive(true);
            }
            else
            {
                starObjArray[i].SetActive(false);
            }
        }
    }


    /// <summary>
    /// Compares this stage's index with the player's highest cleared index for the difficulty. With
    /// a cleared index of 5, stage 5 gives 0, stage 6 gives 2 and stage 7 gives 1.
    /// </summary>
    public int getRegionStatus(int rIdx, int sIdx, int difficaltLevel)
    {
        int clearMissionIdx = GlobalSingleton<GameData>.instance.PlayerData.getClearMissionIdx(difficaltLevel);
        int curMissionIdx = GlobalSingleton<GameData>.instance.PlayerData.getMissionIdxFromRegion(rIdx, sIdx);
        if (curMissionIdx <= clearMissionIdx)
        {
            return 0;
        }
        else if (curMissionIdx > clearMissionIdx + 1)
        {
            return 1;
        }
        else
        {
            return 2; // open focus 상태.
        }
    }
}
