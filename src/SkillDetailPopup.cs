/*
 * Shows one hero skill slot's details and levels the skill up in exchange for skill points.
 * initPopup takes the hero from player data, or builds a new hero when the player lacks it, and
 * fills the labels. ResetUI then shows either the level-up button or the buy-points button.
 * pressedStatBtn checks points and two level caps, raises the level and spends points. It then
 * updates the slot and point panels, sends the new values to the server and plays an effect.
 * bSkillUping blocks repeat presses until the effect's callback runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillDetailPopup : MonoBehaviour
{
    public BasePopup popupNode;
    public HeroSkillSlotInfo skillSlotInfo;
    public HeroSkillPointInfo skillPointInfo;

    public Image skillImage;

    public Text skillIconLevelLabel;
    public Text nameLabel;
    public Text levelLabel;
    public Text activeLabel;
    public Text descLabel;
    public Text curPoint;
    public Text needPoint;

    public Button statBtn;

    public Text m_btn_text_curPoint;
    public Text m_btn_text_needPoint;
    public Text m_btn_text_skillup;
    public Text m_btn_text_buy;

    public Button buySkillPointBtn;

    public UIEff levelupUpEff;
    private string skillIdx;
    private EquipSkill skill;
    private Hero hero;
    private int slotIdx;
    private bool bSkillUping = false;
    /// <summary>
    /// "store" hides both action buttons in ResetUI. initPopup always overwrites this field with
    /// its argument, which defaults to empty.
    /// </summary>
    string sceneType = "hero";

    public void initPopup(string heroIdx, int slotIdx, string _sceneType = "")
    {
        m_btn_text_curPoint.text    = CGameTable.Instance.Get_text(2071);
        m_btn_text_needPoint.text   = CGameTable.Instance.Get_text(2072);
        m_btn_text_skillup.text     = CGameTable.Instance.Get_text(2073);
        m_btn_text_buy.text         = CGameTable.Instance.Get_text(2074);

        sceneType = _sceneType;

        this.slotIdx = slotIdx;

        if (GlobalSingleton<GameData>.instance.PlayerData.isHaveHero(heroIdx))
        {
            hero = GlobalSingleton<GameData>.instance.PlayerData.getHero(heroIdx);
            skill = hero.getEquipSkill(slotIdx);
        }
        else
        {
            // For a hero the player does not have, a new hero is initialized with this index and
            // the arguments 0 and 1.
            hero = new Hero();
            hero.initHero(heroIdx, 0, 1);
            skill = hero.getEquipSkill(slotIdx);
        }
        UnityHelper.setActive(levelupUpEff, false);
        ImageHelper.setIconImage(skillImage, skill.IconImage);
        skillIdx = skill.SkillIdx;
        nameLabel.text = skill.SkillName;
        levelLabel.text = "Lv " + skill.SkillLevel;
        skillIconLevelLabel.text = "";
        // The description and the operation text are separated by a blank line.
        descLabel.text = skill.SkillDesc + "\n\n" + skill.operDesc;
        if (skill.IsActive)
            activeLabel.text = "Active";
        else
            activeLabel.text = "Passive";

        // Reset on every open, so an unfinished earlier effect cannot keep the button locked.
        bSkillUping = false;
    }

    public void ResetUI()
    {
        // The cost is the current level + 1, e.g. level 4 needs 5 points.
        int needPointNum = skill.SkillLevel + 1;
        needPoint.text = "" + needPointNum;
        curPoint.text = "" + GlobalSingleton<GameData>.instance.PlayerData.SkillPoint;

        if (GlobalSingleton<GameData>.instance.PlayerData.SkillPoint < needPointNum)
        {
            buySkillPointBtn.gameObject.SetActive(true);
            statBtn.gameObject.SetActive(false);
        }
        else
        {
            buySkillPointBtn.gameObject.SetActive(false);
            statBtn.gameObject.SetActive(true);
        }

        // Checked last so it overrides the choice above.
        if (sceneType == "store")
        {
            buySkillPointBtn.gameObject.SetActive(false);
            statBtn.gameObject.SetActive(false);
        }
    }

    public void pressedCloseBtn()
    {
        if (CGame.Instance.TimeDelay_is())
            return;

        Debug.Log("pressed close btn...");
        this.popupNode.closePopup();
    }

    public void pressedStatBtn()
    {
        if (CGame.Instance.TimeDelay_is())
            return;

        if (bSkillUping) return;

        Debug.Log("pressed stat btn...");

        int needPointNum = skill.SkillLevel + 1;
        if (GlobalSingleton<GameData>.instance.PlayerData.SkillPoint < needPointNum)
        {
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2023), null);
            return;
        }

        //스킬레벨 업 체크 
        int levelLimit = GlobalSingleton<GameData>.instance.PlayerData.Level;
        // The skill level may not go past the player's level, e.g. at player level 10 a level-10
        // skill cannot rise.
        if (skill.SkillLevel >= levelLimit)
        {
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2015), null);
            return;
        }
        // A system table value, truncated to int, acts as the absolute cap.
        int systemMaxLevelLimit = (int)CGameTable.Instance.Get_system_value(1005);
        if (skill.SkillLevel >= systemMaxLevelLimit)
        {
            CGame.Instance.Window_ok(CGameTable.Instance.Get_text(2022), null);
            return;
        }

        // Set only after every check passes; the effect callback below clears it.
        bSkillUping = true;

        // The labels below read skill.SkillLevel after this call, so they show the new level only
        // if the call updates this same skill object.
        hero.setEquipSkillLevel(slotIdx, skill.SkillLevel + 1);

        levelLabel.text = "Lv " + skill.SkillLevel;
        skillIconLevelLabel.text = "Lv " + skill.SkillLevel;
        // needPointNum was computed from the old level, so the cost is the one shown before the
        // level-up.
        GlobalSingleton<GameData>.instance.PlayerData.subSkillPoint(needPointNum);

        skillSlotInfo.updateSkillLevel(slotIdx);
        skillPointInfo.initSkillPointInfo();


        // The server receives the remaining points first, then the hero data.
        MyServer.Instance.Rq_PlayerInfo_set_value("skillPoint", GlobalSingleton<GameData>.instance.PlayerData.SkillPoint);
        GlobalSingleton<GameData>.instance.PlayerData.heroInfoToServer(hero);

        //업적
        GlobalSingleton<GameData>.instance.PlayerData.Achieve_add_hero_skill();

        //퀘스트
        if ( CQuest.Instance.QuestCheck(1004) )
        {
            // When the quest check passes, a result of "0" from Quest_ok moves to the lobby scene.
            CGame.Instance.Quest_ok("", (string rtn) =>
            {
                if (rtn == "0")
                {
                    LoadingGirl.instance.changeScene("scLobby");
                }
            });
        }

        // Recomputes the buttons with the reduced point total.
        ResetUI();
        SoundManager.instance.PlaySound("eff_ui_botton_com");
        levelupUpEff.Show(() =>
        {
            bSkillUping = false;
        });
    }

    public void pressedBuySkillPointBtn()
    {
        if (CGame.Instance.TimeDelay_is())
            return;

        SoundManager.instance.PlaySound("eff_ui_botton_com");
        // Opens popup index 2 through the shared popup node.
        popupNode.showPopup(2);
    }
}
