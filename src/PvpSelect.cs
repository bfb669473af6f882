/*
 * Runs the opponent selection screen. Setup clears the three hero slots and requests a candidate
 * list from the server. The callback parses that list into the player's kPvpHeroList and draws up
 * to three opposing heroes with name, attribute, level and stars. Picking a slot sends that hero's
 * index with the opposing player's uid. The reply is parsed into kPvpHeroInfo, built into
 * PvpMain.OpHero with six equipment entries, and starts the battle. Selected blocks further picks
 * until Setup runs again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class PvpSelect : MonoBehaviour {

	public PvpMain pvpMain;

	public GameObject	HeroNode1;
	public GameObject	HeroNode2;
	public GameObject	HeroNode3;

	public GameObject	InfoNode1;
	public GameObject	InfoNode2;
	public GameObject	InfoNode3;

	/// <summary>
	/// Which slot (1 to 3) was picked. 0 means no pick is in flight.
	/// </summary>
	int			Selected;
	
	MyPlayer kPlayer;

	public Text m_player_name;

	public Text m_hero1_name;
	public Image m_hero1_attr;
	public Text m_hero1_level;
	public GameObject	m_hero1_starGridObj;
	public GameObject	starImage_prefab;

	public Text m_hero2_name;
	public Image m_hero2_attr;
	public Text m_hero2_level;
	public GameObject	m_hero2_starGridObj;

	public Text m_hero3_name;
	public Image m_hero3_attr;
	public Text m_hero3_level;
	public GameObject	m_hero3_starGridObj;

	public Text	m_topbar_title;

	public Text	m_hero1_ap_text;
	public Text	m_hero1_hp_text;
	public Text	m_hero2_ap_text;
	public Text	m_hero2_hp_text;
	public Text	m_hero3_ap_text;
	public Text	m_hero3_hp_text;

	public Text	m_select1_btn;
	public Text	m_select2_btn;
	public Text	m_select3_btn;
	public Text m_need_money;

	public Text	m_reset_btn;

	// Use this for initialization
	void Start () {

		m_topbar_title.text = CGameTable.Instance.Get_text(2133);
		m_select1_btn.text = CGameTable.Instance.Get_text(1016);
		m_select2_btn.text = CGameTable.Instance.Get_text(1016);
		m_select3_btn.text = CGameTable.Instance.Get_text(1016);
		m_reset_btn.text = CGameTable.Instance.Get_text(1087);
		m_need_money.text = "" + (int)(CGameTable.Instance.Get_system_value(3003));
	}

	/// <summary>
	/// Info panels stay hidden until the list reply arrives, so stale slot text is not shown while
	/// waiting.
	/// </summary>
	public void Setup() {

		kPlayer = CGame.Instance.GetPlayer();

		CGame.Instance.GameObject_del_child(HeroNode1);
		CGame.Instance.GameObject_del_child(HeroNode2);
		CGame.Instance.GameObject_del_child(HeroNode3);

		// Clearing the pick here is what re-enables the select buttons after a reroll.
		Selected = 0;

		InfoNode1.SetActive(false);
		InfoNode2.SetActive(false);
		InfoNode3.SetActive(false);

		MyServer.Instance.Rq_Pvp_hero_list(Callback_Rq_Pvp_hero_list);
	}

	/// <summary>
	/// Reply keys: 0 is the status, 1 the encoded hero list, 2 a ticket count that is only printed.
	/// </summary>
	public void Callback_Rq_Pvp_hero_list(Hashtable _data) {
		string	_result = (string)_data[(byte)0];

		print ("Callback_Rq_Pvp_hero_list : "+_result);

		if(_result == "ok") {
			string _string_gameinfo = (string)_data[(byte)1];
			
			kPlayer.kPvpHeroList.SetString(_string_gameinfo);

			int ticket = (int)_data[(byte)2];

			print(ticket);

			print("" + kPlayer.kPvpHeroList.name);

			m_player_name.text = "Lv." + kPlayer.kPvpHeroList.level_cur + "   " + kPlayer.kPvpHeroList.name;

			InfoNode1.SetActive(true);
			InfoNode2.SetActive(true);
			InfoNode3.SetActive(true);

			// Star grids are emptied first so that repeated replies do not stack extra stars.
			CGame.Instance.GameObject_del_child(m_hero1_starGridObj);
			CGame.Instance.GameObject_del_child(m_hero2_starGridObj);
			CGame.Instance.GameObject_del_child(m_hero3_starGridObj);
			

			// A heroIdx of 0 marks an empty slot. It is skipped, so that slot's portrait and texts
			// stay as they were.
			if(kPlayer.kPvpHeroList.kHeroInfo1.heroIdx != 0) {

				Hero heroInfo = GlobalSingleton<GameData>.instance.PlayerData.HeroCreate(kPlayer.kPvpHeroList.kHeroInfo1);

				CGame.Instance.HeroImage_set(heroInfo, HeroNode1.transform);

				m_hero1_name.text = heroInfo.HeroName;
				m_hero1_attr.sprite = Resources.Load<Sprite>(GlobalSingleton<Common>.instance.attrTypeToImageName(heroInfo.Attr));
				m_hero1_level.text = "Lv. " + heroInfo.Level;

				// One star prefab per star level. For example, Star 3 adds three images to the
				// grid.
				for(int ii=0;ii<heroInfo.Star;ii++) {
					GameObject obj = Instantiate(starImage_prefab);
					
					UnityHelper.setParent(obj.transform, m_hero1_starGridObj.transform, true);
					// Scale is reset after reparenting because keeping the world position can
					// leave a scaled localScale.
					obj.transform.localScale = new Vector3(1, 1, 1);
				}

			}

			if(kPlayer.kPvpHeroList.kHeroInfo2.heroIdx != 0) {

				Hero heroInfo = GlobalSingleton<GameData>.instance.PlayerData.HeroCreate(kPlayer.kPvpHeroList.kHeroInfo2);

				CGame.Instance.HeroImage_set(heroInfo, HeroNode2.transform);	

				m_hero2_name.text = heroInfo.HeroName;
				m_hero2_attr.sprite = Resources.Load<Sprite>(GlobalSingleton<Common>.instance.attrTypeToImageName(heroInfo.Attr));
				m_hero2_level.text = "Lv. " + heroInfo.Level;

				for(int ii=0;ii<heroInfo.Star;ii++) {
					GameObject obj = Instantiate(starImage_prefab);
					
					UnityHelper.setParent(obj.transform, m_hero2_starGridObj.transform, true);
					obj.transform.localScale = new Vector3(1, 1, 1);
				}
			}


			if(kPlayer.kPvpHeroList.kHeroInfo3.heroIdx != 0) {

				Hero heroInfo = GlobalSingleton<GameData>.instance.PlayerData.HeroCreate(kPlayer.kPvpHeroList.kHeroInfo3);

				CGame.Instance.HeroImage_set(heroInfo, HeroNode3.transform);

				m_hero3_name.text = heroInfo.HeroName;
				m_hero3_attr.sprite = Resources.Load<Sprite>(GlobalSingleton<Common>.instance.attrTypeToImageName(heroInfo.Attr));
				m_hero3_level.text = "Lv. " + heroInfo.Level;

				for(int ii=0;ii<heroInfo.Star;ii++) {
					GameObject obj = Instantiate(starImage_prefab);
					
					UnityHelper.setParent(obj.transform, m_hero3_starGridObj.transform, true);
					obj.transform.localScale = new Vector3(1, 1, 1);
				}
			}

		}
	}

	// Update is called once per frame
	void Update () {

	}

	public void InitMatching() {

	}

	public void OnClick_select1() {

		SelectPlayer(1);
	}

	public void OnClick_select2() {

		SelectPlayer(2);
	}
	
	public void OnClick_select3() {

		SelectPlayer(3);
	}
	
	/// <summary>
	/// The first pick wins. Later clicks return at once because Selected is not 0. Selected stays
	/// set if the server reply is not "ok", and only Setup resets it.
	/// </summary>
	public void SelectPlayer(int _select) {

		if(Selected != 0) {
			return;
		}

		Selected = _select;

		// All three slots belong to one opposing player, so only the hero index depends on the
		// slot.
		int target_uid = kPlayer.kPvpHeroList.player_uid;

		int target_heroIdx = 0;

		if(Selected == 1) {
			target_heroIdx = kPlayer.kPvpHeroList.kHeroInfo1.heroIdx;
		}
		if(Selected == 2) {
			target_heroIdx = kPlayer.kPvpHeroList.kHeroInfo2.heroIdx;
		}
		if(Selected == 3) {
			target_heroIdx = kPlayer.kPvpHeroList.kHeroInfo3.heroIdx;
		}

		print ("Rq_Pvp_hero_select     puid:"+target_uid+"  heroIdx: "+target_heroIdx);

		MyServer.Instance.Rq_Pvp_hero_select(target_uid, target_heroIdx, Callback_Rq_Pvp_hero_select);
	}

	/// <summary>
	/// Key 1 holds the chosen opponent hero and its equipment, encoded as a string that
	/// kPvpHeroInfo.SetString parses.
	/// </summary>
	public void Callback_Rq_Pvp_hero_select(Hashtable _data) {
		string	_result = (string)_data[(byte)0];

		print ("Callback_Rq_Pvp_hero_select : "+_result);

		if(_result == "ok") {
			
			string _string_resulte = (string)_data[(byte)1];

			kPlayer.kPvpHeroInfo.SetString(_string_resulte);

			int index = kPlayer.kPvpHeroInfo.kHeroInfo.heroIdx;
			int star =  kPlayer.kPvpHeroInfo.kHeroInfo.star;
			int level = kPlayer.kPvpHeroInfo.kHeroInfo.level_cur;

			print("index:"+index+" star:"+star+" "+level);


			// The opponent is rebuilt locally from the reply. Each of the six item slots is
			// applied in turn before the battle screen opens.
			pvpMain.OpHero = GlobalSingleton<GameData>.instance.PlayerData.HeroCreate(kPlayer.kPvpHeroInfo.kHeroInfo);
			pvpMain.OpHero.itemEquipFromInfo(kPlayer.kPvpHeroInfo.kItemInfo1);
			pvpMain.OpHero.itemEquipFromInfo(kPlayer.kPvpHeroInfo.kItemInfo2);
			pvpMain.OpHero.itemEquipFromInfo(kPlayer.kPvpHeroInfo.kItemInfo3);
			pvpMain.OpHero.itemEquipFromInfo(kPlayer.kPvpHeroInfo.kItemInfo4);
			pvpMain.OpHero.itemEquipFromInfo(kPlayer.kPvpHeroInfo.kItemInfo5);
			pvpMain.OpHero.itemEquipFromInfo(kPlayer.kPvpHeroInfo.kItemInfo6);

			pvpMain.Start_PvpBattle();
		}
	}

	public void	pressedBackBtn() {
		print ("pressedBackBtn");

		CGame.Instance.Window_yesno("Notice", CGameTable.Instance.Get_text(2137), delegate(string rt) {
			if (rt == "yes") {
				pvpMain.Start_PvpInit();
			}
		});

	}
	
	/// <summary>
	/// Same reroll as on the own-hero screen. After the price check and payment, Setup requests a
	/// fresh list and clears the current pick.
	/// </summary>
	public void	pressedHeroChangeBtn() {
		print ("pressedHeroChangeBtn");

		CGame.Instance.Window_yesno("Notice", CGameTable.Instance.Get_text(2134), delegate(string rt) {
			if (rt == "yes") {

				int	need_cash = (int)(CGameTable.Instance.Get_system_value(3003));

				if(GlobalSingleton<GameData>.instance.PlayerData.Cash < need_cash) {
					CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2040), null);
					return;
				}

				GlobalSingleton<GameData>.instance.PlayerData.subCash(need_cash, true);

				Setup();
			}
		});

	}

}
