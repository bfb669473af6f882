/*
 * Sets up the arena screen. It makes sure game data is loaded, closes the popup, prepares the top
 * bar for the PvP scene with the arena back stack, and shows the first arena window. Windows are
 * switched by index, and the back button acts on the value the top bar's stack returns.
 */
using UnityEngine;

public class Arena : MonoBehaviour
{
    public TopBar topbar;

    public BasePopup popupNode;

    public GameObject[] arenaWindows;

    // Use this for initialization
    void Start ()
    {
        // Loads game data only if no earlier scene has already done so.
        if(!GlobalSingleton<GameData>.instance.IsGameDataInit)
        {
            GlobalSingleton<GameData>.instance.initGameData();
        }

        popupNode.GetComponent<BasePopup>().closePopup();
        topbar.initTopBar((int)SceneTypeSequence.Pvp);
        topbar.changeStack((int)ArenaBackStack.Arena);
        activeWindow(0);
        arenaWindows[0].GetComponent<ReadyArenaWindow>().initWindow();
    }
	
    public void pressedBackBtn()
    {
        int actionType = topbar.popBackAction();
        Debug.Log("backActionType : " + actionType);

        // Only 1 leads anywhere, to the lobby; 0 and any other value do nothing.
        switch (actionType)
        {
            case 0: //none
                break;
            case 1: //goto lobby
                LoadingGirl.instance.changeScene("scLobby");
                break;
        }
    }

    /// <summary>
    /// Activates only windowIdx and hides the rest; an index outside the array hides every window.
    /// </summary>
    public void activeWindow(int windowIdx)
    {
        for(int i=0; i< arenaWindows.Length; i++)
        {
            if (i == windowIdx)
            {
                arenaWindows[i].SetActive(true);
            }
            else
            {
                arenaWindows[i].SetActive(false);
            }
        }
    }
}
