/*
 * Sends a tower rank clear request through MyServer.Instance.Rq_Tower_rank_clear and shows the
 * outcome on msg_text. Opening and closing only toggle the panel's GameObject.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using ExitGames.Client.Photon;
using ExitGames.Client;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class Panel_tower : MonoBehaviour {

    public Button close_button;
    public Text msg_text;
	public Button tower_clear_button;
    
    // Use this for initialization
    void Start ()
    {
        close_button.onClick.AddListener(OnClick_close);
        tower_clear_button.onClick.AddListener(OnClick_tower_clear);
    }

    public void Setup()
    {
        this.gameObject.SetActive(true);
    }

    public void OnClick_close()
    {
        this.gameObject.SetActive(false);        
    }

	public void OnClick_tower_clear()
    {
        // Cleared first so a "success" left from an earlier click isn't read as this request's
        // result.
        msg_text.text = string.Empty;
        
		MyServer.Instance.Rq_Tower_rank_clear(0,Callback_Rq_Tower_rank_clear);        
    }

	/// <summary>
	/// Slot 0 of the reply holds the result: "ok" shows success, and anything else a plain "error"
	/// without the returned value.
	/// </summary>
	public void Callback_Rq_Tower_rank_clear(Hashtable _data)
	{
		string ret = (string)_data[0];
        
		print ("Callback_Rq_Tower_rank_clear : " + ret);

		if(ret == "ok")
		{
			msg_text.text = "success";
		}
		else
		{
			msg_text.text = "error";
		}
	}
}
