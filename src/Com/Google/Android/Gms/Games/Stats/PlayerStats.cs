/*
 * Read-only player statistics: session length, count and percentile, churn and spend figures,
 * purchases and days since last play.
 */
namespace Com.Google.Android.Gms.Games.Stats
{

	public interface PlayerStats
	{
		float getAverageSessionLength();
		float getChurnProbability();
		int getDaysSinceLastPlayed();
		int getNumberOfPurchases();
		int getNumberOfSessions();
		float getSessionPercentile();
		float getSpendPercentile();
		float getSpendProbability();
	}

}
