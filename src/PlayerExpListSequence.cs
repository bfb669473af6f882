/*
 * Two field positions for player level rows.
 */
using UnityEngine;

public enum PlayerExpListSequence
{
	level,				// 0
	exp,				// 1
};
