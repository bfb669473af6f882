/*
 * Builds the fallen-hero screen for the current weekday. Start loads game data if needed, takes
 * the current battle mode as a FallenHeroManager and runs initFallenHero. That method picks the
 * mission for the local weekday and follows table rows from mission to battle monster to monster
 * to hero to fill the boss name, level, stars, description and image. The start button checks the
 * deck and battle tickets before handing off to the manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FallenHero : MonoBehaviour {

	public TopBar topbar;
	public BasePopup popupNode;
	public BaseProgress bossHpGage;
	public Text bossNameLabel;
	public Text bossLevelLabel;
	public GameObject bossStarGrid;
	public GameObject bossStar_prefab;
	public Text bossDescLabel;
	public GameObject rewardGrid;
	public GameObject rewardBtn_prefab;
	public GameObject bossImageNode;


	FallenHeroManager missionManager;

	/// <summary>
	/// Never changed in this class; FallenHeroManager.startMission takes the monster from its
	/// mission row rather than from this argument.
	/// </summary>
	int selectIdx = 0;

	void Start () {
		if (!GlobalSingleton<GameData>.instance.IsGameDataInit) {
			GlobalSingleton<GameData>.instance.initGameData ();
		}

		this.popupNode.GetComponent<BasePopup> ().closePopup ();

		this.missionManager = GlobalSingleton<BattleModeManager>.instance.currentBattleMode () as FallenHeroManager;

		this.topbar.initTopBar (13);
		this.topbar.changeStack ((int)FallenHeroBackStack.Lobby);

		initFallenHero ();


	}



	private void initFallenHero(){
		// Uses local time, Monday = 1 through Sunday = 7; on a Wednesday the mission key is 3.
		DateTime now = DateTime.Now;
		string nowDay = now.DayOfWeek.ToString ();
		if (now.DayOfWeek.ToString () == "Monday") {
			missionManager.initMission (1);
		} else if (now.DayOfWeek.ToString () == "Tuesday") {
			missionManager.initMission (2);
		} else if (now.DayOfWeek.ToString () == "Wednesday") {
			missionManager.initMission (3);
		} else if (now.DayOfWeek.ToString () == "Thursday") {
			missionManager.initMission (4);
		} else if (now.DayOfWeek.ToString () == "Friday") {
			missionManager.initMission (5);
		} else if (now.DayOfWeek.ToString () == "Saturday") {
			missionManager.initMission (6);
		} else if (now.DayOfWeek.ToString () == "Sunday") {
			missionManager.initMission (7);
		}

		// Column 5 is the boss's battle-monster key (its first enemy is the boss) and column 4 the
		// reward key; the monster row in turn gives the hero key.
		List<string> fallenHeroList = GlobalSingleton<GameData>.instance.getDataDicLine (DicSequenceType.FallenHeroListSequence_dic, missionManager.MissionIdx.ToString());


		int monsterIdx = Int32.Parse(GlobalSingleton<GameData>.instance.getDataDicLine (DicSequenceType.BattleMonsterListSequence_dic, fallenHeroList[5])[1]);
		// Monster row columns read below: 2 hero key, 4 star count, 5 level.
		List<string> monsterList = GlobalSingleton<GameData>.instance.getDataDicLine (DicSequenceType.MonsterListSequence_dic, monsterIdx.ToString());

		int heroIdx = Int32.Parse(monsterList [2]);
		// Hero row columns: 1 name, 2 description, 3 image name.
		List<string> heroList = GlobalSingleton<GameData>.instance.getDataDicLine (DicSequenceType.HeroInfoSequence_dic, heroIdx.ToString());
			
		bossNameLabel.text =  heroList [1];
		bossLevelLabel.text = "Lv. " + monsterList [5];
		int star = Int32.Parse(monsterList [4]);
		// printStar only adds stars; it removes none already in the grid.
		printStar (star);

		bossDescLabel.text = heroList [2];
		battleRewardGridSetting (Int32.Parse(fallenHeroList[4]));

		initBossImage (heroList [3]);
	}

	public void initBossImage(string imgName){
		// The old image is detached before the deferred Destroy so it no longer counts as a child
		// of bossImageNode when the new image is added.
		if (bossImageNode.transform.childCount > 0) {
			GameObject currentNode = bossImageNode.transform.GetChild (0).gameObject;
			UnityHelper.setParent (currentNode.transform, null, true);
			Destroy (currentNode);
		}

		CGame.Instance.HeroImage_set (imgName, bossImageNode);
	}

	public void printStar(int iStar){
		for(int i=0; i<iStar; i++){
			GameObject starObj =	UnityEngine.Object.Instantiate(bossStar_prefab);
			UnityHelper.setParent (starObj.transform, bossStarGrid.transform, true);
			// Scale is reset to 1 after parenting so every star shows at unit scale under the
			// grid.
			starObj.transform.localScale = new Vector3 (1f, 1f, 1f);
		}
	}


	public void pressedBackBtn(){
		int backActionType = this.topbar.popBackAction ();

		UnityEngine.Debug.Log ("backActionType : " + backActionType);

		// 0 leaves for the lobby scene; 1 only resets the stack to FallenHero; other values do
		// nothing.
		switch(backActionType){
		case 0:
			LoadingGirl.instance.changeScene ("scLobby");
			break;
		case 1:
			this.topbar.CurStack = (int)FallenHeroBackStack.FallenHero;
			break;
		}
	}

	public void battleRewardGridSetting(int rewardIdx){
		foreach (Transform child in rewardGrid.transform) {
			// DestroyImmediate removes children at once, so resizeRewardGrid sees the emptied
			// count.
			UnityEngine.Object.DestroyImmediate (child.gameObject);
		}
		resizeRewardGrid ();
	}

	public void resizeRewardGrid(){
		int totalCount = rewardGrid.transform.childCount;
		Vector2 cellSize = rewardGrid.GetComponent<GridLayoutGroup> ().cellSize;
		Vector2 spaceSize = rewardGrid.GetComponent<GridLayoutGroup> ().spacing;

		// Width is n cells plus n − 1 gaps: 3 cells of 100 with spacing 10 give 320; with no
		// children it is −spacing.x. Height stays one cell.
		float width  = cellSize.x*totalCount + spaceSize.x*(totalCount-1);

		Vector2 resizeVector = cellSize;
		resizeVector.x = width;
		rewardGrid.GetComponent<RectTransform> ().sizeDelta = resizeVector;
	}

	public void pressedRewardBtn(string itemIdx){
		popupNode.showPopup(2);
		WorldMapItemDetailPopup detailPopup = popupNode.getActivePopup ().GetComponent<WorldMapItemDetailPopup> ();
		// Item row columns: 7 icon, 1 name, 9 ability code, 2 description.
		List <string> itemDicList = GlobalSingleton<GameData>.instance.getDataDicLine (DicSequenceType.ItemListSequence_dic, itemIdx);
		ImageHelper.setIconImage (detailPopup.itemImage, itemDicList [7]);
		detailPopup.itemNameLabel.text = itemDicList [1];
		detailPopup.itemAbilityLabel.text = GlobalSingleton<Common>.instance.itemBasicAbilityToString (int.Parse(itemDicList [9]));
		detailPopup.itemDescLabel.text = itemDicList [2];

		SoundManager.instance.PlaySound ("eff_ui_botton_com");
	}

	public void pressedStartBtn(){
		// Plays before either check, so it sounds even when the start is refused.
		SoundManager.instance.PlaySound ("eff_battle_readystart");

		if (GlobalSingleton<GameData>.instance.PlayerData.isEmptyDeck ()) {
			
			CGame.Instance.Window_ok (CGameTable.Instance.Get_text(2005));
			return;
		}

		int needTicketCount = this.missionManager.getNeedBattleTicket ();

		// Equal counts pass: needing 1 ticket with 1 held starts the mission.
		if (needTicketCount > GlobalSingleton<GameData>.instance.PlayerData.BattleTicket) {
			CGame.Instance.Window_ok (CGameTable.Instance.Get_text(2006));
		} else {
			// The loading overlay is shown before startMission changes to the battle scene.
			LoadingGirl.instance.gameObject.SetActive (true);
			this.missionManager.startMission (this.selectIdx);
		}
	}
}
