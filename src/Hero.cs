/*
 * Builds a hero from GameData tables and keeps its stats consistent: HeroInfoSequence gives
 * identity and skills, HeroDataSequence gives base stats per data type and level, and
 * ChrGradeSequence gives per-star multipliers. recalcAbility is the single rebuild path: base
 * stats are reset from the tables, equipped item modifiers are applied on top, then the level cap
 * and next-level exp are refreshed. Star must be set before Level, because the Level setter
 * derives the cap (star × 10) and target exp from it. Equipping, levelling and star upgrades all
 * end in a rebuild.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Hero : Character
{
    #region 히어로 기본 정보



    protected string heroIdx;

    #endregion

    #region 능력치 값


    public string HeroIdx
    {
        get { return heroIdx; }
        set { heroIdx = value; }
    }

    #region 레벨 / 경험치    

    //기본 레벨
    protected int level;

    //다음 레벨
    private int targetLevel;
    /// <summary>
    /// Clamps to star × 10 and caps the next level the same way; e.g. star 2, value 25 gives level
    /// 20 and targetLevel 20. Target exp is column 3 of the targetLevel row scaled by the grade exp
    /// multiplier, then the whole stat block is rebuilt.
    /// </summary>
    public int Level
    {
        get { return level; }
        set
        {
            level = value;
            targetLevel = value + 1;

            int max_level = star * 10;


            if (level > max_level)
            {
                level = max_level;
            }

            if (targetLevel > max_level)
            {
                targetLevel = max_level;
            }


            List<string> list = GlobalSingleton<GameData>.instance.getDataDoubleDicLine(DoubleDicSequenceType.HeroDataSequence_dic
                                                          , heroDataType, targetLevel.ToString());

            float grade_exp_per = float.Parse(GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.ChrGradeSequence_dic
                                                         , star.ToString())[4], System.Globalization.CultureInfo.InvariantCulture);//ch_grade_exp_per
            targetExp = (int)(int.Parse(list[3]) * grade_exp_per);

            recalcAbility();
        }
    }
    public int TargetLevel
    {
        get { return targetLevel; }
        set { targetLevel = value; }
    }

    //기본 경험치
    protected int exp;
    public int Exp
    {
        get { return exp; }
        set { exp = value; }
    }
    private int targetExp;
    public int TargetExp
    {
        get { return targetExp; }
        set { targetExp = value; }
    }
    protected int maxExp;
    public int MaxExp
    {
        get { return maxExp; }
        set { maxExp = value; }
    }


    #endregion

    #region HP, MP

    //체력
    protected int hp;
    public int Hp
    {
        get { return hp; }
        set { hp = value; }
    }

    //최대 체력
    protected int maxHp;
    public int MaxHp
    {
        get { return maxHp; }
        set { maxHp = value; }
    }

    //마법력
    protected int mp;
    public int Mp
    {
        get { return mp; }
        set { mp = value; }
    }

    //최대 마법력
    protected int maxMp;
    public int MaxMp
    {
        get { return maxMp; }
        set { maxMp = value; }
    }

    #endregion

    #region 공격력
    //물리 공격력
    protected int physical_att;
    public int Physical_att
    {
        get { return physical_att; }
        set { physical_att = value; }
    }

    //불 속성 공격력
    protected int fire_att;
    public int Fire_att
    {
        get { return fire_att; }
        set { fire_att = value; }
    }

    //물 속성 공격력
    protected int water_att;
    public int Water_att
    {
        get { return water_att; }
        set { water_att = value; }
    }

    //번개 속성 공격력
    protected int lightning_att;
    public int Lightning_att
    {
        get { return lightning_att; }
        set { lightning_att = value; }
    }

    //바람 속성 공격력
    protected int wind_att;
    public int Wind_att
    {
        get { return wind_att; }
        set { wind_att = value; }
    }

    //대지 속성 공격력
    protected int ground_att;
    public int Ground_att
    {
        get { return ground_att; }
        set { ground_att = value; }
    }
    #endregion


    #region 방어력
    //물리 방어력
    protected int physical_def;
    public int Physical_def
    {
        get { return physical_def; }
        set { physical_def = value; }
    }


    //속성 방어력
    protected int attribute_def;
    public int Attribute_def
    {
        get { return attribute_def; }
        set { attribute_def = value; }
    }

    //불 속성 방어력
    protected int fire_def;
    public int Fire_def
    {
        get { return fire_def; }
        set { fire_def = value; }
    }

    //물 속성 방어력
    protected int water_def;
    public int Water_def
    {
        get { return water_def; }
        set { water_def = value; }
    }

    //번개 속성 방어력
    protected int lightning_def;
    public int Lightning_def
    {
        get { return lightning_def; }
        set { lightning_def = value; }
    }

    //바람 속성 방어력
    protected int wind_def;
    public int Wind_def
    {
        get { return wind_def; }
        set { wind_def = value; }
    }

    //대지 속성 방어력
    protected int ground_def;
    public int Ground_def
    {
        get { return ground_def; }
        set { ground_def = value; }
    }
    #endregion

    #region 행운, 속도
    //크리티컬 확률
    protected float critical_per;
    public float Critical_per
    {
        get { return critical_per; }
        set { critical_per = value; }
    }

    //행운 수치
    protected float critical_luck;
    public float Critical_luck
    {
        get { return critical_luck; }
        set { critical_luck = value; }
    }

    //행운 수치
    protected float luck_exp_add;
    public float Luck_exp_add
    {
        get { return luck_exp_add; }
        set { luck_exp_add = value; }
    }


    #endregion


    #endregion

    #region 히어로 초기화 함수

    /// <summary>
    /// Column 17/18 text is the default name and description, replaced by columns 1/2 when the
    /// language is Korean. The item dictionary must exist before Level is assigned, since the Level
    /// setter reaches applyItems, which enumerates it. Skill ids come from columns 10 and 11, with
    /// "0" meaning an empty slot, and are read only the first time skillSlotDic is created. A
    /// positive _star overrides the table's column 5; an out-of-range star is only logged, not
    /// corrected. hp is set last so the hero starts at full health including item bonuses.
    /// </summary>
    public void initHero(string idx, int _star, int _level)
    {
        List<string> list = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, idx);

        heroIdx = idx;

        heroName = list[17];
        switch (CGame.Instance.sLanguage)
        {
            case "Korean":
                heroName = list[1];
                break;
        }
        heroDesc = list[18];
        switch (CGame.Instance.sLanguage)
        {
            case "Korean":
                heroDesc = list[2];
                break;
        }

        fullImage = list[3];
        iconImage = list[4];

        isHero = list[6];

        attr = int.Parse(list[7]);

        jobType = int.Parse(list[8]);

        heroDataType = list[9];

        if (itemSlotDic == null)
            itemSlotDic = new Dictionary<int, EquipItem>();

        if (skillSlotDic == null)
        {
            skillSlotDic = new Dictionary<int, EquipSkill>();
            for (int i = 0; i < 2; ++i)
            {
                string skill_idx = list[10 + i];
                if (skill_idx != "0")
                {
                    EquipSkill skill = new EquipSkill();
                    skill.initSkill(skill_idx, 1);
                    skillEquip((SkillSlotType)i, skill);
                }
            }
        }

        if (_star > 0)
        {
            star = _star;
        }
        else
            star = int.Parse(list[5]);

        int MAX_GRADE = (int)CGameTable.Instance.Get_system_value(1007);//max_grade;

        if ((star <= 0) || (star > MAX_GRADE))
        {
            Debug.LogError("ERROR ERROR: Grade");
        }


        exp = 0;

        Level = _level;

        recalcAbility();

        hp = maxHp;
    }

    /// <summary>
    /// Order matters: items multiply freshly reset base values, so repeated rebuilds never compound
    /// modifiers; recalcLevel runs last to refresh the cap and target exp.
    /// </summary>
    public override void recalcAbility()
    {
        initLevelHeroData(star, level);
        applyItems();
        recalcLevel();
    }
    /// <summary>
    /// Every stat is overwritten here, and hp is refilled to the pre-item maxHp, so any rebuild
    /// restores health. Int stats are table value × multiplier truncated, e.g. 500 × 1.2 gives
    /// maxHp 600.
    /// </summary>
    public void initLevelHeroData(int _star, int _level)
    {


        float ch_grade_hp_per = float.Parse(GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.ChrGradeSequence_dic
                                                                                                                                    , _star.ToString())[2], System.Globalization.CultureInfo.InvariantCulture);//ch_grade_hp_per
        float ch_grade_critical_per = float.Parse(GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.ChrGradeSequence_dic
                                                                                                                                    , _star.ToString())[3], System.Globalization.CultureInfo.InvariantCulture);//ch_grade_critical_per
        float ch_grade_exp_per = float.Parse(GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.ChrGradeSequence_dic
                                                                                                                                    , _star.ToString())[4], System.Globalization.CultureInfo.InvariantCulture);//ch_grade_exp_per

        List<string> list = GlobalSingleton<GameData>.instance.getDataDoubleDicLine(DoubleDicSequenceType.HeroDataSequence_dic
                                                                                                , heroDataType, _level.ToString());

        maxExp = (int)(int.Parse(list[3]) * ch_grade_exp_per);
        maxHp = (int)(int.Parse(list[4]) * ch_grade_hp_per);
        hp = maxHp;
        physical_att = (int)(int.Parse(list[6]) * ch_grade_hp_per);
        fire_att = (int)(int.Parse(list[7]) * ch_grade_hp_per);
        water_att = (int)(int.Parse(list[8]) * ch_grade_hp_per);
        lightning_att = (int)(int.Parse(list[9]) * ch_grade_hp_per);
        wind_att = (int)(int.Parse(list[10]) * ch_grade_hp_per);
        ground_att = (int)(int.Parse(list[11]) * ch_grade_hp_per);
        physical_def = (int)(int.Parse(list[12]) * ch_grade_hp_per);
        attribute_def = (int)(int.Parse(list[13]) * ch_grade_hp_per);
        fire_def = (int)(int.Parse(list[14]) * ch_grade_hp_per);
        water_def = (int)(int.Parse(list[15]) * ch_grade_hp_per);
        lightning_def = (int)(int.Parse(list[16]) * ch_grade_hp_per);
        wind_def = (int)(int.Parse(list[17]) * ch_grade_hp_per);
        ground_def = (int)(int.Parse(list[18]) * ch_grade_hp_per);
        critical_per = float.Parse(list[5], System.Globalization.CultureInfo.InvariantCulture) * ch_grade_critical_per;
        critical_luck = float.Parse(list[19], System.Globalization.CultureInfo.InvariantCulture) * ch_grade_critical_per;
        luck_exp_add = float.Parse(list[20], System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Items apply one after another, so two ×1.1 health items turn 600 into 660, then 726.
    /// </summary>
    private void applyItems()
    {
        foreach (EquipItem item in itemSlotDic.Values)
        {
            applyAbilityRate(item.BasicAbility, item.BasicAbilityValue);
        }
    }

    /// <summary>
    /// 각 능력치별 보정을 위한 함수
    /// </summary>
    /// <param name="abilityType"></param>
    ///     1 : 행운 
    ///     2 : 체력
    ///     3 : 물리공격력
    ///     4 : 불속성 마력 공격력
    ///     5 : 물 속성 마력 공격력
    ///     7 : 바람 속성 마력 공격력
    ///     6 : 번개 속성 마력 공격력   
    ///     8 : 대지 속성 마력 공격력
    ///     9 : 전체 향상
    ///     10  : 불 속성 내성
    ///     11  : 물 속성 내성
    ///     13  : 바람 속성 내성    
    ///     12  : 번개 속성 내성
    ///     14  : 대지 속성 내성
    /// <param name="value"></param>
    private void applyAbilityRate(int abilityType, float value)
    {
        // Types 1, 15 and 16 add value; every other listed type multiplies, so 1.1 means +10%.
        // Type 9 scales maxHp and every attack and defence stat. Unlisted types change nothing.
        // maxHp changes here do not touch hp, so callers set hp = maxHp afterwards when they want
        // full health.
        switch (abilityType)
        {
            case 1:
                luck_exp_add = luck_exp_add + value;
                break;
            case 2:
                maxHp = (int)(maxHp * value);
                break;
            case 3:
                physical_att = (int)(physical_att * value);
                break;
            case 4:
                fire_att = (int)(fire_att * value);
                break;
            case 5:
                water_att = (int)(water_att * value);
                break;
            case 7:
                wind_att = (int)(wind_att * value);
                break;
            case 6:
                lightning_att = (int)(lightning_att * value);
                break;
            case 8:
                ground_att = (int)(ground_att * value);
                break;
            case 9:
                maxHp = (int)(maxHp * value);
                physical_att = (int)(physical_att * value);
                fire_att = (int)(fire_att * value);
                water_att = (int)(water_att * value);
                lightning_att = (int)(lightning_att * value);
                wind_att = (int)(wind_att * value);
                ground_att = (int)(ground_att * value);
                physical_def = (int)(physical_def * value);
                attribute_def = (int)(attribute_def * value);
                fire_def = (int)(fire_def * value);
                water_def = (int)(water_def * value);
                lightning_def = (int)(lightning_def * value);
                wind_def = (int)(wind_def * value);
                ground_def = (int)(ground_def * value);
                break;
            case 10:
                fire_def = (int)(fire_def * value);
                break;
            case 11:
                water_def = (int)(water_def * value);
                break;
            case 13:
                wind_def = (int)(wind_def * value);
                break;
            case 12:
                lightning_def = (int)(lightning_def * value);
                break;
            case 14:
                ground_def = (int)(ground_def * value);
                break;
            case 15:
                critical_luck = critical_luck + value;
                break;
            case 16:
                critical_per = critical_per + value;
                break;
        }
    }
    /// <summary>
    /// Same cap and target-exp steps as the Level setter but without calling recalcAbility, which
    /// would recurse because recalcAbility calls this.
    /// </summary>
    private void recalcLevel()
    {
        targetLevel = level + 1;

        int max_level = star * 10;


        if (level > max_level)
        {
            level = max_level;
        }

        if (targetLevel > max_level)
        {
            targetLevel = max_level;
        }


        List<string> list = GlobalSingleton<GameData>.instance.getDataDoubleDicLine(DoubleDicSequenceType.HeroDataSequence_dic
                                                   , heroDataType, targetLevel.ToString());

        float grade_exp_per = float.Parse(GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.ChrGradeSequence_dic
                                                     , star.ToString())[4], System.Globalization.CultureInfo.InvariantCulture);//ch_grade_exp_per
        targetExp = (int)(int.Parse(list[3]) * grade_exp_per);
    }

    #endregion

    #region 장비관련 함수

    //장비 착용
    public void itemEquip(int type, EquipItem newItem)
    {
        // An item already in the slot is released first so Add cannot hit a duplicate key. heroIdx
        // must parse as an int, or int.Parse throws before the new item is stored.
        bool use = itemSlotDic.ContainsKey(type);

        if (use)
        {
            EquipItem old_item = itemSlotDic[type];

            old_item.EquipHeroIdx = 0;

            itemSlotDic.Remove(type);
        }

        //장착시킨 캐릭터 인덱스 넣어주기
        newItem.EquipHeroIdx = int.Parse(heroIdx);

        itemSlotDic.Add(type, newItem);

        recalcAbility();
    }
    //장비 해제
    public void itemRelease(int type)
    {
        bool use = itemSlotDic.ContainsKey(type);

        if (use)
        {
            EquipItem old_item = itemSlotDic[type];

            old_item.EquipHeroIdx = 0;

            itemSlotDic.Remove(type);
        }

        // Rebuilds even when the slot was empty.
        recalcAbility();
    }
    //아이템 착용
    public void itemEquipFromInfo(ItemInfo item)
    {
        // Skips null, item index 0 and indices below 82000; levels below 1 are raised to 1.
        if (item == null)
            return;

        if (item.item_index == 0)
            return;

        int index = item.item_index;
        int count = item.item_count;
        if (index < 82000)
        {
            return;
        }
        else
        {
            EquipItem equipItem = new EquipItem();
            int lv = item.level_cur;
            if (lv < 1)
            {
                lv = 1;
            }

            int eStar = item.enchantNum;
            int useHero = item.equipHeroIdx;

            equipItem.initItemEquip(index.ToString(), lv, eStar, useHero);
            equipItem.UseIdx = item.item_uid;

            equipItem.Exp = item.exp_cur;
            equipItem.SlotType = item.equipSlot;

            // Only items that initItemEquip marks with a hero index are equipped, into the slot
            // named by SlotType, and health is refilled to the new maxHp.
            if (equipItem.EquipHeroIdx != 0)
            {
                itemEquip(equipItem.SlotType, equipItem);

                hp = maxHp;
            }
        }
    }

    #endregion


    #region 경험치 추가 함수
    /// <summary>
    /// Leftover exp carries across levels by recursion, e.g. targetExp 100, exp 90, add 250: 340
    /// becomes 240 at the next level, and with a new target of 150 it becomes 90 one level higher.
    /// At the cap exp is pinned to targetExp and not stored beyond it.
    /// </summary>
    public void addExp(int iExp)
    {
        exp = exp + iExp;
        if (exp >= targetExp)
        {
            int maxLevel = Get_max_level();

            //레벨 만렙 예외 처리 
            if (Level == maxLevel)
            {
                exp = targetExp;
            }
            else
            {
                exp = exp - targetExp;

                Level = Level + 1;

                if (exp >= targetExp)
                {
                    addExp(0);
                }
            }
        }
    }
    #endregion
    /// <summary>
    /// Star count times ten, e.g. 3 stars gives 30.
    /// </summary>
    public int Get_max_level()
    {

        int iLevel = Star * 10;

        return iLevel;

    }
    /// <summary>
    /// Looks up the row for the current level, not targetLevel; at the cap both are equal, so this
    /// matches the targetExp that addExp pins exp to. True only when both level and exp are maxed.
    /// </summary>
    public bool Is_full_level()
    {
        int iLevel = Get_max_level();

        List<string> list = GlobalSingleton<GameData>.instance.getDataDoubleDicLine(DoubleDicSequenceType.HeroDataSequence_dic
                                                   , heroDataType, Level.ToString());

        float grade_exp_per = float.Parse(GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.ChrGradeSequence_dic
                                                     , star.ToString())[4], System.Globalization.CultureInfo.InvariantCulture);//ch_grade_exp_per
        int targetExp = (int)(int.Parse(list[3]) * grade_exp_per);
        if (level == iLevel && exp == targetExp)
        {
            return true;
        }

        return false;

    }
    /// <summary>
    /// Clamped to the max grade from system value 1007; the rebuild applies the new grade
    /// multipliers and raises the level cap, while level and exp are kept.
    /// </summary>
    public void starGradeUp()
    {
        star += 1;


        int MAX_GRADE = (int)CGameTable.Instance.Get_system_value(1007);//max_grade;
        if ((star > MAX_GRADE))
        {
            star = MAX_GRADE;
        }

        recalcAbility();
        Debug.Log("--------------------hero exp : " + Exp + " hero maxExp : " + TargetExp + " " + star);
    }

    #region 스킬 사용 관련 함수    
    public void useSkill(int slotIdx)
    {
        // The returned skill is used without a null check, so slotIdx must hold a skill.
        EquipSkill equipSkill = getEquipSkill(slotIdx);

        string status1 = equipSkill.StatusIdx1;
        string status2 = equipSkill.StatusIdx2;
        string op1 = equipSkill.OperationIdx1;
        string op2 = equipSkill.OperationIdx2;

        if (status1.CompareTo("0") == 0)
        {
            List<string> status_list1 = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.SkillStatusListSequence_dic
                                                                                           , status1.ToString());

            int applyPlayerType1 = int.Parse(status_list1[1]);

            if (applyPlayerType1 == 1)
            {

            }
        }
        if (status2.CompareTo("0") == 0)
        {
            List<string> status_list2 = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.SkillStatusListSequence_dic
                                                                                           , status2.ToString());
        }
        if (op1.CompareTo("0") == 0)
        {
            List<string> op_list1 = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.SkillOperationListSequence_dic
                                                                                       , op1.ToString());
        }
        if (op2.CompareTo("0") == 0)
        {
            List<string> op_list2 = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.SkillOperationListSequence_dic
                                                                                       , op2.ToString());
        }
    }

    /// <summary>
    /// Sums slots 0 and 1; an empty slot counts as 0.
    /// </summary>
    public int getSkillLevel()
    {
        int skillLevel = 0;
        var skill1 = getEquipSkill(0);
        if (skill1 != null)
            skillLevel += skill1.SkillLevel;
        var skill2 = getEquipSkill(1);
        if (skill2 != null)
            skillLevel += skill2.SkillLevel;
        return skillLevel;
    }
    /// <summary>
    /// Maps Attr 1 fire, 2 water, 3 wind, 4 lightning, 5 ground; any other Attr gives 0.
    /// </summary>
    public int getAttackValue()
    {
        int value = 0;
        if (Attr == 1)
            value = Fire_att;
        if (Attr == 2)
            value = Water_att;
        if (Attr == 3)
            value = Wind_att;
        if (Attr == 4)
            value = Lightning_att;
        if (Attr == 5)
            value = Ground_att;
        return value;
    }

    /// <summary>
    /// True when this hero's Attr beats the victim's around the cycle 1→4→3→5→2→1
    /// (fire→lightning→wind→ground→water→fire); equal or reversed pairs give false.
    /// </summary>
    public bool IsAttrCircle(Hero victim)
    {
        Hero attacker = this;

        if (attacker.Attr == 1 && victim.Attr == 4)
            return true;

        if (attacker.Attr == 4 && victim.Attr == 3)
            return true;

        if (attacker.Attr == 3 && victim.Attr == 5)
            return true;

        if (attacker.Attr == 5 && victim.Attr == 2)
            return true;

        if (attacker.Attr == 2 && victim.Attr == 1)
            return true;

        return false;
    }
    #endregion
}
