/// <summary>
/// Achievement and leaderboard ids that GameUI passes to Social.ReportProgress and
/// Social.ReportScore. In ReportAchievementsProgress the eight achievement ids correspond, in
/// order, to unlocked car counts one through eight.
/// </summary>
public static class GooglePlayConstants
{
    public const string achievement_lil_pickup = "YOUR_ACHIEVEMENT_ID_LIL_PICKUP";
    public const string achievement_the_red_truck = "YOUR_ACHIEVEMENT_ID_THE_RED_TRUCK";
    public const string achievement_city_bus = "YOUR_ACHIEVEMENT_ID_CITY_BUS";
    public const string achievement_ambulance = "YOUR_ACHIEVEMENT_ID_AMBULANCE";
    public const string achievement_corpo_truck = "YOUR_ACHIEVEMENT_ID_CORPO_TRUCK";
    public const string achievement_taxi_cab = "YOUR_ACHIEVEMENT_ID_TAXI_CAB";
    public const string achievement_humvee = "YOUR_ACHIEVEMENT_ID_HUMVEE";
    public const string achievement_the_police = "YOUR_ACHIEVEMENT_ID_THE_POLICE";

    public const string leaderboard_best_drivers = "YOUR_LEADERBOARD_ID_BEST_DRIVERS";
}
