// Stand-in for the Soomla store plug-in (namespace Soomla.Store): it loads the game's catalog, keeps balances
// and current upgrades in PlayerPrefs, sells items for coins and raises the store's events. Its billing of
// real-money items is a stand-in too: it answers unpaid and nothing is given; only a test's own call makes it pay.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        string GetCurrencyId();
        PurchasableVirtualItem[] GetItems();
    }

    public class PurchasableVirtualItem
    {
        public string ItemId { get; }
        public string Name { get; }
        internal readonly int price;
        internal readonly string marketPrice;

        public PurchasableVirtualItem(string itemId, string name, int price, string marketPrice)
        {
            ItemId = itemId;
            Name = name;
            this.price = price;
            this.marketPrice = marketPrice;
        }
    }

    public class VirtualGood : PurchasableVirtualItem
    {
        public VirtualGood(string itemId, string name, int price) : base(itemId, name, price, null) { }
        public VirtualGood(string itemId, string name, string marketPrice) : base(itemId, name, 0, marketPrice) { }
    }

    // A good that is owned once, such as a pan: a purchase while it is owned is refused and costs nothing.
    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string itemId, string name, int price) : base(itemId, name, price) { }
    }

    public class UpgradeVG : VirtualGood
    {
        internal readonly string goodItemId;

        public UpgradeVG(string goodItemId, string itemId, string name, int price) : base(itemId, name, price)
        {
            this.goodItemId = goodItemId;
        }

        /// <summary>
        /// Holds only the price, under purchasableItem and pvi_amount, whereas Soomla's
        /// toJSONObject gives the whole item.
        /// </summary>
        public JSONObject toJSONObject() =>
            new JSONObject("purchasableItem", new JSONObject("pvi_amount", new JSONObject(price.ToString())));
    }

    public class VirtualCurrencyPack : PurchasableVirtualItem
    {
        internal readonly int currencyAmount;

        public VirtualCurrencyPack(string itemId, string name, int currencyAmount, string marketPrice)
            : base(itemId, name, 0, marketPrice)
        {
            this.currencyAmount = currencyAmount;
        }
    }

    public class JSONObject
    {
        readonly string key, value;
        readonly JSONObject child;

        internal JSONObject(string value) { this.value = value; }
        internal JSONObject(string key, JSONObject child) { this.key = key; this.child = child; }

        public JSONObject GetField(string name) => name == key ? child : null;
        public override string ToString() => value ?? "{\"" + key + "\":" + child + "}";
    }

    public class InsufficientFundsException : Exception
    {
        public InsufficientFundsException(string itemId) : base("Not enough coins for " + itemId) { }
    }

    public static class StoreEvents
    {
        public static Action OnSoomlaStoreInitialized = delegate { };
        public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
        public static Action<VirtualGood, int, int> OnGoodBalanceChanged = delegate { };
        public static Action<VirtualGood, UpgradeVG> OnGoodUpgrade = delegate { };
    }

    public static class SoomlaStore
    {
        public static bool Initialized { get; internal set; }

        public static void Initialize(IStoreAssets assets)
        {
            StoreInfo.currencyId = assets.GetCurrencyId();
            StoreInfo.items = assets.GetItems();
            Initialized = true;
            StoreEvents.OnSoomlaStoreInitialized();
        }
    }

    public static class StoreInfo
    {
        internal static string currencyId;
        internal static PurchasableVirtualItem[] items = new PurchasableVirtualItem[0];

        internal static PurchasableVirtualItem Find(string itemId) => items.FirstOrDefault(i => i.ItemId == itemId);

        public static List<UpgradeVG> GetUpgradesForVirtualGood(string goodItemId) =>
            items.OfType<UpgradeVG>().Where(u => u.goodItemId == goodItemId).ToList();
    }

    public static class StoreInventory
    {
        /// <summary>
        /// Balances live in PlayerPrefs under "balance." plus the id and read 0 when unset; Soomla
        /// keeps them in its own storage.
        /// </summary>
        public static int GetItemBalance(string itemId) => PlayerPrefs.GetInt("balance." + itemId, 0);

        public static void GiveItem(string itemId, int amount)
        {
            switch (StoreInfo.Find(itemId))
            {
                case UpgradeVG upgrade:
                    PlayerPrefs.SetString("upgrade." + upgrade.goodItemId, itemId);
                    PlayerPrefs.SetInt("balance." + itemId, 1);
                    StoreEvents.OnGoodUpgrade((VirtualGood)StoreInfo.Find(upgrade.goodItemId), upgrade);
                    break;
                case VirtualCurrencyPack pack:
                    GiveItem(StoreInfo.currencyId, pack.currencyAmount * amount);
                    break;
                case var item:
                    int balance = GetItemBalance(itemId) + amount;
                    PlayerPrefs.SetInt("balance." + itemId, balance);
                    if (item is VirtualGood good) StoreEvents.OnGoodBalanceChanged(good, balance, amount);
                    break;
            }
        }

        public static void TakeItem(string itemId, int amount) { GiveItem(itemId, -amount); }

        public static bool CanAfford(string itemId)
        {
            var item = StoreInfo.Find(itemId);
            return item.marketPrice != null || GetItemBalance(StoreInfo.currencyId) >= item.price;
        }

        public static void BuyItem(string itemId)
        {
            var item = StoreInfo.Find(itemId);
            if (item is LifetimeVG && GetItemBalance(itemId) > 0) return;
            // A real-money item is only logged here and given only when Billing.AnswerPaid is set;
            // Soomla instead starts a purchase through the platform's billing.
            if (item.marketPrice != null)
            {
                Debug.Log("Billing: " + item.Name + " for " + item.marketPrice + (Billing.AnswerPaid ? ", paid" : ", not paid"));
                if (!Billing.AnswerPaid) return;
            }
            else
            {
                if (!CanAfford(itemId)) throw new InsufficientFundsException(itemId);
                TakeItem(StoreInfo.currencyId, item.price);
            }
            GiveItem(itemId, 1);
            StoreEvents.OnItemPurchased(item, "");
        }

        public static int GetGoodUpgradeLevel(string goodItemId)
        {
            string current = PlayerPrefs.GetString("upgrade." + goodItemId, null);
            return StoreInfo.GetUpgradesForVirtualGood(goodItemId).FindIndex(u => u.ItemId == current) + 1;
        }

        public static void UpgradeGood(string goodItemId)
        {
            BuyItem(StoreInfo.GetUpgradesForVirtualGood(goodItemId)[GetGoodUpgradeLevel(goodItemId)].ItemId);
        }
    }

    // The billing of real-money items: it answers unpaid. Only a test's own call sets AnswerPaid.
    public static class Billing
    {
        public static bool AnswerPaid;
    }
}
