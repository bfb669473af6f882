/*
 * Looks up one player by nickname and shows the player's values. OnClick_search sends the nickname
 * to Rq_PlayerInfoByName. The callback takes the uid from slot 1 of the reply, builds a MyPlayer
 * from it, passes slot 2 to SetString_player and copies fields of kPlayerInfo into the text
 * labels.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using ExitGames.Client.Photon;
using ExitGames.Client;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class Panel_playerinfo : MonoBehaviour {

    public Button close_button;
	public InputField search_inputfield;
	public Button search_button;

    public Text nickname_text;
    public Text puid_text;
    public Text level_text;
    public Text exp_text;
    public Text coin_text;
    public Text cashfree_text;
    public Text cashpaid_text;
    public Text battleticket_text;
    public Text soulstone_text;
    public Text skillpoint_text;
    public Text quest_text;

	// Use this for initialization
	void Start () {
        close_button.onClick.AddListener(OnClick_close);
        search_button.onClick.AddListener(OnClick_search);
    }

    /// <summary>
    /// Clears every result label on opening, so values from an earlier lookup don't appear next to
    /// a new search.
    /// </summary>
    public void Setup()
    {
        this.gameObject.SetActive(true);
        
        nickname_text.text = string.Empty;
        puid_text.text = string.Empty;
        level_text.text = string.Empty;
        exp_text.text = string.Empty;
        coin_text.text = string.Empty;
        cashfree_text.text = string.Empty;
        cashpaid_text.text = string.Empty;
        battleticket_text.text = string.Empty;
        soulstone_text.text = string.Empty;
        skillpoint_text.text = string.Empty;
        quest_text.text = string.Empty;
    }

    public void OnClick_close()
    {
        this.gameObject.SetActive(false);        
    }
    
    /// <summary>
    /// An empty nickname sends nothing.
    /// </summary>
    public void OnClick_search()
    {
        print ("search : " + search_inputfield.text);

		string nickname = search_inputfield.text;
        if(nickname == string.Empty)
        {
            return;
        }

		MyServer.Instance.Rq_PlayerInfoByName(nickname, Callback_Rq_PlayerInfoByName);
    }

    public void Callback_Rq_PlayerInfoByName(Hashtable _data)
    {
        string ret = (string)_data[0];
        
        print ("Callback_Rq_PlayerInfoByName : " + ret);

        if(ret == "ok")
        {
            string uid = (string)_data[1];

            // kPlayerInfo is read only after SetString_player has been given the slot 2 string.
            MyPlayer kPlayer = new MyPlayer(uid, 0, true, null);

            kPlayer.SetString_player((string)_data[2]);

            print("coin: " + kPlayer.kPlayerInfo.coin);

            // The "" + prefix turns each field into a string for its label.
            nickname_text.text = "" + kPlayer.kPlayerInfo.nickName;
            puid_text.text = "" + kPlayer.kPlayerInfo.puid;
            level_text.text = "" + kPlayer.kPlayerInfo.level;
            exp_text.text = "" + kPlayer.kPlayerInfo.exp;
            coin_text.text = "" + kPlayer.kPlayerInfo.coin;

            cashfree_text.text = "" + kPlayer.kPlayerInfo.cashFree;
            cashpaid_text.text = "" + kPlayer.kPlayerInfo.cashPaid;

            battleticket_text.text = "" + kPlayer.kPlayerInfo.battleTicket;
            soulstone_text.text = "" + kPlayer.kPlayerInfo.soulstone;
            skillpoint_text.text = "" + kPlayer.kPlayerInfo.skillPoint;

            quest_text.text = "" + kPlayer.kPlayerInfo.quest_cur;

        }
        else
        {
            // On any result but "ok", only the console gets the error, and the labels keep what
            // they showed before.
            print ("error " + ret);
        }
    }
}
