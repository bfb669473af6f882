/*
 * Friend picker shown before a raid. Setup clears any chosen friend and asks the server for the
 * friend list, and the callback fills the scroll list. Choosing a friend or skipping then starts
 * the battle through the current RaidBattleManager, using the player's raid_mission.
 */
using UnityEngine;
using System.Collections.Generic; // Needed for ist
using System.Xml.Serialization;
using System.Collections;
using ExitGames.Client;

public class RaidFriend : MonoBehaviour {	
	public RaidFriendScrollList kRaidFriendScrollList;
	
	private MyPlayer kPlayer;
	
	public UnityEngine.UI.Text comment;
	// Use this for initialization
	void Start () {
		kPlayer = CGame.Instance.GetPlayer();		
	}
	
	public void Setup()
	{
		kPlayer = CGame.Instance.GetPlayer();	
		// Cleared so that no friend from an earlier pick remains until a new one is chosen.
		kPlayer.kRaidFriendInfo = null;
		comment.text = CGameTable.Instance.Get_text(2117);
		
		MyServer.Instance.Rq_RaidFriendList(Callback_Rq_RaidFriendList);
	}
	
	public void Callback_Rq_RaidFriendList(ExitGames.Client.Photon.Hashtable _data)
	{
		string result = (string)_data[(byte)MyParameterCode.RESULT];
		print("Callback_Rq_RaidFriendList : " + result);
		if(result=="ok")
		{
			MyPlayer kPlayer = CGame.Instance.GetPlayer();
			kPlayer.SetString_RaidFriendList((string)_data[(byte)MyParameterCode.BATTLE_INFO_1]);
			
			// An empty list leaves the scroll list unfilled, but the player can still skip.
			if(kPlayer.RaidFriendList.Count!=0)
			{
				kRaidFriendScrollList.Setup(OnEvent_Scroll,string.Empty);
			}
		}
	}	
	
	
	void OnEvent_Scroll(long _uid, string _order)
	{
		print("OnEvent_Scroll " + _uid + " " + _order);
		switch(_order)
		{
		case "get":
			
			// The row passes its uid, which is narrowed to int and used both to find the friend
			// locally and to tell the server.
			int index = (int)_uid;
			kPlayer.kRaidFriendInfo = kPlayer.RaidFriendList_find(index);
			
			MyServer.Instance.Rq_RaidFriendSelect(index);
			
			StartRaidBattle();
			break;
		}
	}
	
	public void pressedBtn_close()
	{
		if(CGame.Instance.TimeDelay_is(0.3f)==true)
		{
			return;
		}
		
		gameObject.SetActive(false);
	}
	
	public void pressedBtn_skip()
	{
		if(CGame.Instance.TimeDelay_is(0.3f)==true)
		{
			return;
		}
		
		kPlayer.kRaidFriendInfo = null;
		StartRaidBattle();
	}
	
	private void StartRaidBattle()
	{
		int missionIndex = kPlayer.raid_mission;
		
		// The as cast gives null if the current mode is not a RaidBattleManager;
		// Raid.RaidMain_setup sets mode 4 beforehand.
		RaidBattleManager missionManager = GlobalSingleton<BattleModeManager>.instance.currentBattleMode() as RaidBattleManager;
		
		LoadingGirl.instance.gameObject.SetActive(true);
		missionManager.startMission(missionIndex);
		print(">>> Raid Start : " + missionIndex);
		SoundManager.instance.PlaySound("eff_battle_readystart");
	}	
}
