/*
 * Field positions 0 to 15 for tower rows, with the five wave fields last, at 11 to 15.
 */
using UnityEngine;

public enum TowerListSequence
{
	idx,
	title,
	desc,
	needBattleticket,
	background,
	backgroundFx,
	dungeonType,

	rewardExp,
	rewardIdx,

	minLevel,
	maxLevel,

	firstWave,
	secondWave,
	ThirdWave,
	fourthWave,
	fifthWave,
};
