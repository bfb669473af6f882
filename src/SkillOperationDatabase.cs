/*
 * Field positions 0 to 12 for skill operation rows, plus operation kinds 1 to 7 with NoneType at
 * 0.
 */
using UnityEngine;

public enum SkillOperationListSequence
{
	idx,
	type,
	activePassive,
	isBuff,

	successPercent,
	durationTurn,
	att_idx,
	valType,

	value,
	inDeDel,
	delay,
	desc,
	desc_en = 12,
};

public enum SkillOperationType
{
	NoneType = 0,
    Attack = 1,
    Recover = 2,
    Vampire = 3,
    Remove = 4,
    Turn = 5,
    Live = 6,
    Buff = 7,
};
