/*
 * Shows the tower ranking. Init asks the server for the rank list and fills placeholder texts. The
 * reply callback stores the list on the player, builds the scroll and writes the player's own
 * rank.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class TowerRank : MonoBehaviour
{
    public RankScrollList kRankScroll;
    public Text my_ranknum;
    public Text my_rankpoint;
    public Text my_desc;

    private MyPlayer kPlayer;

    void Awake()
    {
        kPlayer = CGame.Instance.GetPlayer();
    }

    void Start()
    {
       
    }

    public void Init()
    {
        // The reply arrives later through Callback_Rq_RankList, so the placeholder set below stays
        // visible until then.
        MyServer.Instance.Rq_Tower_RankList(0, Callback_Rq_RankList);
        my_ranknum.text = CGameTable.Instance.Get_text(2132);
        my_desc.text = CGameTable.Instance.Get_text(1218);
   }

    void Callback_Rq_RankList(Hashtable _data)
    {
        string _result = (string)_data[(byte)0];
        // Any result other than "ok" leaves the placeholder text in place.
        if (_result == "ok")
        {
            // Key 1 holds the list as one string, and key 2 holds the player's own rank as an int.
            string _param = (string)_data[(byte)1];
            kPlayer.SetString_TowerRankList(_param);
            kRankScroll.Setup(OnEvent_RankScroll);
            int _rank = (int)_data[(byte)2];
            my_ranknum.text = "" + _rank;

        }
    }

    void OnEvent_RankScroll(long _uid, string _order)
    {
        print("OnEvent_RankScroll " + _uid + " " + _order);
    }
}
