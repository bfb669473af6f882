/*
 * Fills one hero card from a hero index: it builds a fresh Hero, writes its name, level and
 * attribute text, sets the icon from column 4 of the hero info row, and adds one star image per
 * star to starGridObj.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class HeroFrame : MonoBehaviour {

	public GameObject unlocked;
	public GameObject locked;

	public Image imageNode;
	public GameObject starGridObj;
	public GameObject starImage_prefab;

	public Text nameLabel;
	public Text levelLabel;
	public Text jobLabel;

	public string heroIdx;

	public void Setup(string _heroIdx)
	{
		heroIdx = _heroIdx;
		Hero hero = new Hero();
		hero.initHero(_heroIdx, 0, 1);

		nameLabel.text = hero.HeroName;
		levelLabel.text = "Lv " + hero.Level;
		jobLabel.text = GlobalSingleton<Common>.instance.attrTypeToString(hero.Attr);
		changeHeroImage(Int32.Parse(hero.HeroIdx));
		// New stars are added to starGridObj without removing existing children.
		for (int i = 0; i < hero.Star; i++)
		{
			GameObject imgObj = Instantiate(starImage_prefab) as GameObject;
			UnityHelper.setParent(imgObj.transform, starGridObj.transform);
			imgObj.transform.localScale = new Vector3(1,1,1);
		}
	}

	public void changeHeroImage(int idx)
	{
		List<string> dicData = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, idx.ToString());
		ImageHelper.setIconImage(imageNode, dicData[4]);
	}
}
