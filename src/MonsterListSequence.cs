/*
 * Field positions for monster rows: identity fields, seven skill levels, then seven gear triples
 * of idx, level and reinforce.
 */
using UnityEngine;

public enum MonsterListSequence
{
    idx,
	prefab_name,
	hero_idx,
	hero_name,
	star,
	level,

	skill1_level,
	skill2_level,
	skill3_level,
	skill4_level,
	skill5_level,
	skill_6_level,
	skill7_level,

	/// <summary>
	/// The gear triples start at 13, so slot k, counted from 0, has its idx at 13 plus 3k, which
	/// puts helmet_idx at 31.
	/// </summary>
	ring_idx,
	ring_level,
	ring_reinforce,

	necklace_idx,
	necklace_level,
	necklace_reinforce,

	belt_idx,
	belt_level,
	belt_reinforce,

	earring_idx,
	earring_level,
	earring_reinforce,

	weapon_idx,
	weapon_level,
	weapon_reinforce,

	armor_idx,
	armor_level,
	armor_reinforce,

	helmet_idx,
	helmet_level,
	helmet_reinforce,
};
