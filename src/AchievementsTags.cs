/// <summary>
/// Holds the id strings for one achievement and one leaderboard.
/// </summary>
public static class AchievementsTags
{
    public static string achievement_perfect_kitchen = "achievement_perfect_kitchen";

    public static string leaderboard_no_of_customers_served = "leaderboard_no_of_customers_served";
}
