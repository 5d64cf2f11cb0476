/*
 * Drives the shop panel with coin and real-money purchases and checks the results. The checks
 * cover store balances, upgrade levels, price and sprite labels and the achievements saved in
 * PlayerPrefs. Real-money items pay out only when Billing.AnswerPaid is set, and coin prices are
 * shown by the balance left after each click.
 */
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// The six pan ids, in shop order, for checks on all pans.
    /// </summary>
    static readonly string[] Pans = { Assets.PAN1_ITEM_ID, Assets.PAN2_ITEM_ID, Assets.PAN3_ITEM_ID, Assets.PAN4_ITEM_ID, Assets.PAN5_ITEM_ID, Assets.PAN6_ITEM_ID };

    [Fact]
    public void BuysAPanWithCoinsAndSaysNotEnoughCoinsWhenShort()
    {
        Coins(1100);
        Do("click Shop");
        Assert.Equal("1100", Text("Balance"));
        // The second click on Pan2 charges nothing: 1100 less 500 leaves 600, and the balance
        // stays at one.
        Do("click Pan2", "click Pan2");
        Assert.Equal(1, Balance(Assets.PAN2_ITEM_ID));
        Assert.Equal("600", Text("Balance"));
        Assert.False(Shown("NotEnoughCoins"));
        Do("click Pan3");
        // Pan3 costs more than the 600 coins left, so nothing is bought and the panel asks for
        // more coins.
        Assert.Equal(0, Balance(Assets.PAN3_ITEM_ID));
        Assert.Equal(600, Balance(Assets.COINS_ITEM_ID));
        Assert.True(Shown("NotEnoughCoins"));
    }

    [Fact]
    public void PowerUpsAreBoughtOneAtATimeOrFifteenInAPackage()
    {
        Coins(1300);
        Do("click Shop", "click AutoTrash", "click AutoTrashPackage");
        // The starter unit, one single purchase and a package of 15 make 17, and together they use
        // all 1300 coins.
        Assert.Equal(17, Balance(Assets.AUTO_TRASH_ID));
        Assert.Equal("17", Find<StoreItem>("AutoTrashPackage").totalLabel.text);
        Assert.Equal(0, Balance(Assets.COINS_ITEM_ID));
    }

    [Fact]
    public void UpgradeRaisesTheLevelItsLightsIconAndPriceUntilNonAtTheTop()
    {
        Coins(1400);
        Do("click Shop", "click UpgradePan1");
        var pan = Find<StoreItemUpgradeAble>("UpgradePan1");
        Assert.Equal(1, StoreInventory.GetGoodUpgradeLevel(Assets.PAN1_ITEM_ID));
        Assert.Equal("400", pan.price.text);
        Assert.Equal("Pan1 2", pan.icon.spriteName);
        // One light is lit per level plus one, so level 1 lights two of the four.
        Assert.Equal(new[] { "upgrad-bar", "upgrad-bar", "upgrad-bar-off", "upgrad-bar-off" }, pan.upgradeLights.Select(l => l.spriteName));
        Do("click UpgradePan1", "click UpgradePan1");
        Assert.Equal(3, StoreInventory.GetGoodUpgradeLevel(Assets.PAN1_ITEM_ID));
        // At level 3 the price label reads "NON", all four lights are on and the button is
        // disabled.
        Assert.Equal("NON", pan.price.text);
        Assert.Equal("upgrad-bar", pan.upgradeLights[3].spriteName);
        Assert.Contains("UpgradePan1 is disabled", Output("click UpgradePan1"));
    }

    [Fact]
    public void UpgradeWithoutEnoughCoinsSaysSo()
    {
        Do("click Shop", "click UpgradePlate");
        // The test starts with no coins, so the plate upgrade fails.
        Assert.Equal(0, StoreInventory.GetGoodUpgradeLevel(Assets.PLATE_ID));
        Assert.True(Shown("NotEnoughCoins"));
    }

    [Fact]
    public void AllPansUpgradeLiftsEachLowerPan()
    {
        // Pan2 starts at level 2 so the test can check what the all-pans upgrade does to a pan
        // above the others.
        StoreInventory.GiveItem(Assets.LEVEL_2_PAN2_ID, 1);
        Coins(1000);
        Do("click Shop", "click UpgradeAllPans");
        // The all-pans upgrade raises every pan to level 1, and Pan2 keeps its level 2.
        Assert.Equal(new[] { 1, 2, 1, 1, 1, 1 }, Pans.Select(StoreInventory.GetGoodUpgradeLevel));
        // Each single pan's next price follows its new level.
        Assert.Equal("400", Find<StoreItemUpgradeAble>("UpgradePan3").price.text);
        Coins(6000);
        Do("click UpgradeAllPans", "click UpgradeAllPans");
        Assert.All(Pans, pan => Assert.Equal(3, StoreInventory.GetGoodUpgradeLevel(pan)));
        Assert.Equal("NON", Find<StoreItemUpgradeAble>("UpgradeAllPans").price.text);
    }

    [Fact]
    public void PerfectKitchenIsAchievedWithTheLastPanOfAFullyUpgradedKitchen()
    {
        // The plate and all pans are at level 3, and pans two to five are owned along with the
        // starter pan, so Pan6 is the only one missing.
        StoreInventory.GiveItem(Assets.PlATE_LEVEL_3_ID, 1);
        StoreInventory.GiveItem(Assets.LEVEL_3_ALL_PAN_ID, 1);
        foreach (var pan in Pans.Skip(1).Take(4)) StoreInventory.GiveItem(pan, 1);
        Coins(2500);
        Do("click Shop");
        Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefsTags.perfectKitchenAchievement, 0));
        Do("click Pan6");
        // Buying the last pan sets the achievement flag.
        Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefsTags.perfectKitchenAchievement, 0));
    }

    [Fact]
    public void UnpaidRealMoneyItemGivesNothingAndPaidGivesItsCoins()
    {
        Do("click Shop", "click CoinPacks", "click SmallCoins");
        // An unpaid purchase gives no coins.
        Assert.Equal(0, Balance(Assets.COINS_ITEM_ID));
        Billing.AnswerPaid = true;
        Do("click SmallCoins");
        Assert.Equal(1560, Balance(Assets.COINS_ITEM_ID));
        // Paid coins count toward coins earned and refresh the shown balance.
        Assert.Equal(1560, PlayerPrefs.GetInt(PlayerPrefsTags.coinsEarned, 0));
        Assert.Equal("1560", Text("Balance"));
    }

    [Fact]
    public void PaidItemsGiveTheirExtrasOnceAlsoAfterAVisitToGameplay()
    {
        // A trip into a level and back home comes before the purchases, so the extras are checked
        // after a visit to gameplay.
        Do("click Play", "click Breakfast", "click Level1", "click Ok", "click Pause", "click Home");
        Billing.AnswerPaid = true;
        Do("click Shop", "click StarterPack");
        // An exact 500 shows the starter pack's coins were given once.
        Assert.Equal(500, Balance(Assets.COINS_ITEM_ID));
        Assert.Equal(500, PlayerPrefs.GetInt(PlayerPrefsTags.coinsEarned, 0));
        Assert.Equal(1, StoreInventory.GetGoodUpgradeLevel(Assets.PLATE_ID));
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 1 }, Pans.Select(StoreInventory.GetGoodUpgradeLevel));
        // The starter pack gives the first two pans, and the third stays unowned.
        Assert.Equal(new[] { 1, 1, 0 }, Pans.Take(3).Select(Balance));

        Do("click UnlockEverything");
        Assert.DoesNotContain(0, Pans.Select(Balance));
        Assert.Equal(new[] { 3, 3, 3, 3, 3, 3 }, Pans.Select(StoreInventory.GetGoodUpgradeLevel));
        // Unlock Everything also disables the main menu object's button.
        Assert.False(Live<MainMenuScript>().GetComponent<UIButton>().enabled);
        Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefsTags.perfectKitchenAchievement, 0));
    }

    [Fact]
    public void PaidChefsHelperPackClosesItsOffer()
    {
        // The offer panel is moved in directly, without waiting for the offer rule.
        Find<GUIAnimNGUI>("ChefsHelpOffer").MoveIn();
        Billing.AnswerPaid = true;
        Do("click BuyChefsHelp");
        Assert.Equal(1, Balance(Assets.CHEF_HELPER_PACK_ID));
        Assert.False(Shown("ChefsHelpOffer"));
    }
}
