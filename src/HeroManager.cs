/*
 * Drives the hero screen: it switches between the hero list and one hero's detail view, and tracks
 * depth with the top bar's stack (1 for the list, 2 for detail, 3 as handled in pressedBackBtn).
 * Start sets up game data and the top bar, then shows the list. Each press handler returns early
 * when CGame.Instance.TimeDelay_is(0.3f) is true. The back handler also does nothing while an
 * enchant or level-up flag is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class HeroManager : MonoBehaviour {
	public TopBar 		 topbar;
	public BasePopup	 popupWindow;
	public HeroList  	 heroList;
	public GameObject	 heroDetailObj;
	public GameObject	 deckWindowObj;
    public Panel_hero_view kPanel_hero_view;
    public Panel_hero_view2 kPanel_hero_view2;

    /// <summary>
    /// While any of these three flags is true, pressedBackBtn returns early, so the screen stays
    /// where it is during an enchant or level-up.
    /// </summary>
    public bool			 bEnchanting = false;
	public bool			 bHeroLeveling = false;
	public bool			 bItemLeveling = false;


	int 				 selectHeroIdx;
	public int SelectHeroIdx
	{
		get { return selectHeroIdx; }
		set { selectHeroIdx = value; }
	}
	
	// Use this for initialization
	void Start () {
		// Game data is loaded only once; later visits to this screen reuse it.
		if (!GlobalSingleton<GameData>.instance.IsGameDataInit) {
			GlobalSingleton<GameData>.instance.initGameData();
		}
		topbar.initTopBar(1);
		popupWindow.closePopup();
        kPanel_hero_view.gameObject.SetActive(false);
        kPanel_hero_view2.gameObject.SetActive(false);
        topbar.changeStack (1);
		resetListHeroNode ();

		List<ConsumableItem> items = GlobalSingleton<GameData>.instance.PlayerData.getItem_ConsumableItems();
		// Sorts the returned consumable list in place by ItemIdx; nothing else in this method
		// reads it afterwards.
		items.Sort(delegate (ConsumableItem x, ConsumableItem y) {
			return x.ItemIdx.CompareTo(y.ItemIdx);
		});
	}

	// Update is called once per frame
	void Update () {
	}

	public void resetListHeroNode () {
		topbar.changeStack (1);
		setTopbarTitle (GlobalSingleton<Common>.instance.topbarTitleToString (1));
		UnityHelper.setActive (heroList, true);
		heroList.refresh();
		heroDetailObj.SetActive (false);
	}

	public void resetDetailHeroNode () {

	}

	public void setTopbarTitle (string title) {
		topbar.titleLabel.text = title;
	}

	public void pressedHeroSlotBtn (string heroIdx)
	{
		if (CGame.Instance.TimeDelay_is (0.3f)) {
			return;
		}
		Debug.Log ("pressed heroSlot button...");
		UnityHelper.setActive (heroList, false);
		heroDetailObj.SetActive (true);
		HeroDetailWindow heroDetailWindow = heroDetailObj.GetComponent<HeroDetailWindow> ();
		if (GlobalSingleton<GameData>.instance.PlayerData.isHaveHero (heroIdx)) {
			heroDetailWindow.showHeroDetail (true, heroIdx);
		} else {
			heroDetailWindow.showHeroDetail (false, heroIdx);
		}
		heroDetailWindow.kEquipInfoWindow.initEquipInfoWindow (5);
		setTopbarTitle (GlobalSingleton<Common>.instance.topbarTitleToString (2));
		topbar.changeStack (2);
		SoundManager.instance.PlaySound ("eff_ui_botton_com");
	}
		
	public void pressedDeckBtn () {
		if (CGame.Instance.TimeDelay_is (0.3f)) {
			return;
		}
		SoundManager.instance.PlaySound ("eff_ui_botton_com");
		deckWindowObj.SetActive (true);
		deckWindowObj.GetComponent<DeckWindow> ().resetDeckWindow ();
	}


	// back btn pressed
	public void pressedBackBtn() {
		if (CGame.Instance.TimeDelay_is (0.3f)) {
			return;
		}
		if (bEnchanting) {
			return;
		}
		if (bHeroLeveling) {
			return;
		}
		if (bItemLeveling) {
			return;
		}

		// popBackAction yields the stack level being left: 1 changes to the lobby scene, 2 goes
		// back to the list, and 3 redraws the current hero's detail as owned; any other value only
		// plays the sound.
		int stack = topbar.popBackAction ();
		switch (stack) {
		case 1:
			LoadingGirl.instance.changeScene ("scLobby");
			break;
		case 2:
			topbar.CurStack = 1;
			resetListHeroNode ();
			break;
		case 3:
			HeroDetailWindow heroDetailWindow = heroDetailObj.GetComponent<HeroDetailWindow> ();
			heroDetailWindow.showHeroDetail (true, heroDetailWindow.HeroIdx);
			heroDetailWindow.kEquipInfoWindow.initEquipInfoWindow (0);
			break;
		}
		SoundManager.instance.PlaySound ("eff_ui_botton_com");
	}
}
