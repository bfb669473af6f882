/*
 * Holds one leaderboard string constant, which is compiled by value into every place that reads
 * it.
 */
using UnityEngine;

public static class GPGSIds 
{
    public const string leaderboard_score = "LEADERBOARD_ID_PLACEHOLDER";
}
