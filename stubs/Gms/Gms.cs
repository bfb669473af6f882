// Stand-in for the Google Play services Android bindings that src/Com/Google/Android/Gms names (types only).
namespace Com.Google.Android.Gms.Common.Api
{
	public class Status { }
	public class PendingResult<T> { }
	public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class PlayerStats { }
	public class Stats_LoadPlayerStatsResultObject { }
}
