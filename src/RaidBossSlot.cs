/*
 * Shows one boss choice on the raid screen and lets the player pick it. Start decides whether the
 * slot is unlocked from the player's dungeon progress, then Setup fills the icon, name and
 * description from the slot's Raid_dic row. Clicking an unlocked slot that is not already chosen
 * asks for confirmation, then writes the choice to the Raid screen, the player and the server.
 */
using UnityEngine;
using System.Collections.Generic; // Needed for Lists

public class RaidBossSlot : MonoBehaviour {
	public UnityEngine.UI.Button slot_btn;
	public GameObject slot_select;
	public GameObject slot_off;
	
	/// <summary>
	/// Set per slot in the scene; 10001 is the default and the only mission that is unlocked with
	/// no stage requirement.
	/// </summary>
	public int mission_index = 10001;
	
	public UnityEngine.UI.Image boss_image;
	public UnityEngine.UI.Text name_text;
	public UnityEngine.UI.Text desc_text;

	private int stage = 1;
	private bool slot_active;
	private List<string> missionList;
	private Raid kRaid;
	// Use this for initialization
	void Start () 
	{
		// Needs a scene object named SceneRaid that carries Raid; if none exists, Find returns
		// null and the GetComponent call throws.
		kRaid = GameObject.Find("SceneRaid").GetComponent<Raid>();
		
		// stage is dungeon_max minus 10000, and each later mission needs 100 more: 10002 at 100 up
		// to 10005 at 400, 20001–20005 at 500–900, and 30001–30005 at 1000–1400. Example:
		// dungeon_max 10350 gives stage 350, which unlocks only 10001–10004. Any other
		// mission_index stays locked.
		stage = GlobalSingleton<GameData>.instance.PlayerData.kPlayer.kPlayerInfo.dungeon_max-10000;
		
		
		slot_active = false;
		
		if(mission_index==10001)
		{
			slot_active = true;
		}
		
		if(mission_index==10002 && stage>=100)
		{
			slot_active = true;
		}
		if(mission_index==10003 && stage>=200)
		{
			slot_active = true;
		}
		if(mission_index==10004 && stage>=300)
		{
			slot_active = true;
		}
		if(mission_index==10005 && stage>=400)
		{
			slot_active = true;
		}
		
		if(mission_index==20001 && stage>=500)
		{
			slot_active = true;
		}
		if(mission_index==20002 && stage>=600)
		{
			slot_active = true;
		}
		if(mission_index==20003 && stage>=700)
		{
			slot_active = true;
		}		
		if(mission_index==20004 && stage>=800)
		{
			slot_active = true;
		}			
		if(mission_index==20005 && stage>=900)
		{
			slot_active = true;
		}
		
		if(mission_index==30001 && stage>=1000)
		{
			slot_active = true;
		}		
		if(mission_index==30002 && stage>=1100)
		{
			slot_active = true;
		}			
		if(mission_index==30003 && stage>=1200)
		{
			slot_active = true;
		}			
		if(mission_index==30004 && stage>=1300)
		{
			slot_active = true;
		}			
		if(mission_index==30005 && stage>=1400)
		{
			slot_active = true;
		}			
			
		Setup(mission_index,false);
	}

	void Setup(int _mission,bool _select=false) 
	{
		// Listeners are cleared before adding, so repeated Setup calls leave a single click
		// handler.
		slot_btn.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
		slot_btn.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(
			delegate { 
				pressedBossSlot(); 
			});
		
		mission_index = _mission;
		missionList = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.Raid_dic, mission_index.ToString());
		
		// slot_off is shown only while the slot is locked; the highlight starts off unless _select
		// is true.
		if(slot_active==true)
		{
			slot_off.SetActive(false);
		}
		else
		{
			slot_off.SetActive(true);
		}
		slot_select.SetActive(false);
		
		if(_select==true)
		{
			slot_select.SetActive(true);
		}
		
		// 아이콘 이미지 출력 
		string file_name = missionList[3];
		// The icon file name from column 3 is loaded under the raid/ path; column 1 is the name
		// and column 2 the description.
		ImageHelper.setIconImage(boss_image, "raid/"+file_name);
		
		name_text.text = missionList[1];
		desc_text.text = missionList[2];
	}
	
	public void Select_set(bool _a)
	{
		if(_a==true)
		{
			slot_select.SetActive(true);
		}
		else
		{
			slot_select.SetActive(false);
		}
	}
	
	void Update () 
	{
	
	}
	
	private void pressedBossSlot()
	{
		print("pressedBossSlot  " + mission_index);
		// Locked slots and the already chosen mission ignore clicks.
		if(slot_active==false)
		{
			return;
		}
		
		if(kRaid.select_mission==mission_index)
		{
			return;
		}
		
		CGame.Instance.Window_yesno("Notice", CGameTable.Instance.Get_text(2144), (string rt)=>{
			// Any answer other than "no" commits the choice, updating the Raid screen's selection,
			// the slot highlight, the player's raid_mission and the server.
			if(rt == "no")
			{
				return;
			}			
			
			kRaid.select_mission = mission_index;
			kRaid.Slot_select_set(mission_index);
			MyPlayer kPlayer = CGame.Instance.GetPlayer();
			kPlayer.raid_mission= mission_index;
			MyServer.Instance.Rq_RaidMissionSet(mission_index);
		});		
	}
}
