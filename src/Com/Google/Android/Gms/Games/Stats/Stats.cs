/*
 * Declares loading player stats through an API client, optionally forcing a reload, and returns a
 * pending result.
 */
namespace Com.Google.Android.Gms.Games.Stats
{
	using GoogleApiClient = Com.Google.Android.Gms.Common.Api.GoogleApiClient;

    public interface Stats
    {
        Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient apiClient, bool forceReload);
    }
}
