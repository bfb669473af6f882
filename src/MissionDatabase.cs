/// <summary>
/// Field positions for mission rows, plus enums for repeat period and region status.
/// </summary>
public enum MissionSequence
{
	region,
	subRegion,
	difficulty,
	limmited_playerlevel,
	regionImage,

	name,
	desc,
	req_point,
	
	rwd_exp,
	firstClear_rwd,
	clear_rwd,

    /// <summary>
    /// Ten actionType and action pairs occupy positions 11 to 30, so actionTypeN is 9 plus 2N; for
    /// example actionType10 is 29.
    /// </summary>
    actionType1,
    action1,
    actionType2,
    action2,
    actionType3,
    action3,
    actionType4,
    action4,
    actionType5,
    action5,
    actionType6,
    action6,
    actionType7,
    action7,
    actionType8,
    action8,
    actionType9,
    action9,
    actionType10,
    action10,
	name_en = 31,
	desc_en = 32,
};

public enum MissionRepeatTypeSequence
{
    /// <summary>
    /// Starting at 1 leaves 0 outside every defined period.
    /// </summary>
    Daily = 1,
    Weekly,
    Monthly,
    Onetime,
};

public enum RegionStatusSequence
{
    Clear,
    UnClear,
    Now,
};
