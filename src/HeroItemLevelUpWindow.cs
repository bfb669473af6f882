/*
 * Runs the equipment level-up screen, where material items placed in a grid of slots become
 * experience for the chosen item. Each addMaterialItem or removeMaterialItem changes totalExp and
 * calls LevelUpExp. LevelUpExp replays the whole total from the item's stored level and experience
 * through Exp_add and Exp_add_one, then shows the resulting level and gauge. pressedItemLevelUpBtn
 * writes that preview into the item, sends it to the server, consumes the materials through
 * ItemInfoWindow and rebuilds the window when the success effect ends. The level cap is the
 * player's own level, and kHeroManager.bItemLeveling blocks presses while the effect plays.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine;

public class HeroItemLevelUpWindow : MonoBehaviour
{
	public HeroManager kHeroManager;

	public GameObject	itemInfoWindowObj;

	public GameObject	itemBtn_prefab;

	//item
	public GameObject materialItemGridObj;
	public GameObject originItemSlotObj;
	public GameObject destItemSlotObj;

	public Text originLevelLabel;
	public Text destLevelLabel;

	public GameObject originLevelGage;
	public GameObject destlevelUpGage;

	public HeroDetailWindow detailWindow;
	public EquipInfoWindow equipWindow;

	public UIEff successEff;

	/// <summary>
	/// Experience needed to reach targetLevel. Only nextLevel and prevLevel load it, for the
	/// step-by-step path in addLevelUpExp and removeLevelUpExp.
	/// </summary>
	private int targetExp;
	/// <summary>
	/// Preview experience into the preview level. LevelUpExp overwrites it, and
	/// pressedItemLevelUpBtn commits it.
	/// </summary>
	private int currentExp;

	private int targetLevel;
	private int currentLevel;

	/// <summary>
	/// Sum of LevelUpExp over all placed materials.
	/// </summary>
	private int totalExp;

	public EquipItem originItem;
	private long originUseIdx;


	/// <summary>
	/// Working level and experience of the Exp_add simulation, shared by Exp_add, Exp_add_one and
	/// Level_max_is.
	/// </summary>
	int Levelup_level ;
	int Levelup_exp ; 



	/// <summary>
	/// The material grid's children are slots, and each slot's child 0 is the button, so only that
	/// child is destroyed.
	/// </summary>
	public void clearWindow()
	{
		UnityHelper.setActive(successEff, false);
		if(originItemSlotObj.transform.childCount > 0)
		{
			Destroy(originItemSlotObj.transform.GetChild(0).gameObject);
		}

		if(destItemSlotObj.transform.childCount > 0)
		{
			Destroy(destItemSlotObj.transform.GetChild(0).gameObject);
		}

		for(int i=0; i < materialItemGridObj.transform.childCount; i++)
		{
			Transform itemSlot = materialItemGridObj.transform.GetChild(i);

			if(itemSlot.transform.childCount > 0)
			{
				Destroy(itemSlot.transform.GetChild(0).gameObject);
			}
		}


	}

	public void initItemLevelUpWindow(long useIdx)
	{
		print("initItemLevelUpWindow");
		clearWindow();

		originUseIdx = useIdx;

		EquipItem item = GameData.instance.PlayerData.getItem_equip(useIdx);

		originItem = item;
		targetLevel = currentLevel = item.Level;
		currentExp =item.Exp;

		totalExp = 0;

		GameObject srcBtnObj = Instantiate(itemBtn_prefab);
		UnityHelper.setParent(srcBtnObj.transform, originItemSlotObj.transform);
		srcBtnObj.transform.localScale = Vector3.one;
		HeroManagerItemBtn srcBtn = srcBtnObj.GetComponent<HeroManagerItemBtn>();

		srcBtn.printImage(item.IconImage);
		srcBtn.printLevel(item.Level);
		srcBtn.printCount(0);
		srcBtn.printGrade(item.Grade);
		srcBtn.printEnchantNum(item.EnchantNum);

		originLevelLabel.text = "" + item.Level;

		// Gauge fill is stored experience over the requirement for the next level, clamped to 1
		// when the stored value exceeds it.
		float progressPercent = (float)currentExp / (float)GetNextExp(currentLevel);
		if(progressPercent > 1.0f) progressPercent = 1.0f;
		originLevelGage.GetComponent<BaseProgress>().setProgressPercent(progressPercent);

		GameObject destBtnObj = Instantiate(itemBtn_prefab);
		UnityHelper.setParent(destBtnObj.transform, destItemSlotObj.transform);
		destBtnObj.transform.localScale = Vector3.one;
		HeroManagerItemBtn destBtn = destBtnObj.GetComponent<HeroManagerItemBtn>();

		destBtn.printImage(item.IconImage);
		destBtn.printLevel(currentLevel);
		destBtn.printCount(0);
		destBtn.printGrade(item.Grade);
		destBtn.printEnchantNum(item.EnchantNum);

		destLevelLabel.text = "" + item.Level;
		destlevelUpGage.GetComponent<BaseProgress>().setProgressPercent(progressPercent);
	}

	/// <summary>
	/// Returns the experience needed to go from _level to _level+1: column 4 of the row for the
	/// item's LevelUpTable and level _level+1. A zero entry becomes 1, so the gauge ratio never
	/// divides by zero.
	/// </summary>
	private int GetNextExp(int _level)
	{
		int nextLevel = _level+1;
		List<string> strLevelUpData = GameData.instance.getDataDoubleDicLine(DoubleDicSequenceType.EquipItemLevelUpExpSequence_dic, originItem.LevelUpTable.ToString(), nextLevel.ToString());
		int exp = int.Parse(strLevelUpData[4]);

        if(exp ==0)
        {
            exp = 1;       
        }
        return exp;
    }


    /// <summary>
    /// The item level cap is the player's level.
    /// </summary>
    private int GetMaxItemLevel()
    {
        int maxLevel = GameData.instance.PlayerData.Level;
        return maxLevel;

    }

	/// <summary>
	/// Adds the material's experience and re-runs the preview, then puts its button in the first
	/// free material slot. Only equipment shows a grade; other items show grade 0.
	/// </summary>
	public void addMaterialItem(long useIdx)
	{
		BaseItem item = GameData.instance.PlayerData.getHaveAllItemAtUseIdx(useIdx);


		totalExp += item.LevelUpExp;
		LevelUpExp(totalExp);


		GameObject itemBtnObj = Instantiate(itemBtn_prefab);
		UnityHelper.setParent(itemBtnObj.transform, getEmptyMaterialSlotTransform());
		itemBtnObj.transform.localScale = Vector3.one;
		HeroManagerItemBtn itemBtn = itemBtnObj.GetComponent<HeroManagerItemBtn>();


		itemBtn.UseIdx = useIdx;
		itemBtn.itemIdx = item.ItemIdx;
		itemBtn.printImage(item.IconImage);
		itemBtn.printLevel(item.Level);
		itemBtn.printCount(0);
		itemBtn.printEnchantNum(item.EnchantNum);

		if(item is EquipItem)
		{
			EquipItem eq = (EquipItem)item;
			itemBtn.printGrade(eq.Grade);
		}
		else
		{
			itemBtn.printGrade(0);
		}



		Button btn = itemBtnObj.GetComponent<Button>();
		// The handler captures the button object itself, because removal reads UseIdx back from
		// it.
		btn.onClick.AddListener(delegate() { pressedMaterialItemBtn(itemBtnObj); });

	}

	public bool isEmptyMaterialSlot()
	{
		for(int i=0; i< materialItemGridObj.transform.childCount; i++)
		{
			Transform child = materialItemGridObj.transform.GetChild(i);
			if(child.transform.childCount == 0)
			{
				return true;
			}
		}

		return false;
	}



	/// <summary>
	/// Returns the first slot without a button, or null when every slot is taken.
	/// </summary>
	public Transform getEmptyMaterialSlotTransform()
	{
		for(int i=0; i< materialItemGridObj.transform.childCount; i++)
		{
			Transform child = materialItemGridObj.transform.GetChild(i);
			if(child.transform.childCount == 0)
			{
				return child;
			}
		}

		return null;
	}
	/// <summary>
	/// Subtracts the same LevelUpExp that addMaterialItem added and replays from scratch. Materials
	/// can therefore be removed in any order with the same result as never adding them.
	/// </summary>
	public void removeMaterialItem(GameObject btnObj)
	{
		HeroManagerItemBtn btnMsg = btnObj.GetComponent<HeroManagerItemBtn>();
		long useIdx = btnMsg.UseIdx;
		BaseItem item = GameData.instance.PlayerData.getHaveAllItemAtUseIdx(useIdx);

		

        totalExp -= item.LevelUpExp;
		print("totalExp " + totalExp + " " +item.LevelUpExp);
		LevelUpExp(totalExp);


		Destroy(btnObj);

	}

	public void pressedMaterialItemBtn(GameObject btnObj)
	{
		if(CGame.Instance.TimeDelay_is(0.3f)) return;
		if(kHeroManager.bItemLeveling) return;

		HeroManagerItemBtn btnMsg = btnObj.GetComponent<HeroManagerItemBtn>();
		long useIdx = btnMsg.UseIdx;
		int itemIdx = int.Parse(btnMsg.itemIdx);

		removeMaterialItem(btnObj);


		ItemInfoWindow infoWindow =  itemInfoWindowObj.GetComponent<ItemInfoWindow>();



		// Item indices below 82000 are released from the consumable exception list, others from
		// the equip list.
		if(itemIdx < 82000)
		{
			infoWindow.subConsumableExceptionItem(useIdx);
		}
		else
		{
			infoWindow.subEquipExceptionItem(useIdx);
		}


		if(infoWindow.SelectedType == (int)ItemInfoWindow.TYPE.EQUIP)
		{
			infoWindow.showHaveEquipItems(true);
		}
		else if(infoWindow.SelectedType == (int)ItemInfoWindow.TYPE.ETC)
		{
			infoWindow.showHaveEtc();
		}

	}


	/// <summary>
	/// Always starts from originItem's stored level and experience, so the result depends only on
	/// _totalExp. Example: level 3 with 40 exp, needing 100 for level 4 and 120 for level 5. A
	/// total of 150 gives level 4 with 90 exp and a gauge of 90/120.
	/// </summary>
	public void LevelUpExp(int _totalExp)
	{
		currentLevel = originItem.Level;
		currentExp = originItem.Exp;
		Exp_add(currentLevel, currentExp, _totalExp);
		currentLevel = Levelup_level;
		currentExp = Levelup_exp;
		print("currentLevel " + currentLevel);

		if(destItemSlotObj.transform.childCount > 0)
		{
			GameObject destSlot = destItemSlotObj.transform.GetChild(0).gameObject;
			HeroManagerItemBtn destBtn = destSlot.GetComponent<HeroManagerItemBtn>();
			destBtn.printLevel(currentLevel);
			destBtn.printGrade(originItem.Grade);

			destLevelLabel.text = "" + currentLevel;
		}
		float progressPercent = 0;
		// Zero experience leaves the gauge empty without reading the table.
		if(currentExp > 0)	progressPercent = (float)currentExp / (float)GetNextExp(currentLevel);

		if(progressPercent > 1.0f) progressPercent = 1.0f;
		destlevelUpGage.GetComponent<BaseProgress>().setProgressPercent(progressPercent);
	}




	/// <summary>
	/// True once the simulated level reaches the player's level.
	/// </summary>
	bool Level_max_is()
	{
		int maxLevel = GetMaxItemLevel();
		if(Levelup_level >= maxLevel)
		{
			return true;
		}


		return false;
	}
	int Exp_max_get(int _level)
	{
		return GetNextExp(_level);
	}
	/// <summary>
	/// Returns -1 at once if the item is already at the cap, else 0. Otherwise it feeds _value
	/// through Exp_add_one, carrying each overflow into the next level, at most 100 times. It stops
	/// at the cap or when nothing is left over (sCheck &lt;= 0).
	/// </summary>
	public int Exp_add(int _level, int _exp, int _value)
	{

		Levelup_level = _level;
		Levelup_exp = _exp;


		if(Level_max_is() == true)
			return -1;


		int sCheck = _value;
		int i=0;

		while(i++ < 100)
		{

			sCheck = Exp_add_one(sCheck);
			//레벨 확인.
			if(Level_max_is() == true)
				break ;
			if(sCheck <= 0)
				break;

		}

		return 0;


	}
	/// <summary>
	/// Adds _value and returns the experience minus the current requirement. A non-negative result
	/// raises the level, resets experience to 0 and is returned as the carry for the next call. At
	/// the cap, experience is clamped to the requirement instead. A negative result keeps the sum.
	/// </summary>
	public int Exp_add_one(int _value)
	{
		int sCurMax = Exp_max_get(Levelup_level);
		Levelup_exp += _value;


		int sCheck = Levelup_exp - sCurMax;
		if(sCheck >= 0 )
		{
			//최대 레벨 확인.
			if(Level_max_is() == true)
			{
				//최대 레벨이면. 리턴.
				Levelup_exp = sCurMax;
				return (sCheck);
			}



			Levelup_level ++;
			Levelup_exp = 0;


			return (sCheck);
		}
		else
		{
			return (sCheck);
		}
	}

	/// <summary>
	/// Advances targetLevel and sets currentLevel one below it, or pins both to the cap. It then
	/// loads targetExp from column 4 of the row for targetLevel.
	/// </summary>
	public void nextLevel()
	{
		targetLevel++;
		int maxLevel = GetMaxItemLevel();
		if(targetLevel > maxLevel)
		{
			targetLevel = currentLevel = maxLevel;
		}
		else
		{
			currentLevel = targetLevel-1;
		}

		List<string> strLevelUpData = GameData.instance.getDataDoubleDicLine(DoubleDicSequenceType.EquipItemLevelUpExpSequence_dic,
			originItem.LevelUpTable.ToString(), targetLevel.ToString());
		targetExp = int.Parse(strLevelUpData[4]);
	}

	/// <summary>
	/// While experience covers targetExp, it is subtracted and nextLevel is called, stopping at the
	/// cap. The gauge shows the remainder over targetExp.
	/// </summary>
	public void addLevelUpExp(int levelUpExp)
	{
		currentExp += levelUpExp;

		while(currentExp >= targetExp)
		{
			currentExp = currentExp - targetExp;
			nextLevel();

			int maxLevel = GetMaxItemLevel();
			if(currentLevel == maxLevel)
			{
				break;
			}
		}

		Debug.Log("currentLevel:" + currentLevel + " currentExp:" + currentExp +" targetLevel:" + targetLevel+ " targetExp:" + targetExp);
		float progressPercent = 0;
		if(currentExp > 0)	progressPercent = (float)currentExp / (float)targetExp;

		if(progressPercent > 1.0f) progressPercent = 1.0f;
		destlevelUpGage.GetComponent<BaseProgress>().setProgressPercent(progressPercent);


	}


	/// <summary>
	/// The reverse: while experience is negative, prevLevel steps down and that level's requirement
	/// is added back, stopping at level 1.
	/// </summary>
	public void removeLevelUpExp(int levelUpExp)
	{
		currentExp -= levelUpExp;

		while(currentExp < 0)
		{
			prevLevel();

			currentExp = targetExp + currentExp;

			if(currentLevel == 1)
			{
				break;
			}
		}
		Debug.Log("currentExp: " + currentExp + " targetExp: " + targetExp);
		float progressPercent = 0;
		if(currentExp > 0)	progressPercent = (float)currentExp / (float)targetExp;

		if(progressPercent > 1.0f) progressPercent = 1.0f;
		destlevelUpGage.GetComponent<BaseProgress>().setProgressPercent(progressPercent);



	}

	/// <summary>
	/// targetLevel becomes the current level and currentLevel one lower, floored at 1. targetExp is
	/// then reloaded and the preview button and label redrawn.
	/// </summary>
	public void prevLevel()
	{

		targetLevel = currentLevel;
		int maxLevel = GetMaxItemLevel();
		if(targetLevel > maxLevel)
		{
			targetLevel = currentLevel = maxLevel;
		}
		else
		{
			currentLevel = targetLevel-1;
		}

		if(currentLevel < 1)
		{
			currentLevel = 1;
		}

		List<string> strLevelUpData = GameData.instance.getDataDoubleDicLine(DoubleDicSequenceType.EquipItemLevelUpExpSequence_dic,
			originItem.LevelUpTable.ToString(), targetLevel.ToString());
		targetExp = int.Parse(strLevelUpData[4]);

		if(destItemSlotObj.transform.childCount > 0)
		{
			GameObject destSlot = destItemSlotObj.transform.GetChild(0).gameObject;
			HeroManagerItemBtn destBtn = destSlot.GetComponent<HeroManagerItemBtn>();
			destBtn.printLevel(currentLevel);
			destBtn.printGrade(originItem.Grade);

			destLevelLabel.text = "" + currentLevel;
		}
	}


	/// <summary>
	/// Refused when the item is already at the player's level. Otherwise it commits the preview:
	/// Exp is set before initItemEquip rebuilds the item at currentLevel, and the item is then sent
	/// to the server.
	/// </summary>
	public void pressedItemLevelUpBtn()
	{

		if(CGame.Instance.TimeDelay_is(0.3f)) return;
		if(kHeroManager.bItemLeveling) return;

		print("pressedItemLevelUpBtn " + originItem.Level + " > " + currentLevel);

        int maxLevel = GetMaxItemLevel();


		if(originItem.Level >= maxLevel)
		{
			CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2015), null);
			return;
		}

		kHeroManager.bItemLeveling = true;

		originItem.Exp = currentExp;

		originItem.initItemEquip(originItem.ItemIdx, currentLevel, originItem.EnchantNum, originItem.EquipHeroIdx);

		GameData.instance.PlayerData.equipItemInfoToServer(originItem);

		ItemInfoWindow infoWindow =  itemInfoWindowObj.GetComponent<ItemInfoWindow>();
		// Both exception lists are consumed, since materials can be consumables or equipment. The
		// material buttons are destroyed after that.
		infoWindow.useConsumableExceptionItem();
		infoWindow.useEquipExceptionItem();
		equipWindow.refrashGrid();

		for(int i=0; i < materialItemGridObj.transform.childCount; i++)
		{
			Transform itemSlot = materialItemGridObj.transform.GetChild(i);

			if(itemSlot.transform.childCount > 0)
			{
				GameObject btnObj = itemSlot.transform.GetChild(0).gameObject;

				Destroy(btnObj);
			}
		}

		// The callback rebuilds the window from the updated item and only then clears
		// bItemLeveling.
		successEff.Show( () =>
		{initItemLevelUpWindow(originUseIdx);
			kHeroManager.bItemLeveling = false;
		}
	);

	}

	public void pressedClose()
	{
		itemInfoWindowObj.GetComponent<ItemInfoWindow>().pressedCloseBtn();
	}

}
