/*
 * Result of a player-stats load, extending Result with access to PlayerStats.
 */
namespace Com.Google.Android.Gms.Games.Stats
{

	using Result = Com.Google.Android.Gms.Common.Api.Result;

	public interface Stats_LoadPlayerStatsResult : Result
	{
			PlayerStats getPlayerStats();
	}

}
