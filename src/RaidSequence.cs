/*
 * Field positions 0 to 27 for raid rows, implicit by order up to text4 at 22.
 */
using UnityEngine;

public enum RaidSequence
{
	idx,
	title,
	desc,
	slot_bg,
	needBattleticket,

	background,
	background2,
	backgroundFx,
	dungeonType,

	rewardExp,
	rewardIdx,

	minLevel,
	maxLevel,

	firstWave,
	phase1,
	phase2,
	phase3,
	phase4,
	name,
	text1,
	text2,
	text3,
	text4,
	/// <summary>
	/// The explicit values continue from text4 at 22, so the positions stay contiguous through 27.
	/// </summary>
	name_en = 23,
	text1_en = 24,
	text2_en = 25,
	text3_en = 26,
	text4_en = 27,
};
