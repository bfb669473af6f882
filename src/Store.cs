/*
 * Sets up the store scene: it makes sure game data is loaded and gives the top bar a back stack
 * rooted at the lobby. It opens the store window on the tab saved in GameData. For each store
 * category whose reset time has passed it shows that category's alert badge. The back button pops
 * the top bar's stack and leaves for the lobby only when the popped entry is the lobby one.
 */
using UnityEngine;

using UnityEngine.UI;

/**/
public class Store : MonoBehaviour {

	public TopBar topbar;
	public GameObject storeWindowObj;

	public Image Alert_hero;
	public Image Alert_soulstone;
	public Image Alert_skillpoint;
	public Image Alert_equipitem;
	public Image Alert_consumableitem;
	public Image Alert_battleticket;
	public Image Alert_coin;
	// Use this for initialization
	void Start () {

		if(GlobalSingleton<GameData>.instance.IsGameDataInit == false)
		{
			GlobalSingleton<GameData>.instance.initGameData();
		}
		initStore ();
		Alert_check ();

		// Clears the raycaster's allowed list after the store is built.
		CustomRaycaster.clearAllowed ();
	}

	/**/
	void initStore(){
		
		topbar.initTopBar (4);
		// Pushes the lobby as the bottom entry of the back stack that pressedBackBtn pops.
		topbar.changeStack( (int)StoreBackStack.Lobby );


		StoreItemTypeSequence selectStoreTab = GlobalSingleton<GameData>.instance.SelectStoreTab;
		
		storeWindowObj.GetComponent<StoreWindow> ().initStoreWindow (selectStoreTab);
	}

	/**/
	public void setTopbarTitle(string title){
		
		topbar.titleLabel.text = title;

	}

	
	/**/
	public void pressedBackBtn() {
		if (CGame.Instance.TimeDelay_is ()) {
			return;
		}
		int backActionType = topbar.popBackAction ();
		
		Debug.Log ("backActionType : " + backActionType);

		// Any other popped entry is handled elsewhere; this scene only handles the lobby.
		if (backActionType == (int)StoreBackStack.Lobby ) {
			LoadingGirl.instance.changeScene("scLobby");
		} 
	}

	/**/
	public void pressedGuideTipBtn(){
		
		if (CGame.Instance.TimeDelay_is ()) {
			return;
		}
		
		SoundManager.instance.PlaySound ("eff_ui_botton_com");

		CGame.Instance.GuideTip_show ((int)ResouceGuideType.Store);
	}

	/**/
	public void Alert_check(){
		// All badges are hidden first, so each call shows only the categories that are due now.
		Alert_hero.gameObject.SetActive (false);
		Alert_soulstone.gameObject.SetActive (false);
		Alert_skillpoint.gameObject.SetActive (false);
		Alert_equipitem.gameObject.SetActive (false);
		Alert_consumableitem.gameObject.SetActive (false);
		Alert_battleticket.gameObject.SetActive (false);
		Alert_coin.gameObject.SetActive (false);

		var HeroItemList = GlobalSingleton<GameData>.instance.PlayerData.StoreHeroList_get();
		long upTime = GlobalSingleton<GameData>.instance.PlayerData.getStoreResetTime ( StoreItemTypeSequence.Hero );
		// The hero badge also needs a non-null, non-empty hero list; the other categories depend
		// only on their reset time.
		if (TimeUtil.hasPassed (upTime) && HeroItemList != null && HeroItemList.Count > 0) {
			Alert_hero.gameObject.SetActive (true);
		}

		upTime = GlobalSingleton<GameData>.instance.PlayerData.getStoreResetTime ( StoreItemTypeSequence.SoulStone );
		if(TimeUtil.hasPassed(upTime)){
			Alert_soulstone.gameObject.SetActive (true);
		}
		
		upTime = GlobalSingleton<GameData>.instance.PlayerData.getStoreResetTime ( StoreItemTypeSequence.SkillPoint );
		if(TimeUtil.hasPassed(upTime)){
			Alert_skillpoint.gameObject.SetActive (true);
		}

		upTime = GlobalSingleton<GameData>.instance.PlayerData.getStoreResetTime ( StoreItemTypeSequence.Equipment );
		if (TimeUtil.hasPassed (upTime)) {
			Alert_equipitem.gameObject.SetActive (true);
		}

		upTime = GlobalSingleton<GameData>.instance.PlayerData.getStoreResetTime ( StoreItemTypeSequence.EnchantStone );
		if(TimeUtil.hasPassed(upTime)){
			Alert_consumableitem.gameObject.SetActive (true);
		}

		upTime = GlobalSingleton<GameData>.instance.PlayerData.getStoreResetTime ( StoreItemTypeSequence.BattleTicket );
		if (TimeUtil.hasPassed (upTime)) {
			Alert_battleticket.gameObject.SetActive (true);
		}

		upTime = GlobalSingleton<GameData>.instance.PlayerData.getStoreResetTime ( StoreItemTypeSequence.Coin);
		if(TimeUtil.hasPassed(upTime)){
			Alert_coin.gameObject.SetActive (true);
		}
		

	}
}
