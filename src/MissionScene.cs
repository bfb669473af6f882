/*
 * Sets up the mission scene, making sure GameData is initialized before the window and top bar,
 * and routes the back button through the top bar's action stack.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionScene : MonoBehaviour
{
    public TopBar topbar;
    public MissionWindow missionWindow;

    void Start()
    {
        if( !GlobalSingleton<GameData>.instance.IsGameDataInit)
            GlobalSingleton<GameData>.instance.initGameData();

        missionWindow.initMissionWindow();
        topbar.initTopBar((int)SceneTypeSequence.Mission);
        
        topbar.changeStack(1);
    }

    public void setTopbarTitle(string title)
    {
        topbar.titleLabel.text = title;
    }

    public void pressedBackBtn()
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
            return;
        SoundManager.instance.PlaySound("eff_ui_botton_com");

        int backActionType = topbar.popBackAction();
        Debug.Log("backActionType : " + backActionType);

        // Only the lobby action changes scene; BackTo_Mode1 and unknown values do nothing.
        switch ((ActionType)backActionType)
        {
            case ActionType.BackTo_Lobby:
                LoadingGirl.instance.changeScene("scLobby");
                break;
            case ActionType.BackTo_Mode1:
                break;
        }
    }


}
