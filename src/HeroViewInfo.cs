/*
 * Fills the hero's stat, element attack and element defence labels. An owned hero's values come
 * from the player's data. For an unowned one, a temporary Hero is built from the info table so the
 * same stats can be shown. The two buttons toggle or close the detail panel after the 0.3-second
 * tap check.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class HeroViewInfo : MonoBehaviour {
	public GameObject	detailInfoObj;
	public Button		closeDetailBtn;
	public Button		openDetailBtn;
	public Text			hpLabel;
	public Text 		attLabel;
	public Text 		defLabel;
	public Text			criticalLabel;
	public Text 		luckLabel;
	public Text			descLabel;
	public Text         Att_title;
	public Text			fireAttLabel;
	public Text			waterAttLabel;
	public Text			lightningAttLabel;
	public Text			windAttLabel;
	public Text			groundAttLabel;
	public Text         Def_title;
	public Text         fireDefLabel;
	public Text         waterDefLabel;
	public Text         lightningDefLabel;
	public Text         windDefLabel;
	public Text         groundDefLabel;


	string 				heroIdx;
	bool				isOpen;



	public void resetViewInfo (bool isOpen, string idx) {
		this.heroIdx = idx;
		this.isOpen = isOpen;
		// isOpen tells whether the player owns the hero; true reads the player's Hero, false
		// builds a preview.
		if (isOpen) {
			Hero hero = GlobalSingleton<GameData>.instance.PlayerData.getHero (idx);
			hpLabel.text = hero.MaxHp.ToString();
			attLabel.text = hero.getAttackValue ().ToString ();
			criticalLabel.text = hero.Critical_luck.ToString ();
			luckLabel.text = hero.Luck_exp_add.ToString ();
			descLabel.text = hero.HeroDesc;

			// Only the owned branch sets the two section titles from the text table; the preview
			// branch leaves their text as it was.
			Att_title.text = CGameTable.Instance.Get_text (2108);
			fireAttLabel.text = hero.Fire_att.ToString ();
			waterAttLabel.text = hero.Water_att.ToString ();
			lightningAttLabel.text = hero.Lightning_att.ToString ();
			windAttLabel.text = hero.Wind_att.ToString ();
			groundAttLabel.text = hero.Ground_att.ToString ();

			Def_title.text = CGameTable.Instance.Get_text (2109);
			fireDefLabel.text = hero.Fire_def.ToString ();
			waterDefLabel.text = hero.Water_def.ToString ();
			lightningDefLabel.text = hero.Lightning_def.ToString ();
			windDefLabel.text = hero.Wind_def.ToString ();
			groundDefLabel.text = hero.Ground_def.ToString ();
		}
		else {
			List<string> val = GlobalSingleton<GameData>.instance.getDataDicLine (DicSequenceType.HeroInfoSequence_dic, heroIdx);
			// Column 5 of the hero's info row gives the preview level; int.Parse throws if it is
			// not a whole number. The new Hero is built with that level and a third argument of 1,
			// and is never stored.
			int nLevel = int.Parse(val[5]);
			Hero hero = new Hero();
			hero.initHero(heroIdx, nLevel, 1);
			hpLabel.text = hero.MaxHp.ToString();
			attLabel.text = string.Empty + hero.getAttackValue ();
			criticalLabel.text = hero.Critical_luck.ToString ();
			luckLabel.text = hero.Luck_exp_add.ToString ();
			descLabel.text = hero.HeroDesc;
			
			fireAttLabel.text = hero.Fire_att.ToString ();
			waterAttLabel.text = hero.Water_att.ToString ();
			lightningAttLabel.text = hero.Lightning_att.ToString ();
			windAttLabel.text = hero.Wind_att.ToString ();
			groundAttLabel.text = hero.Ground_att.ToString ();
			
			fireDefLabel.text = hero.Fire_def.ToString ();
			waterDefLabel.text = hero.Water_def.ToString ();
			lightningDefLabel.text = hero.Lightning_def.ToString ();
			windDefLabel.text = hero.Wind_def.ToString ();
			groundDefLabel.text = hero.Ground_def.ToString ();
		}

	}

	public void pressedDetailInfoBtn () {
		if (CGame.Instance.TimeDelay_is (0.3f)) {
			return;
		}
		// Toggles: an open panel closes, a closed one opens.
		detailInfoObj.SetActive (!detailInfoObj.activeSelf);
		SoundManager.instance.PlaySound ("eff_ui_botton_com");
	}

	public void pressedCloseDetailBtn () {
		if (CGame.Instance.TimeDelay_is (0.3f)) {
			return;
		}
		// Hides the panel whatever its state, unlike the toggle above.
		detailInfoObj.SetActive (false);
		SoundManager.instance.PlaySound ("eff_ui_botton_com");
	}
}
