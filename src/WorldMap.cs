using UnityEngine;

/// <summary>
/// World map scene (scWorldMap): pages of regions in the ScrollMap, and the DetailWindow of the
/// tapped stage. The map stops scrolling while the detail window is open; DetailWindow turns it
/// back on when it closes.
/// </summary>
public class WorldMap : MonoBehaviour
{
    public TopBar topbar;
    public ScrollMap scrollMap;
    public DetailWindow detailWindow;

    void Start()
    {
        if (!GlobalSingleton<GameData>.instance.IsGameDataInit)
            GlobalSingleton<GameData>.instance.initGameData();

        topbar.initTopBar((int)SceneTypeSequence.WorldMap);
        topbar.changeStack((int)WorldMapBackStack.BattleField);

        detailWindow.gameObject.SetActive(false);

        // Each page under the map frame is one region, numbered from 1 in child order.
        int difficaltLevel = PlayerPrefs.GetInt("mapDifficultLevel");
        Transform frame = scrollMap.contentFrameObj.transform;
        for (int i = 0; i < frame.childCount; i++)
        {
            frame.GetChild(i).GetComponent<Region>().initRegion(1 + i, difficaltLevel);
        }
        scrollMap.activeMapButton();
    }

    public void setScrollMapEnable(bool _enable)
    {
        scrollMap.IsEanble = _enable;
    }

    /// <summary>
    /// A stage button passes its mission index (difficulty*10000 + region*100 + sub).
    /// </summary>
    public void pressedMissionBtn(string missionIdx)
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
            return;

        SoundManager.instance.PlaySound("eff_ui_botton_com");
        setScrollMapEnable(false);
        detailWindow.gameObject.SetActive(true);
        detailWindow.initDetailWindow(int.Parse(missionIdx));
    }

    public void pressedBackBtn()
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
            return;

        SoundManager.instance.PlaySound("eff_ui_botton_com");

        int backAction = topbar.popBackAction();
        switch (backAction)
        {
            case (int)WorldMapBackStack.BattleField:
                LoadingGirl.instance.changeScene("scLobby");
                break;
        }
    }
}
