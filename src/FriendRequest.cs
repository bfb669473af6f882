/*
 * Runs the friend-request panel. On Start it asks the server for pending requests and, on an "ok"
 * reply, sets up the request scroll with OnEvent_FriendReqScroll as its callback. Accept and
 * reject become Rq_FriendResponse calls, and each "ok" response removes that uid from the player's
 * request list and redraws the scroll. Closing hides the panel, then refreshes the friend list and
 * the alert badge in FriendScene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

//--------------------------------------------------------
public class FriendRequest : MonoBehaviour
{
    public FriendScene kFriendScene;
    public FriendReqScrollList kFriendReqScroll;
    public FriendCurScrollList kFriendCurScroll;

    public Text title;

    MyPlayer kPlayer;
    //-------------------------------------------------------
    void Start()
    {
        kPlayer = CGame.Instance.GetPlayer();

        title.text = CGameTable.Instance.Get_text(2099);
        MyServer.Instance.Rq_FriendReqList(Callback_Rq_FriendReqList);
    }

    public void Callback_Rq_FriendReqList(ExitGames.Client.Photon.Hashtable _data)
    {
        string info = (string)_data[0];
        print("Callback_Rq_FriendReqList : " + info);
        if (info == "ok")
        {
            kFriendReqScroll.Setup(OnEvent_FriendReqScroll, "");
        }
    }
    //-------------------------------------------------------
    void OnEvent_FriendReqScroll(long _uid, string _order)
    {
        switch (_order)
        {
            case "accept":
                // The long uid is cast to int, which keeps only its low 32 bits if it lies outside
                // the int range. Code 1 accepts the request and 0 rejects it.
                MyServer.Instance.Rq_FriendResponse((int)_uid, 1, Callback_Rq_FriendResponse);
                break;
            case "reject":
                MyServer.Instance.Rq_FriendResponse((int)_uid, 0, Callback_Rq_FriendResponse);
                break;
        }
    }
    public void Callback_Rq_FriendResponse(ExitGames.Client.Photon.Hashtable _data)
    {
        string info = (string)_data[0];
        print("Callback_Rq_FriendResponse : " + info);
        if (info == "ok")
        {
            int _uid = (int)_data[1];
            print("_uid : " + _uid);
            kPlayer.FriendReqList_delete(_uid);
            kFriendReqScroll.RefreshDisplay();
        }
    }
    //-------------------------------------------------------
    public void pressedBtn_close()
    {
        if (CGame.Instance.TimeDelay_is(0.3f)) return;
        this.gameObject.SetActive(false);
        kFriendCurScroll.RefreshDisplay();
        kFriendScene.Alert_check();
    }
    //-------------------------------------------------------
}
