/*
 * Drives the raid screen. On start it fills localized labels, sets up the top bar and the tab
 * listeners, and asks the server for the player's raid state. The reply callback stores count,
 * mission and progress on the player and starts RaidStart, which opens the tab that matches the
 * stored mission and highlights its boss slot. Pressing the boss button fills the main panel from
 * table rows. The start button checks tickets and decks before opening the friend picker, which
 * launches the battle through RaidBattleManager. select_mission is shared with RaidBossSlot, which
 * writes it when the player picks a boss.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; // Needed for Lists
using ExitGames.Client;

public class Raid : MonoBehaviour {
	public TopBar topbar;
	public GameObject kRainSelect;
	public GameObject kRainMain;
	public RaidFriend kRaidFriend;
	public UnityEngine.UI.Toggle tab_1;
	public UnityEngine.UI.Toggle tab_2;
	public GameObject boss_slot_1;
	public GameObject boss_slot_2;
	/// <summary>
	/// Currently chosen raid mission id; 0 means nothing is chosen, and OnClick_boss_select then
	/// does nothing.
	/// </summary>
	public int select_mission = 0;
	public UnityEngine.UI.Slider progress;
	public UnityEngine.UI.Text progress_text;
	public UnityEngine.UI.Text need_battleTicket;
	public GameObject deckWindowObj;
	private int mission_index = 0;
	private RaidBattleManager missionManager;
	private List<string> missionList;

	public Transform heroImageNode;

	public UnityEngine.UI.Text m_btn_text_remain;
	public UnityEngine.UI.Text ticket_text;
	public UnityEngine.UI.Text ticket_value;

	public UnityEngine.UI.Text m_btn_text_title;
	public UnityEngine.UI.Text m_btn_text_desc;
	public UnityEngine.UI.Text m_btn_text_deck;
	public UnityEngine.UI.Text m_btn_text_battle;
	public UnityEngine.UI.Text m_btn_back;
	public UnityEngine.UI.Text m_slot1_text;
	public UnityEngine.UI.Text m_slot2_text;

	/// <summary>
	/// Cached in Start from GameData; the server callback writes raid fields on the player returned
	/// by CGame.Instance.GetPlayer(), and the rest of this class reads them back through this
	/// reference.
	/// </summary>
	private MyPlayer kPlayer;	
	// Use this for initialization
	void Start () {
		print("Raid Start");
		m_btn_text_remain.text = CGameTable.Instance.Get_text(2081);
		m_btn_text_title.text = CGameTable.Instance.Get_text(1015);
		m_btn_text_desc.text = string.Empty;
		m_btn_text_deck.text = CGameTable.Instance.Get_text(1024);
		m_btn_text_battle.text = CGameTable.Instance.Get_text(1064);
		m_btn_back.text = CGameTable.Instance.Get_text(1015);
		m_slot1_text.text = CGameTable.Instance.Get_text(1207);
		m_slot2_text.text = CGameTable.Instance.Get_text(1208);
		
		kRainSelect.gameObject.SetActive(true);
		kRaidFriend.gameObject.SetActive(false);
		
		topbar.initTopBar((int)SceneTypeSequence.Raid);
		topbar.changeStack(1);
		topbar.titleLabel.text = GlobalSingleton<Common>.instance.topbarTitleToString(10);
		kPlayer = GlobalSingleton<GameData>.instance.PlayerData.kPlayer;
		
		tab_1.onValueChanged.AddListener((value) =>
		{
			onValueChanged_tab_1(value);
		});
		
		tab_2.onValueChanged.AddListener((value) =>
		{
			onValueChanged_tab_2(value);
		});
		
		// Sent after the listeners and kPlayer are set, so they exist by the time
		// Callback_Rq_RaidRequest uses them.
		MyServer.Instance.Rq_RaidRequest(Callback_Rq_RaidRequest);
	}
	
	public void Callback_Rq_RaidRequest(ExitGames.Client.Photon.Hashtable _data)
	{
		// Any result other than "ok" leaves the player's raid fields unchanged and RaidStart is
		// not run.
		string result = (string)_data[(byte)MyParameterCode.RESULT];
		print("Callback_Rq_RaidRequest : " + result);
		if(result=="ok")
		{
			MyPlayer kPlayer = CGame.Instance.GetPlayer();
			
			kPlayer.raid_count = (int)_data[(byte)MyParameterCode.BATTLE_INFO_1];
			kPlayer.raid_mission = (int)_data[(byte)MyParameterCode.BATTLE_INFO_2];
			kPlayer.raid_progress = (int)_data[(byte)MyParameterCode.BATTLE_INFO_3];
			print("raid_mission : " + kPlayer.raid_mission +  "   raid_progress : " +kPlayer.raid_progress);
			
			// Progress is on a 0–10000 scale; a full 10000 is shown as 0, so a finished boss
			// starts with an empty bar.
			if(kPlayer.raid_progress==10000)
			{
				kPlayer.raid_progress = 0;
			}
			
			// Mission 0 means none is stored, so it defaults to 10001, the one boss slot
			// RaidBossSlot always unlocks.
			if(kPlayer.raid_mission==0)
			{
				kPlayer.raid_mission=10001;
			}
			
			StartCoroutine("RaidStart");
		}
	}
	
	private IEnumerator RaidStart()
	{
		// Waits for the end of the current frame before reading raid_mission and toggling slots.
		yield return new WaitForEndOfFrame();
		
		select_mission = kPlayer.raid_mission;
		
		// Mission ids are grouped by range: below 20000 goes to tab 1 and 20000–29999 to tab 2,
		// while ids of 30000 or more select no tab here. Example: 20003 opens tab 2 and highlights
		// that slot.
		if(select_mission<20000)
		{
			onValueChanged_tab_1(true);
		}
		else if(select_mission<30000)
		{
			onValueChanged_tab_2(true);
		}
	}
	
	private void onValueChanged_tab_1(bool isOn)
	{
		// Only the turn-on event does anything; a tab being switched off is ignored.
		if(isOn==true)
		{
			print("tab_1");
			boss_slot_1.SetActive(true);
			boss_slot_2.SetActive(false);
			
			Slot_select_set(select_mission);
		}
	}
	
	private void onValueChanged_tab_2(bool isOn)
	{
		if(isOn==true)
		{
			print("tab_2");
			boss_slot_1.SetActive(false);
			boss_slot_2.SetActive(true);
			
			Slot_select_set(select_mission);
		}		
	}
	
	/// <summary>
	/// Highlights the RaidBossSlot whose mission_index equals _index and clears every other slot in
	/// the active tab's container; tab_2 on picks boss_slot_2, otherwise boss_slot_1.
	/// </summary>
	public void Slot_select_set(int _index)
	{
		GameObject nowTab = boss_slot_1;
		if(tab_2.isOn==true)
		{
			nowTab = boss_slot_2;
		}
		
		RaidBossSlot[] kList = nowTab.GetComponentsInChildren<RaidBossSlot>();
		foreach(RaidBossSlot kRaidBossSlot in kList)
		{
			if(kRaidBossSlot.mission_index==_index)
			{
				kRaidBossSlot.Select_set(true);
			}
			else
			{
				kRaidBossSlot.Select_set(false);
			}
		}		
	}
	
	public void OnClick_boss_select()
	{
		if(select_mission==0)
		{
			return;
		}
		
		Raid_mission_start(select_mission);
	}
	
	/// <summary>
	/// Hides the selection panel and fills the main raid panel.
	/// </summary>
	private void Raid_mission_start(int _mission)
	{
		kRainSelect.gameObject.SetActive(false);
		mission_index = _mission;
		RaidMain_setup();
	}
	
	private void RaidMain_setup()
	{
		print("RaidMain_setup");
		ticket_text.text = CGameTable.Instance.Get_text(1206);
		ticket_value.text = string.Empty + kPlayer.kPlayerInfo.ticket_raid;
		
		// 프로그래스바
		float percent = kPlayer.raid_progress*0.0001f;
		print(string.Format("{0:F2}%", percent*100));
		progress.value = percent;
		
		// Raid uses battle mode 4. It is set on both BattleModeManager and PlayerData before
		// currentBattleMode() is read, and the as cast yields null if that mode is not a
		// RaidBattleManager.
		GlobalSingleton<BattleModeManager>.instance.BattleMode = 4;
		GlobalSingleton<GameData>.instance.PlayerData.BattleMode = 4;
		
		// manager 연결.
		missionManager = GlobalSingleton<BattleModeManager>.instance.currentBattleMode() as RaidBattleManager;
		
		// mission_index is taken from the player's stored raid_mission here, replacing the value
		// set by Raid_mission_start.
		mission_index = kPlayer.raid_mission;
		
		missionList = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.Raid_dic, mission_index.ToString());	
		
		// Column 4 of the Raid_dic row holds the ticket cost, the same column
		// RaidBattleManager.getNeedBattleTicket parses.
		need_battleTicket.text = missionList[4];
		
		// 보스 이미지
		string wave1_node_string = missionList[13];
		
		// The boss image comes from a chain of lookups. Column 13 of the raid row (the same
		// first-wave column nextAction uses) keys BattleMonsterListSequence. Its column 1 is the
		// monster list id, kept as raid_boss_index, which keys MonsterListSequence. Its column 2
		// keys HeroInfoSequence, whose column 3 is the icon file name.
		List<string> kWaveData = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.BattleMonsterListSequence_dic, wave1_node_string);	
		string monsterListIdx = kWaveData[1];
		// int.Parse throws if that column is not a whole number.
		kPlayer.raid_boss_index = int.Parse(monsterListIdx);
		
		List<string> kMonsterList = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.MonsterListSequence_dic, monsterListIdx);	
		string heroinfoIdx = kMonsterList[2];
		
		List<string> kHeroInfo = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, heroinfoIdx);	
		string iconFileName = kHeroInfo[3];
		// 이림 보스 이미지로 변경.
		CGame.Instance.GameObject_del_child(heroImageNode.gameObject);
		GameObject heroImage_obj = CGame.Instance.HeroImage_set(iconFileName,heroImageNode.gameObject);	
	}	
	
	public void pressedBackBtn2()
	{
		kRainSelect.gameObject.SetActive(true);
		kRainMain.gameObject.SetActive(kRainMain != null);		
	}	
	
	public void pressedBackBtn()
	{
		// Returns without acting whenever CGame.Instance.TimeDelay_is(0.3f) is true;
		// pressedStartBtn uses the same check.
		if(CGame.Instance.TimeDelay_is(0.3f)==true)
		{
			return;
		}
		
		// A popBackAction result of 1 leaves for the lobby scene; any other value stays in this
		// scene.
		int ret = topbar.popBackAction();
        switch (ret)
        {
            case 1:
				LoadingGirl.instance.changeScene("scLobby");
                break;
        }
	}	
	
	
	public void pressedDeckBtn()
	{
		SoundManager.instance.PlaySound("eff_ui_botton_com");
		deckWindowObj.SetActive(true);
		deckWindowObj.GetComponent<DeckWindow>().resetDeckWindow();
	}	
	
	public void pressedStartBtn()
	{
		if(CGame.Instance.TimeDelay_is(0.3f)==true)
		{
			return;
		}		
		
		print("pressedStartBtn");
		// Starting needs at least one raid ticket and non-empty MAIN and SUB decks; either failure
		// shows a message and stops before the friend picker opens.
		if (kPlayer.kPlayerInfo.ticket_raid  < 1)
        {
			CGame.Instance.Window_ok(CGameTable.Instance.Get_text(1205));
            return;
        }
		
		if(GlobalSingleton<GameData>.instance.PlayerData.isEmptyDeck((int)MyDeckIndex.MAIN)==true 
		    || GlobalSingleton<GameData>.instance.PlayerData.isEmptyDeck((int)MyDeckIndex.SUB)==true)
	    {
			CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2005));
            return;			
		}
		// 친구선택 창을 출력
		kRaidFriend.gameObject.SetActive(true);
		kRaidFriend.Setup();
	}
}
