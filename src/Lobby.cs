/*
 * Runs the main lobby scene. Start caches the player, initialises game data once, hides the ad
 * button for one market and starts initLobby. initLobby sets button captions from the text table,
 * may open the attendance popup, and calls Alert_check once every popup is closed. Alert_check
 * sets the store and achievement badges from local data and asks the server for a message count;
 * its callback shows the mail badge later. Update makes the Android back key open and close an
 * exit prompt. Most pressed* handlers share a time-delay guard, play a click sound and change
 * scene through LoadingGirl, and some set the battle mode first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.LoadBalancing;

public class Lobby : MonoBehaviour
{	
	public TopBar topbar;

	public BasePopup popupNode;

	public PackageStoreEventBanner eventBanner;

    /// <summary>
    /// These are notification badges. Alert_check hides all four first and then turns each one back
    /// on if its condition holds, so every call starts from all badges off.
    /// </summary>
    public Image Alert_store;

    public Image Alert_hero;

    public Image Alert_achieve;

    public Image Alert_message;

    /// <summary>
    /// This is the exit confirmation window opened by the back key. Update treats null as no prompt
    /// open, so one press opens it and the next press destroys it.
    /// </summary>
    private GameObject exit_window;

    /// <summary>
    /// The deck panel lives in this scene. pressedDeckBtn activates and resets it instead of
    /// loading a scene.
    /// </summary>
    public GameObject deckWindowObj;

    /// <summary>
    /// The player is fetched once in Start, and Alert_check reads its achievement state.
    /// </summary>
    private MyPlayer kPlayer;
	
	public Text m_btn_text_stroe;

	public Text m_btn_text_hero;

	public Text m_btn_text_deck;

	public Text m_btn_text_item;

	public Text m_btn_text_friend;

	public Text m_btn_text_achieve;

	public Text m_btn_text_mail;

	public Text m_btn_text_battle;

	public Text m_btn_text_darkarea;

	public Text m_btn_text_tower;

	public Text m_btn_text_raid;

	public Text m_btn_text_pvp;

	public Text m_btn_text_package;

    public GameObject Ads_button;

    public GameObject Pvp_button;

	void Start ()
	{
		kPlayer = CGame.Instance.GetPlayer();

        // Game data is initialised only if it has not been initialised already, so coming back to
        // the lobby does not initialise it again.
        if (!GlobalSingleton<GameData>.instance.IsGameDataInit)
        {
            GlobalSingleton<GameData>.instance.initGameData();
        }
        RewardWindow.Init();
        CustomRaycaster.clearAllowed();

        // After this block bGameFirst is always true, whatever its earlier value was.
        if (CGame.Instance.bGameFirst == false)
        {
            CGame.Instance.bGameFirst = true;
        }

        // The rewarded-ad button is hidden when the market string matches this value. pressedAd
        // itself does not check the market.
        if (CGame.Instance.sMarket == "onestore" )
        {
            Ads_button.SetActive(false);
        }

		// The setup runs as a coroutine because it waits frame by frame for popups to close before
		// computing badges.
		StartCoroutine(initLobby());
		
		SoundManager.instance.PlayBGM("bgm_lobby");
	}

	private IEnumerator initLobby()
	{
		print("initLobby");
		
		topbar.initTopBar(0);

        popupNode.closePopup();
		
		// Button captions come from the localized text table by numeric id, so changing an id
		// changes only the caption shown.
		m_btn_text_stroe.text = CGameTable.Instance.Get_text(1005);
		m_btn_text_hero.text = CGameTable.Instance.Get_text(1006);
		m_btn_text_deck.text = CGameTable.Instance.Get_text(1007);
		m_btn_text_item.text = CGameTable.Instance.Get_text(1008);
		m_btn_text_friend.text = CGameTable.Instance.Get_text(1009);
		m_btn_text_achieve.text = CGameTable.Instance.Get_text(1010);
		m_btn_text_mail.text = CGameTable.Instance.Get_text(1011);
		m_btn_text_battle.text = CGameTable.Instance.Get_text(1200);
		m_btn_text_darkarea.text = CGameTable.Instance.Get_text(1013);
		m_btn_text_tower.text = CGameTable.Instance.Get_text(1014);
		m_btn_text_raid.text = CGameTable.Instance.Get_text(1015);
		m_btn_text_pvp.text = CGameTable.Instance.Get_text(1030);
		m_btn_text_package.text = CGameTable.Instance.Get_text(2119);

		// When attendance is due, the popup opens and the stored AdPlayCount is reset to 0 at the
		// same time. The ad counter therefore restarts whenever the attendance popup is shown.
		if (AttendanceRewardWindow.shouldBeShown()) {
			popupNode.showPopup((int)LobbyPopupSequence.AttendancePopup);
            PlayerPrefs.SetInt("AdPlayCount", 0);
		}

		// This loop polls once per frame until no popup is active, so badges are computed only
		// after every popup is dismissed.
		while (popupNode.getActivePopup () != null) {
			yield return null;
		}

		Alert_check ();
	}

	void Update ()
	{
		// The back-key exit prompt is handled only on Android. On other platforms Escape does
		// nothing here.
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				// The first press opens a yes/no window. Only the "yes" result quits the
				// application.
				if (exit_window == null)
                {
                    exit_window = CGame.Instance.Window_yesno ("Notice", CGameTable.Instance.Get_text (2126), (string rt) => {
						if (rt == "yes")
						{
							Application.Quit();
						}
					});
				}
				else
				{
					// A second press while the prompt is open destroys it and clears the
					// reference, so the next press opens a new one.
					GameObject.Destroy(exit_window);
					exit_window = null;
				}
			}
		}

	}
	
	/// <summary>
	/// Unlike most scene buttons, this handler has no time-delay guard and plays no click sound.
	/// </summary>
	public void pressedPvpBtn()
	{
		LoadingGirl.instance.changeScene("scPvp");
	}
	
	public void pressedOptionBtn()
	{
		// When TimeDelay_is(0.3f) is true, the press is ignored. The same guard fronts most
		// handlers below, so repeated taps inside the delay are dropped.
		if (CGame.Instance.TimeDelay_is(0.3f)) return;
		
		// showPopup must make the PlayerInfo popup the active one. The next line reads its
		// PlayerInfoPopup component through getActivePopup and would throw on null.
		popupNode.showPopup((int)LobbyPopupSequence.PlayerInfo);
		PlayerInfoPopup window = popupNode.GetComponent<BasePopup>().getActivePopup().GetComponent<PlayerInfoPopup>() ;
		window.initWindow();
		
		SoundManager.instance.PlaySound("eff_ui_botton_com");
	}
	
	public void pressedNoticeBtn()
	{
		if (CGame.Instance.TimeDelay_is(0.3f)) return;

		SoundManager.instance.PlaySound("eff_ui_botton_com");
	}
	
	public void pressedVIPStoreBtn()
	{
		if (CGame.Instance.TimeDelay_is(0.3f)) return;
		
		SoundManager.instance.PlaySound("eff_ui_botton_com");
	}
	
	public void pressedEventBtn()
	{
		if (CGame.Instance.TimeDelay_is(0.3f)) return;
		
		SoundManager.instance.PlaySound("eff_ui_botton_com");
	}
	
	public void pressedBattleBtn()
	{
		if (CGame.Instance.TimeDelay_is(0.3f)) return;
		
		SoundManager.instance.PlaySound("eff_ui_botton_com");
		
		LoadingGirl.instance.changeScene("scWorldMap");
	
	}

	public void pressedInventoryBtn()
	{
		if (CGame.Instance.TimeDelay_is(0.3f)) return;
		Debug.Log("pressed inventory btn...");

		LoadingGirl.instance.changeScene("scInventory");
		SoundManager.instance.PlaySound("eff_ui_botton_com");
	}

	public void pressedStoreBtn()
	{
		if (CGame.Instance.TimeDelay_is(0.3f)) return;
		
		Debug.Log("pressed Store btn");

		LoadingGirl.instance.changeScene("scStore");
		SoundManager.instance.PlaySound("eff_ui_botton_com");
    }

    public void pressedPakageStoreBtn()
    {
        if (CGame.Instance.TimeDelay_is(0.3f)) return;

        SoundManager.instance.PlaySound("eff_ui_botton_com");

        Debug.Log("pressed Pakage Store btn");

        PakageStore_show();
    }

    public void PakageStore_show()
    {
        GameObject go;

        // This loads the package store prefab from Resources and parents it under the scene object
        // named PStore_root. Both the prefab and that object must exist, or the following lines
        // throw.
        go = Instantiate(Resources.Load("prefab/PStore"), Vector3.zero, Quaternion.identity) as GameObject;
        GameObject go_root = GameObject.Find("PStore_root");
        go.transform.SetParent(go_root.transform);
        // SetParent keeps the world transform by default, so the local position, rotation and
        // scale are reset to put the store at the root's origin at unit scale.
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        PStore script = go.GetComponent<PStore>();
        // The store opens on the index of the first package table entry, so kInfo_pstore must have
        // at least one element.
        int index = CGameTable.Instance.kInfo_pstore[0].index;
        script.Setup(index);

    }

	public void pressedHeroManagerBtn()
	{
		if (CGame.Instance.TimeDelay_is(0.3f)) return;
		
		SoundManager.instance.PlaySound("eff_ui_botton_com");

		LoadingGirl.instance.changeScene("scHeroManager");
		
	}
	
	public void pressedAchievemantsBtn()
	{
		if (CGame.Instance.TimeDelay_is(0.3f)) return;
		
		SoundManager.instance.PlaySound("eff_ui_botton_com");
		
		LoadingGirl.instance.changeScene("scAchievements");
	}
	
	public void pressedMissionBtn()
	{
		if (CGame.Instance.TimeDelay_is(0.3f)) return;
		
		SoundManager.instance.PlaySound("eff_ui_botton_com");

		LoadingGirl.instance.changeScene("scMission");
	}
	

	public void pressedMailBtn()
	{
		if (CGame.Instance.TimeDelay_is(0.3f)) return;
		
		SoundManager.instance.PlaySound("eff_ui_botton_com");
		
		LoadingGirl.instance.changeScene("scLetter");
	}
	
	public void pressedFriendBtn()
	{
		if (CGame.Instance.TimeDelay_is(0.3f)) return;
		
		SoundManager.instance.PlaySound("eff_ui_botton_com");

		LoadingGirl.instance.changeScene("scFriend");
	}
	
	public void pressedBookBtn()
	{
		if (CGame.Instance.TimeDelay_is(0.3f)) return;
		
		SoundManager.instance.PlaySound("eff_ui_botton_com");
	}
	
	public void pressedDeckBtn()
	{
		if (CGame.Instance.TimeDelay_is(0.3f)) return;
		
		SoundManager.instance.PlaySound("eff_ui_botton_com");
		
		// The deck window is shown in place over the lobby and refreshed each time it is opened.
		deckWindowObj.SetActive(true);
		deckWindowObj.GetComponent<DeckWindow>().resetDeckWindow();
	}
	
	public void pressedDungeonBtn()
	{
		if (CGame.Instance.TimeDelay_is(0.3f)) return;
		
		SoundManager.instance.PlaySound("eff_ui_botton_com");
		
		LoadingGirl.instance.changeScene("scDungeon");
	}
	
	public void pressedTimeTravelBtn()
	{
		if (CGame.Instance.TimeDelay_is(0.3f)) return;
		
		SoundManager.instance.PlaySound("eff_ui_botton_com");
		// Scenario mode is written both to the battle mode manager and to the player data. The
		// arena, ruined-buildings and fallen-hero buttons set only the manager.
		GlobalSingleton<BattleModeManager>.instance.BattleMode = (int)BattleModeType.Scenario;
		GlobalSingleton<GameData>.instance.PlayerData.BattleMode = (int)BattleModeType.Scenario;
		LoadingGirl.instance.changeScene("scWorldMap");
	}
	
	public void pressedArenaBtn()
	{
		if (CGame.Instance.TimeDelay_is(0.3f)) return;
		
		SoundManager.instance.PlaySound("eff_ui_botton_com");
		
		GlobalSingleton<BattleModeManager>.instance.BattleMode = (int)BattleModeType.Arena;
		LoadingGirl.instance.changeScene("scArena");
	}
	
	public void pressedRuinedBuildingsBtn()
	{
		if (CGame.Instance.TimeDelay_is(0.3f)) return;

		SoundManager.instance.PlaySound("eff_ui_botton_com");
		
		GlobalSingleton<BattleModeManager>.instance.BattleMode = (int)BattleModeType.RuinedBuildings;
		LoadingGirl.instance.changeScene("scRuinedBuildings");
	}

	public void pressedExplorerBtn()
	{
		if (CGame.Instance.TimeDelay_is(0.3f)) return;

		SoundManager.instance.PlaySound("eff_ui_botton_com");
		
		LoadingGirl.instance.changeScene("scExplorer");
	}
	
	public void pressedDarkAreaBtn()
	{
		if (CGame.Instance.TimeDelay_is(0.3f)) return;
		
		SoundManager.instance.PlaySound("eff_ui_botton_com");
		
		LoadingGirl.instance.changeScene("scDarkArea");
	}
	
	public void pressedTowerBtn()
	{
		if (CGame.Instance.TimeDelay_is(0.3f)) return;
		
		SoundManager.instance.PlaySound("eff_ui_botton_com");
	
		LoadingGirl.instance.changeScene("scTower");
	}

	public void pressedRaidBtn()
	{
		if (CGame.Instance.TimeDelay_is(0.3f)) return;
		
		SoundManager.instance.PlaySound("eff_ui_botton_com");
		
		LoadingGirl.instance.changeScene("scRaid");
	}
	
	public void pressedFallenHeroBtn()
	{
		if (CGame.Instance.TimeDelay_is(0.3f)) return;
		
		SoundManager.instance.PlaySound("eff_ui_botton_com");
		
		GlobalSingleton<BattleModeManager>.instance.BattleMode = (int)BattleModeType.FallenHero;
		LoadingGirl.instance.changeScene("scFallenHero");
		
	}

	public void pressedAd ()
	{
		// When the ad service reports it cannot play an ad, the press does nothing and no message
		// appears.
		if (CGame.Instance.m_UnityAds.IsCanAds() == false)
		{
			return;
		}

        // The reward is granted only when the callback result is "ok". Any other result leaves the
        // player unchanged.
        CGame.Instance.m_UnityAds.ShowRewardedAd ((string rt) => {
			if (rt == "ok")
			{
                print("ad success");
                RewardInfo ri_temp = new RewardInfo();
                ri_temp.index = (int)eItemCode.cash;
                // The cash amount is system value 1042 cast to int. That one count is both added
                // to the player's cash and shown in the reward window.
                ri_temp.count = (int)CGameTable.Instance.Get_system_value(1042);
                GlobalSingleton<GameData>.instance.PlayerData.addCash(ri_temp.count, false, true);

                List<RewardInfo> _rList = new List<RewardInfo>();
                _rList.Add(ri_temp);

                // The top bar is refreshed in the reward window's callback, not right after
                // addCash.
                CGame.Instance.RewardWindow3_show(_rList, () =>{
                    topbar.updateTopBar();
                });
			}
		});
	}

	public void pressedAd2 ()
	{

	}

	public void getHeroInfoFromServer(){
	}

	void Alert_check ()
	{
        Alert_store.gameObject.SetActive (false);
        Alert_hero.gameObject.SetActive (false);
        Alert_achieve.gameObject.SetActive (false);
        Alert_message.gameObject.SetActive (false);

        // The store badge turns on if the hero store has passed its reset time and still lists
        // heroes, or if any of the six other store types has passed its reset time. For example, a
        // null or empty hero list with only the coin reset passed still shows the badge.
        List<string> list = GlobalSingleton<GameData>.instance.PlayerData.StoreHeroList_get();
        bool is_heroAlert = false;
        long storeTime = GlobalSingleton<GameData>.instance.PlayerData.getStoreResetTime (StoreItemTypeSequence.Hero);
        if (TimeUtil.hasPassed(storeTime) && list != null && list.Count > 0) {
            is_heroAlert = true;
        }
        storeTime = GlobalSingleton<GameData>.instance.PlayerData.getStoreResetTime (StoreItemTypeSequence.SoulStone);
        if (TimeUtil.hasPassed(storeTime)) {
            is_heroAlert = true;
        }
        storeTime = GlobalSingleton<GameData>.instance.PlayerData.getStoreResetTime (StoreItemTypeSequence.SkillPoint);
        if (TimeUtil.hasPassed(storeTime)) {
            is_heroAlert = true;
        }
        storeTime = GlobalSingleton<GameData>.instance.PlayerData.getStoreResetTime (StoreItemTypeSequence.Equipment);
        if (TimeUtil.hasPassed(storeTime)) {
            is_heroAlert = true;
        }
        storeTime = GlobalSingleton<GameData>.instance.PlayerData.getStoreResetTime (StoreItemTypeSequence.EnchantStone);
        if (TimeUtil.hasPassed(storeTime)) {
            is_heroAlert = true;
        }
        storeTime = GlobalSingleton<GameData>.instance.PlayerData.getStoreResetTime (StoreItemTypeSequence.BattleTicket);
        if (TimeUtil.hasPassed(storeTime)) {
            is_heroAlert = true;
        }
        storeTime = GlobalSingleton<GameData>.instance.PlayerData.getStoreResetTime (StoreItemTypeSequence.Coin);
        if (TimeUtil.hasPassed(storeTime)) {
            is_heroAlert = true;
        }
        if (is_heroAlert) 
		{
			Alert_store.gameObject.SetActive (true);
        }

		// The achievement badge follows AchieveList_is_end on the cached player.
		if( kPlayer.AchieveList_is_end())
		{
			Alert_achieve.gameObject.SetActive (true);
		}

		// The mail badge is decided by Callback_Rq_MessageCount when the server replies, so it can
		// appear after the other badges.
		MyServer.Instance.Rq_MessageCount(0, new ExitGames.Client.MyClient.CallbackFunction(Callback_Rq_MessageCount));

	}

	void Callback_Rq_MessageCount(ExitGames.Client.Photon.Hashtable _data)
	{
		// Key 0 of the reply holds a status string and key 1 holds the message count. The badge
		// shows only for status "ok" with a count above 0; for example, 3 shows it and 0 leaves it
		// hidden.
		string er = (string)_data[(byte)0];
		if (er == "ok")
		{
			int msg_count = (int)_data[(byte)1];
			if (msg_count > 0)
			{
				Alert_message.gameObject.SetActive (true);
			}
		}
	}

	[Serializable]
	public class Notice
	{
		public string[] urls;
	}
}
