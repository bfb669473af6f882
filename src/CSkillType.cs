/*
 * Enums for skill status-effect kinds, numbered 1 to 12 with END as 13, and for how a skill value
 * is read, where 0 means none.
 */
using UnityEngine;
using UnityEngine.UI;

public enum SkillStatusType {
    Stun = 1,
    Slient = 2,
    Dark = 3,
    Poison = 4,
    Cold = 5,
    CountAttack = 6,
    Att_up = 7,
    Att_dn = 8,
    Def_up = 9,
    Def_dn = 10,
    Dmg_down = 11,
    MaxHp_up = 12,
    END = 13
};

public enum SkillValueType
{
	NoneSkillType = 0,
	GeneralType = 1,
	Multiple = 2,
	Percent = 3,
}
