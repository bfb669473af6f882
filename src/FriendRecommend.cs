/*
 * Fetches recommended players from the server and shows them in a scroll list. When a row reports
 * "get", it sends a friend request. On an "ok" reply, that player is dropped from
 * kPlayer.FriendRecList and the list is redrawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class FriendRecommend : MonoBehaviour
{
    public FriendRecScrollList kFriendRecScroll;

    public Text title;

    private MyPlayer kPlayer;

    // Use this for initialization
    void Start()
    {
        kPlayer = CGame.Instance.GetPlayer();
        title.text = CGameTable.Instance.Get_text(2100);
    }

    /// <summary>
    /// Each call sends a fresh request; the list is only rebuilt when the callback gets an "ok"
    /// reply.
    /// </summary>
    public void Setup()
    {
        MyServer.Instance.Rq_FriendRecommendList(new ExitGames.Client.MyClient.CallbackFunction(Callback_Rq_FriendRecList));
    }

    public void Callback_Rq_FriendRecList(Hashtable _data)
    {
        string result = (string)_data[0];

        if (result == "ok")
        {
            // Key 1 holds the count, and entries follow from key 2. For example, a count of 2
            // reads keys 2 and 3.
            int iCount = (int)_data[1];

            // Cleared first so that repeated replies replace the list rather than add to it.
            kPlayer.FriendRecList.Clear();

            for (int i = 0; i < iCount; i++)
            {
                string friendInfoString = (string)_data[2 + i];
                FriendInfo a_friendInfo = new FriendInfo();
                a_friendInfo.SetString(friendInfoString);

                kPlayer.FriendRecList.Add(a_friendInfo);
            }

            kFriendRecScroll.Setup(OnEvent_kFriendRecScroll, string.Empty);
        }
    }

    void OnEvent_kFriendRecScroll(long _uid,string _order)
    {
        switch (_order)
        {
            case "get":
                {
                    // The long uid is cast back to int for the request.
                    MyServer.Instance.Rq_FriendRequest((int)_uid, new ExitGames.Client.MyClient.CallbackFunction(Callback_Rq_FriendRequest));
                    return;
                }
        }
    }

    public void Callback_Rq_FriendRequest(Hashtable _data)
    {
        string result = (string)_data[0];

        if (result == "ok")
        {
            int fuid = (int)_data[1];

            // When no entry matches, Find returns null, and Remove then leaves the list unchanged.
            FriendInfo deleteFriendRecItem = kPlayer.FriendRecList.Find((FriendInfo d) => { return d.player_uid == fuid; } );
            kPlayer.FriendRecList.Remove(deleteFriendRecItem);

            kFriendRecScroll.RefreshDisplay();
        }
    }

    public void pressedBtn_close()
    {
        if(CGame.Instance.TimeDelay_is(0.3f))
        {
            return;
        }

        gameObject.SetActive(false);
    }
}
