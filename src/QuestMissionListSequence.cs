/*
 * Seven field positions, from idx at 0 through completedCount at 6.
 */
using UnityEngine;

public enum QuestMissionListSequence
{
	idx,
	missionType,
	title,
	limitedDate,
	startDate,

	totCount,
	completedCount,
};
