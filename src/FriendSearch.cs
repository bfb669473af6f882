/*
 * Sends a friend request by nickname. pressedBtn_search checks the input and asks the server to
 * find the player. An "ok" reply sends Rq_FriendRequest to the found player_uid and shows text
 * 2012, and any other reply shows text 2013.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

//--------------------------------------------------------
public class FriendSearch : MonoBehaviour
{
    public InputField nickname_input;
    public Button search_button;
    public Text title;
    public Text nickname;
    public Text search;

    MyPlayer kPlayer;
    //-------------------------------------------------------
    void Start()
    {
        kPlayer = CGame.Instance.GetPlayer();

        title.text = CGameTable.Instance.Get_text(2101);
        search.text = CGameTable.Instance.Get_text(2106);
        nickname.text = CGameTable.Instance.Get_text(2107);
    }

    //-------------------------------------------------------
    public void pressedBtn_close()
    {
        if (CGame.Instance.TimeDelay_is(0.3f)) return;
        this.gameObject.SetActive(false);
    }

    //-------------------------------------------------------
    public void pressedBtn_search()
    {
        if (CGame.Instance.TimeDelay_is(0.3f)) return;

        if(nickname_input.text == string.Empty) return;

        // Empty input and nicknames already in the player's current friend list are dropped with
        // no server call and no message.
        if(kPlayer.FriendCurList_is(nickname_input.text)) return;

        MyServer.Instance.Rq_FriendSearch(nickname_input.text, Callback_Rq_FriendSearch);
        // The field is cleared as soon as the search is sent, before the reply arrives.
        nickname_input.text = string.Empty;
    }
    //-------------------------------------------------------
    public void Callback_Rq_FriendSearch(ExitGames.Client.Photon.Hashtable _data)
    {
        string info = (string)_data[0];
        print("Callback_Rq_FriendSearch : " + info);
        if (info == "ok")
        {
            string json_info = (string)_data[1];
            FriendInfo kFriendInfo = new FriendInfo();
            kFriendInfo.SetString(json_info);
            MyServer.Instance.Rq_FriendRequest(kFriendInfo.player_uid, null);
            // This window appears straight after Rq_FriendRequest is sent, because that call is
            // given no callback to wait on.
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2012), null);
        }
        else
        {
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2013), null);
        }
    }
    //-------------------------------------------------------
}
