/*
 * Shows three daily dungeon entries and the player's remaining clears, then opens
 * ReadyDungeonWindow for the one chosen. Each entry's table row is picked from today's weekday
 * plus a type of 0 to 2. getDarkAreaList also writes that row key into missionIdx, so it must be
 * called for the chosen type right before missionIdx is passed on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectDungeonWindow : MonoBehaviour
{
  public BasePopup popupNode;
  public TopBar topbar;
	public ReadyDungeonWindow readyDungeonWindow;
	public Text clearCountLabel;
	public Button detail_button;
	
	public Text[] descLabel;
	public Image[] Icon_image;
	
	int missionIdx;
	
	public void initWindow()
	{
		Debug.Log("select dungeon init window ....");
		
		System.DateTime currentDate = System.DateTime.Now;
		
		int clearCount = (int)CGameTable.Instance.Get_system_value(1000);
		// The remaining count is the system limit minus the player's DarkAreaCount. For example, a
		// limit of 5 with 2 used shows "3 / 5".
		int remainConut = clearCount - GlobalSingleton<GameData>.instance.PlayerData.DarkAreaCount;
		clearCountLabel.text = remainConut + " / " + clearCount; 
		
		List<string> list = getDarkAreaList(0, currentDate.DayOfWeek);
		List<string> list2 = getDarkAreaList(1, currentDate.DayOfWeek);
		List<string> list3 = getDarkAreaList(2, currentDate.DayOfWeek);
		
		// Column 15 is the default text, and column 1 replaces it only when the language is
		// "Korean".
		descLabel[0].text = list[15];
		switch(CGame.Instance.sLanguage)
		{
			case "Korean" : descLabel[0].text = list[1];break;
		}
		
		descLabel[1].text = list2[15];
		switch(CGame.Instance.sLanguage)
		{
			case "Korean" : descLabel[1].text = list2[1];break;
		}
		descLabel[2].text = list3[15];
		switch(CGame.Instance.sLanguage)
		{
			case "Korean" : descLabel[2].text = list3[1];break;
		}		
		
		// A new listener is added on every call to initWindow.
		detail_button.onClick.AddListener(pressedDetailButton);
	}
	
	public void pressedDetailButton()
	{
	}
	
	public void pressedEnterDungeonBtn(int dungeonType)
	{
		if(CGame.Instance.TimeDelay_is(0.3f))
		{
			return;
		}
		
		SoundManager.instance.PlaySound("eff_ui_botton_com");
		
		System.DateTime currentDate = System.DateTime.Now;
		Debug.Log("요일던전  type: " + dungeonType + " day: " + currentDate.DayOfWeek);
		
		int clearCount = (int)CGameTable.Instance.Get_system_value(1000);
		
		// The clear limit is checked first, so once it is reached no level check runs.
		if(GlobalSingleton<GameData>.instance.PlayerData.DarkAreaCount >= clearCount)
		{
			CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2007), null);
			return;
		}
		else if(dungeonType == 1 && GlobalSingleton<GameData>.instance.PlayerData.Level <= 20)
		{
			CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2008), null);
			return;
		}
		else if(dungeonType == 2 && GlobalSingleton<GameData>.instance.PlayerData.Level <= 40)
		{
			CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2009), null);
			return;
		}
		
		enterDungeon(dungeonType, currentDate.DayOfWeek);
	}
	
	/// <summary>
	/// Switches the top bar stack, hides this window and shows the ready window. The row is looked
	/// up again here so that missionIdx matches dungeonType before it is passed on.
	/// </summary>
	public void enterDungeon(int dungeonType, System.DayOfWeek _week)
	{
		topbar.changeStack(2);
		gameObject.SetActive(false);
		readyDungeonWindow.gameObject.SetActive(true);
		
		List<string> list = getDarkAreaList(dungeonType, _week);
		readyDungeonWindow.initWindow(list, missionIdx);
	}
	
	/// <summary>
	/// Maps the weekday to a tens base, with Sunday 11 up to Saturday 71, and adds dungeonType. For
	/// example, Tuesday with type 2 gives key "33". The key is left in missionIdx as a side effect.
	/// </summary>
	private List<string> getDarkAreaList(int dungeonType, System.DayOfWeek _week)
	{
		List<string> list = null;
		
		switch(_week)
		{
		case System.DayOfWeek.Sunday:
			{
				missionIdx = 11 + dungeonType;
				list = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.DarkAreaListSequence_dic , missionIdx.ToString());
			}
			break;
				
		case System.DayOfWeek.Monday:
			{
				missionIdx = 21 + dungeonType;
				list = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.DarkAreaListSequence_dic , missionIdx.ToString());
			}
			break;
				
		case System.DayOfWeek.Tuesday:
			{
				missionIdx = 31 + dungeonType;
				list = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.DarkAreaListSequence_dic , missionIdx.ToString());
			}
			break;
				
		case System.DayOfWeek.Wednesday:
			{
				missionIdx = 41 + dungeonType;
				list = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.DarkAreaListSequence_dic , missionIdx.ToString());
			}
			break;
				
		case System.DayOfWeek.Thursday:
			{
				missionIdx = 51 + dungeonType;
				list = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.DarkAreaListSequence_dic , missionIdx.ToString());
			}
			break;
				
		case System.DayOfWeek.Friday:
			{
				missionIdx = 61 + dungeonType;
				list = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.DarkAreaListSequence_dic , missionIdx.ToString());
			}
			break;
				
		case System.DayOfWeek.Saturday:
			{
				missionIdx = 71 + dungeonType;
				list = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.DarkAreaListSequence_dic , missionIdx.ToString());
			}
			break;
		}
		
		return list;
	}
}
