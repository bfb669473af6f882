/*
 * Previews and applies a hero level-up paid for with material items placed in a grid of
 * placeholder slots. initHeroLevelUpWindow loads the hero from PlayerData and draws a current
 * (left) and preview (right) hero button. addMaterialItem and removeMaterialItem change totalExp
 * and call LevelUpExp. LevelUpExp replays the whole total from the hero's stored level and exp
 * through Exp_add and Exp_add_one, which write into Levelup_level and Levelup_exp, and then
 * updates the preview and gauge. pressedHeroLevelUpBtn writes the previewed level and exp to the
 * hero, sends it to the server, consumes the materials through ItemInfoWindow and rebuilds the
 * window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroLevelUpWindow : MonoBehaviour
{
	public HeroManager kHeroManager;
	public GameObject itemInfoWindowObj;

	public GameObject heroBtn_prefab;
	public GameObject itemBtn_prefab;

	public GameObject originHeroSlotObj;
	public GameObject destHeroSlotObj;

	public Text originLevelLabel;
	public Text destLevelLabel;

	public GameObject materialItemGridObj;

	public GameObject originLevelGage;
	public GameObject levelUpGage;

	public HeroViewWindow viewWindow;
	public UIEff levelUpEff;

	/// <summary>
	/// Previewed level and exp; pressedHeroLevelUpBtn commits these values to the hero.
	/// </summary>
	int currentLevel;
	int targetLevel;

	int star;

	int currentExp;
	int targetExp;

	/// <summary>
	/// Sum of HeroExp over the materials currently in the grid.
	/// </summary>
	int totalExp;
	
	Hero originHero;
	string originHeroIdx;

	/// <summary>
	/// Working state for Exp_add and Exp_add_one; it is valid only right after Exp_add returns.
	/// </summary>
	int Levelup_level;
	int Levelup_exp;
	public void clearWindow()
	{
		// 좌측
		if (originHeroSlotObj.transform.childCount > 0)
		{
			// Destroy is deferred, so these children still count in childCount until the end of
			// the frame.
			Destroy(originHeroSlotObj.transform.GetChild(0).gameObject);
		}
		
		// 우측
		if (destHeroSlotObj.transform.childCount > 0)
		{
			Destroy(destHeroSlotObj.transform.GetChild(0).gameObject);
		}
		
		// 재료 아이템 정리
		for (int i = 0; i < materialItemGridObj.transform.childCount; i++)
		{
			var placeHolder = materialItemGridObj.transform.GetChild(i);

			if (placeHolder.transform.childCount > 0)
			{
				Destroy(placeHolder.transform.GetChild(0).gameObject);
			}
		}
	}

	public void initHeroLevelUpWindow(string heroIdx)
	{
		UnityHelper.setActive(levelUpEff, false);

		clearWindow();

		Hero hero = GlobalSingleton<GameData>.instance.PlayerData.getHero(heroIdx);
		originHero = hero;

		originHeroIdx = heroIdx;
		star = hero.Star;
		// The preview starts equal to the hero's real level and exp, with no materials counted.
		targetLevel = currentLevel = hero.Level;
		currentExp = hero.Exp;
		totalExp = 0;
		
		// UI 표시
		// 좌측
		var heroObj_copy = Instantiate(heroBtn_prefab);
		UnityHelper.setParent(heroObj_copy.transform, originHeroSlotObj.transform);
		heroObj_copy.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		var heroBtn = heroObj_copy.GetComponent<HeroManagerHeroBtn>();
		heroBtn.printHeroImage(originHero.IconImage);
		heroBtn.printStar(originHero.Star);
		heroBtn.printLevel(originHero.Level);

		originLevelLabel.text = string.Empty + currentLevel;
		
		// GetNextExp never returns 0, so this division cannot be by zero.
		var originRate = (float)currentExp / (float)GetNextExp(currentLevel);

		originLevelGage.GetComponent<BaseProgress>().setProgressPercent(originRate);
		
		// 우측
		var heroObj_copy_2 = Instantiate(heroBtn_prefab);
		UnityHelper.setParent(heroObj_copy_2.transform, destHeroSlotObj.transform);
		heroObj_copy_2.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		var heroBtn_2 = heroObj_copy_2.GetComponent<HeroManagerHeroBtn>();
		heroBtn_2.printHeroImage(originHero.IconImage);
		heroBtn_2.printStar(originHero.Star);
		heroBtn_2.printLevel(currentLevel);

		printDestLevel(currentLevel);

		levelUpGage.GetComponent<BaseProgress>().setProgressPercent(originRate);
	}

	private int GetNextExp(int _level)
	{
		// Exp needed to finish _level is stored on the row for _level + 1 of the hero-type table
		// (column 3). It is scaled by the grade rate in column 4 of the star's ChrGradeSequence
		// row and truncated to int. For example, 100 × 1.5 gives 150.
		int _nT_level = _level + 1;
		List<string> data = GlobalSingleton<GameData>.instance.getDataDoubleDicLine(DoubleDicSequenceType.HeroDataSequence_dic, originHero.HeroDataType.ToString(), _nT_level.ToString());
		
		float rate = float.Parse(GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.ChrGradeSequence_dic, star.ToString())[4], System.Globalization.CultureInfo.InvariantCulture);
		int needExp = (int)(int.Parse(data[3]) * rate);
		// A result that truncates to 0, such as 100 × 0.004 = 0.4, is raised to 1 so the gauge
		// division stays valid.
		if (needExp == 0)
		{
			needExp = 1;
		}

		return needExp;
	}

	public void addMaterialItem(long useIdx)
	{
		// 보유 아이템데이터에서 플레이어가 보유한 정보를 가져옴
		ConsumableItem item = GlobalSingleton<GameData>.instance.PlayerData.getItem_consumable(useIdx);
		// 경험치 재료 합산
		totalExp += item.HeroExp;
		// 경험치 레벨업 스크립트
		print("totalExp " + totalExp + " " + item.HeroExp);
		// The preview is recomputed from the whole running total, not just from this item.
		LevelUpExp(totalExp);
		
		// UI 표시
		var itemBtnObj = Instantiate(itemBtn_prefab);
		// This takes the first empty placeholder in grid order.
		UnityHelper.setParent(itemBtnObj.transform, getEmptyMaterialSlotTransform());
		itemBtnObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		var itemBtn = itemBtnObj.GetComponent<HeroManagerItemBtn>();
		itemBtn.UseIdx = useIdx;
		itemBtn.itemIdx = item.ItemIdx;
		itemBtn.printImage(item.IconImage);
		itemBtn.printLevel(item.Level);
		itemBtn.printCount(0);
		itemBtn.printEnchantNum(item.EnchantNum);
		itemBtn.printGrade(0);
				
		// The lambda captures this button object, so pressing it removes exactly this material.
		itemBtnObj.GetComponent<Button>().onClick.AddListener(
			() =>
		{
			pressedMaterialItemBtn(itemBtnObj);
		});
	}

	public bool isEmptyMaterialSlot()
	{
		for (int i = 0; i < materialItemGridObj.transform.childCount; i++)
		{
			var placeHolder = materialItemGridObj.transform.GetChild(i);
			if (placeHolder.transform.childCount == 0)
			{
				return true;
			}
		}
		return false;
	}

	public Transform getEmptyMaterialSlotTransform()
	{
		for (int i = 0; i < materialItemGridObj.transform.childCount; i++)
		{
			var placeHolder = materialItemGridObj.transform.GetChild(i);
			if (placeHolder.transform.childCount == 0)
			{
				return placeHolder;
			}
		}
		// Returns null when every placeholder is filled.
		return null;
	}

	public void removeMaterialItem(GameObject btnObj)
	{
		// 버튼 정보에서 use idx를 가져옴
		var itemBtn = btnObj.GetComponent<HeroManagerItemBtn>();
		long use_idx = itemBtn.UseIdx;
		ConsumableItem item = GlobalSingleton<GameData>.instance.PlayerData.getItem_consumable(use_idx);
		// 경험치 재료 합산
		totalExp -= item.HeroExp;
		// 경험치 레벨업 스크립트
		print("totalExp " + totalExp + " " + item.HeroExp);
		LevelUpExp(totalExp);

		// Destroy is deferred, so the placeholder stays non-empty until the end of the frame.
		Destroy(btnObj);
	}

	public void pressedMaterialItemBtn(GameObject btnObj)
	{
		if (CGame.Instance.TimeDelay_is())
		{
			return ;
		}

		var itemBtn = btnObj.GetComponent<HeroManagerItemBtn>();

		long use_idx = itemBtn.UseIdx;
		
		Debug.Log("pressed material item : " + use_idx);
		
		var itemInfoWindow = itemInfoWindowObj.GetComponent<ItemInfoWindow>();
		
		// UI에 기존에 표시되던 재료를 띄어냄
		removeMaterialItem(btnObj);

		// SelectedType picks which ItemInfoWindow list gets the use index back and is redrawn: 0
		// for equipment, and 1 to 3 for different consumable lists. Any other value only removes
		// the material and plays the sound.
		if (itemInfoWindow.SelectedType == 0)
		{
			itemInfoWindow.subEquipExceptionItem(use_idx);
			itemInfoWindow.showHaveEquipItems(false);
		}
		else if (itemInfoWindow.SelectedType == 1)
		{
			itemInfoWindow.subConsumableExceptionItem(use_idx);
			itemInfoWindow.showHaveEnchantStones();
		}
		else if (itemInfoWindow.SelectedType == 2)
		{
			itemInfoWindow.subConsumableExceptionItem(use_idx);
			itemInfoWindow.showHaveTickets();
		}
		else if (itemInfoWindow.SelectedType == 3)
		{
			itemInfoWindow.subConsumableExceptionItem(use_idx);
			itemInfoWindow.showHaveEtc();
		}

		// ui 이펙트 사운드

		SoundManager.instance.PlaySound("eff_ui_botton_com");
	}

	public void LevelUpExp(int _totalExp)
	{
		// Resets to the hero's stored values on every call, so repeated calls with the same total
		// give the same result.
		currentLevel = originHero.Level;
		currentExp = originHero.Exp;
		targetLevel = currentLevel;
		targetExp = currentExp;
		Exp_add(currentLevel, currentExp, _totalExp);

		currentLevel = Levelup_level;
		currentExp = Levelup_exp;
		if (destHeroSlotObj.transform.childCount > 0)
		{
			var childObj = destHeroSlotObj.transform.GetChild(0).gameObject;
			var btn = childObj.GetComponent<HeroManagerHeroBtn>();
			btn.printLevel(currentLevel);

			printDestLevel(currentLevel);
		}

		var _progress = (float)currentExp / (float)GetNextExp(currentLevel);
		levelUpGage.GetComponent<BaseProgress>().setProgressPercent(_progress);
	}


	bool Level_max_is()
	{
		// The level cap is Star × 10; for example, a 3-star hero caps at 30.
		int max_level = originHero.Star * 10;// max star 10
		if (Levelup_level >= max_level)
		{
			return true;
		}

		return false;
	}

	int Exp_max_get(int _level)
	{
		return GetNextExp(_level);
	}

	public int Exp_add(int _level, int _exp, int _value)
	{
		Levelup_level = _level;
		Levelup_exp = _exp;

		// Returns -1 without changing anything when the starting level is already at the cap.
		if (Level_max_is()) return -1;

		int temp_value = _value;

		int count = 0;
		// Each pass consumes at most one level's worth of exp, and the loop is capped at 100
		// passes. Example: at level 5 with 40 exp, needing 100, adding 150 gives level 6 with 0
		// exp and 90 left over. If level 6 needs 120, the next pass stores 90 exp and returns -30,
		// which stops the loop.
		while (count++ < 100)
		{
			temp_value = Exp_add_one(temp_value);

			if (Level_max_is()) break;
			if (temp_value <= 0) break;
		}

		return 0;
	}

	public int Exp_add_one(int _value)
	{
		int exp_max = Exp_max_get(Levelup_level);

		Levelup_exp += _value;

		// A non-negative remainder means the level's requirement was reached, and the remainder is
		// carried into the next pass.
		int nT_rest = Levelup_exp - exp_max;

		if (nT_rest >= 0)
		{
			// The cap is checked before incrementing: at the cap, exp is pinned to the
			// requirement. Below the cap, the level rises and exp restarts at 0.
			if (Level_max_is())
			{
				Levelup_exp = exp_max;
				return nT_rest;
			}

			Levelup_level++;
			Levelup_exp = 0;

			return nT_rest;
		}

		// A negative value means Levelup_exp keeps the full sum and the caller's loop ends.
		return nT_rest;
	}

	public void addLevelUpExp(int levelUpExp)
	{
		print("Hero addLevelUpExp : " + levelUpExp);
		
		// 경험치 추가
		currentExp += levelUpExp;
		// 다음 레벨로  넘어감?
		while (currentExp >= targetExp)
		{
			// 경험치 빼주고
			currentExp = currentExp - targetExp;
			// 다음 레벨로 넘김
			nextLevel();
			int max_level = originHero.Star * 10;// max start 10
			// Stops once the level reaches Star × 10.
			if (currentLevel == max_level) break;
		}
		
		Debug.Log("currentExp : " + currentExp + "    targetExp : " + targetExp);
		
		float rate = 0.0f;
		
		// The gauge shows 0 when exp is 0 or negative.
		if (currentExp > 0)
		{
			rate = (float)currentExp / (float)targetExp;
		}

		levelUpGage.GetComponent<BaseProgress>().setProgressPercent(rate);
	}
	
	public void removeLevelUpExp(int levelUpExp)
	{
		currentExp -= levelUpExp;
		
		// Borrows whole levels while exp is negative, adding each previous level's requirement
		// back, and stops at level 1.
		while (currentExp < 0)
		{
			prevLevel();
			currentExp = targetExp + currentExp;
			if (currentLevel == 1) break;
		}
		
		Debug.Log("currentExp : " + currentExp + "   targetExp : " + targetExp);
		
		float rate = 0.0f;
		
		if (currentExp > 0)
		{
			rate = (float)currentExp / (float)targetExp;
		}

		levelUpGage.GetComponent<BaseProgress>().setProgressPercent(rate);
	}

	public void nextLevel()
	{
		targetLevel++;
		int max_level = originHero.Star * 10;// max start 10
		// At the cap, the current and target levels are both pinned to Star × 10.
		if (targetLevel > max_level)
		{
			currentLevel = targetLevel = max_level;
		}
		else
		{
			currentLevel = targetLevel - 1;
		}

		// The requirement is read from the targetLevel row, the same row GetNextExp uses for
		// targetLevel - 1.
		List<string> data = GlobalSingleton<GameData>.instance.getDataDoubleDicLine(DoubleDicSequenceType.HeroDataSequence_dic, originHero.HeroDataType.ToString(), targetLevel.ToString());
		
		float rate = float.Parse(GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.ChrGradeSequence_dic, star.ToString())[4], System.Globalization.CultureInfo.InvariantCulture);
		
		targetExp = (int)(int.Parse(data[3]) * rate);
	}

	public void prevLevel()
	{
		targetLevel = currentLevel;
		int min_level = (int)CGameTable.Instance.Get_system_value(1004);
		if (targetLevel > min_level)
		{
			currentLevel = targetLevel = min_level;
		}
		else
		{
			currentLevel = targetLevel - 1;
		}
		// Keeps the level at 1 or higher.
		if (currentLevel < 1)
		{
			currentLevel = 1;
		}

		List<string> data = GlobalSingleton<GameData>.instance.getDataDoubleDicLine(DoubleDicSequenceType.HeroDataSequence_dic, originHero.HeroDataType.ToString(), targetLevel.ToString());
		
		float rate = float.Parse(GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.ChrGradeSequence_dic, star.ToString())[4], System.Globalization.CultureInfo.InvariantCulture);
		
		targetExp = (int)(int.Parse(data[3]) * rate);
		
		// Updates the preview hero button and label to the new level.
		if (destHeroSlotObj.transform.childCount > 0)
		{
			var childObj = destHeroSlotObj.transform.GetChild(0).gameObject;
			var btn = childObj.GetComponent<HeroManagerHeroBtn>();
			btn.printLevel(currentLevel);

			printDestLevel(currentLevel);
		}
	}
	
	public void pressedHeroLevelUpBtn()
	{
		if (CGame.Instance.TimeDelay_is())
		{
			return ;
		}

		print("pressedHeroLevelUpBtn");
		int max_level = originHero.Star * 10;// max start 10
		// At or above Star × 10, shows message 2022 and changes nothing.
		if (originHero.Level >= max_level)
		{
			CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2022), null);
			return;
		}

		int count = 0;
		for (int i = 0; i < materialItemGridObj.transform.childCount; i++)
		{
			var placeHolder = materialItemGridObj.transform.GetChild(i);
			count += placeHolder.transform.childCount;
		}

		// With no material in any placeholder, shows message 2025 and changes nothing.
		if (count == 0)
		{
			CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2025), null);
			return;
		}
		// Held true until the level-up effect's completion callback clears it.
		kHeroManager.bHeroLeveling = true;
		// 레벨업, 정보 갱신
		originHero.Exp = currentExp;
		originHero.Level = currentLevel;
		// Skill slots 0 and 1 are set to the new hero level.
		originHero.setEquipSkillLevel(0, currentLevel);
		originHero.setEquipSkillLevel(1, currentLevel);

		// 제네릭 정보는 db에 저장되는 정보이므로 별도로 저장
		GlobalSingleton<GameData>.instance.PlayerData.heroInfoToServer(originHero);

		var itemInfoWindow = itemInfoWindowObj.GetComponent<ItemInfoWindow>();
		// The exception lists are consumed before being reset.
		itemInfoWindow.useConsumableExceptionItem();
		itemInfoWindow.useEquipExceptionItem();
		itemInfoWindow.resetConsumableExceptionDic();

		for (int i = 0; i < materialItemGridObj.transform.childCount; i++)
		{
			var placeHolder = materialItemGridObj.transform.GetChild(i);

			if (placeHolder.transform.childCount > 0)
			{
				var childObj = placeHolder.GetChild(0).gameObject;
				Destroy(childObj);
			}
		}
		
		// 창 새로 그리기
		initHeroLevelUpWindow(originHeroIdx);
		levelUpEff.Show(()=>{
			kHeroManager.bHeroLeveling = false;
		});
		// ui 이펙트 사운드
		SoundManager.instance.PlaySound("eff_ui_botton_com");
	}

	public void printDestLevel(int level)
	{
		destLevelLabel.text = string.Empty + level;
	}
}
