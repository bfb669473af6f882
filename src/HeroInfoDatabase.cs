/*
 * Field positions for hero stat rows and hero info rows, plus a job type numbered 1 to 3.
 */
using UnityEngine;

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

public enum HeroInfoSequence
{
	idx,					// 0

	heroName,				// 1
	desc,					// 2
	fullImage,				// 3
	iconImage,				// 4 

	star,					// 5
	isHero,					// 6

	attr,					// 7
	jobType,				// 8

	heroDataType,			// 9

	skill1,					// 10
	skill2,					// 11
	skill3,
	skill4,
	skill5,
	skill6,
	skill7,
	/// <summary>
	/// The explicit values 17 and 18 follow skill7 at 16, so the positions stay contiguous.
	/// </summary>
	name_en = 17,
	desc_en = 18,
	// The names the other callers use.
	name = heroName,
	/// <summary>
	/// Each alias shares its target's value, so hatIcon is 4 and attribute_type is 7; ToString on
	/// these values may return either name.
	/// </summary>
	hatIcon = iconImage,
	attribute_type = attr,
};

public enum HeroJobType
{
    A = 1,
    D = 2,
    H = 3,
};
