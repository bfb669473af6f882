/*
 * Fills a SmartGrid with the player's heroes in the order chosen by a dropdown, and keeps track of
 * one selected hero. refresh builds the sorted list, shares it with HeroDetailWindow and binds
 * this object as the grid's data provider. The grid then calls Set for each visible cell: cells
 * within the owned list get hero slots, and cells beyond it get locked slots. Selecting a hero
 * swaps the large image and redraws the grid to move the highlight; selling goes through a yes/no
 * dialog and a deck check.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroList : MonoBehaviour, SmartGrid.IDataProvider
{
	public SmartGrid heroList;
	public Transform heroImageNode;
	public HeroManager heroManager;

	public Dropdown sortDropdown;
	SortMethod sortMethod = SortMethod.Grade;
	// heroList refresh를 했을 때 다시 그려지는 순서대로 Hero를 저장하는 리스트.
	List<Hero> list;
	string selectedHeroIdx;

	public Text m_btn_text_hero_view;	// 영웅관리버튼_영웅 보기
	public Text m_btn_text_hero_sell;	// 영웅관리버튼_영웅 팔기

	#region SmartList IDataProvider
	int SmartGrid.IDataProvider.count 
	{
		get 
		{
			// The count comes from OnlyHeroIdxList, not from the owned list, so any extra cells
			// past list.Count are drawn as locked.
			return GlobalSingleton<GameData>.instance.OnlyHeroIdxList.Count;
		}
	}

	void SmartGrid.IDataProvider.Set(int idx, GameObject obj)
	{
		HeroListSlot heroListSlot = obj.GetComponent<HeroListSlot>();
		if (idx < list.Count) {
			obj.name = "HeroListSlot_" + list[idx].HeroIdx;
			heroListSlot.initSlot(list[idx].HeroIdx);
			// Each cell's callback passes its hero index back to selectHero.
			heroListSlot.callback = (string heroIdx) => {
				selectHero(heroIdx);
			};
			heroListSlot.setSelected(selectedHeroIdx == list[idx].HeroIdx);
		}
		else {
			obj.name = "HeroListSlot_locked";
			heroListSlot.setLocked();
		}
	}
	#endregion

	private void Awake()
	{
		m_btn_text_hero_view.text = CGameTable.Instance.Get_text(2065);
		m_btn_text_hero_sell.text = CGameTable.Instance.Get_text(2066);

		heroImageNode.GetComponent<Button>().onClick.AddListener(pressedSelected);
		// The dropdown index is cast straight to SortMethod, so option order must match the enum
		// order: Grade, Level, Name, Attr.
		sortDropdown.onValueChanged.AddListener(onSortChanged);
		sortDropdown.captionText.text = "grade";
		sortDropdown.options[0].text = "grade";
		sortDropdown.options[1].text = "level";
		sortDropdown.options[2].text = "name";
		sortDropdown.options[3].text = "attribute";
	}

	private void selectHero(string heroIdx)
	{
		selectedHeroIdx = heroIdx;
		changeHeroImage(heroIdx);
		// A full grid refresh is needed so every cell re-evaluates setSelected.
		heroList.Refresh();
	}

	public void pressed_HeroSell()
	{
		CGame.Instance.Window_yesno("Notice",
			CGameTable.Instance.Get_text(2125) ,
			(string rt)=>{
			// Only the "yes" answer removes the hero.
			if("yes" == rt)
			{
				Hero_remove();
			}
		});
	}

	private void Hero_remove()
	{
		Hero hero = GlobalSingleton<GameData>.instance.PlayerData.getHero(selectedHeroIdx);
		if(null == hero) {
			return;
		}

		// Heroes in a deck cannot be removed; message 2026 is shown instead.
		if(GlobalSingleton<GameData>.instance.PlayerData.isHeroInDeck(selectedHeroIdx))
		{
			CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2026), null);
			return;
		}

		GlobalSingleton<GameData>.instance.PlayerData.HeroRemoveToServer(hero);
		// Clearing the selection makes refresh auto-select the first remaining hero.
		selectedHeroIdx = null;
		refresh();
		heroList.Refresh();
	}

	public void refresh()
	{
		list = GlobalSingleton<GameData>.instance.PlayerData.getHaveHeroes();

		switch (sortMethod) {
			case SortMethod.Grade: list.Sort(sortByGrade); break;
			case SortMethod.Level: list.Sort(sortByLevel); break;
			case SortMethod.Name: list.Sort(sortByName); break;
			case SortMethod.Attr: list.Sort(sortByAttr); break;
		}
		heroManager.heroDetailObj.GetComponent<HeroDetailWindow>().HeroIdxList = list;

		// Auto-selects the first hero only when nothing is selected, so the selection survives
		// re-sorting.
		if (selectedHeroIdx == null && list.Count > 0) {
			selectHero(list[0].HeroIdx);
		}
		heroList.SetData(this);
		// Scrolls back to the top after every rebind.
		heroList.setPos(0);
	}

	private int sortByName(Hero x, Hero y)
	{
		int result = x.HeroName.CompareTo(y.HeroName);
		if (result != 0)
		{
			return result;
		}
		
		// Swapping x and y gives descending order for stars and level.
		result = y.Star.CompareTo(x.Star); // 내림차순
		if (result != 0)
		{
			return result;
		}
		
		return y.Level.CompareTo(x.Level); // 내림차순
	}
	
	private int sortByLevel(Hero x, Hero y)
	{
		int result = y.Level.CompareTo(x.Level); // 내림차순
		if (result != 0)
		{
			return result;
		}
		
		result = y.Star.CompareTo(x.Star); // 내림차순
		if (result != 0)
		{
			return result;
		}
		
		// HeroIdx is compared as a string, so in descending order "9" comes before "10".
		return y.HeroIdx.CompareTo(x.HeroIdx); // 내림차순
	}
	
	private int sortByGrade(Hero x, Hero y)
	{
		int result = y.Star.CompareTo(x.Star); // 내림차순
		if (result != 0)
		{
			return result;
		}
		
		result = y.Level.CompareTo(x.Level); // 내림차순
		if (result != 0)
		{
			return result;
		}
		
		return y.HeroIdx.CompareTo(x.HeroIdx); // 내림차순
	}
	
	private int sortByAttr(Hero x, Hero y)
	{
		// Name and Attr sort ascending, and ties fall back to stars, then level, both descending.
		int result = x.Attr.CompareTo(y.Attr);
		if (result != 0)
		{
			return result;
		}
		
		result = y.Star.CompareTo(x.Star); // 내림차순
		if (result != 0)
		{
			return result;
		}
		
		return y.Level.CompareTo(x.Level); // 내림차순
	}

	public void changeHeroImage(string heroIdx)
	{
		if (heroImageNode.transform.childCount > 0)
		{
			var child = heroImageNode.transform.GetChild(0).gameObject;
			// Detaching first removes the old image from the node at once, because Destroy only
			// takes effect at the end of the frame.
			UnityHelper.setParent(child.transform, null);
			Destroy(child);
		}
		
		List<string> data = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, heroIdx);
		// Column 3 of the hero info row is the image index passed to HeroImage_set.
		string imgIdx = data[3];

		CGame.Instance.HeroImage_set(imgIdx, heroImageNode.gameObject);
	}

	public void pressedSelected()
	{
		heroManager.pressedHeroSlotBtn(selectedHeroIdx);
	}

	private void onSortChanged(int option)
	{
		sortMethod = (SortMethod)option;
		refresh();
	}

	public enum SortMethod {
		Grade,
		Level,
		Name,
		Attr,
	}
}
