/// <summary>
/// Five field positions, from idx at 0 through playerExp at 4.
/// </summary>
public enum RepeatMissionListSequence
{
	idx,
	missionType,
	title,
	totCount,
	playerExp,
};
