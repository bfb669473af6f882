/*
 * Admin panel that sends two kinds of server request. The notice button sends the input text as a
 * "system_notice" master request, and the broadcast button sends a fixed "hello"/"param"
 * broadcast. Each callback writes "success" to msg_text only when the server returns "ok". Setup
 * shows the panel and clears both texts, and close only hides it.
 */
using System.Collections;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.UI;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class Panel_broadcast : MonoBehaviour
{
	public Button close_button;
	public Button broadcast_button;
	public Button notice_button;
	public InputField notice_input;
	public Text msg_text;

	void Start()
	{
		close_button.onClick.AddListener (OnClick_close);			
		broadcast_button.onClick.AddListener (OnClick_broadcast);									
		notice_button.onClick.AddListener (OnClick_notice);									
	}
	public void Setup()
	{
		gameObject.SetActive (true);		
		msg_text.text = string.Empty;
		notice_input.text = string.Empty;
	}
	public void OnClick_close()
	{
		gameObject.SetActive (false);
	}

	public void OnClick_notice()
	{
		string mg = notice_input.text;
		// An empty input sends nothing, so no blank notice reaches the server.
		if (mg == string.Empty)
			return;

		MyServer.Instance.Rq_MasterRequest ("system_notice", mg, Callback_MasterRequest);			
	}
	public void Callback_MasterRequest(Hashtable _data)
	{
		string result = (string)_data [(byte)ActorAttribute.RETURN];
		if (result == "ok") {
			msg_text.text = "success";
			// The input is cleared only on success, so a notice that failed stays in the field and
			// can be sent again.
			notice_input.text = string.Empty;
		}
	}

	public void OnClick_broadcast()
	{		
		msg_text.text = "broadcast";
		MyServer.Instance.Rq_BroadCast_msg ("hello", "param", Callback_Rq_BroadCast_msg);
	} 
	public void Callback_Rq_BroadCast_msg(Hashtable _data)
	{			
		string result = (string)_data[(byte)ActorAttribute.RETURN]; 
		print ("Callback_Rq_BroadCast_msg : " + result);
		if (result == "ok") {
			msg_text.text = "success";
		}
	}
}
