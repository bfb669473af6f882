/*
 * Interfaces for loading player statistics: loadPlayerStats takes an API client and a bool flag
 * and returns a pending result, and the load-result interface exposes the PlayerStats.
 */
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
    //
	// Summary:
	//     Stats management
	public interface Stats
    {
		PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);

	}

	public interface Stats_LoadPlayerStatsResult : Result
	{
		PlayerStats getPlayerStats();

	}

}
