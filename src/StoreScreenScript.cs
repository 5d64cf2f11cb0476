/*
 * Keeps the shop's coin balance label current and switches between its items tab and coins tab. It
 * updates the balance when either tab opens and on the store's purchase and upgrade events. It
 * listens to those events only while enabled, and the last instance to run Awake is the one
 * exposed as instance.
 */
using Soomla.Store;
using UnityEngine;

public class StoreScreenScript : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites this field, so with two shops loaded it points to the latest one.
    /// </summary>
    public static StoreScreenScript instance;

    public UILabel coinsLabel;
    public GameObject coinsTab;
    public GameObject itemsTab;
    public GUIAnimNGUI notEnoughCoins;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        // These subscriptions are paired with the removals in OnDisable, so an inactive shop does
        // not react to store events.
        StoreEvents.OnItemPurchased += onItemPurchased;
        StoreEvents.OnGoodUpgrade += onGoodUpgrade;
    }

    void OnDisable()
    {
        StoreEvents.OnItemPurchased -= onItemPurchased;
        StoreEvents.OnGoodUpgrade -= onGoodUpgrade;
    }

    void onItemPurchased(PurchasableVirtualItem pvi, string payload)
    {
        addCoins();
    }

    void onGoodUpgrade(VirtualGood vg, UpgradeVG uvg)
    {
        addCoins();
    }

    public void OpenDefaultStore()
    {
        coinsTab.SetActive(false);
        itemsTab.SetActive(true);
        addCoins();
    }

    public void OpenCoins()
    {
        itemsTab.SetActive(false);
        coinsTab.SetActive(true);
        addCoins();
    }

    public void addCoins()
    {
        // The label shows the COINS_ITEM_ID balance as a plain number.
        coinsLabel.text = StoreInventory.GetItemBalance(Assets.COINS_ITEM_ID).ToString();
    }

    public void NoEnoughCoins()
    {
        notEnoughCoins.MoveIn();
    }
}
