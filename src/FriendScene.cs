/*
 * Controls the friend scene. Start makes sure game data is initialised, sets up the top bar, hides
 * the request, recommend and search panels, labels the tab buttons, and requests both the
 * current-friend list and the pending-request list. An "ok" current-list reply fills
 * kFriendCurScroll, while the request-list reply only refreshes the alert badge. Tab handlers
 * switch which sub-panel is visible. A "get" event from the friend scroll sends a delete request,
 * and its "ok" reply removes the friend locally and redraws the list.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

//-------------------------------------------------------
public class FriendScene:MonoBehaviour
{
    public TopBar topbar;

    public FriendCurScrollList kFriendCurScroll;
    public FriendRequest kFriendRequest;
    public FriendRecommend kFriendRecommend;
    public FriendSearch kFriendSearch;

    public Text m_btn_text_friend_list;
    public Text m_btn_text_request;
    public Text m_btn_text_recommend;
    public Text m_btn_text_search;
    public GameObject Alert_friend_req;

    MyPlayer kPlayer;
    //-------------------------------------------------------
    void Start()
	{
        kPlayer = CGame.Instance.GetPlayer();

        if(!GlobalSingleton<GameData>.instance.IsGameDataInit){
			GlobalSingleton<GameData>.instance.initGameData();
		}

		topbar.initTopBar((int)SceneTypeSequence.Friend); // Invite
		topbar.changeStack((int)FriendBackStack.Friend);

        kFriendRequest.gameObject.SetActive(false);
        kFriendRecommend.gameObject.SetActive(false);
        kFriendSearch.gameObject.SetActive(false);

        m_btn_text_friend_list.text = CGameTable.Instance.Get_text(2098);
        m_btn_text_request.text = CGameTable.Instance.Get_text(2099);
        m_btn_text_recommend.text = CGameTable.Instance.Get_text(2100);
        m_btn_text_search.text = CGameTable.Instance.Get_text(2101);
        
        MyServer.Instance.Rq_FriendCurList(Callback_Rq_FriendCurList);
        MyServer.Instance.Rq_FriendReqList(Callback_Rq_FriendReqList);
        // Alert_check runs here on whatever request list the player already holds, and runs again
        // in Callback_Rq_FriendReqList once the server replies.
        Alert_check();
    }

    public void Callback_Rq_FriendReqList(ExitGames.Client.Photon.Hashtable _data)
    {
        string info = (string)_data[0];
        if (info == "ok")
        {
            Alert_check();
        }
    }
    public void Alert_check()
    {
        Alert_friend_req.gameObject.SetActive(false);
        // The badge is hidden first and shown only when at least one request is pending, so an
        // empty list clears it.
        if (kPlayer.FriendReqList.Count > 0)
        {
            Alert_friend_req.gameObject.SetActive(true);
        }
    }

    public void Callback_Rq_FriendCurList(ExitGames.Client.Photon.Hashtable _data)
    {
        string info = (string)_data[0];
        if (info == "ok")
        {
            kFriendCurScroll.Setup(OnEvent_FriendCurScroll, "");
        }
    }

    //-------------------------------------------------------
    public void pressedBackBtn(){
        if (CGame.Instance.TimeDelay_is(0.3f)) return;

		// Only a result of 1 from popBackAction loads the lobby, and any other result stays in
		// this scene.
		int result = topbar.popBackAction();
		if (result == 1)
			LoadingGirl.instance.changeScene("scLobby");
    }

    //-------------------------------------------------------
    public void pressedBtn_friend_cur()
    {
        if (CGame.Instance.TimeDelay_is(0.3f)) return;
    }
    public void pressedBtn_friend_req()
    {
        if (CGame.Instance.TimeDelay_is(0.3f)) return;
        kFriendRequest.gameObject.SetActive(true);
        kFriendRecommend.gameObject.SetActive(false);
        kFriendSearch.gameObject.SetActive(false);
    }
    public void pressedBtn_friend_recommend()
    {
        if (CGame.Instance.TimeDelay_is(0.3f)) return;
        kFriendRequest.gameObject.SetActive(false);
        kFriendSearch.gameObject.SetActive(false);
        kFriendRecommend.gameObject.SetActive(true);

        // Setup runs on every press of the recommend tab, not only the first.
        kFriendRecommend.Setup();
    }
    public void pressedBtn_friend_search()
    {
        if (CGame.Instance.TimeDelay_is(0.3f)) return;
        kFriendRequest.gameObject.SetActive(false);
        kFriendRecommend.gameObject.SetActive(false);
        kFriendSearch.gameObject.SetActive(true);
    }
    //-------------------------------------------------------
    void OnEvent_FriendCurScroll(long _uid, string _order)
    {
        switch (_order)
        {
            case "get":
                // The uid is cast to int, which keeps only its low 32 bits when it lies outside
                // the int range.
                MyServer.Instance.Rq_FriendDelete((int)_uid, Callback_Rq_FriendDelete);
                break;
        }
    }
    public void Callback_Rq_FriendDelete(ExitGames.Client.Photon.Hashtable _data)
    {
        string info = (string)_data[0];
        print("Callback_Rq_FriendDelete : " + info);
        if (info == "ok")
        {
            // _data[1] must hold a boxed int, since unboxing any other numeric type throws an
            // InvalidCastException.
            int _uid = (int)_data[1];
            kPlayer.FriendCurList_delete(_uid);
            kFriendCurScroll.RefreshDisplay();
        }
    }
    //-------------------------------------------------------
}
