/*
 * Runs the achievement screen. Start loads game data if needed, sets up the top bar and back
 * stack, and connects the scroll list to OnEvent_AchieveScroll. A "get" event for a finished
 * achievement sends a reward request. Its callback marks each returned achievement as rewarded and
 * shows a hero effect or reward window for each one, then refreshes the list and top bar. The back
 * button pops the stack, and entry 0 returns to the lobby.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;


public class AchievementScene : MonoBehaviour {
	public TopBar topbar;
	private List<int> backStack;
	private int curStack;

	public AchieveScrollList kAchieveScroll;

	private MyPlayer kPlayer;

	// Use this for initialization
	void Start () {
		kPlayer = CGame.Instance.GetPlayer ();

		if (!GlobalSingleton<GameData>.instance.IsGameDataInit) {
			GlobalSingleton<GameData>.instance.initGameData();
		}
		
		//topbar
		topbar.initTopBar(6);
		backStack = new List<int>();
		curStack = 0;
		
		// Since curStack starts at 0, this pushes 0, so the first back press loads the lobby.
		changeStack (1);
		

		kAchieveScroll.Setup(OnEvent_AchieveScroll, string.Empty);
	}
	

	void OnEvent_AchieveScroll(long _uid, string _order)
	{		
		print ("OnEvent_AchieveScroll " + _uid + " " + _order);
		switch(_order) {
		case "get":
				int index = (int)_uid;
				AchieveInfo info = kPlayer.AchieveList_find(index);
				// Requests the reward only once progress reaches the maximum, for example 5 of 5.
				if (info.value_cur >= info.value_max ) {
					List<int> list = new List<int>();
					list.Add ( index );
					MyServer.Instance.Rq_AchieveReward( list , Callback_Rq_AchieveReward );
				}
			break;
		}
	}

	public void Callback_Rq_AchieveReward( Hashtable _data )
	{		
		// this is a callback function. being called by other class.
		string result = (string)_data[(byte)0];
		print ("Callback_Rq_AchieveReward : " + result);
		
		if( result != "ok" ) {
			print ("error " + result );
			return;
		}
		
		string result_list = (string)_data [(byte)1];
		
		// The reply is tab-separated: a count, then that many achievement indexes, so "2\t7\t9"
		// rewards achievements 7 and 9.
		string[] param = result_list.Split ('\t');
		int parm_pos = 0;
		
		int n = Convert.ToInt32 (param [parm_pos++]);
		for (int i = 0; i < n; ++i) {
			int index	=Convert.ToInt32 (param [parm_pos++]);
			
			AchieveInfo info = kPlayer.AchieveList_find(index);
			info.reward_ok = 1;
			print ("AchieveReward --------- " + info.index);

			TableInfo_achieve tableData = CGameTable.Instance.Get_TableInfo_achieve(info.index);

			int nHeroUid = 0;
			// A reward index below 10000 is treated as a hero uid and gets the hero effect. Any
			// other index becomes a single RewardInfo shown in the reward window.
			if ( tableData.reward_index < 10000 ) {
				nHeroUid = tableData.reward_index;
			}

			if ( nHeroUid != 0 )
			{
				HeroOpenEffect.Show (nHeroUid.ToString (), ()=> { 
				});
			}
			else
			{
				List<RewardInfo> rewardData = new List<RewardInfo>();		
				RewardInfo temp = new RewardInfo();
				temp.index = tableData.reward_index;
				temp.count = tableData.reward_count;
				temp.level = tableData.reward_level;
				temp.star = tableData.reward_star;
				rewardData.Add(temp);
				
				CGame.Instance.RewardWindow3_show(rewardData, ()=> { 
				});
			}
		}
		
		kAchieveScroll.RefreshDisplay ();
		topbar.updateTopBar();
	}


	public void Callback_Rq_AchieveCount( Hashtable _data )
	{		
		// this is a callback function. being called by other class.
		string result = (string)_data[(byte)0];
		print ("Callback_Rq_AchieveCount : " + result);
		
		if( result != "ok" ) {
			print ("error " + result );
			return;
		}
		
		int achieve_count =0;		
		achieve_count = (int)_data [(byte)1];
		
		print ("Achieve count: " + achieve_count);
	}


	public void changeStack(int stackType) {
		// Re-entering the current type pushes nothing, so the stack gets no duplicate entries.
		if(curStack != stackType) {
			backStack.Add(curStack);
		}
		curStack = stackType;
	}

	public void setTopbarTitle(string title) {
		topbar.titleLabel.text = title;
	}

	public void pressedBackBtn() {
		if(CGame.Instance.TimeDelay_is(0.3f)) {
			return;
		}

		SoundManager.instance.PlaySound("eff_ui_botton_com");

		// Assumes the stack is not empty. Start's changeStack(1) puts the initial 0 on it.
		int backActionType = backStack[backStack.Count-1];
		backStack.RemoveAt(backStack.Count-1);
		Debug.Log("backActionType : " + backActionType);

		switch(backActionType) {
		case 0:
			LoadingGirl.instance.changeScene("scLobby");
			break;
		}


	}
}
