/*
 * Draws the header bar with name, level and currency counts, and the back button. It also keeps
 * the back-navigation stack that scenes use. initTopBar sets the scene type, refreshes the labels
 * and creates an empty stack. Scenes then push entries with changeStack and take them off in their
 * back handlers with popBackAction. initTopBar must run before changeStack or popBackAction,
 * because backStack is created there. The store buttons set GameData.SelectStoreTab and load
 * scStore. Each is ignored while CGame.TimeDelay_is(0.3f) reports true.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TopBar : MonoBehaviour {

    public GameObject Canvas_popup;
    private static TopBar _instance;
    public GameObject popupNode;

    public GameObject nameTagObj;
    public Button playerIconBtn;
    public Button optionBtn;
    public Image iconImage;

    public Text nickNameObj;
    public Text levelObj;
    public Text battleTicketObj;
    public Text coinObj;
    public Text cashObj;
    public Text soulstoneObj;

    public Button backBtn;
    public Text titleLabel;
    
    int sceneType;

    List<int> backStack;
    int curStack;

    public static TopBar instance
    {
        get
        {
            if( _instance == null )
            {
                // The bar is found in the scene on first use. Unity's == null also matches a
                // destroyed instance, which triggers a new search.
                _instance = FindObjectOfType<TopBar>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// The setter is write-only. RuinedBuildings uses it to restore the current stack value after a
    /// pop.
    /// </summary>
    public int CurStack
    {
        set { curStack = value; }
    }

    public void initTopBar(int sType = 0)
    {
        sceneType = sType;
        titleLabel.text = GlobalSingleton<Common>.instance.sceneTypeToString(sceneType);
        // This uses sceneType, so it is assigned first.
        updateTopBar();

        backStack = new List<int>();
        curStack = 0;
    }

    public void updateTopBar()
    {
        // The Lobby shows the name tag and option button with no back button. Every other scene
        // shows only the back button.
        if (sceneType == (int)SceneTypeSequence.Lobby)
        {
            nameTagObj.SetActive(true);
            optionBtn.gameObject.SetActive(true);
            backBtn.gameObject.SetActive(false);
        }
        else
        {
            nameTagObj.SetActive(false);
            optionBtn.gameObject.SetActive(false);
            backBtn.gameObject.SetActive(true);
        }

        nickNameObj.text = GlobalSingleton<GameData>.instance.NickName;
        changeIconImage();
        levelObj.text = " lv " + GlobalSingleton<GameData>.instance.Level.ToString();
        // The n0 format adds group separators and no decimals, for example 12345 becomes "12,345"
        // under an English culture.
        coinObj.text = string.Format("{0:n0}", GlobalSingleton<GameData>.instance.Coin);
        cashObj.text = string.Format("{0:n0}", GlobalSingleton<GameData>.instance.Cash);
        battleTicketObj.text = string.Format("{0:n0}", GlobalSingleton<GameData>.instance.PlayerData.BattleTicket);
        soulstoneObj.text = string.Format("{0:n0}", GlobalSingleton<GameData>.instance.PlayerData.Soulstone);        
    }

    void Update()
    {
        // This runs every frame, replacing the ticket text set by updateTopBar with a "/500" form,
        // for example 37 becomes "37/500".
        battleTicketObj.text = string.Format("{0:n0}/500", GlobalSingleton<GameData>.instance.PlayerData.BattleTicket);
    }

    public void changeIconImage()
    {
        // The player icon changes only in the Lobby. Other scenes keep the icon they already show.
        if (sceneType == (int)SceneTypeSequence.Lobby)
        {
            ImageHelper.setIconImage(iconImage, GlobalSingleton<GameData>.instance.PlayerData.IconName);
        }
    }

    public void pressedBuyBattleTicketBtn()
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
            return;

        GlobalSingleton<GameData>.instance.SelectStoreTab = StoreItemTypeSequence.BattleTicket;
        LoadingGirl.instance.changeScene("scStore");
        SoundManager.instance.PlaySound("eff_ui_botton_com");
    }

    public void pressedBuyCoinBtn()
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
            return;

        GlobalSingleton<GameData>.instance.SelectStoreTab = StoreItemTypeSequence.Coin;
        LoadingGirl.instance.changeScene("scStore");
        SoundManager.instance.PlaySound("eff_ui_botton_com");
    }

    public void pressedBuyCashBtn()
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
            return;

        GlobalSingleton<GameData>.instance.SelectStoreTab = StoreItemTypeSequence.Cash;
        LoadingGirl.instance.changeScene("scStore");
        SoundManager.instance.PlaySound("eff_ui_botton_com");
    }

    public void pressedBuySoulStone()
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
            return;

        GlobalSingleton<GameData>.instance.SelectStoreTab = StoreItemTypeSequence.SoulStone;
        LoadingGirl.instance.changeScene("scStore");
        SoundManager.instance.PlaySound("eff_ui_botton_com");
    }

    public void pressedPlayerIconBtn()
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
            return;

        Debug.Log("pressed PlayerIcon btn ...");

        // The popup canvas is switched on before showPopup, so the player info popup can appear.
        Canvas_popup.SetActive(true);
        popupNode.GetComponent<BasePopup>().showPopup((int)LobbyPopupSequence.PlayerInfo);
        PlayerInfoPopup popup = popupNode.GetComponent<BasePopup>().getActivePopup().GetComponent<PlayerInfoPopup>();
        popup.initWindow();
        SoundManager.instance.PlaySound("eff_ui_botton_com");
    }

    public void changeStack(int stackType)
    {
        // Every call appends, including repeats. Pushing Lobby twice leaves two Lobby entries, so
        // back must be pressed twice.
        if (curStack != stackType) curStack = stackType;
        backStack.Add(curStack);
    }

    public int popBackAction()
    {
        // This returns and removes the newest entry. On an empty stack the index is -1 and List
        // throws ArgumentOutOfRangeException.
        int backType = backStack[backStack.Count - 1];
        backStack.RemoveAt(backStack.Count - 1);

        return backType;
    }
}
