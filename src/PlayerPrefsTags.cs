/// <summary>
/// Holds ten static string fields for other code to share as keys or values; they are not readonly,
/// so any code can reassign one at run time.
/// </summary>
public static class PlayerPrefsTags
{
    public static string GAMEMODE = "gamemode";

    public static string LEVELNO = "levelno";

    public static string WhatToLoad = "whattoload";

    public static string MAINMENU = "mainmenu";

    public static string LEVELSELECTION = "levelselection";

    public static string coinsEarned = "coinsEarned";

    public static string ordersServed = "ordersServed";

    public static string levelAchieved = "levelAchieved";

    public static string chefsName = "chefsName";

    public static string perfectKitchenAchievement = "perfectKitchenAchievement";
}
