/*
 * Field positions 0 to 57 for skill rows: sound and casting fields, three effect groups of four,
 * three damage groups of seven, then targeting, cost, and linked status and operation indices.
 */
using UnityEngine;

public enum SkillListSequence
{
	idx,
	name,
	desc,
	iconImage,
	skillDataType,
	skillbtn_sound,

	casting_sound,
	casting_sound_delay,
	start_sound,
	start_sound_delay,
	damage_sound,
	damage_sound_delay,
	castingEffect,
	castingTime,

	/// <summary>
	/// Effect group n, counted from 1, starts at 10 plus 4n, so eff_name3 is 22.
	/// </summary>
	eff_name1,
	eff_icon_name1,
	eff_startTime1,
	eff_endTime1,

	eff_name2,
	eff_icon_name2,
	eff_startTime2,
	eff_endTime2,

	eff_name3,
	eff_icon_name3,
	eff_startTime3,
	eff_endTime3,

	/// <summary>
	/// Damage group n starts at 19 plus 7n, which gives 26, 33 and 40.
	/// </summary>
	damage_name1,
	damage_icon_name1,
	damage_startTime1,
	damage_endTime1,
	shakeIntencity1,
	shakeDecay1,
	shakeDuration1,

	damage_name2,
	damage_icon_name2,
	damage_startTime2,
	damage_endTime2,
	shakeIntencity2,
	shakeDecay2,
	shakeDuration2,

	damage_name3,
	damage_icon_name3,
	damage_startTime3,
	damage_endTime3,
	shakeIntencity3,
	shakeDecay3,
	shakeDuration3,

	isActive,
	targetTypeStatus,
	targetTypeOperation,
	needMp,
	coolingTime,
	statusIdx_1,
	statusIdx_2,
	operationIdx_1,
	operationIdx_2,
	/// <summary>
	/// The explicit 56 follows operationIdx_2 at 55.
	/// </summary>
	name_en = 56,
	desc_en = 57,
};
