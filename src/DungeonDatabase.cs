/*
 * Field positions 0 to 14 for dungeon rows, implicit by declaration order, plus a three-value
 * dungeon type.
 */
using UnityEngine;

public enum DungeonListSequence
{
    idx,
    title,
    desc,
    background,
    needBattleticket,

    rwd_exp,
    firstClear_rwd,
    clear_rwd,

    stroy1,
    story2,
    action1,
    action2,
    action3,
    title_en,
    desc_en,
};

public enum DungeonType
{
    dungeon_0,
    dungeon_1,
    dungeon_2,
}
