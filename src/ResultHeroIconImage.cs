/*
 * Hero button that also references experience gauge and level-up display objects.
 */
using UnityEngine;

public class ResultHeroIconImage : HeroManagerHeroBtn  {
	public GameObject expGageObj;
    public GameObject levelUpImageObj;
	public GameObject levelUp_max;
	public UnityEngine.UI.Text expGageLabel;
}
