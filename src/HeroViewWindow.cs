/*
 * Shows one hero: an owned hero from the player's data, otherwise a new Hero built at level 0. It
 * then redraws the hero's image and five info components on this GameObject in turn.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroViewWindow : MonoBehaviour {
	public BasePopup	popupNode;
	public GameObject 	heroListSlot_prefab;
	public GameObject	heroImageNode;
    public UIEff levelUpEff;
    

	public void initHeroViewWindow (string idx)
	{
		UnityHelper.setActive (levelUpEff, false);

		bool isOpen = GlobalSingleton<GameData>.instance.PlayerData.isHaveHero (idx);
		if (isOpen) {
			Hero hero = GlobalSingleton<GameData>.instance.PlayerData.getHero (idx);
			initHeroImage (hero);
			initSubInfo (hero);
		}
		else {
			Hero hero = new Hero ();
			hero.initHero (idx, 0, 1);
			initHeroImage (hero);
			initSubInfo (hero);
		}
	}
	public void initHeroImage (Hero hero) {
		if (heroImageNode.transform.childCount > 0) {
			GameObject go = heroImageNode.transform.GetChild(0).gameObject;
			// Detaching first empties heroImageNode right away, since Destroy only takes effect
			// later in the frame.
			UnityHelper.setParent (go.transform, null);
			Destroy (go);
		}
        CGame.Instance.HeroImage_set(hero, heroImageNode.transform);
	}

	public void initSubInfo (Hero hero) {
		// Each component must be on this same GameObject; GetComponent returns null otherwise.
		GetComponent<HeroBaseInfo>().initHeroBaseInfo (hero);
		GetComponent<HeroSkillPointInfo>().initSkillPointInfo ();
		GetComponent<HeroAttributeInfo>().initHeroAttributeInfo (hero);
		GetComponent<HeroItemSlotInfo>().initHeroItemSlotInfo (hero);
		GetComponent<HeroSkillSlotInfo>().initHeroSkillSlotInfo (hero);
	}
}
