/*
 * Six field positions, idx at 0 through firstWave at 5, in declaration order.
 */
using UnityEngine;

public enum FallenHeroListSequence
{
    idx,
    needBattleticket,
    background,

    rewardExp,
    rewardIdx,
    firstWave,
};
