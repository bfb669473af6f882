/*
 * Drives the hero detail screen as a set of mutually exclusive left and right subwindows chosen by
 * a status code. showHeroDetail localizes the button texts, switches to the default layout, loads
 * the chosen hero and sets the previous and next arrows from heroIdxList. The arrow handlers walk
 * heroIdxList through prevHeroIdx and nextHeroIdx and skip heroes whose info row has "0" in column
 * 6. The item and hero-level-up entry points switch the layout first and then set up whichever
 * subwindow is active. heroIdx is shared state that the list searches read, so it must be set
 * before they run.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class HeroDetailWindow : MonoBehaviour {

	public GameObject heroManagerObj, prevHeroBtnObj, nextHeroBtnObj;
	public GameObject heroImageNode;
	public GameObject heroViewInfoObj;
	
	public HeroViewWindow heroViewWindow;
	/// <summary>
	/// Indexed by the int value of LeftSideType, so element order must match the enum; rightWindows
	/// follows the same rule with RightSideType.
	/// </summary>
	public GameObject[] leftWindows;
	public EquipInfoWindow kEquipInfoWindow;
	public GameObject[] rightWindows;
	public GameObject itemGridObj, tabBtnEtc;

	/// <summary>
	/// Set by showWindowStatus; any value other than 1 to 4 gets the same layout as 0 but is still
	/// stored as given.
	/// </summary>
	public int windowStatus = 0; // 0:설명, 1:아이템 레벨업, 2:아이템 강화, 3:영웅 레벨업
	public Panel_hero_view kPanel_hero_view;
	public Panel_hero_view2 kPanel_hero_view2;
	private string heroIdx;

	public String HeroIdx
	{
		set
		{
			this.heroIdx = value;
		}
		get
		{
			return this.heroIdx;
		}
	}

	LeftSideType curLeftType;
	public LeftSideType CurLeftType
	{
		get
		{
			return this.curLeftType;
		}
	}

	RightSideType curRightType;
	public RightSideType CurRightType
	{
		get
		{
			return this.curRightType;
		}
	}


	/// <summary>
	/// Ordering used for prev/next navigation; it must be assigned through HeroIdxList before any
	/// navigation or showHeroDetail call, or the list searches hit a null list.
	/// </summary>
	List<Hero> heroIdxList;
	public List<Hero> HeroIdxList
	{
		set
		{
			this.heroIdxList = value;
		}
	}

	#region side
	/// <summary>
	/// Activates only the window at leftType and deactivates the rest; an out-of-range value leaves
	/// all of them hidden and curLeftType unchanged.
	/// </summary>
	public void showLeftSide(int leftType)
	{
		for (int i = 0; i < leftWindows.Length; i++)
		{
			if (i == leftType)
			{
				leftWindows[i].SetActive(true);
				this.curLeftType = (LeftSideType)i;
			}
			else
			{
				leftWindows[i].SetActive(false);
			}
		}
	}

	public void showRightSide(int rightType)
	{
		for (int i = 0; i < rightWindows.Length; i++)
		{
			if (i == rightType)
			{
				rightWindows[i].SetActive(true);
				this.curRightType = (RightSideType)i;
			}
			else
			{
				rightWindows[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Returns the first active left window, or null if none is active; callers use the result
	/// directly, so a layout must be shown first.
	/// </summary>
	public GameObject getActiveLeftSide()
	{
		foreach (GameObject obj in leftWindows)
		{
			if (obj.activeSelf)
			{
				return obj;
			}
		}
		return null;
	}

	public GameObject getActiveRightSide()
	{
		foreach (GameObject obj in rightWindows)
		{
			if (obj.activeSelf)
			{
				return obj;
			}
		}
		return null;
	}
	#endregion
	
	public Text m_btn_text_levelup;
	public Text m_btn_text_gradeup;
	public Text m_btn_text_hp;
	public Text m_btn_text_ap;
	public Text m_btn_text_skillbook;

	public Text m_btn_text_h_levelup;
	public Text m_btn_text_i_levelup;

	public Text m_btn_text_e_enchant;
	public Text m_btn_text_e_enchantstone;
	public Text m_btn_text_e_luckystone;
	public Text m_btn_text_e_selectplz;

	public Text m_btn_text_i_sell;

	public Text m_btn_text_ilevelup;
	public Text m_btn_text_enchant;
	public Text m_btn_text_equip;
	public Text m_btn_text_unequip;
	public Text m_btn_text_sell;

	public Text m_btn_text_weapon;
	public Text m_btn_text_armor;
	public Text m_btn_text_necklace;
	public Text m_btn_text_belt;
	public Text m_btn_text_ring;
	public Text m_btn_text_accessory;

	public Text m_btn_text_i_equip;
	public Text m_btn_text_i_etc;


	public void showWindowStatus(int status)
	{
		windowStatus = status;
		if (status == 0)
		{
			showLeftSide((int)LeftSideType.heroViewType);
			showRightSide((int)RightSideType.equipInfoType);
		}
		else if (status == 2)
		{
			showLeftSide((int)LeftSideType.enchantBoxType);
			showRightSide((int)RightSideType.itemInfoType);
		}
		else if (status == 1)
		{
			showLeftSide((int)LeftSideType.itemLevelUpType);
			showRightSide((int)RightSideType.itemInfoType);
		}
		else if (status == 3)
		{
			showLeftSide((int)LeftSideType.heroLevelUpType);
			showRightSide((int)RightSideType.itemInfoType);
		}
		else if (status == 4)
		{
			showLeftSide((int)LeftSideType.itemSell);
			showRightSide((int)RightSideType.itemInfoType);
		}
		else
		{
			showLeftSide((int)LeftSideType.heroViewType);
			showRightSide((int)RightSideType.equipInfoType);
		}
	}

	/// <summary>
	/// Sets heroIdx before selectListIdx, prevHeroIdx and nextHeroIdx run, because all three search
	/// heroIdxList for that field.
	/// </summary>
	public void showHeroDetail(bool isOpen, string idx) // isOpen: 해금된 영웅인지 , idx: 영웅idx
	{
		m_btn_text_levelup.text = CGameTable.Instance.Get_text(1094);
		m_btn_text_gradeup.text = CGameTable.Instance.Get_text(1095);
		m_btn_text_hp.text = CGameTable.Instance.Get_text(1083);
		m_btn_text_ap.text = CGameTable.Instance.Get_text(1084);
		m_btn_text_skillbook.text = CGameTable.Instance.Get_text(1078);

		m_btn_text_h_levelup.text = CGameTable.Instance.Get_text(1094);
		m_btn_text_i_levelup.text = CGameTable.Instance.Get_text(1094);

		m_btn_text_e_enchant.text = CGameTable.Instance.Get_text(1096);
		m_btn_text_e_enchantstone.text = CGameTable.Instance.Get_text(2068);
		m_btn_text_e_luckystone.text = CGameTable.Instance.Get_text(2069);
		m_btn_text_e_selectplz.text = CGameTable.Instance.Get_text(2070);

		m_btn_text_i_sell.text = CGameTable.Instance.Get_text(1097);

		m_btn_text_ilevelup.text = CGameTable.Instance.Get_text(1094);
		m_btn_text_enchant.text = CGameTable.Instance.Get_text(1096);
		m_btn_text_sell.text = CGameTable.Instance.Get_text(1097);
		m_btn_text_equip.text = CGameTable.Instance.Get_text(1098);
		m_btn_text_unequip.text = CGameTable.Instance.Get_text(1099);

		m_btn_text_weapon.text = CGameTable.Instance.Get_text(1088);
		m_btn_text_armor.text = CGameTable.Instance.Get_text(1089);
		m_btn_text_necklace.text = CGameTable.Instance.Get_text(1090);
		m_btn_text_belt.text = CGameTable.Instance.Get_text(1091);
		m_btn_text_ring.text = CGameTable.Instance.Get_text(1092);
		m_btn_text_accessory.text = CGameTable.Instance.Get_text(1093);

		m_btn_text_i_equip.text = CGameTable.Instance.Get_text(1079);
		m_btn_text_i_etc.text = CGameTable.Instance.Get_text(2067);


		showWindowStatus(0);

		GameObject leftSide = getActiveLeftSide();
		leftSide.GetComponent<HeroViewWindow>().initHeroViewWindow(idx);
		this.heroIdx = idx;
		
		heroManagerObj.GetComponent<HeroManager>().SelectHeroIdx = selectListIdx();
		// prevHeroIdx returns the same hero at the start of the list, so the left arrow hides on
		// the first hero; the right arrow hides on the last one the same way.
		if (Int32.Parse(idx) == prevHeroIdx())
		{
			prevHeroBtnObj.SetActive(false);
		}
		else
		{
			prevHeroBtnObj.SetActive(true);
		}
		if (Int32.Parse(idx) == nextHeroIdx())
		{
			nextHeroBtnObj.SetActive(false);
		}
		else
		{
			nextHeroBtnObj.SetActive(true);
		}
		heroViewInfoObj.GetComponent<HeroViewInfo>().resetViewInfo(isOpen, heroIdx);

		// Both extra hero panels start hidden each time; pressedHeroView sets them up.
		kPanel_hero_view.gameObject.SetActive(false);
		kPanel_hero_view2.gameObject.SetActive(false);
	}
	
	public void showItemInfoWindow(int selectType)
	{
		GameObject rso = rightWindows[(int)RightSideType.itemInfoType];
		rso.GetComponent<ItemInfoWindow>().initItemInfoWindow();
		rso.GetComponent<ItemInfoWindow>().pressedTabBtn(selectType);
	}

	public void changeHeroImage(string imgName)
	{
		// The old image is detached before Destroy because Destroy only takes effect at the end of
		// the frame, and until then it would still count as a child of heroImageNode.
		if (heroImageNode.transform.childCount > 0)
		{
			GameObject oldHero = heroImageNode.transform.GetChild(0).gameObject;
			UnityHelper.setParent(oldHero.transform, null);
			Destroy(oldHero);
		}
		CGame.Instance.HeroImage_set(imgName, heroImageNode);
	}

	#region leftBtn rightBtn
	public void pressedLeftBtn()
	{
		if (CGame.Instance.TimeDelay_is(0.3f))
			return;

		// this.heroIdx is moved along during the walk because prevHeroIdx reads it. Example: list
		// 101,102,103 at 103 with 102 closed and 101 open, so 102 is passed and 101 is shown. If
		// 101 were also closed, prevHeroIdx would return 101 itself, the loop would stop, and
		// heroIdx would be restored to 103.
		int leftHeroIdx = prevHeroIdx();
		string startHeroIdx = this.heroIdx;

		List<string> dicData = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, leftHeroIdx.ToString());
		string unlock = dicData[6];
		// The loop also ends when the index stops moving, which happens at the start of the list,
		// so it cannot run forever.
		while (unlock == "0" && leftHeroIdx.ToString() != this.heroIdx) // 미개방 영웅이면 패스
		{
			this.heroIdx = leftHeroIdx.ToString();
			leftHeroIdx = prevHeroIdx();
			dicData = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, leftHeroIdx.ToString());
			unlock = dicData[6];
		}
		if (unlock == "0")
		{
			// Heroes with the flag at "0" are skipped. If every earlier hero is closed, the
			// current hero stays selected.
			this.heroIdx = startHeroIdx;
		}
		else
		{
			if (GlobalSingleton<GameData>.instance.PlayerData.isHaveHero(leftHeroIdx.ToString()))
			{
				showHeroDetail(true, leftHeroIdx.ToString());
			}
			else
			{
				showHeroDetail(false, leftHeroIdx.ToString());
			}
		}
		SoundManager.instance.PlaySound("eff_ui_botton_com");
	}

	/// <summary>
	/// Mirrors pressedLeftBtn toward the end of the list, using nextHeroIdx.
	/// </summary>
	public void pressedRightBtn()
	{
		if (CGame.Instance.TimeDelay_is(0.3f))
			return;

		int rightHeroIdx = nextHeroIdx();
		string startHeroIdx = this.heroIdx;

		List<string> dicData = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, rightHeroIdx.ToString());
		string unlock = dicData[6];
		while (unlock == "0" && rightHeroIdx.ToString() != this.heroIdx) // 미개방 영웅이면 패스
		{
			this.heroIdx = rightHeroIdx.ToString();
			rightHeroIdx = nextHeroIdx();
			dicData = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, rightHeroIdx.ToString());
			unlock = dicData[6];
		}
		if (unlock == "0")
		{
			// Every later hero is closed, so the starting hero stays selected.
			this.heroIdx = startHeroIdx;
		}
		else
		{
			if (GlobalSingleton<GameData>.instance.PlayerData.isHaveHero(rightHeroIdx.ToString()))
			{
				showHeroDetail(true, rightHeroIdx.ToString());
			}
			else
			{
				showHeroDetail(false, rightHeroIdx.ToString());
			}
		}
		SoundManager.instance.PlaySound("eff_ui_botton_com");
	}
	#endregion

	/// <summary>
	/// Returns the HeroIdx after the current one, or the current one when it is last, and 0 when
	/// heroIdx is not in the list. Example: at the last of 101,102,103, it returns 103.
	/// </summary>
	public int nextHeroIdx()
	{
		for (int i = 0; i < heroIdxList.Count; i++)
		{
			if (this.heroIdx == heroIdxList[i].HeroIdx)
			{
				int nextIdx = i + 1;
				if(nextIdx < heroIdxList.Count)
				{
					return Int32.Parse(heroIdxList[nextIdx].HeroIdx);
				}
				else
				{
					return Int32.Parse(heroIdxList[i].HeroIdx);
				}
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Returns the HeroIdx before the current one, or the current one when it is first, and 0 when
	/// heroIdx is not in the list.
	/// </summary>
	public int prevHeroIdx()
	{
		for (int i = 0; i < heroIdxList.Count; i++)
		{
			if (this.heroIdx == heroIdxList[i].HeroIdx)
			{
				int nextIdx = i - 1;
				if(nextIdx >= 0)
				{
					return Int32.Parse(heroIdxList[nextIdx].HeroIdx);
				}
				else
				{
					return Int32.Parse(heroIdxList[i].HeroIdx);
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// A hero missing from the list gives 0, the same result as the first position.
	/// </summary>
	public int selectListIdx()
	{
		for (int i = 0; i < heroIdxList.Count; i++)
		{
			if (this.heroIdx == heroIdxList[i].HeroIdx)
			{
				return i;
			}
		}
		return 0;
	}


	/// <summary>
	/// Returns to the status-0 layout for the current hero, with the arrows and the view info
	/// rebuilt.
	/// </summary>
	public void pressedItemInfoCloseBtn()
	{
		showHeroDetail(true, heroIdx);
		SoundManager.instance.PlaySound("eff_ui_botton_com");
	}

	public void pressedHeroLevelUpBtn()
	{
		if (CGame.Instance.TimeDelay_is(0.3f))
			return;
		SoundManager.instance.PlaySound("eff_ui_botton_com");
		showWindowStatus(3);
	}

	/// <summary>
	/// The layout is switched first so that getActiveLeftSide and getActiveRightSide return the
	/// item level-up and item info windows; the sell, enchant and hero level-up entry points follow
	/// the same order with tabs 0, 1 and 3.
	/// </summary>
	public void showItemLevelUp(long useIdx)
	{
		showWindowStatus(1);
		
		GameObject leftSide = getActiveLeftSide();
		leftSide.GetComponent<HeroItemLevelUpWindow>().initItemLevelUpWindow(useIdx);
		
		GameObject rightSide = getActiveRightSide();
		rightSide.GetComponent<ItemInfoWindow>().resetItemInfoWindow();
		rightSide.GetComponent<ItemInfoWindow>().SelectUseIdx = useIdx;
		rightSide.GetComponent<ItemInfoWindow>().pressedTabBtn(3);
		
		Toggle toggle = tabBtnEtc.GetComponent<Toggle>();
		toggle.isOn = true; // 호출만으로 onValueChanged 이벤트 작동 시키기
	}

	public void showItemSell(long useIdx)
	{
		showWindowStatus(4);
		
		GameObject leftSide = getActiveLeftSide();
		leftSide.GetComponent<HeroItemSellWindow>().initItemSellWindow(useIdx);
		
		GameObject rightSide = getActiveRightSide();
		rightSide.GetComponent<ItemInfoWindow>().resetItemInfoWindow();
		rightSide.GetComponent<ItemInfoWindow>().SelectUseIdx = useIdx;
		rightSide.GetComponent<ItemInfoWindow>().pressedTabBtn(0);
	}

	public void showItemEnchant(long useIdx)
	{
		showWindowStatus(2);

		GameObject leftSide = getActiveLeftSide();
		leftSide.GetComponent<HeroItemEnchantWindow>().initWindow(useIdx);

		GameObject rightSide = getActiveRightSide();
		rightSide.GetComponent<ItemInfoWindow>().resetItemInfoWindow();
		rightSide.GetComponent<ItemInfoWindow>().SelectUseIdx = useIdx;
		rightSide.GetComponent<ItemInfoWindow>().pressedTabBtn(1);
	}

	public void showHeroLevelUp(string heroIdx)
	{
		showWindowStatus(3);

		GameObject leftSide = getActiveLeftSide();
		leftSide.GetComponent<HeroLevelUpWindow>().initHeroLevelUpWindow(heroIdx);

		GameObject rightSide = getActiveRightSide();
		rightSide.GetComponent<ItemInfoWindow>().resetItemInfoWindow();
		rightSide.GetComponent<ItemInfoWindow>().pressedTabBtn(3);
	}

	/// <summary>
	/// Both panels parse heroIdx as an int, so a non-numeric index throws here.
	/// </summary>
	public void pressedHeroView()
	{
		kPanel_hero_view.Setup(Int32.Parse(heroIdx));
		kPanel_hero_view2.Setup(Int32.Parse(heroIdx));
	}
}
