/*
 * Shows a hero's six equipment slots as buttons and tracks which slot is selected. The six
 * placeholder objects are collected once from two grids. Each refresh then destroys the old
 * buttons and creates a new one per slot, wiring equipped slots to pressedItemBtn and empty ones
 * to pressedEmptyItemBtn. Pressing a button sets up the shared EquipInfoWindow for that slot,
 * stores the slot number in selectType and calls checkSelectBtn to move the highlight.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroItemSlotInfo : MonoBehaviour
{
	public GameObject itemSelectBtn_prefab;

	public EquipInfoWindow equipInfoWindow;

	public GameObject leftSlotGridObj;
	public GameObject rightSlotGridObj;

	/// <summary>
	/// Slot placeholders alternate between the two grids: index 0 is the left grid's first child, 1
	/// the right grid's first child, 2 the left grid's second child, and so on. Slots 1, 3 and 5
	/// therefore sit on the left and slots 2, 4 and 6 on the right.
	/// </summary>
	public List<GameObject> itemSlotList;

	string heroIdx;
	/// <summary>
	/// Number of the selected slot, 1 to 6; 0 means no selection, because checkSelectBtn compares
	/// selectType-1 with list indices that start at 0.
	/// </summary>
	int selectType;
	public int SelectType { get{ return selectType; } set { selectType = value; } }

	public void initHeroItemSlotInfo(Hero hero)
	{
		// Each call clears the selection, so the refresh that follows draws every slot without a
		// highlight.
		selectType = 0;
		if (heroIdx == hero.HeroIdx)	// 영웅을 바꿀때가 아니라면,
		{
			refrashHeroItemSlotInfo(hero);
			return;
		}

		// Requires both grids to have at least three children; later calls skip this block, so the
		// list stays at six entries.
		if (itemSlotList.Count == 0)	// 처음 한번만 실행
		{
			for (int i = 0; i < 3; i++)
			{
				var leftSlot = leftSlotGridObj.transform.GetChild(i).gameObject;
				itemSlotList.Add(leftSlot);

				var rightSlot = rightSlotGridObj.transform.GetChild(i).gameObject;
				itemSlotList.Add(rightSlot);
			}
		}

		refrashHeroItemSlotInfo(hero);
	}

	public void refrashHeroItemSlotInfo(Hero hero)
	{
		foreach (var slot in itemSlotList)	// 장비창 현황을 초기화
		{
			if (slot.transform.childCount > 0)
			{
				var child = slot.transform.GetChild(0).gameObject;
				// DestroyImmediate is used instead of Destroy because the new button must become
				// child 0, which checkSelectBtn reads; a deferred Destroy would leave the old
				// button at index 0 until the end of the frame.
				DestroyImmediate(child);
			}
		}

		int slot_idx = 0;
		// Slot numbers run from 1 to 6 and map to itemSlotList[i-1]; the same number is passed to
		// getEquipItem and isEquipItem.
		for (int i = 1; i < 7; i++)	// 장착된 상태의 슬롯을 초기화
		{
			var obj = Instantiate(itemSelectBtn_prefab);
			obj.name = "slot_" + i;
			slot_idx = i;
			UnityHelper.setParent(obj.transform, itemSlotList[i-1].transform);
			obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

			EquipItem equipItem = hero.getEquipItem(i);

			if (hero.isEquipItem(i))
			{
				var btn = obj.GetComponent<HeroManagerItemSelectBtn>();
				btn.UseIdx = equipItem.UseIdx;
				btn.ItemName = equipItem.ItemName;
				btn.BasicAbility = equipItem.BasicAbility;
				btn.BasicAbilityValue = equipItem.BasicAbilityValue;
				// For an equipped item the slot number comes from the item's SlotType, not from
				// the loop counter.
				btn.SlotIdx = equipItem.SlotType;
				btn.printImage(equipItem.IconImage);
				btn.printLevel(equipItem.Level);
				btn.printGrade(equipItem.Grade);
				btn.printEnchantNum(equipItem.EnchantNum);
				btn.selectImageObj.SetActive(selectType == i);
				btn.callback = pressedItemBtn;

				// 착용 아이템임을 표시하는 표시 끄기
				Transform equipTexTransform = obj.transform.Find("equipText");
				equipTexTransform.gameObject.SetActive(false);
				// itemImage.color을 설정
				Image itemImage = obj.transform.Find("mask/image").GetComponent<Image>();
				itemImage.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
			else
			{
				var btn = obj.GetComponent<HeroManagerItemSelectBtn>();
				// -1 marks the button as empty; pressedItemBtn checks this value to decide whether
				// to show the equip button.
				btn.UseIdx = -1;
				btn.SlotIdx = slot_idx;
				btn.selectImageObj.SetActive(selectType == i);
				btn.callback = pressedEmptyItemBtn;
				btn.printGrade(0);

				// 착용 아이템임을 표시하는 표시 끄기
				Transform equipTexTransform = obj.transform.Find("equipText");
				equipTexTransform.gameObject.SetActive(false);
				// itemImage.color을 설정
				Image itemImage = obj.transform.Find("mask/image").GetComponent<Image>();
				// Alpha 0 hides the image area of an empty slot; equipped slots use alpha 1 above.
				itemImage.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			}
		}
	}
		
	public void tempToggle(bool isToggle)
	{
	}

	public void pressedItemBtn(HeroManagerItemBtn itemObj)
	{
		// Ignores the press while CGame.Instance.TimeDelay_is() returns true.
		if (CGame.Instance.TimeDelay_is())
		{
			return ;
		}

		SoundManager.instance.PlaySound("eff_ui_botton_com");

		HeroManagerItemSelectBtn btn = itemObj.GetComponent<HeroManagerItemSelectBtn>();

		equipInfoWindow.equipBtnObj.SetActive(false);//장착버튼
		equipInfoWindow.releaseBtnObj.SetActive(true);//해제버튼
		
		// The window is initialized for the slot before SelectUseIdx, showEquipBtn and
		// printItemDesc are applied, so those later calls act on the freshly initialized window.
		equipInfoWindow.initEquipInfoWindow(btn.SlotIdx);		
		equipInfoWindow.SelectUseIdx = btn.UseIdx;
		selectType = btn.SlotIdx;
		checkSelectBtn();

		if (btn.UseIdx == -1)
		{
			equipInfoWindow.showEquipBtn(true);
		}
		else
		{
			equipInfoWindow.showEquipBtn(false);
		}

		equipInfoWindow.printItemDesc(btn);
	}

	/// <summary>
	/// Same as pressedItemBtn for a slot with no item: shows the equip button and prints no item
	/// description.
	/// </summary>
	public void pressedEmptyItemBtn(HeroManagerItemBtn itemObj)
	{
		if (CGame.Instance.TimeDelay_is())
		{
			return ;
		}

		SoundManager.instance.PlaySound("eff_ui_botton_com");

		HeroManagerItemSelectBtn btn = itemObj.GetComponent<HeroManagerItemSelectBtn>();

		equipInfoWindow.equipBtnObj.SetActive(true);
		equipInfoWindow.releaseBtnObj.SetActive(false);

		equipInfoWindow.initEquipInfoWindow(btn.SlotIdx);		
		equipInfoWindow.SelectUseIdx = btn.UseIdx;
		selectType = btn.SlotIdx;
		checkSelectBtn();
	}

	public void checkSelectBtn()
	{
		// Assumes every placeholder already holds a button as child 0, which means
		// refrashHeroItemSlotInfo has run. With selectType 0, every highlight is turned off.
		for(int i=0; i < itemSlotList.Count; i++)
		{
			if(selectType-1 == i)
			{
				itemSlotList[i].transform.GetChild(0).GetComponent<HeroManagerItemSelectBtn>().selectImageObj.SetActive(true);
			}
			else
			{
				itemSlotList[i].transform.GetChild(0).GetComponent<HeroManagerItemSelectBtn>().selectImageObj.SetActive(false);
			}
		}
	}
}
