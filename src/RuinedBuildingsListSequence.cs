/*
 * Same six field positions, 0 to 5, as FallenHeroListSequence, declared as a distinct type.
 */
using UnityEngine;

public enum RuinedBuildingsListSequence
{
    idx,
    needBattleticket,
    background,

    rewardExp,
    rewardIdx,
    firstWave,
};
