/*
 * Holds string constants in GPGSIds that name achievement and leaderboard identifiers. It also
 * declares TestSave, a static flag that Test2 sets to true when the menu starts or its panel
 * closes.
 */
using UnityEngine;

public static class GPGSIds
{
    public const string achievement_5 = "YOUR_ACHIEVEMENT_5_ID";
    public const string leaderboard_leaderboard = "YOUR_LEADERBOARD_ID";
    public const string leaderboard_test = "YOUR_TEST_LEADERBOARD_ID";
    public const string achievement_1 = "YOUR_ACHIEVEMENT_1_ID";
    public const string achievement_2 = "YOUR_ACHIEVEMENT_2_ID"; 
    public const string achievement_3 = "YOUR_ACHIEVEMENT_3_ID";
    public const string achievement_4 = "YOUR_ACHIEVEMENT_4_ID";
}



public static class TestSave
{
    public static bool isTest = false;
}
