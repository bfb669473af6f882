/*
 * Drives the equipment enchant screen. initWindow shows the chosen item, a preview at the next
 * enchant number and the coin cost. addEnchantStone fills the two stone slots and adds each
 * stone's percentage to a shared success chance. pressedEnchantBtn charges the cost, rolls against
 * that chance and writes a success into the player data. Stones are taken back out through
 * pressedEnchantItemBtn, which subtracts their percentage. While the success or fail effect plays,
 * kHeroManager.bEnchanting blocks presses, and the effect callback rebuilds the window from the
 * stored use index.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine;

public class HeroItemEnchantWindow : MonoBehaviour
{
	public HeroManager kHeroManager;

	public TopBar		topbar;

	public GameObject	itemInfoWindowObj;

	public GameObject	itemBtn_prefab;

	//item
	public GameObject originItemSlotObj;
	public GameObject destItemSlotObj;

	public GameObject enchantStoneSlotObj;
	public GameObject luckyStoneSlotObj;

	public Text descriptionLabel;
	public Text enchantCostLabel;

	public HeroDetailWindow detailWindow;
	public EquipInfoWindow equipWindow;

	public UIEff successEff;
	public UIEff failEff;

	public Transform toast_parant;

	/// <summary>
	/// Enchant number shown in the preview slot and used as the cost row key: one above the item's
	/// current value, capped at the system maximum.
	/// </summary>
	private int targetEnchantNum;

	private EquipItem originItem;
	/// <summary>
	/// Kept so the effect callbacks can rebuild the window for the same item after it has been
	/// changed.
	/// </summary>
	private long originUseIdx;

	/// <summary>
	/// Success chance in percent, summed from the stones now in the slots. It is reset to 0 by
	/// initWindow, raised by addEnchantStone and lowered by removeEnchantItem.
	/// </summary>
	private int enchantPercent;

	/// <summary>
	/// Each slot holds at most one button, so only child 0 of each of the four slots is destroyed.
	/// </summary>
	public void clearWindow()
	{
		if(originItemSlotObj.transform.childCount > 0)
		{
			Destroy(originItemSlotObj.transform.GetChild(0).gameObject);
		}

		if(destItemSlotObj.transform.childCount > 0)
		{
			Destroy(destItemSlotObj.transform.GetChild(0).gameObject);
		}

		if(enchantStoneSlotObj.transform.childCount > 0)
		{
			Destroy(enchantStoneSlotObj.transform.GetChild(0).gameObject);
		}


		if(luckyStoneSlotObj.transform.childCount > 0)
		{
			Destroy(luckyStoneSlotObj.transform.GetChild(0).gameObject);
		}


	}

	public void initWindow(long useIdx)
	{
		clearWindow();

		originUseIdx = useIdx;

		EquipItem item = GameData.instance.PlayerData.getItem_equip(useIdx);
		originItem = item;

		enchantPercent = 0;

		print("EnchantNum: " + item.EnchantNum);

		// Example: with EnchantNum 4 and a maximum of 10 the target is 5. An item already at 10
		// keeps a target of 10, and pressedEnchantBtn then refuses it.
		targetEnchantNum = item.EnchantNum+1;


		int maxEnchantNum = (int)CGameTable.Instance.Get_system_value(1003);
		if(targetEnchantNum > maxEnchantNum)
		{
			targetEnchantNum = maxEnchantNum;
		}

		// The cost is column 9 of the strengthen table row keyed by the target enchant number,
		// parsed as an int.
		List<string> strLevelData = GameData.instance.getDataDicLine(DicSequenceType.ItemStrengthenSequence_dic, targetEnchantNum.ToString());
		int enchantCost = int.Parse(strLevelData[9]);
		enchantCostLabel.text = enchantCost.ToString();


		GameObject srcBtnObj = Instantiate(itemBtn_prefab);
		UnityHelper.setParent(srcBtnObj.transform, originItemSlotObj.transform);
		srcBtnObj.transform.localScale = Vector3.one;
		HeroManagerItemBtn srcBtn = srcBtnObj.GetComponent<HeroManagerItemBtn>();

		srcBtn.printImage(item.IconImage);
		srcBtn.printLevel(item.Level);
		srcBtn.printGrade(item.Grade);
		srcBtn.printCount(0);
		srcBtn.printEnchantNum(item.EnchantNum);



		// The destination button matches the source except for the enchant number, so it previews
		// the result of a success.
		GameObject destBtnObj = Instantiate(itemBtn_prefab);
		UnityHelper.setParent(destBtnObj.transform, destItemSlotObj.transform);
		destBtnObj.transform.localScale = Vector3.one;
		HeroManagerItemBtn destBtn = destBtnObj.GetComponent<HeroManagerItemBtn>();

		destBtn.printImage(item.IconImage);
		destBtn.printGrade(item.Grade);
		destBtn.printLevel(item.Level);
		destBtn.printCount(0);
		destBtn.printEnchantNum(targetEnchantNum);

	}




	/// <summary>
	/// Places the stone's button by StoneType: 1 goes to the enchant stone slot and 2 to the lucky
	/// stone slot. Its EnchantPercent is added to the running chance and the description label is
	/// rewritten.
	/// </summary>
	public void addEnchantStone(long useIdx)
	{

		ConsumableItem stone =  GameData.instance.PlayerData.getItem_consumable(useIdx);
		GameObject newBtnObj = Instantiate(itemBtn_prefab);

		if(stone.StoneType == 1)
		{
			UnityHelper.setParent(newBtnObj.transform, enchantStoneSlotObj.transform);
		}
		else if(stone.StoneType == 2)
		{
			UnityHelper.setParent(newBtnObj.transform, luckyStoneSlotObj.transform);
		}

		// Example: an enchant stone of 30 and a lucky stone of 20 give 50, shown after text 2055
		// as ": 50%.".
		enchantPercent += (int)stone.EnchantPercent;
		descriptionLabel.text  = CGameTable.Instance.Get_text(2055) + ": " + enchantPercent + "%.";

		newBtnObj.transform.localScale = Vector3.one;
		HeroManagerItemBtn btn = newBtnObj.GetComponent<HeroManagerItemBtn>();


		btn.UseIdx = useIdx;
		btn.printImage(stone.IconImage);
		btn.printLevel(stone.Level);
		btn.printCount(1);
		btn.printEnchantNum(stone.EnchantNum);
		btn.printGrade(0);
		btn.markItem(stone.StoneType);


		Button btnComp = newBtnObj.GetComponent<Button>();
		// Clicking the placed stone removes it again through pressedEnchantItemBtn, using the
		// captured useIdx.
		btnComp.onClick.AddListener(delegate(){pressedEnchantItemBtn(useIdx);});



	}


	public bool isEmptyEnchantStoneSlot()
	{
		if(enchantStoneSlotObj.transform.childCount == 0)
		{
			return true;
		}

		return false;
	}

	public bool isEmptyLuckyStoneSlot()
	{
		if(luckyStoneSlotObj.transform.childCount == 0)
		{
			return true;
		}

		return false;
	}





	/// <summary>
	/// Does nothing while an enchant effect runs. Otherwise it releases the stone from the info
	/// window's consumable exception list, drops its button and percentage, and redraws whichever
	/// tab the info window has selected.
	/// </summary>
	public void pressedEnchantItemBtn(long useIdx)
	{
		if(CGame.Instance.TimeDelay_is(0.3f)) return;
		if(kHeroManager.bEnchanting) return;


		ItemInfoWindow infoWindow =  itemInfoWindowObj.GetComponent<ItemInfoWindow>();

		infoWindow.subConsumableExceptionItem(useIdx);

		removeEnchantItem(useIdx);



		if(infoWindow.SelectedType == (int)ItemInfoWindow.TYPE.EQUIP)
		{
			infoWindow.showHaveEquipItems(false);
		}
		else if(infoWindow.SelectedType == (int)ItemInfoWindow.TYPE.ENCHNAT)
		{
			infoWindow.showHaveEnchantStones();
		}
		else if(infoWindow.SelectedType == (int)ItemInfoWindow.TYPE.HAVE_TICKET)
		{
			infoWindow.showHaveTickets();
		}
		else if(infoWindow.SelectedType == (int)ItemInfoWindow.TYPE.ETC)
		{
			infoWindow.showHaveEtc();
		}

		SoundManager.instance.PlaySound("eff_ui_botton_com");


	}


	/// <summary>
	/// Looks the stone up again by useIdx and subtracts the same EnchantPercent that
	/// addEnchantStone added, so enchantPercent stays equal to the sum of the placed stones.
	/// </summary>
	public void removeEnchantItem(long useIdx)
	{
		ConsumableItem item = GameData.instance.PlayerData.getItem_consumable(useIdx);

		enchantPercent -= (int)item.EnchantPercent;
		descriptionLabel.text  = CGameTable.Instance.Get_text(2055) + ": " + enchantPercent + "%.";


		if(item.StoneType == 1)
		{
			if(enchantStoneSlotObj.transform.childCount > 0)
			{
				Transform child = enchantStoneSlotObj.transform.GetChild(0) ;
				Destroy(child.gameObject);
			}
		}
		else if(item.StoneType == 2)
		{
			if(luckyStoneSlotObj.transform.childCount > 0)
			{
				Transform child = luckyStoneSlotObj.transform.GetChild(0) ;
				Destroy(child.gameObject);
			}
		}


	}

	/// <summary>
	/// Checks run in order: item already at the maximum, no enchant stone, not enough coin. Each
	/// shows an OK window and returns before any coin is spent. A lucky stone is optional.
	/// </summary>
	public void pressedEnchantBtn()
	{
		if(CGame.Instance.TimeDelay_is(0.3f)) return;
		if(kHeroManager.bEnchanting) return;

		SoundManager.instance.PlaySound("eff_ui_botton_com");

		int maxEnchantNum = (int)CGameTable.Instance.Get_system_value(1003);

		if(originItem.EnchantNum == maxEnchantNum)
		{
			CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2019), null);
			return;
		}

		if(enchantStoneSlotObj.transform.childCount == 0)
		{
			CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2020), null);
			return;
		}

		List<string> strLevelData = GameData.instance.getDataDicLine(DicSequenceType.ItemStrengthenSequence_dic, targetEnchantNum.ToString());
		int enchantCost = int.Parse(strLevelData[9]);

		if(GameData.instance.PlayerData.Coin < enchantCost)
		{
			CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2021), null);
			return;
		}

		// Coin is deducted before the roll, so it is spent on a failure too.
		GameData.instance.PlayerData.subCoin(enchantCost, true);
		topbar.updateTopBar();


		// Random.Range with int arguments excludes the upper bound, so the roll is 1 to 99. With
		// enchantPercent 50, rolls 1 to 50 succeed; a chance of 99 or more always succeeds.
		int rndPercent = Random.Range(1, 100);

		if(rndPercent <= enchantPercent)
		{
			// Rebuilds the item at targetEnchantNum with the same index, level and equipping hero,
			// sends it to the server and records the achievement.
			originItem.initItemEquip(originItem.ItemIdx, originItem.Level, targetEnchantNum, originItem.EquipHeroIdx);
			GameData.instance.PlayerData.equipItemInfoToServer(originItem);

            GameData.instance.PlayerData.Achieve_add_hero_enchant(originItem.UseIdx);
            
            Debug.Log("Enchant success....!!");
			// Set before the effect starts and cleared in its callback, so stone and enchant
			// presses are ignored until the animation ends.
			kHeroManager.bEnchanting = true;

			successEff.Show( () =>
				{
					Toast.Show("강화 성공", toast_parant);
					// On success the window is closed through the info window, then rebuilt for
					// the upgraded item.
					pressedClose();
					kHeroManager.bEnchanting = false;
					initWindow(originUseIdx);
				}
			);
		}
		else
		{
			Debug.Log("Enchant failed....!!");
			kHeroManager.bEnchanting = true;

			failEff.Show( () =>
				{
					Toast.Show("강화 실패", toast_parant);
					kHeroManager.bEnchanting = false;
					initWindow(originUseIdx);
				}
			);
		}


		// Runs on both outcomes right after the effect starts. The placed stone buttons are
		// destroyed, useConsumableExceptionItem consumes the stones and the equipment grid is
		// refreshed.
		if(enchantStoneSlotObj.transform.childCount > 0)
		{
			Transform child = enchantStoneSlotObj.transform.GetChild(0) ;

			Destroy(child.gameObject);
		}

		if(luckyStoneSlotObj.transform.childCount > 0)
		{
			Transform child = luckyStoneSlotObj.transform.GetChild(0) ;

			Destroy(child.gameObject);
		}

		ItemInfoWindow infoWindow =  itemInfoWindowObj.GetComponent<ItemInfoWindow>();
		infoWindow.useConsumableExceptionItem();

		equipWindow.refrashGrid();



	}




	/// <summary>
	/// Shows help text 2056 when the empty enchant stone slot is pressed.
	/// </summary>
	public void pressedEmptyEnchantStoneSlot()
	{
		if(CGame.Instance.TimeDelay_is(0.3f)) return;

		descriptionLabel.text  = CGameTable.Instance.Get_text(2056);
		SoundManager.instance.PlaySound("eff_ui_botton_com");
	}

	/// <summary>
	/// Shows help text 2057 when the empty lucky stone slot is pressed.
	/// </summary>
	public void pressedEmptyLuckStoneSlot()
	{
		if(CGame.Instance.TimeDelay_is(0.3f)) return;

		descriptionLabel.text  = CGameTable.Instance.Get_text(2057);
		SoundManager.instance.PlaySound("eff_ui_botton_com");
	}

	/// <summary>
	/// Closing is handed to the ItemInfoWindow on itemInfoWindowObj.
	/// </summary>
	public void pressedClose()
	{
		itemInfoWindowObj.GetComponent<ItemInfoWindow>().pressedCloseBtn();
	}




}
