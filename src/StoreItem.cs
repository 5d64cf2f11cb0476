/*
 * A store entry bound to one catalog item by itemID keeps its count label in sync with the Soomla
 * inventory and handles its purchase flow. It subscribes to the static StoreEvents while enabled
 * and refreshes the label on every balance change. OnPurchaseClicked checks affordability and
 * ownership rules before buying, and onItemPurchased turns a bought package into 15 of its
 * contained item. PurchaseSuccessful grants coins or item bundles for given skus and then
 * re-checks the perfect-kitchen achievement flag stored in PlayerPrefs.
 */
using UnityEngine;
using Soomla.Store;
using System.Collections.Generic;

public class StoreItem : MonoBehaviour {

	public UILabel price;
	public UISprite icon;
	public UILabel itemDesc;
	public UILabel totalLabel;
	/// <summary>
	/// Catalog id this entry represents; every event handler compares against it, so each instance
	/// reacts only to its own item.
	/// </summary>
	public string itemID;
	
	/// <summary>
	/// Subscriptions are paired with OnDisable so an inactive entry gets no events and re-enabling
	/// does not add a second handler.
	/// </summary>
	void OnEnable(){
		StoreEvents.OnItemPurchased += onItemPurchased;
		StoreEvents.OnGoodBalanceChanged += onGoodBalanceChange;
		// A package shows the balance of the item it contains rather than its own balance, e.g.
		// the auto-trash package shows the auto-trash count.
		if(itemID == Assets.PACKAGE_AUTO_SHUTDOWN_ID){
			totalLabel.text = StoreInventory.GetItemBalance(Assets.AUTO_SHUTDOWN_ID).ToString();
		}else if(itemID == Assets.PACKAGE_AUTO_TRASH_ID){
			totalLabel.text = StoreInventory.GetItemBalance(Assets.AUTO_TRASH_ID).ToString();
		}else if(itemID == Assets.PACKAGE_TIME_STOP_ID){
			totalLabel.text = StoreInventory.GetItemBalance(Assets.TIME_STOP_ID).ToString();
		}else if(itemID == Assets.AUTO_SHUTDOWN_ID || itemID == Assets.AUTO_TRASH_ID || itemID == Assets.TIME_STOP_ID){
			totalLabel.text = StoreInventory.GetItemBalance(itemID).ToString();
		}
		if(itemID == Assets.UNLOCK_EVERYTHING_ID){
			if(StoreInventory.GetItemBalance(Assets.UNLOCK_EVERYTHING_ID) > 0){
			}
		}else if(itemID == Assets.CHEF_HELPER_PACK_ID){
			if(StoreInventory.GetItemBalance(Assets.CHEF_HELPER_PACK_ID) > 0){
			}
		}else if(itemID == Assets.LIMITED_TIME_OFFER_ID){

		}
	}

	/// <summary>
	/// Removes the handlers added in OnEnable so the static events hold no reference to this entry
	/// once it is disabled.
	/// </summary>
	void OnDisable(){
		StoreEvents.OnItemPurchased -= onItemPurchased;
		StoreEvents.OnGoodBalanceChanged -= onGoodBalanceChange;
	}

	/// <summary>
	/// Fires for any good, not just this one, so it re-reads the balance with the same
	/// package-to-item mapping as OnEnable; the event arguments are not used.
	/// </summary>
	void onGoodBalanceChange (VirtualGood vg, int balance, int amountAdded) {
		if(itemID == Assets.PACKAGE_AUTO_SHUTDOWN_ID){
			totalLabel.text = StoreInventory.GetItemBalance(Assets.AUTO_SHUTDOWN_ID).ToString();
		}else if(itemID == Assets.PACKAGE_AUTO_TRASH_ID){
			totalLabel.text = StoreInventory.GetItemBalance(Assets.AUTO_TRASH_ID).ToString();
		}else if(itemID == Assets.PACKAGE_TIME_STOP_ID){
			totalLabel.text = StoreInventory.GetItemBalance(Assets.TIME_STOP_ID).ToString();
		}else if(itemID == Assets.AUTO_SHUTDOWN_ID || itemID == Assets.AUTO_TRASH_ID || itemID == Assets.TIME_STOP_ID){
			totalLabel.text = StoreInventory.GetItemBalance(itemID).ToString();
		};
	}
	
	public void PurchaseFailed(string sku){
	}
	
	/// <summary>
	/// Grants the reward for a completed sku, then re-checks the achievement, which also runs for
	/// skus matching no branch.
	/// </summary>
	public void PurchaseSuccessful(string sku){
		if(sku == Assets.SMALLCOINSID || sku == Assets.MEDIUMCOINSID || sku == Assets.LARGECOINSID){
			StoreScreenScript.instance.addCoins();
			if(sku == Assets.SMALLCOINSID){
				// coinsEarned is a running total, so each pack adds to it: a small pack on a
				// stored 1000 leaves 2560.
				PlayerPrefs.SetInt(PlayerPrefsTags.coinsEarned, (PlayerPrefs.GetInt(PlayerPrefsTags.coinsEarned, 0) + 1560));
			}else if(sku == Assets.MEDIUMCOINSID){
				PlayerPrefs.SetInt(PlayerPrefsTags.coinsEarned, (PlayerPrefs.GetInt(PlayerPrefsTags.coinsEarned, 0) + 3340));
			}else if(sku == Assets.LARGECOINSID){
				PlayerPrefs.SetInt(PlayerPrefsTags.coinsEarned, (PlayerPrefs.GetInt(PlayerPrefsTags.coinsEarned, 0) + 7950));
			}
			ConsoliGSSUtills.logScreen("In Game Purchase "+sku);
		}else if(sku == Assets.UNLOCK_EVERYTHING_ID){
			// Gives the plate and all-pan level-3 items, each pan's level-3 item and one each of
			// pans 2 to 6, so that every item checkPerfectKitchen tests has a nonzero balance.
			StoreInventory.GiveItem(Assets.PlATE_LEVEL_3_ID, 1);
			StoreInventory.GiveItem(Assets.LEVEL_3_ALL_PAN_ID, 1);
			StoreInventory.GiveItem(Assets.LEVEL_3_PAN1_ID, 1);
			StoreInventory.GiveItem(Assets.LEVEL_3_PAN2_ID, 1);
			StoreInventory.GiveItem(Assets.LEVEL_3_PAN3_ID, 1);
			StoreInventory.GiveItem(Assets.LEVEL_3_PAN4_ID, 1);
			StoreInventory.GiveItem(Assets.LEVEL_3_PAN5_ID, 1);
			StoreInventory.GiveItem(Assets.LEVEL_3_PAN6_ID, 1);
			StoreInventory.GiveItem(Assets.PAN2_ITEM_ID, 1);
			StoreInventory.GiveItem(Assets.PAN3_ITEM_ID, 1);
			StoreInventory.GiveItem(Assets.PAN4_ITEM_ID, 1);
			StoreInventory.GiveItem(Assets.PAN5_ITEM_ID, 1);
			StoreInventory.GiveItem(Assets.PAN6_ITEM_ID, 1);
			// Turning off the button stops the entry from being clicked again after the bundle is
			// granted.
			GetComponent<UIButton>().enabled = false;
		

		}else if(sku == Assets.CHEF_HELPER_PACK_ID){
			
		}else if(sku == Assets.LIMITED_TIME_OFFER_ID){
			// Coins are added both to the inventory and to the coinsEarned counter in PlayerPrefs.
			StoreInventory.GiveItem(Assets.COINS_ITEM_ID, 500);
			PlayerPrefs.SetInt(PlayerPrefsTags.coinsEarned, (PlayerPrefs.GetInt(PlayerPrefsTags.coinsEarned, 0) + 500));
			//plate
			int currLevel = StoreInventory.GetGoodUpgradeLevel(Assets.PLATE_ID);
			// The upgrade list is zero-based, so the current level is the index of the next
			// upgrade: at level 1 of 3 this gives upgrades[1]; at level 3 nothing is given.
			List<UpgradeVG> upgrades = StoreInfo.GetUpgradesForVirtualGood(Assets.PLATE_ID);
			if(currLevel < upgrades.Count){
				StoreInventory.GiveItem(upgrades[currLevel].ItemId, 1);
			}
			
			//giving pan upgrades
			currLevel = StoreInventory.GetGoodUpgradeLevel(Assets.PAN1_ITEM_ID);
			upgrades = StoreInfo.GetUpgradesForVirtualGood(Assets.PAN1_ITEM_ID);
			if(currLevel < upgrades.Count){
				StoreInventory.GiveItem(upgrades[currLevel].ItemId, 1);
			}
			
			currLevel = StoreInventory.GetGoodUpgradeLevel(Assets.PAN2_ITEM_ID);
			upgrades = StoreInfo.GetUpgradesForVirtualGood(Assets.PAN2_ITEM_ID);
			if(currLevel < upgrades.Count){
				StoreInventory.GiveItem(upgrades[currLevel].ItemId, 1);
			}
			
			currLevel = StoreInventory.GetGoodUpgradeLevel(Assets.PAN3_ITEM_ID);
			upgrades = StoreInfo.GetUpgradesForVirtualGood(Assets.PAN3_ITEM_ID);
			if(currLevel < upgrades.Count){
				StoreInventory.GiveItem(upgrades[currLevel].ItemId, 1);
			}
			
			currLevel = StoreInventory.GetGoodUpgradeLevel(Assets.PAN4_ITEM_ID);
			upgrades = StoreInfo.GetUpgradesForVirtualGood(Assets.PAN4_ITEM_ID);
			if(currLevel < upgrades.Count){
				StoreInventory.GiveItem(upgrades[currLevel].ItemId, 1);
			}
			
			currLevel = StoreInventory.GetGoodUpgradeLevel(Assets.PAN5_ITEM_ID);
			upgrades = StoreInfo.GetUpgradesForVirtualGood(Assets.PAN5_ITEM_ID);
			if(currLevel < upgrades.Count){
				StoreInventory.GiveItem(upgrades[currLevel].ItemId, 1);
			}
			
			currLevel = StoreInventory.GetGoodUpgradeLevel(Assets.PAN6_ITEM_ID);
			upgrades = StoreInfo.GetUpgradesForVirtualGood(Assets.PAN6_ITEM_ID);
			if(currLevel < upgrades.Count){
				StoreInventory.GiveItem(upgrades[currLevel].ItemId, 1);
			}
			
			// Only the first pan among 2 to 6 with a zero balance is given, so the offer adds at
			// most one new pan.
			if(StoreInventory.GetItemBalance(Assets.PAN2_ITEM_ID) == 0){
				StoreInventory.GiveItem(Assets.PAN2_ITEM_ID, 1);
			}else if(StoreInventory.GetItemBalance(Assets.PAN3_ITEM_ID) == 0){
				StoreInventory.GiveItem(Assets.PAN3_ITEM_ID, 1);
			}else if(StoreInventory.GetItemBalance(Assets.PAN4_ITEM_ID) == 0){
				StoreInventory.GiveItem(Assets.PAN4_ITEM_ID, 1);
			}else if(StoreInventory.GetItemBalance(Assets.PAN5_ITEM_ID) == 0){
				StoreInventory.GiveItem(Assets.PAN5_ITEM_ID, 1);
			}else if(StoreInventory.GetItemBalance(Assets.PAN6_ITEM_ID) == 0){
				StoreInventory.GiveItem(Assets.PAN6_ITEM_ID, 1);
			}
		}
		checkPerfectKitchen();
	}
	
	/// <summary>
	/// Logs and buys the given sku directly, skipping the affordability and ownership checks in
	/// OnPurchaseClicked.
	/// </summary>
	public void clickOnPurchaseItemConsoli(string sku){
		Debug.Log("Purchased"+sku);
		ConsoliGSSUtills.logScreen("item purchased"+sku);
		StoreInventory.BuyItem(sku);
	}
		
	/// <summary>
	/// Every enabled entry receives each purchase event, so the id check limits the work to the
	/// entry for the bought item.
	/// </summary>
	void onItemPurchased(PurchasableVirtualItem pvi, string s){
		
		if(pvi.ItemId == itemID){
			ConsoliGSSUtills.logScreen("In Game Purchase "+pvi.Name);
			if(itemID == Assets.AUTO_SHUTDOWN_ID || itemID == Assets.AUTO_TRASH_ID || itemID == Assets.TIME_STOP_ID){
				totalLabel.text = StoreInventory.GetItemBalance(itemID).ToString();
				
			}
			
			// A package grants 15 of its contained item; the label then updates through
			// onGoodBalanceChange as the balance changes.
			if(itemID == Assets.PACKAGE_TIME_STOP_ID){
				StoreInventory.GiveItem(Assets.TIME_STOP_ID, 15);
			}else if(itemID == Assets.PACKAGE_AUTO_SHUTDOWN_ID){
				StoreInventory.GiveItem(Assets.AUTO_SHUTDOWN_ID, 15);
			}else if(itemID == Assets.PACKAGE_AUTO_TRASH_ID){
				StoreInventory.GiveItem(Assets.AUTO_TRASH_ID, 15);
			}
		}
	}
	
	void checkPerfectKitchen(){
		// The flag is only set once, so when all seven items are owned the check stops running
		// after its first success.
		if(PlayerPrefs.GetInt(PlayerPrefsTags.perfectKitchenAchievement, 0)  == 0){
			if(StoreInventory.GetItemBalance(Assets.PlATE_LEVEL_3_ID) > 0 && StoreInventory.GetItemBalance(Assets.LEVEL_3_ALL_PAN_ID) > 0 && StoreInventory.GetItemBalance(Assets.PAN2_ITEM_ID) > 0 && StoreInventory.GetItemBalance(Assets.PAN3_ITEM_ID) > 0 && StoreInventory.GetItemBalance(Assets.PAN4_ITEM_ID) > 0 && StoreInventory.GetItemBalance(Assets.PAN5_ITEM_ID) > 0 && StoreInventory.GetItemBalance(Assets.PAN6_ITEM_ID) > 0){
				PlayerPrefs.SetInt(PlayerPrefsTags.perfectKitchenAchievement, 1);
				string achieve = AchievementsTags.achievement_perfect_kitchen;
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		// Helper items are made unclickable by disabling the collider once the chef helper pack
		// has been bought.
		if(itemID == Assets.TIME_STOP_ID || itemID == Assets.AUTO_SHUTDOWN_ID || itemID == Assets.AUTO_TRASH_ID){
			if(StoreInventory.GetItemBalance(Assets.CHEF_HELPER_PACK_ID) != 0){
				GetComponent<BoxCollider>().enabled = false;
				GetComponent<UIButton>().enabled = false;
				GetComponent<UIButton>().enabled = true;
				
			}
		}
	}
	
	public virtual void OnPurchaseClicked(){
		
		// One-time items return early once owned, and the three helper packages return early once
		// the chef helper pack is owned; any other affordable item is bought directly.
		if(StoreInventory.CanAfford(itemID)){
			if(itemID == Assets.CHEF_HELPER_PACK_ID){
				if(StoreInventory.GetItemBalance(Assets.CHEF_HELPER_PACK_ID) != 0){
					return;
				}
			}else if(itemID == Assets.UNLOCK_EVERYTHING_ID){
				if(StoreInventory.GetItemBalance(Assets.UNLOCK_EVERYTHING_ID) != 0){
					return;
				}
			}else if(itemID == Assets.LIMITED_TIME_OFFER_ID){
				if(StoreInventory.GetItemBalance(Assets.LIMITED_TIME_OFFER_ID) != 0){
					return;
				}
			}else if(itemID == Assets.PACKAGE_AUTO_SHUTDOWN_ID){
				if(StoreInventory.GetItemBalance(Assets.CHEF_HELPER_PACK_ID) != 0){
					return;
				}
			}else if(itemID == Assets.PACKAGE_AUTO_TRASH_ID){
				if(StoreInventory.GetItemBalance(Assets.CHEF_HELPER_PACK_ID) != 0){
					return;
				}
			}else if(itemID == Assets.PACKAGE_TIME_STOP_ID){
				if(StoreInventory.GetItemBalance(Assets.CHEF_HELPER_PACK_ID) != 0){
					return;
				}
			}
			
			StoreInventory.BuyItem(itemID);
		}else{
			// Reached only when the item cannot be afforded, whatever its id.
			StoreScreenScript.instance.NoEnoughCoins();
		}
		
	}
}
