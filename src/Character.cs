/*
 * Abstract base for characters: read-only profile fields plus two dictionaries keyed by slot
 * number, one for equipped items and one for equipped skills. The dictionaries are not created
 * here, so a subclass has to assign them before any slot method runs, and it must implement
 * recalcAbility. Lookups on an empty slot return null or a default instead of throwing. This class
 * equips only skills; items are read only.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class Character
{
    protected string heroName;
    protected string heroDesc;
    protected string fullImage;
    protected string iconImage;
    protected int star;
    protected string isHero;
    protected int attr;
    protected int jobType;

    protected string heroDataType;      // "battle","dungeon","tower",....
    
    // Equip Item
    protected Dictionary<int, EquipItem> itemSlotDic;

    // Equip Skill
    protected Dictionary<int, EquipSkill> skillSlotDic;


    public string HeroName
    {
        get { return heroName; }
    }

    public string HeroDesc
    {
        get { return heroDesc; }
    }

    public string FullImage
    {
        get { return fullImage; }
    }

    public string IconImage
    {
        get { return iconImage; }
    }

    public int Star
    {
        get { return star; }
        set { star = value; }
    }

    public int Attr
    {
        get { return attr; }
    }

    public int JobType
    {
        get { return jobType; }
    }
    
    public string HeroDataType
    {
        get { return heroDataType; }
        set { heroDataType = value; }
    }

    public abstract void recalcAbility();

    public int getEquipItemCount()
    {
        return itemSlotDic.Count;
    }

    public bool isEquipItem(int slotIdx)
    {
        return itemSlotDic.ContainsKey(slotIdx);
    }

    /// <summary>
    /// Returns null for an empty slot, so callers must check before using the result.
    /// </summary>
    public EquipItem getEquipItem(int slotIdx)
    {
        bool isExist = itemSlotDic.ContainsKey(slotIdx);
        if (isExist)
        {
            return itemSlotDic[slotIdx];
        }

        return null;
    }

    /// <summary>
    /// The SkillSlotType is cast to int as the key, so it shares keys with the int slotIdx taken by
    /// the other skill methods. Equipping into an occupied slot replaces the old skill.
    /// </summary>
    public void skillEquip(SkillSlotType type, EquipSkill newSkill)
    {
        bool isExist = skillSlotDic.ContainsKey((int)type);
        if (isExist)
        {
            skillSlotDic[(int)type] = newSkill;
        }
        else
        {
            skillSlotDic.Add((int)type, newSkill);
        }
    }

    public int getEquipSkillCount()
    {
        return skillSlotDic.Count;
    }

    public bool isEquipSkill(int slotIdx)
    {
        return skillSlotDic.ContainsKey(slotIdx);
    }

    public EquipSkill getEquipSkill(int slotIdx)
    {
        bool isExist = skillSlotDic.ContainsKey(slotIdx);
        if (isExist)
        {
            return skillSlotDic[slotIdx];
        }

        return null;
    }

    /// <summary>
    /// Sets SkillLevel, then calls initSkillData with the same level. A slot with no skill is
    /// ignored.
    /// </summary>
    public void setEquipSkillLevel(int slotIdx, int level)
    {
        bool isExist = skillSlotDic.ContainsKey(slotIdx);
        if (isExist)
        {
            skillSlotDic[slotIdx].SkillLevel = level;
            skillSlotDic[slotIdx].initSkillData(level);
        }
    }

    /// <summary>
    /// Returns 1 for an empty slot, so the result alone does not tell an empty slot from a level 1
    /// skill.
    /// </summary>
    public int getEquipSkillLevel(int slotIdx)
    {
        bool isExist = skillSlotDic.ContainsKey(slotIdx);
        if (isExist)
        {
            return skillSlotDic[slotIdx].SkillLevel;
        }

        return 1;
    }
}
