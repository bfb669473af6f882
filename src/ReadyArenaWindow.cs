/*
 * Drives the arena ready screen. initWindow takes the current battle mode as an ArenaManager.
 * pressedStarBtn checks that the deck is not empty and then has that manager start a match against
 * the opponent held in searchPlayer. battleEnemyGridSetting rebuilds the enemy row from that
 * opponent's four deck slots and sizes the grid to fit. The enemy and reward buttons fill detail
 * popups from the monster, hero and item tables.
 */
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;

public class ReadyArenaWindow : MonoBehaviour {
	public TopBar topbar;
	public BasePopup popupNode;
	public TotalArenaRankingWindow totArenaRankingWindow;
	public Text myRankingLabel;
	public Text endTimeLebel;
	public Text remainCountLabel;
	public HeroManagerHeroBtn playerIconBtn;
	public Text playerNameLabel;
	public Text playerRankingLabel;
	public Text winLabel;
	public Text defeatLabel;
	public GameObject enemyGrid;
	public GameObject rewardGrid;

	public GameObject monsterBtn_prefab;
	public GameObject rewardBtn_prefab;

	/// <summary>
	/// Opponent record read by the enemy grid and passed to startMission.
	/// </summary>
	private NetPvpSearchPlayer searchPlayer;
	/// <summary>
	/// Set only in initWindow, so that must run before pressedStarBtn.
	/// </summary>
	ArenaManager missionManager;




	public void initWindow(){
		this.missionManager = GlobalSingleton<BattleModeManager>.instance.currentBattleMode () as ArenaManager;

	}

	public void pressedStarBtn(){
		// An empty deck shows message 2005 and returns before the loading overlay is shown.
		if (GlobalSingleton<GameData>.instance.PlayerData.isEmptyDeck ()) {
			CGame.Instance.Window_ok (CGameTable.Instance.Get_text(2005));
			return;
		}


		LoadingGirl.instance.gameObject.SetActive (true);

		missionManager.startMission (this.searchPlayer);

		// The start sound plays only after startMission returns, and only when the deck check
		// passed.
		SoundManager.instance.PlaySound ("eff_battle_readystart");
	}

	public void battleEnemyGridSetting(){
		UnityEngine.Debug.Log ("==remove totoal : " + enemyGrid.transform.childCount);

		// Each old child is detached before the deferred Destroy, so childCount drops while this
		// loop runs; walking backwards visits every old child once.
		for(int i=enemyGrid.transform.childCount-1; i>=0; i--){
			GameObject targetObj = enemyGrid.transform.GetChild (i).gameObject;
			targetObj.transform.SetParent (null, false);
			Object.Destroy (targetObj);

			UnityEngine.Debug.Log ("--remove child : " + i);
		}


		// A slot is skipped when it is null or its heroIdx is 0 or less, so the grid holds zero to
		// four buttons packed in slot order; with slots 1 and 3 filled it holds two.
		if (searchPlayer.deckSlot1_hero != null &&  searchPlayer.deckSlot1_hero.heroIdx > 0) {
			HeroManagerHeroBtn heroBtn = Object.Instantiate(this.monsterBtn_prefab).GetComponent<HeroManagerHeroBtn> ();
			UnityHelper.setParent (heroBtn.transform, this.enemyGrid.transform, true);
			heroBtn.transform.localScale = new Vector3 (1f, 1f, 1f);

			Hero hero = new Hero ();
			// The Hero is built only to obtain the icon image name for this index, star and level.
			hero.initHero (searchPlayer.deckSlot1_hero.heroIdx.ToString(), (int)searchPlayer.deckSlot1_hero.star, (int)searchPlayer.deckSlot1_hero.level_cur);

			heroBtn.printHeroImage (hero.IconImage);
			heroBtn.printLevel((int)searchPlayer.deckSlot1_hero.level_cur);
			heroBtn.printStar((int)searchPlayer.deckSlot1_hero.star);

			// Copied into a local declared in this block so the click handler captures this slot's
			// index.
			int heroIdx =  (int)searchPlayer.deckSlot1_hero.heroIdx;
			// The click sends the index as text to pressedMonsterBtn, which looks it up in the
			// monster table.
			heroBtn.GetComponent<Button>().onClick.AddListener(() => pressedMonsterBtn(heroIdx.ToString()));
		}

		if (searchPlayer.deckSlot2_hero != null &&  searchPlayer.deckSlot2_hero.heroIdx > 0) {
			HeroManagerHeroBtn heroBtn = Object.Instantiate (this.monsterBtn_prefab).GetComponent<HeroManagerHeroBtn> ();
			UnityHelper.setParent (heroBtn.transform, this.enemyGrid.transform, true);
			heroBtn.transform.localScale = new Vector3 (1f, 1f, 1f);

			Hero hero = new Hero ();
			hero.initHero (searchPlayer.deckSlot2_hero.heroIdx.ToString(), (int)searchPlayer.deckSlot2_hero.star, (int)searchPlayer.deckSlot2_hero.level_cur);

			heroBtn.printHeroImage (hero.IconImage);
			heroBtn.printLevel((int)searchPlayer.deckSlot2_hero.level_cur);
			heroBtn.printStar((int)searchPlayer.deckSlot2_hero.star);

			int heroIdx = (int)searchPlayer.deckSlot2_hero.heroIdx;
			heroBtn.GetComponent<Button>().onClick.AddListener(() => pressedMonsterBtn(heroIdx.ToString()));
		}

		if (searchPlayer.deckSlot3_hero != null &&  searchPlayer.deckSlot3_hero.heroIdx > 0) {
			HeroManagerHeroBtn heroBtn = Object.Instantiate (this.monsterBtn_prefab).GetComponent<HeroManagerHeroBtn> ();
			UnityHelper.setParent (heroBtn.transform, this.enemyGrid.transform, true);
			heroBtn.transform.localScale = new Vector3 (1f, 1f, 1f);

			Hero hero = new Hero ();
			hero.initHero (searchPlayer.deckSlot3_hero.heroIdx.ToString(), (int)searchPlayer.deckSlot3_hero.star, (int)searchPlayer.deckSlot3_hero.level_cur);

			heroBtn.printHeroImage (hero.IconImage);
			heroBtn.printLevel((int)searchPlayer.deckSlot3_hero.level_cur);
			heroBtn.printStar((int)searchPlayer.deckSlot3_hero.star);

			int heroIdx = (int)searchPlayer.deckSlot3_hero.heroIdx;
			heroBtn.GetComponent<Button>().onClick.AddListener(() => pressedMonsterBtn(heroIdx.ToString()));
		}

		if (searchPlayer.deckSlot4_hero != null &&  searchPlayer.deckSlot4_hero.heroIdx > 0) {
			HeroManagerHeroBtn heroBtn = Object.Instantiate (this.monsterBtn_prefab).GetComponent<HeroManagerHeroBtn> ();
			UnityHelper.setParent (heroBtn.transform, this.enemyGrid.transform, true);
			heroBtn.transform.localScale = new Vector3 (1f, 1f, 1f);

			Hero hero = new Hero ();
			hero.initHero (searchPlayer.deckSlot4_hero.heroIdx.ToString(), (int)searchPlayer.deckSlot4_hero.star, (int)searchPlayer.deckSlot4_hero.level_cur);

			heroBtn.printHeroImage (hero.IconImage);
			heroBtn.printLevel((int)searchPlayer.deckSlot4_hero.level_cur);
			heroBtn.printStar((int)searchPlayer.deckSlot4_hero.star);

			int heroIdx = (int)searchPlayer.deckSlot4_hero.heroIdx;
			heroBtn.GetComponent<Button>().onClick.AddListener(() => pressedMonsterBtn(heroIdx.ToString()));
		}

		// The old buttons were detached above, so the count taken here covers only the new ones.
		resizeEnemyGrid ();
	}

	public void resizeEnemyGrid(){
		int totalCount = enemyGrid.transform.childCount;
		UnityEngine.Debug.Log ("child count : " + totalCount);
		Vector2 cellSize = enemyGrid.GetComponent<GridLayoutGroup> ().cellSize;
		Vector2 spaceSize = enemyGrid.GetComponent<GridLayoutGroup> ().spacing;

		// Example: four buttons with cell width 120 and spacing 10 give 4·120 + 3·10 = 510; height
		// stays one cell.
		float width  = cellSize.x*totalCount + spaceSize.x*(totalCount-1);

		Vector2 resizeVector = cellSize;
		resizeVector.x = width;
		enemyGrid.GetComponent<RectTransform> ().sizeDelta = resizeVector;
	}

	public void battleRewardGridSetting(){
		foreach (Transform child in rewardGrid.transform) {
			Object.Destroy (child.gameObject);
		}
		resizeRewardGrid ();
	}

	/// <summary>
	/// Same width formula as resizeEnemyGrid, applied to rewardGrid.
	/// </summary>
	public void resizeRewardGrid(){
		int totalCount = rewardGrid.transform.childCount;
		Vector2 cellSize = rewardGrid.GetComponent<GridLayoutGroup> ().cellSize;
		Vector2 spaceSize = rewardGrid.GetComponent<GridLayoutGroup> ().spacing;

		float width  = cellSize.x*totalCount + spaceSize.x*(totalCount-1);

		Vector2 resizeVector = cellSize;
		resizeVector.x = width;
		rewardGrid.GetComponent<RectTransform> ().sizeDelta = resizeVector;
	}

	public void pressedMonsterBtn(string enemyIdx){
		UnityEngine.Debug.Log ("pressed monster btn : " + enemyIdx);
		// Monster row: column 2 is the hero key, 4 the star count, 5 the level.
		List <string> monsterList = GlobalSingleton<GameData>.instance.getDataDicLine (DicSequenceType.MonsterListSequence_dic, enemyIdx);
		string heroIdx = monsterList [2];

		// Hero row: 4 image, 1 name, 7 attribute code for the job label, 2 description.
		List <string> heroList = GlobalSingleton<GameData>.instance.getDataDicLine (DicSequenceType.HeroInfoSequence_dic, heroIdx);
		string heroImageName = heroList [4];
		// Popup index 1 must carry a WorldMapEnemyDetailPopup component, which is read from
		// getActivePopup next.
		popupNode.showPopup(1);

		WorldMapEnemyDetailPopup detailPopup = popupNode.getActivePopup ().GetComponent<WorldMapEnemyDetailPopup> ();
		ImageHelper.setIconImage (detailPopup.enemyImage, heroImageName);
		detailPopup.enemyNameLabel.text = heroList [1];
		detailPopup.enemyJobLabel.text = GlobalSingleton<Common>.instance.attrTypeToString(int.Parse(heroList [7]));
		detailPopup.enemyLevelLabel.text = "Lv " + monsterList [5];
		detailPopup.enemyDescLabel.text = heroList [2];
		detailPopup.setStar (int.Parse(monsterList [4]));

		SoundManager.instance.PlaySound ("eff_ui_botton_com");
	}

	public void pressedRewardBtn(string itemIdx){
		// Popup index 2 holds the item detail view; item row columns used are 7 icon, 1 name, 9
		// ability code, 2 description.
		popupNode.showPopup(2);
		WorldMapItemDetailPopup detailPopup = popupNode.getActivePopup ().GetComponent<WorldMapItemDetailPopup> ();
		List <string> itemDicList = GlobalSingleton<GameData>.instance.getDataDicLine (DicSequenceType.ItemListSequence_dic, itemIdx);
		ImageHelper.setIconImage (detailPopup.itemImage, itemDicList [7]);
		detailPopup.itemNameLabel.text = itemDicList [1];
		detailPopup.itemAbilityLabel.text = GlobalSingleton<Common>.instance.itemBasicAbilityToString (int.Parse(itemDicList [9]));
		detailPopup.itemDescLabel.text = itemDicList [2];

		SoundManager.instance.PlaySound ("eff_ui_botton_com");
	}

	/// <summary>
	/// The rule, ranking, deck and refresh handlers have empty bodies.
	/// </summary>
	public void pressedRuleBtn(){
	}

	public void pressedTotalRankingBtn(){
	}

	public void pressedDeckBtn(){
		
	}

	public void pressedRefresh(){
	}
}
