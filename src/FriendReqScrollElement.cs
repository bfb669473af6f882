/*
 * Shows one incoming friend request with its icon, name and level, and forwards accept and reject
 * presses. Start wires the three buttons and sets the button texts. Setup, called by
 * FriendReqScrollList, stores the item and the owning list that the handlers read.
 */
using UnityEngine;
using UnityEngine.UI;

//--------------------------------------------------------
public class FriendReqScrollElement : MonoBehaviour
{
    public Button buttonComponent;
    public Image icon_image;
    public Text name_text;
    public Text level_cur;
    public Button accept_button;
    public Button reject_button;
    public Text accept;
    public Text reject;

    FriendReqScrollItem item;
    FriendReqScrollList scrollList;
    //-------------------------------------------------------
    void Start()
    {
        buttonComponent.onClick.AddListener(HandleClick);
        accept_button.onClick.AddListener(onClick_accept_button);
        reject_button.onClick.AddListener(onClick_reject_button);

        accept.text = CGameTable.Instance.Get_text(2104);
        reject.text = CGameTable.Instance.Get_text(2105);
    }
    //-------------------------------------------------------
    public void Setup(FriendReqScrollItem currentItem, FriendReqScrollList currentScrollList)
    {
        // Setup must run before any press, since both handlers read item and scrollList.
        item = currentItem;
        scrollList = currentScrollList;
        name_text.text = item.nicknmame;
        level_cur.text = "Lv." + item.level_cur;
        CGame.Instance.IconImage_set(icon_image, item.iconIdx);
    }
    //-------------------------------------------------------
    public void HandleClick()
    {
    }
    //-------------------------------------------------------
    public void onClick_accept_button()
    {
        // The owning list's OnEventCallback receives the uid together with "accept" or "reject",
        // and FriendRequest turns these into response codes 1 and 0.
        scrollList.OnEventCallback(item.uid, "accept");
    }
    //-------------------------------------------------------
    public void onClick_reject_button()
    {
        scrollList.OnEventCallback(item.uid, "reject");
    }
}
