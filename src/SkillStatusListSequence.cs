/*
 * Field positions 0 to 9; the explicit 9 for desc_en follows desc at 8.
 */
using UnityEngine;

public enum SkillStatusListSequence
{
	idx,
	type,
	successPercent,
	durationTurn,
	hpAndMp,
	valType,
	value,
	inDeDel,
	desc,
	desc_en=9
};
