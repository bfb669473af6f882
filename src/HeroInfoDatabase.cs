using UnityEngine;

/// <summary>
/// Column order of the hero stat sheet. The sheet is keyed by heroDataType and level through
/// HeroDataSequence_dic.
/// </summary>
public enum HeroDataSequence
{
	idx,
	heroDataType,
	level,
	exp,

	hp,
	critical_per,
	physical_att,
	fire_att,
	water_att,
	lightning_att,
	wind_att,
	ground_att,
	physical_def,
	attribute_def,
	fire_def,
	water_def,
	lightning_def,
	wind_def,
	ground_def,

	critical_luck,
	luck,
};

/// <summary>
/// Hero job codes start at 1.
/// </summary>
public enum HeroJobType
{
    A = 1,
    D = 2,
    H = 3,
};
