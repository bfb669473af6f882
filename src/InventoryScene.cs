/*
 * Sets up the inventory scene on start and handles its back button. Start loads game data if it is
 * not yet initialized, closes any popup, sets up the top bar and then initializes the inventory
 * window. Back pops a top bar action and loads the lobby scene only for action 1; other values do
 * nothing.
 */
using UnityEngine;

public class InventoryScene : MonoBehaviour
{
    public BasePopup popupNode;

    public TopBar topbar;

    public InventoryWindow inventoryWindow;

    void Start()
    {
        Debug.Log("======= inventory scene start =============");

        if (!GlobalSingleton<GameData>.instance.IsGameDataInit)
        {
            GlobalSingleton<GameData>.instance.initGameData();
        }

        popupNode.closePopup();

        topbar.initTopBar(7);
        topbar.changeStack(1);

        {
            inventoryWindow.initInventoryWindow();
        }
    }

    public void setTopbarTitle(string title)
    {
        Debug.Log("inventory tapbar title : " + title);
        topbar.titleLabel.text = title;
    }

    public void pressedBackBtn()
    {
        if (CGame.Instance.TimeDelay_is())
            return;

        int backActionType = topbar.popBackAction();
        Debug.Log("backActionType : " + backActionType);
        switch (backActionType)
        {
            case 1:
                LoadingGirl.instance.changeScene("scLobby");
                break;
        }
    }


}
