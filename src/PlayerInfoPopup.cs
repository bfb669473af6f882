/*
 * This player profile popup is opened from the lobby. initWindow sets the captions and calls
 * resetWindow, which fills the icon, name, level, user ID and experience gauge from game data and
 * the server client. Buttons open the icon-change popup, support pages in the browser, or an input
 * window. Coupon codes go to the server, and one special input switches to a nickname lookup that
 * rewrites the stored player identity and quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Collections;

public class PlayerInfoPopup : MonoBehaviour
{
	public BasePopup popupNode;
	
	public Image iconImage;
	public Text playerNameLabel;
	public Text playerLevelLabel;
	public Text playerUserID;
	public Text playerMarketID;
	
	public BaseProgress expGage;

	public Text m_btn_text_changeicon;

	public Text m_btn_text_bgm;

	public Text m_btn_text_efm;

	public Text m_btn_text_customer;

	public Text m_btn_text_term;

	public Text m_btn_text_coupon;
	
	/// <summary>
	/// The lobby calls initWindow right after showPopup.
	/// </summary>
	public void initWindow()
	{
		m_btn_text_changeicon.text = CGameTable.Instance.Get_text(2082);
		m_btn_text_bgm.text = CGameTable.Instance.Get_text(2083);
		m_btn_text_efm.text = CGameTable.Instance.Get_text(2084);
		m_btn_text_customer.text = CGameTable.Instance.Get_text(2085);
		m_btn_text_term.text = CGameTable.Instance.Get_text(2086);
		m_btn_text_coupon.text = CGameTable.Instance.Get_text(2087);

		resetWindow();
	}

	public void resetWindow()
	{
		ImageHelper.setIconImage(iconImage, GlobalSingleton<GameData>.instance.PlayerData.IconName);
		playerNameLabel.text = MyServer.Instance.GetPlayerNickname();
		playerLevelLabel.text = "Lv "+GlobalSingleton<GameData>.instance.PlayerData.Level;
		playerUserID.text = MyServer.Instance.GetPlayerUserID();
		playerMarketID.text = string.Empty;
		
		// For example, Exp 45.7 and TargetExp 100 give the label "45 / 100" because each value is
		// cast to int. The gauge gets 0.457 from the uncast values.
		float _currExpValue = GlobalSingleton<GameData>.instance.PlayerData.Exp;
        float _targetExpValue = GlobalSingleton<GameData>.instance.PlayerData.TargetExp;
		
		string expStr = string.Empty;
		expStr += (int)_currExpValue;
		expStr += " / ";
		expStr += (int)_targetExpValue;
		
		float _gage = _currExpValue / _targetExpValue;
		
		expGage.setProgressPercent(_gage);
		expGage.setProgressLabel(expStr);
	}
	
	public void pressedIconBtn()
	{
		Debug.Log("pressed icon btn");
		// This relies on showPopup making the icon popup active, since its component is read from
		// getActivePopup right after.
		popupNode.showPopup((int)LobbyPopupSequence.ChagePlayerIcon);
		ChangePlayerIconPopup window = popupNode.getActivePopup().GetComponent<ChangePlayerIconPopup>();
		window.initWindow();
	}
	
	public void pressedChangeIconBtn()
	{
		Debug.Log("pressed change icon btn");
		popupNode.showPopup((int)LobbyPopupSequence.ChagePlayerIcon);
		ChangePlayerIconPopup window = popupNode.getActivePopup().GetComponent<ChangePlayerIconPopup>();
		window.initWindow();
	}
	
	public void pressedCloseBtn()
	{
		popupNode.closePopup();
	}
	
	public void toggleBGMOnBtn(bool isOn)
	{
		Debug.Log("toggle bgm On btn : "+isOn);
		SoundManager.instance.bgmMute = !isOn;
		
		if (isOn)
		{
			SoundManager.instance.resumeBGM();
		}
		else
		{
			SoundManager.instance.StopBGM();
		}
	}
	
	public void toggleEffectSoundOnBtn(bool isOn)
	{
		Debug.Log("toggle effect On btn : "+isOn);
		SoundManager.instance.effectMute = !isOn;
	}
	
	public void pressedCSBtn()
	{
		Debug.Log("pressed CS btn");

		// The customer support and terms pages open in the system browser.
		Application.OpenURL("http://support.example/?page_id=104");
	}
	
	public void pressedTermBtn()
	{
		Debug.Log("pressed Term btn");
		Application.OpenURL("http://support.example/?page_id=470");
	}

	public void pressedCouponBtn()
	{
		Debug.Log("pressedCouponBtn");

		CGame.Instance.Window_input (CGameTable.Instance.Get_text(2027), (string rt) => {
			// The input "gm_accountload" opens the nickname lookup instead of being sent as a
			// coupon. An empty input is dropped, and anything else goes to the server as a coupon
			// code.
			if (rt == "gm_accountload")
			{
				pressedAccountBtn ();
				return;
			}

			if (rt == string.Empty)
			{
				return;
			}

			MyServer.Instance.Rq_CouponReward(rt, new ExitGames.Client.MyClient.CallbackFunction (Callback_Rq_CouponReward));
		});

	}

	public void Callback_Rq_CouponReward(ExitGames.Client.Photon.Hashtable _data)
	{
		// If the status at key 0 is "ok", the success text is shown and the top bar is refreshed.
		// Any other status shows the failure text.
		string er = (string)_data[(byte)0];
		print ("Callback_Rq_CouponReward : "+er);

		if (er == "ok")
		{
			CGame.Instance.Window_ok (CGameTable.Instance.Get_text(2028), null);
			TopBar.instance.updateTopBar();
		}
		else
		{
			CGame.Instance.Window_ok (CGameTable.Instance.Get_text(2029), null);
		}
	}

	public void pressedAccountBtn()
	{
		CGame.Instance.Window_input ("Input nickname ",(string rt) => {
			string nickname = rt;
			// This looks up the user ID for the typed nickname with a useridbynickname master
			// request.
			MyServer.Instance.Rq_MasterRequest("useridbynickname", nickname, new ExitGames.Client.MyClient.CallbackFunction (Callback_Rq_MasterRequest));
		});
	}


	public void Callback_Rq_MasterRequest(ExitGames.Client.Photon.Hashtable _data)
	{
		string er = (string)_data[(byte)0];

		print ("Callback_Rq_MasterRequest : "+er);

		if (er == "ok")
		{
			string nickname_userid = (string)_data[(byte)1];

			// The reply at key 1 has the form "nickname:userid". For example, "abc:123" sets
			// nickname "abc" and user ID "123" in the fields for the current ServerType.
			string[] temp_nickname_userid = nickname_userid.Split(':');

			MyPlayer kPlayer = CGame.Instance.GetPlayer();

			// Only Live, Test and Deve map to fields. Any other server type changes nothing, but
			// the method still saves and quits.
			if (MyServer.Instance.ServerType == "Live")
			{
				kPlayer.nickname = temp_nickname_userid[0];
				kPlayer.user_id = temp_nickname_userid[1];
			}
			
			if (MyServer.Instance.ServerType == "Test")
			{
				kPlayer.nickname_Test = temp_nickname_userid[0];
				kPlayer.user_id_Test = temp_nickname_userid[1];
			}
			
			if (MyServer.Instance.ServerType == "Deve")
			{
				kPlayer.nickname_Deve = temp_nickname_userid[0];
				kPlayer.user_id_Deve = temp_nickname_userid[1];
			}
			
			// The local DB is saved before Application.Quit so the new identity is stored when the
			// app closes.
			CGame.Instance.kDef.LocalDB_save();

			Application.Quit();
		}
		
	}

}
