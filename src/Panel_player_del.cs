/*
 * Admin panel that removes, blocks or unblocks a player by nickname. Removal calls
 * MyServer.Instance.Rq_PlayerRemove. Block and unblock both send a "block" master request whose
 * colon-separated argument holds the nickname, a mode (1 to block, 2 to unblock), an hour count
 * and a trailing 0. Each callback reads the result from slot 0 of the reply and writes the outcome
 * to msg_text.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using ExitGames.Client.Photon;
using ExitGames.Client;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class Panel_player_del : MonoBehaviour {

    public Button close_button;
    public Text msg_text;
	public InputField search_inputfield;
	public Button search_button;

	public InputField block_name_inputfield;
	public InputField block_hour_inputfield;
	public Button block_button;

	public InputField unlock_name_inputfield;
	public Button unblock_button;

	// Use this for initialization
	void Start () {
        close_button.onClick.AddListener(OnClick_close);
        search_button.onClick.AddListener(OnClick_search);

        block_button.onClick.AddListener(OnClick_block);
		unblock_button.onClick.AddListener(OnClick_unblock);        
	}

    public void Setup()
    {
        this.gameObject.SetActive(true);
    }

    public void OnClick_close()
    {
        this.gameObject.SetActive(false);        
    }
    
    /// <summary>
    /// The nickname from the search field goes to Rq_PlayerRemove. An empty field returns without
    /// clearing msg_text.
    /// </summary>
    public void OnClick_search()
    {
        print ("search : " + search_inputfield.text);

		string nickname = search_inputfield.text;
        if(nickname == string.Empty)
        {
            return;
        }

        msg_text.text = string.Empty;
		MyServer.Instance.Rq_PlayerRemove(nickname, Callback_Rq_Player_del);
    }

    public void Callback_Rq_Player_del(Hashtable _data)
    {
        string ret = (string)_data[0];
        
        print ("Callback_Rq_Player_del : " + ret);

        if(ret == "ok")
        {
            msg_text.text = "success";
        }
        else
        {
            msg_text.text = "error";
        }
    }
    
    /// <summary>
    /// The hour field is parsed before the nickname check, so it must hold an integer even when the
    /// nickname is empty, or int.Parse throws. For nickname "abc" and 24 hours, the argument is
    /// "abc:1:24:0".
    /// </summary>
    public void OnClick_block()
    {
        msg_text.text = string.Empty;

		string nickname = block_name_inputfield.text;
        int hour = int.Parse(block_hour_inputfield.text);
        if(nickname == string.Empty)
        {
            return;
        }
        
		MyServer.Instance.Rq_MasterRequest("block", nickname+":1:"+hour+":0",Callback_Rq_Player_blockl);
    }
    /// <summary>
    /// When slot 0 is "ok", slot 1 is a numeric string: 0 shows success, and any other value shows
    /// as "error N". Any other result leaves msg_text blank, as OnClick_block cleared it.
    /// </summary>
    public void Callback_Rq_Player_blockl(Hashtable _data)
    {
        string ret = (string)_data[0];
        
        print ("Callback_Rq_Player_blockl : " + ret);

        if(ret == "ok")
        {
			int result = int.Parse((string)_data[1]);
			if(result == 0)
			{
	            msg_text.text = "success";
			}
			else
			{
	            msg_text.text = "error " + result;
			}
        }
    }

    
    /// <summary>
    /// Unblock uses mode 2 and zero hours, for example "abc:2:0:0", and its reply is read the same
    /// way as for block.
    /// </summary>
    public void OnClick_unblock()
    {
        msg_text.text = string.Empty;

		string nickname = unlock_name_inputfield.text;
        if(nickname == string.Empty)
        {
            return;
        }
        
		MyServer.Instance.Rq_MasterRequest("block", nickname+":2:0:0",Callback_Rq_Player_unblockl);
    }
    public void Callback_Rq_Player_unblockl(Hashtable _data)
    {
        string ret = (string)_data[0];
        
        print ("Callback_Rq_Player_unblockl : " + ret);

        if(ret == "ok")
        {
			int result = int.Parse((string)_data[1]);
			if(result == 0)
			{
	            msg_text.text = "success";
			}
			else
			{
	            msg_text.text = "error " + result;
			}
        }
    }
}
