/*
 * A store entry for a good with upgrade levels shows the next upgrade's price, the icon for the
 * current level and one lit bar per reached level, and upgrades the good on click. Each time
 * UpdateUpgradeButtons runs it re-reads the level and upgrade list from the inventory. When the
 * all-pan good is upgraded, it brings each of the six pans up to the new level by giving them the
 * matching level item, then re-checks the perfect-kitchen achievement.
 */
using UnityEngine;
using Soomla.Store;
using System.Collections.Generic;

public class StoreItemUpgradeAble : StoreItem {
	/// <summary>
	/// Bar sprites lit up to the current level; UpdateUpgradeButtons indexes from 0 through the
	/// current level.
	/// </summary>
	public UISprite[] upgradeLights;
	/// <summary>
	/// Icon sprite names indexed by upgrade level; only levels 0 to 2 are looked up.
	/// </summary>
	public string[] iconSprites;
	
	List<UpgradeVG> upgrades;
	//Current Level of the Item

	
	int upgradeLevel;
	/// <summary>
	/// Reads the upgrade list and refreshes the display at once, and again when the store reports
	/// it is initialized.
	/// </summary>
	void OnEnable(){
		StoreEvents.OnGoodUpgrade += OnGoodUpgrade;
		StoreEvents.OnSoomlaStoreInitialized += onStoreInitialized;
	
		
		upgrades = StoreInfo.GetUpgradesForVirtualGood(itemID);
		UpdateUpgradeButtons();
	}
	
	void OnDisable(){
		StoreEvents.OnGoodUpgrade -= OnGoodUpgrade;
		StoreEvents.OnSoomlaStoreInitialized -= onStoreInitialized;
	}
	
	void OnGoodUpgrade(VirtualGood vg, UpgradeVG uvg) {
		if(vg.ItemId == itemID){
			upgradeLevel = StoreInventory.GetGoodUpgradeLevel(itemID);
			upgrades = StoreInfo.GetUpgradesForVirtualGood(itemID);
			// Only the all-pan good spreads its level to the pans; other goods just refresh their
			// display.
			if(vg.ItemId == Assets.ALL_PAN_UPGRADE_ID){
				if(upgradeLevel <= upgrades.Count){
					if(StoreInventory.GetGoodUpgradeLevel(Assets.PAN1_ITEM_ID) < upgradeLevel){
						// A pan below the new level gets only the item for that level: after the
						// all-pan reaches level 2, a pan at level 0 gets LEVEL_2_PAN, and levels
						// above 3 give nothing.
						switch(upgradeLevel){
							case 1:
								StoreInventory.GiveItem(Assets.LEVEL_1_PAN1_ID, 1);		
								break;
							case 2:
								StoreInventory.GiveItem(Assets.LEVEL_2_PAN1_ID, 1);
								break;
							case 3:
								StoreInventory.GiveItem(Assets.LEVEL_3_PAN1_ID, 1);
								break;
							default:
								break;
						}
					}
					
					if(StoreInventory.GetGoodUpgradeLevel(Assets.PAN2_ITEM_ID) < upgradeLevel){
						switch(upgradeLevel){
							case 1:
								StoreInventory.GiveItem(Assets.LEVEL_1_PAN2_ID, 1);		
								break;
							case 2:
								StoreInventory.GiveItem(Assets.LEVEL_2_PAN2_ID, 1);
								break;
							case 3:
								StoreInventory.GiveItem(Assets.LEVEL_3_PAN2_ID, 1);
								break;
							default:
								break;
						}
					}
					
					if(StoreInventory.GetGoodUpgradeLevel(Assets.PAN3_ITEM_ID) < upgradeLevel){
						switch(upgradeLevel){
							case 1:
								StoreInventory.GiveItem(Assets.LEVEL_1_PAN3_ID, 1);		
								break;
							case 2:
								StoreInventory.GiveItem(Assets.LEVEL_2_PAN3_ID, 1);
								break;
							case 3:
								StoreInventory.GiveItem(Assets.LEVEL_3_PAN3_ID, 1);
								break;
							default:
								break;
						}
					}
					
					if(StoreInventory.GetGoodUpgradeLevel(Assets.PAN4_ITEM_ID) < upgradeLevel){
						switch(upgradeLevel){
							case 1:
								StoreInventory.GiveItem(Assets.LEVEL_1_PAN4_ID, 1);		
								break;
							case 2:
								StoreInventory.GiveItem(Assets.LEVEL_2_PAN4_ID, 1);
								break;
							case 3:
								StoreInventory.GiveItem(Assets.LEVEL_3_PAN4_ID, 1);
								break;
							default:
								break;
						}
					}
					
					if(StoreInventory.GetGoodUpgradeLevel(Assets.PAN5_ITEM_ID) < upgradeLevel){
						switch(upgradeLevel){
							case 1:
								StoreInventory.GiveItem(Assets.LEVEL_1_PAN5_ID, 1);		
								break;
							case 2:
								StoreInventory.GiveItem(Assets.LEVEL_2_PAN5_ID, 1);
								break;
							case 3:
								StoreInventory.GiveItem(Assets.LEVEL_3_PAN5_ID, 1);
								break;
							default:
								break;
						}
					}
					
					if(StoreInventory.GetGoodUpgradeLevel(Assets.PAN6_ITEM_ID) < upgradeLevel){
						switch(upgradeLevel){
							case 1:
								StoreInventory.GiveItem(Assets.LEVEL_1_PAN6_ID, 1);		
								break;
							case 2:
								StoreInventory.GiveItem(Assets.LEVEL_2_PAN6_ID, 1);
								break;
							case 3:
								StoreInventory.GiveItem(Assets.LEVEL_3_PAN6_ID, 1);
								break;
							default:
								break;
						}
					}
				}else{
					// Marks the entry as maxed out and disables its collider so it can no longer
					// be clicked.
					price.text = "NON";
					GetComponent<BoxCollider>().enabled = false;
				}
				
			}
			
			
			
			UpdateUpgradeButtons();
			checkPerfectKitchen();
		}
	}
	
	
	void checkPerfectKitchen(){
		if(PlayerPrefs.GetInt(PlayerPrefsTags.perfectKitchenAchievement, 0)  == 0){
			if(StoreInventory.GetItemBalance(Assets.PlATE_LEVEL_3_ID) > 0 && StoreInventory.GetItemBalance(Assets.LEVEL_3_ALL_PAN_ID) > 0 && StoreInventory.GetItemBalance(Assets.PAN2_ITEM_ID) > 0 && StoreInventory.GetItemBalance(Assets.PAN3_ITEM_ID) > 0 && StoreInventory.GetItemBalance(Assets.PAN4_ITEM_ID) > 0 && StoreInventory.GetItemBalance(Assets.PAN5_ITEM_ID) > 0 && StoreInventory.GetItemBalance(Assets.PAN6_ITEM_ID) > 0){
				PlayerPrefs.SetInt(PlayerPrefsTags.perfectKitchenAchievement, 1);
				string achieve = AchievementsTags.achievement_perfect_kitchen;
				// The achievement flag is already stored, so if the player is not signed in this
				// call starts sign-in but will not retry the unlock later.
				if(GooglePlayCenterWrapper.isSignedIn()){
					GooglePlayCenterWrapper.unlockAchievement(achieve);
				}else{
					GooglePlayCenterWrapper.beginSignIn();
				}
			}
		}
	}
	
	void onStoreInitialized(){
		upgradeLevel = StoreInventory.GetGoodUpgradeLevel(itemID);
		if(upgradeLevel < 3){
			icon.spriteName = iconSprites[upgradeLevel];
		}
		upgrades = StoreInfo.GetUpgradesForVirtualGood(itemID);
		
		if(upgradeLevel < upgrades.Count){
			// The price is read from the next upgrade's JSON, at purchasableItem then pvi_amount;
			// at level 2 of 3 that is upgrades[2]'s cost.
			price.text = upgrades[upgradeLevel].toJSONObject().GetField("purchasableItem").GetField("pvi_amount").ToString();
		}else{
			price.text = "NON";
			GetComponent<BoxCollider>().enabled = false;
		}
		UpdateUpgradeButtons();
	}
	
	
	public override void OnPurchaseClicked(){
		try{
			StoreInventory.UpgradeGood(itemID);
		} catch(InsufficientFundsException){
			StoreScreenScript.instance.NoEnoughCoins();
		}
		
		
	}
	
	/// <summary>
	/// Re-reads level and upgrades each time, so the display follows the inventory rather than
	/// cached state.
	/// </summary>
	private void UpdateUpgradeButtons(){
		upgradeLevel = StoreInventory.GetGoodUpgradeLevel(itemID);
		upgrades = StoreInfo.GetUpgradesForVirtualGood(itemID);
		if(upgradeLevel < 3){
			icon.spriteName = iconSprites[upgradeLevel];
		}
		if(upgradeLevel < upgrades.Count){
			price.text = upgrades[upgradeLevel].toJSONObject().GetField("purchasableItem").GetField("pvi_amount").ToString();
		}else{
			price.text = "NON";
			GetComponent<BoxCollider>().enabled = false;
		}
		// The loop lights bars 0 through upgradeLevel inclusive, so level 2 lights three bars.
		for(int i = 0; i <= upgradeLevel; i++){
			upgradeLights[i].spriteName = "upgrad-bar";
		}
	}
	
}
