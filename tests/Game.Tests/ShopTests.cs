using System;
using System.IO;
using Soomla.Store;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ShopTests
{
    [Fact]
    public void BuysAPanWithCoinsAndSaysNotEnoughCoinsWhenShort()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt"));
        Engine.Reset();
        StoreItem pan = null;
        GUIAnimNGUI message = null;
        Engine.Register("shop", () =>
        {
            var store = new GameObject("Shop").AddComponent<StoreScreenScript>();
            store.coinsLabel = new GameObject("Balance").AddComponent<UILabel>();
            store.itemsTab = new GameObject("ItemsTab");
            store.coinsTab = new GameObject("CoinsTab");
            message = store.notEnoughCoins = new GameObject("NotEnoughCoins").AddComponent<GUIAnimNGUI>();
            pan = new GameObject("Pan2").AddComponent<StoreItem>();
            pan.itemID = Assets.PAN2_ITEM_ID;
        });
        Engine.Load("shop");
        SoomlaStore.Initialize(new Assets());
        StoreInventory.GiveItem(Assets.COINS_ITEM_ID, 600);

        pan.OnPurchaseClicked();
        Assert.Equal(1, StoreInventory.GetItemBalance(Assets.PAN2_ITEM_ID));
        Assert.Equal(100, StoreInventory.GetItemBalance(Assets.COINS_ITEM_ID));
        Assert.False(message.shown);

        pan.OnPurchaseClicked();
        Assert.Equal(1, StoreInventory.GetItemBalance(Assets.PAN2_ITEM_ID));
        Assert.True(message.shown);
    }
}
