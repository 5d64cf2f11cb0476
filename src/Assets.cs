/*
 * Builds the store's catalog. The store asks once for the currency id and the item list. GetItems
 * first lists coin packs and goods sold for real money, then helpers and pans priced in coins, and
 * then appends three upgrade tiers each for the plate, each pan and all pans through addUpgrades.
 * The coin id returned here names the balance that coin packs fill and coin prices draw from. An
 * upgrade's level follows its place among its good's upgrades in the returned list, so the order
 * of ids passed to addUpgrades sets the levels.
 */
using System.Collections.Generic;
using Soomla.Store;

// The store's catalog: the coins, the items sold for real money and those bought with coins.
public class Assets : IStoreAssets
{
    /// <summary>
    /// Id that GetCurrencyId returns; every numeric price of a good below is paid out of this
    /// balance.
    /// </summary>
    public const string COINS_ITEM_ID = "Coins";

    public const string SMALLCOINSID = "SmallCoins";
    public const string MEDIUMCOINSID = "MediumCoins";
    public const string LARGECOINSID = "LargeCoins";
    public const string UNLOCK_EVERYTHING_ID = "UnlockEverything";
    public const string CHEF_HELPER_PACK_ID = "ChefsHelperPack";
    public const string LIMITED_TIME_OFFER_ID = "StarterPack";
    public const string NO_ADS_ID = "NoAds";

    /// <summary>
    /// Single helpers cost 100 coins each; the packages below are separate goods at 1200 coins.
    /// </summary>
    public const string AUTO_SHUTDOWN_ID = "AutoShutdown";
    public const string AUTO_TRASH_ID = "AutoTrash";
    public const string TIME_STOP_ID = "TimeStop";
    public const string PACKAGE_AUTO_SHUTDOWN_ID = "AutoShutdownPackage";
    public const string PACKAGE_AUTO_TRASH_ID = "AutoTrashPackage";
    public const string PACKAGE_TIME_STOP_ID = "TimeStopPackage";

    /// <summary>
    /// Plate and Pan1 are goods at price 0; addUpgrades ties their upgrades to them through these
    /// ids.
    /// </summary>
    public const string PLATE_ID = "Plate";
    public const string PAN1_ITEM_ID = "Pan1";
    public const string PAN2_ITEM_ID = "Pan2";
    public const string PAN3_ITEM_ID = "Pan3";
    public const string PAN4_ITEM_ID = "Pan4";
    public const string PAN5_ITEM_ID = "Pan5";
    public const string PAN6_ITEM_ID = "Pan6";
    public const string ALL_PAN_UPGRADE_ID = "AllPans";

    public const string PLATE_LEVEL_1_ID = "PlateLevel1";
    public const string PLATE_LEVEL_2_ID = "PlateLevel2";
    public const string PlATE_LEVEL_3_ID = "PlateLevel3";

    public const string LEVEL_1_PAN1_ID = "Pan1Level1";
    public const string LEVEL_2_PAN1_ID = "Pan1Level2";
    public const string LEVEL_3_PAN1_ID = "Pan1Level3";
    public const string LEVEL_1_PAN2_ID = "Pan2Level1";
    public const string LEVEL_2_PAN2_ID = "Pan2Level2";
    public const string LEVEL_3_PAN2_ID = "Pan2Level3";
    public const string LEVEL_1_PAN3_ID = "Pan3Level1";
    public const string LEVEL_2_PAN3_ID = "Pan3Level2";
    public const string LEVEL_3_PAN3_ID = "Pan3Level3";
    public const string LEVEL_1_PAN4_ID = "Pan4Level1";
    public const string LEVEL_2_PAN4_ID = "Pan4Level2";
    public const string LEVEL_3_PAN4_ID = "Pan4Level3";
    public const string LEVEL_1_PAN5_ID = "Pan5Level1";
    public const string LEVEL_2_PAN5_ID = "Pan5Level2";
    public const string LEVEL_3_PAN5_ID = "Pan5Level3";
    public const string LEVEL_1_PAN6_ID = "Pan6Level1";
    public const string LEVEL_2_PAN6_ID = "Pan6Level2";
    public const string LEVEL_3_PAN6_ID = "Pan6Level3";
    public const string LEVEL_1_ALL_PAN_ID = "AllPansLevel1";
    public const string LEVEL_2_ALL_PAN_ID = "AllPansLevel2";
    public const string LEVEL_3_ALL_PAN_ID = "AllPansLevel3";

    public string GetCurrencyId()
    {
        return COINS_ITEM_ID;
    }

    public PurchasableVirtualItem[] GetItems()
    {
        var items = new List<PurchasableVirtualItem>
        {
            new VirtualCurrencyPack(SMALLCOINSID, "Small Coins Pack", 1560, "$0.99"),
            new VirtualCurrencyPack(MEDIUMCOINSID, "Medium Coins Pack", 3340, "$1.99"),
            new VirtualCurrencyPack(LARGECOINSID, "Large Coins Pack", 7950, "$3.99"),
            new VirtualGood(UNLOCK_EVERYTHING_ID, "Unlock Everything", "$4.99"),
            new VirtualGood(CHEF_HELPER_PACK_ID, "Chef's Helper Pack", "$2.99"),
            new VirtualGood(LIMITED_TIME_OFFER_ID, "Starter Pack", "$1.99"),
            new VirtualGood(NO_ADS_ID, "No Ads", "$0.99"),
            new VirtualGood(AUTO_SHUTDOWN_ID, "Auto Shutdown", 100),
            new VirtualGood(AUTO_TRASH_ID, "Auto Trash", 100),
            new VirtualGood(TIME_STOP_ID, "Time Stop", 100),
            new VirtualGood(PACKAGE_AUTO_SHUTDOWN_ID, "Auto Shutdown x15", 1200),
            new VirtualGood(PACKAGE_AUTO_TRASH_ID, "Auto Trash x15", 1200),
            new VirtualGood(PACKAGE_TIME_STOP_ID, "Time Stop x15", 1200),
            new VirtualGood(PLATE_ID, "Plate", 0),
            new VirtualGood(PAN1_ITEM_ID, "Pan 1", 0),
            new LifetimeVG(PAN2_ITEM_ID, "Pan 2", 500),
            new LifetimeVG(PAN3_ITEM_ID, "Pan 3", 1000),
            new LifetimeVG(PAN4_ITEM_ID, "Pan 4", 1500),
            new LifetimeVG(PAN5_ITEM_ID, "Pan 5", 2000),
            new LifetimeVG(PAN6_ITEM_ID, "Pan 6", 2500),
            new VirtualGood(ALL_PAN_UPGRADE_ID, "All Pans", 0)
        };
        // Plate and pan tiers start at 200 coins, giving 200, 400 and 800; the all-pans tiers
        // start at 1000, giving 1000, 2000 and 4000.
        addUpgrades(items, PLATE_ID, 200, PLATE_LEVEL_1_ID, PLATE_LEVEL_2_ID, PlATE_LEVEL_3_ID);
        addUpgrades(items, PAN1_ITEM_ID, 200, LEVEL_1_PAN1_ID, LEVEL_2_PAN1_ID, LEVEL_3_PAN1_ID);
        addUpgrades(items, PAN2_ITEM_ID, 200, LEVEL_1_PAN2_ID, LEVEL_2_PAN2_ID, LEVEL_3_PAN2_ID);
        addUpgrades(items, PAN3_ITEM_ID, 200, LEVEL_1_PAN3_ID, LEVEL_2_PAN3_ID, LEVEL_3_PAN3_ID);
        addUpgrades(items, PAN4_ITEM_ID, 200, LEVEL_1_PAN4_ID, LEVEL_2_PAN4_ID, LEVEL_3_PAN4_ID);
        addUpgrades(items, PAN5_ITEM_ID, 200, LEVEL_1_PAN5_ID, LEVEL_2_PAN5_ID, LEVEL_3_PAN5_ID);
        addUpgrades(items, PAN6_ITEM_ID, 200, LEVEL_1_PAN6_ID, LEVEL_2_PAN6_ID, LEVEL_3_PAN6_ID);
        addUpgrades(items, ALL_PAN_UPGRADE_ID, 1000, LEVEL_1_ALL_PAN_ID, LEVEL_2_ALL_PAN_ID, LEVEL_3_ALL_PAN_ID);
        return items.ToArray();
    }

    // Three upgrades of a good, each twice the price of the one before.
    private static void addUpgrades(List<PurchasableVirtualItem> items, string goodId, int price, params string[] upgradeIds)
    {
        // Makes one upgrade per id passed, in the given order, so the first id becomes level 1.
        for (int i = 0; i < upgradeIds.Length; i++)
        {
            // The shift doubles the base at each step: with 200, i = 0, 1, 2 gives 200, 400, 800.
            // The name reads like "Pan3 level 2".
            items.Add(new UpgradeVG(goodId, upgradeIds[i], goodId + " level " + (i + 1), price << i));
        }
    }
}
