/*
 * Shows a hero's equipped skills as buttons under skillGridObj and opens a skill detail popup when
 * one is pressed. initHeroSkillSlotInfo rebuilds the buttons and records the hero index used by
 * both the popup and updateSkillLevel. updateSkillLevel finds a button by the name "skillBtn_"
 * plus its slot.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class StoreHeroSkillSlotInfo: MonoBehaviour
{
    public BasePopup popupNode;
    public GameObject skillBtn_prefab;
    public GameObject skillGridObj;

    string heroIdx;

    public void initHeroSkillSlotInfo(Hero hero)
    {
        this.heroIdx = hero.HeroIdx;

        // Destroy takes effect at the end of the frame, so the old buttons stay under the grid
        // until then.
        foreach (Transform t in skillGridObj.transform)
        {
            GameObject.Destroy(t.gameObject);
        }

        for (int i = 0; i < 2; i++)
        {
            // Copy of i, so each listener captures its own slot rather than the loop's final
            // value.
            int slotIdx = i;
         	EquipSkill equipSkill = hero.getEquipSkill(slotIdx);
            if (hero.isEquipSkill(slotIdx))
            {
                var heroManagerSkillBtn = GameObject.Instantiate(skillBtn_prefab) as GameObject;
                // Setting a component's name renames its GameObject; updateSkillLevel depends on
                // this name.
                heroManagerSkillBtn.GetComponent<HeroManagerSkillBtn>().name = "skillBtn_" + i;
                UnityHelper.setParent(heroManagerSkillBtn.transform, skillGridObj.transform, true);
                heroManagerSkillBtn.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                heroManagerSkillBtn.GetComponent<HeroManagerSkillBtn>().printImage(equipSkill.IconImage);
                // Shop buttons start at level 0; updateSkillLevel can later print the real level.
                heroManagerSkillBtn.GetComponent<HeroManagerSkillBtn>().printLevel(0);
                heroManagerSkillBtn.GetComponent<Button>().onClick.AddListener(() => pressedSkillBtn(slotIdx));
            }
        }
    }


    public void pressedSkillBtn(int slotIdx)
    {
        if (CGame.Instance.TimeDelay_is(0.3f))
            return;

        SoundManager.instance.PlaySound("eff_ui_botton_com");

        Debug.Log("pressed skill btn : " + slotIdx);
        popupNode.gameObject.SetActive(true);
        popupNode.showPopup(4);
        SkillDetailPopup skillDetailPopup = popupNode.getActivePopup().GetComponent<SkillDetailPopup>();
        skillDetailPopup.initPopup(heroIdx, slotIdx, "store");
    }

    public void updateSkillLevel(int slotIdx)
    {
        // Reads the hero from the player's own heroes, not from the display Hero passed to
        // initHeroSkillSlotInfo.
        Hero heroData = GlobalSingleton<GameData>.instance.PlayerData.getHero(heroIdx);

        EquipSkill equipSkill = heroData.getEquipSkill(slotIdx);

        if (heroData.isEquipSkill(slotIdx))
        {
            HeroManagerSkillBtn heroManagerSkillBtn = skillGridObj.transform.Find("skillBtn_" + slotIdx).GetComponent<HeroManagerSkillBtn>();
            heroManagerSkillBtn.printLevel(equipSkill.SkillLevel);
        }
    }
}
