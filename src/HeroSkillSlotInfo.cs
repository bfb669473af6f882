/*
 * Builds one skill button for each equipped slot of a hero, over slots 0 and 1, and keeps the
 * hero's index for later calls. Clicking a button opens the skill detail popup for that slot.
 * updateSkillLevel finds a button by its slot name and refreshes only its level.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroSkillSlotInfo : MonoBehaviour {
	public BasePopup	popupNode;
	public GameObject 	skillBtn_prefab;
	public GameObject	skillGridObj;
	
	string 				heroIdx;


	public void initHeroSkillSlotInfo (Hero hero)
	{
		heroIdx = hero.HeroIdx;
		foreach(Transform child in skillGridObj.transform) {
			Destroy (child.gameObject);
		}

		for (int i = 0; i < 2; i++) {
			// A fresh local on each pass lets each click delegate keep its own slot number instead
			// of the loop's last value.
			int idx = i;
			int slotIdx = idx;
			EquipSkill equip = hero.getEquipSkill(slotIdx);
			if (hero.isEquipSkill (slotIdx)) {
				HeroManagerSkillBtn skillBtn = Instantiate (skillBtn_prefab).GetComponent<HeroManagerSkillBtn>();
				skillBtn.name = "skillBtn_" + i;
				UnityHelper.setParent (skillBtn.transform, skillGridObj.transform);
				skillBtn.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
				skillBtn.printImage(equip.IconImage);
				skillBtn.printLevel (equip.SkillLevel);
				skillBtn.GetComponent<Button> ().onClick.AddListener (
					delegate { pressedSkillBtn(slotIdx); }
				);
			}
		}
	}
	public void pressedSkillBtn (int slotIdx) {
		if (CGame.Instance.TimeDelay_is (0.3f)) {
			return;
		}
		SoundManager.instance.PlaySound ("eff_ui_botton_com");
		Debug.Log ("pressed skill btn : " + slotIdx);
		popupNode.gameObject.SetActive (true);
		popupNode.showPopup (0);
		SkillDetailPopup popup = popupNode.getActivePopup ().GetComponent<SkillDetailPopup> ();
		popup.initPopup (heroIdx, slotIdx, string.Empty);
		popup.ResetUI ();
	}
	public void updateSkillLevel (int slotIdx) {
		Hero hero = GlobalSingleton<GameData>.instance.PlayerData.getHero (heroIdx);
		EquipSkill equip = hero.getEquipSkill (slotIdx);
		// Empty slots get no button, so the lookup runs only for an equipped slot; for an empty
		// slot Find would return null.
		if (hero.isEquipSkill (slotIdx)) {
			// Finds the button by the name it was given for its slot.
			HeroManagerSkillBtn skillBtn = skillGridObj.transform.Find ("skillBtn_" + slotIdx).GetComponent<HeroManagerSkillBtn> ();
			skillBtn.printLevel (equip.SkillLevel);
		}
	}
}
