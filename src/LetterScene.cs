/*
 * Runs the letter scene. Start initializes game data if needed, closes any popup, sets up the top
 * bar and requests the message list from the server. When the server answers "ok", the scroll list
 * is built with OnEvent_MessageScroll as its handler, which requests the reward for the chosen
 * message uid. Callback_Rq_MessageReward reads the returned uids and removes each from the
 * player's message list. For each one it plays a hero-open effect or shows a reward window, then
 * refreshes the top bar and rebuilds the list.
 */
using UnityEngine;
using System.Collections;
using System;

public class LetterScene : MonoBehaviour {

	public GameObject				popupNode;
	public TopBar					topbar;
	
	public GameObject				questionBtn;
	
	public MessageScrollList		kMessageScroll;
	
	void Start () 
	{

		// Game data is initialized only when it has not been already.
		if (GlobalSingleton<GameData>.instance.IsGameDataInit == false)
		{
			GlobalSingleton<GameData>.instance.initGameData();
		}
		
		popupNode.GetComponent<BasePopup>().closePopup();
		
		topbar.initTopBar(2);
		topbar.changeStack(1);


		questionBtn.SetActive(true);

		MyServer.Instance.Rq_MessageList(0, Callback_Rq_MessageList );
	}
	
	void Callback_Rq_MessageList(ExitGames.Client.Photon.Hashtable _data)
	{
		Debug.Log("Callback_Rq_MessageList : " + (string)_data[(System.Byte)DefineKey.Index_00]);
		
		
		string _ret = (string)_data[(System.Byte)DefineKey.Index_00];
		// Any status other than "ok" leaves the scroll list unbuilt.
		if(_ret == "ok")
		{
			kMessageScroll.Setup(OnEvent_MessageScroll, string.Empty);
		}
	}


	public void setTopbarTitle( string title )
	{
		topbar.titleLabel.text = title;
	}
	
	public void pressedBackBtn()
	{
		if (CGame.Instance.TimeDelay_is ())
			return;
		
		// Only the Letter entry pushed on start leaves for the lobby. Any other value means a popup was
		// popped and the scene stays.
		int backActionType = topbar.popBackAction();
		print ("backActionType : " + backActionType);
		switch( backActionType)
		{
		case (int)LetterBackStack.Letter:
			//1. 로비로 이동
			LoadingGirl.instance.changeScene("scLobby");
			break;
			
		default:
			break;
		}
		
	}

	void OnEvent_MessageScroll(long _uid, string _order)
	{
		print("OnEvent_MessageScroll " + _uid + " " + _order);
		
		// The reward request takes a list of uids; here it holds just the chosen one.
		System.Collections.Generic.List<long> _objectId = new System.Collections.Generic.List<long>();
		_objectId.Add(_uid);
		MyServer.Instance.Rq_MessageReward(_objectId, Callback_Rq_MessageReward);
	}
	
	void Callback_Rq_MessageReward(ExitGames.Client.Photon.Hashtable _data)
	{
		string _ret = (string)_data[(System.Byte)DefineKey.Index_00];
		if(_ret == "ok")
		{
			
			// 성공
			string result = (string)_data[(System.Byte)DefineKey.Index_01];
			
			int index = 0;
			// The payload is a separated string: a count, then that many uids. For example, a
			// count of 2 followed by uids 11 and 12 leads to two lookups.
			string[] _dataArray = result.Split((char)DefineKey.Index_09);
			int _calCount = System.Convert.ToInt32(_dataArray[index++]);
			for(int i=0; i<_calCount; ++i)
			{		
				long uid = System.Convert.ToInt64(_dataArray[index++]);
				
				MessageInfo _info = CGame.Instance.GetPlayer().MessageList_find( uid );
				// A uid that is no longer in the local message list is skipped.
				if (_info != null)
				{
					CGame.Instance.GetPlayer().MessageList_delete( uid );
					
					// 연출.
					if (_info.reward_index < 10000)
					{
						// 주인공을 실행할테니 버튼을 잠시 막아주자.
						questionBtn.SetActive(false);
						UnityHelper.setActive(TopBar.instance, false);
						// 이팩트.
						HeroOpenEffect.Show( _info.reward_index.ToString(), delegate() {
							
							// 주인공을 실행할테니 버튼을 잠시 막아주자.
							questionBtn.SetActive(true);
							// The effect's completion callback restores the question button and
							// top bar hidden above.
							UnityHelper.setActive(TopBar.instance, true);
							TopBar.instance.updateTopBar();
						});
					}
					else
					{
						System.Collections.Generic.List<RewardInfo> _rewardInfoList = new System.Collections.Generic.List<RewardInfo>();
						
						RewardInfo _rewardInfo = new RewardInfo();
						_rewardInfo.index = _info.reward_index;
						_rewardInfo.count = _info.reward_count;
						_rewardInfo.level = _info.reward_level;
						_rewardInfo.star = _info.reward_star;
						_rewardInfoList.Add(_rewardInfo);
						
						CGame.Instance.RewardWindow3_show(_rewardInfoList,
						                                  delegate() {
							
						});
					}
				}
			}
			
			topbar.updateTopBar();
			// Rebuilding after the deletions drops the received messages from the view.
			kMessageScroll.Setup(OnEvent_MessageScroll, string.Empty);
		}
		else
		{
			// On failure the list and top bar are left unchanged.
			print("ERROR ERROR : Callback_Rq_MessageReward : " + _ret);
		}
	}


	void letterReceiveSuccess()
	{
		questionBtn.SetActive(true);
		UnityHelper.setActive(TopBar.instance, true);
		TopBar.instance.updateTopBar();
	}


}
