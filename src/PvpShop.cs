/*
 * Runs the between-fights shop. Setup resets the one-purchase flag and the attack buff on PvpMain,
 * fills labels and prices, and shows MyHero's attribute and HP ratio. Either the attack buff or a
 * heal may be taken once per visit, and only if the player's cash covers the price. OK hides the
 * shop and starts the PvpBattle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using ExitGames.Client.Photon;

public class PvpShop : MonoBehaviour {

	public PvpMain	kPvpMain;

	public PvpBattle kPvpBattle;

	public Text	buf_ap;
	public Text	buf_hp;
	public Text	buf_ap_btn;
	public Text	buf_hp_btn;
	public Text	buf_ap_price;
	public Text	buf_hp_price;
	
	public Slider m_hpbar;

	public Image m_hero_attr;
	public Text m_hero_ap;
	public Text m_hero_hp;

	public Text	start_btn;

	/// <summary>
	/// True once any item has been taken during this visit. It blocks both buy buttons until the
	/// next Setup.
	/// </summary>
	bool bGet;
	
	public void Setup() {
		
		print ("PvpShop Setup");

		gameObject.SetActive(true);

		bGet = false;

		// The attack buff from a previous visit is cleared, so it lasts for one fight only.
		kPvpMain.MyHero_buf_ap = 0;

		buf_ap.text = CGameTable.Instance.Get_text(2138);
		buf_hp.text = CGameTable.Instance.Get_text(2139);
		buf_ap_btn.text = CGameTable.Instance.Get_text(2074);
		buf_hp_btn.text = CGameTable.Instance.Get_text(2074);
		start_btn.text = CGameTable.Instance.Get_text(1064);
		buf_ap_price.text = "" + (int)(CGameTable.Instance.Get_system_value(3003));
		buf_hp_price.text = "" + (int)(CGameTable.Instance.Get_system_value(3003));

		CGame.Instance.GameObject_set_image(m_hero_attr.gameObject, GlobalSingleton<Common>.instance.attrTypeToImageName(kPvpMain.MyHero.Attr));

		if(m_hpbar != null) { 
			// The slider shows Hp as a fraction of MaxHp. For example, 450 of 600 gives 0.75.
			m_hpbar.value		= (float)(kPvpMain.MyHero.Hp) / (float)(kPvpMain.MyHero.MaxHp);
		}
	}

	void Update () {

		// Refreshed every frame so the bar follows a heal bought from this shop.
		if(m_hpbar != null) { 
			m_hpbar.value		= (float)(kPvpMain.MyHero.Hp) / (float)(kPvpMain.MyHero.MaxHp);
		}
	}

	public	void OnClick_buy_1() {

		if(bGet == true) {
			CGame.Instance.Window_notice(CGameTable.Instance.Get_text(2141), null);
			return;
		}

		int	need_cash = (int)(CGameTable.Instance.Get_system_value(3003));

		if(GlobalSingleton<GameData>.instance.PlayerData.Cash < need_cash) {
			CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2040), null);
			return;
		}
		
		// This only sets a flag on PvpMain. Whatever uses it reads MyHero_buf_ap outside this
		// class.
		kPvpMain.MyHero_buf_ap = 1;
		bGet = true;

	}
	
	public	void OnClick_buy_2() {

		if(bGet == true) {
			CGame.Instance.Window_notice(CGameTable.Instance.Get_text(2141), null);
			return;
		}

		int	need_cash = (int)(CGameTable.Instance.Get_system_value(3003));

		if(GlobalSingleton<GameData>.instance.PlayerData.Cash < need_cash) {
			CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2040), null);
			return;
		}

		// Heals 30% of MaxHp, truncated, then clamps to the maximum. For example, MaxHp 1000 and
		// Hp 850 gives 850 + 300 = 1150, which is clamped to 1000.
		kPvpMain.MyHero.Hp += (int)(kPvpMain.MyHero.MaxHp * 0.3f);

		if(kPvpMain.MyHero.Hp > kPvpMain.MyHero.MaxHp) {
			kPvpMain.MyHero.Hp = kPvpMain.MyHero.MaxHp;
		}

		bGet = true;
	}

	public void OnClick_ok() {

		gameObject.SetActive(false);

		kPvpBattle.Battle_start();
	}
}
