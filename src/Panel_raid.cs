/*
 * Sends a "raid_clear" master request with an empty argument and reports success on msg_text.
 * Opening and closing only toggle the panel's GameObject.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using ExitGames.Client.Photon;
using ExitGames.Client;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class Panel_raid : MonoBehaviour {

    public Button close_button;
    public Text msg_text;
	public Button raid_clear_button;
    
	// Use this for initialization
	void Start () {
        close_button.onClick.AddListener(OnClick_close);
        raid_clear_button.onClick.AddListener(OnClick_raid_clear);
    }

    public void Setup()
    {
        this.gameObject.SetActive(true);
    }

    public void OnClick_close()
    {
        this.gameObject.SetActive(false);        
    }

	public void OnClick_raid_clear()
    {
		MyServer.Instance.Rq_MasterRequest("raid_clear",string.Empty,Callback_MasterRequest);
    }
    /// <summary>
    /// Only an "ok" result updates the label. Any other result leaves msg_text with its earlier
    /// text, since it is not cleared before the request.
    /// </summary>
    public void Callback_MasterRequest(Hashtable _data)
    {
        string ret = (string)_data[0];
        if(ret == "ok")
        {
            msg_text.text = "success";
		}
	}
}
