/*
 * One entry in the hero shop list. Set fills the icon, name, stars, soulstone price and attribute
 * from the hero table for the given index. A click reports that index through callback, which the
 * panel assigns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoreHeroSlot : MonoBehaviour
{
    public string heroIdx { get; private set; }
    public Image icon;
    public StarGrid starGrid;
    public Text heroName;
	public Text class_lable;
	public Text attr_lable;
	public Image attr_image;
    public Text reqSoulStone;
    public GameObject selected;
    public Action<string> callback;

    void Awake()
    {
        // The listener is added once and reads heroIdx at click time, so later Set calls change
        // what is reported. callback must be assigned before the first click, or invoking null
        // throws NullReferenceException.
        GetComponent<Button>().onClick.AddListener(() => {
            this.callback((string)heroIdx);
        });
    }

    public void Set(string heroIdx, bool selected)
    {
        this.heroIdx = heroIdx;

        //~ SF_HeroInfo에서 star를 얻어내야함.
        List<string> heroList = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, heroIdx);
        // Column 5 of the hero info row holds the star grade.
        int star = int.Parse(heroList[5]);

        Hero hero = new Hero();
        hero.initHero(heroIdx, star, 1);

        ImageHelper.setIconImage(icon, hero.IconImage);
        heroName.text = hero.HeroName;
        starGrid.Set(hero.Star);
        // Uses the same needSoulStoneForOpen price that StoreHeroPanel.openHero charges.
        reqSoulStone.text = GlobalSingleton<GameData>.instance.needSoulStoneForOpen(hero.Star).ToString();
        attr_lable.text = GlobalSingleton<Common>.instance.attrTypeToString(hero.Attr);
        CGame.Instance.GameObject_set_image(this.attr_image.gameObject, GlobalSingleton<Common>.instance.attrTypeToImageName(hero.Attr));
        this.selected.SetActive(selected);
    }



}
