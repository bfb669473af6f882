/*
 * Runs the screen that picks the player's own hero for the next PVP fight. Setup fetches the
 * player and calls MyHeroSelect, which draws a random owned hero whose HeroIdx is not yet in the
 * PvpMain's Pvp_PlayList_done list, stores it as PvpMain.MyHero and fills the portrait, name,
 * attribute, attack and HP fields. Starting records that hero as done and moves on to opponent
 * selection. A paid reroll runs the same draw again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using ExitGames.Client.Photon;

public class PvpMyHero : MonoBehaviour {

	public PvpMain	kPvpMain;

	public GameObject MyHeroNode;

	public Text	m_hero_name;
	public Image	m_hero_attr;
	public Text m_hero_ap;
	public Text m_hero_hp;
	public Text m_need_money;
	public Text m_topbar_title;
	public Text	m_info_title;
	public Text	m_ap_title;
	public Text	m_hp_title;
	public Text	m_reset_btn;
	public Text	m_start_btn;
	
	MyPlayer kPlayer;

	// Use this for initialization
	void Start () {
		// Labels come from the text table by id. The reroll price is system value 3003, cast to
		// int.
		m_topbar_title.text = CGameTable.Instance.Get_text(2133);
		m_ap_title.text = CGameTable.Instance.Get_text(1084);
		m_hp_title.text = CGameTable.Instance.Get_text(1083);
		m_reset_btn.text = CGameTable.Instance.Get_text(1087);
		m_start_btn.text = CGameTable.Instance.Get_text(1016);
		m_need_money.text = "" + (int)(CGameTable.Instance.Get_system_value(3003));
	}

	public void Setup() {

		kPlayer = CGame.Instance.GetPlayer();

		bool result = MyHeroSelect();

		if(result == false) {
			print ("no hero");
		}
	}

	/// <summary>
	/// Returns false when every owned hero is already in the done list. In that case MyHero is
	/// cleared, the portrait is emptied, and closing the notice sends the flow back to PVP init.
	/// </summary>
	bool	MyHeroSelect() {
		int random = 0;

		List<Hero> heroList = GlobalSingleton<GameData>.instance.PlayerData.getHaveHeroes();
		List<Hero> selectList = new List<Hero>();

		foreach(Hero hero in heroList) {
			if(kPvpMain.Pvp_PlayList_done.Contains(hero.HeroIdx)) {
				continue;
			}
			selectList.Add(hero);
		}

		if(selectList.Count == 0) {
			kPvpMain.MyHero = null;

			CGame.Instance.GameObject_del_child(MyHeroNode);

			CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2142), delegate(string rt) {
				kPvpMain.Start_PvpInit();
			});
			
			return false;
		}

		// random choice
		random = Random.Range(0, selectList.Count);
		
		kPvpMain.MyHero = selectList[random];

		// The chosen hero starts at full health. Later stages read and change this same Hp on
		// MyHero.
		kPvpMain.MyHero.Hp = kPvpMain.MyHero.MaxHp;

		CGame.Instance.GameObject_del_child(MyHeroNode);
		CGame.Instance.HeroImage_set(kPvpMain.MyHero, MyHeroNode.transform);

		m_hero_name.text = kPvpMain.MyHero.HeroName;

		CGame.Instance.GameObject_set_image(m_hero_attr.gameObject, GlobalSingleton<Common>.instance.attrTypeToImageName(kPvpMain.MyHero.Attr));
		m_hero_ap.text = "" + kPvpMain.MyHero.getAttackValue();
		m_hero_hp.text = kPvpMain.MyHero.MaxHp.ToString();

		return true;
	}

	void Update () {

	}

	public void	pressedBackBtn() {
		print ("pressedBackBtn");

		CGame.Instance.Window_yesno("Notice", CGameTable.Instance.Get_text(2137), delegate(string rt) {
			if (rt == "yes") {
				kPvpMain.Start_PvpInit();
			}
		});
	}

	/// <summary>
	/// Adding the hero to the done list and saving it keeps later draws from picking this hero
	/// again.
	/// </summary>
	public void	pressedStartBtn() {

		if(kPvpMain.MyHero == null) {
			return;
		}

		kPvpMain.Pvp_PlayList_done.Add(kPvpMain.MyHero.HeroIdx);
		kPvpMain.Pvp_PlayList_save();

		kPvpMain.Start_PvpSelect();
	}
	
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

				// The current hero is not in the done list yet, so a reroll can draw the same hero
				// again.
				MyHeroSelect();
			}
		});

	}
}
