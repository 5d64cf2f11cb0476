/*
 * Drives the end-of-level screen. Showing it pays out the coin reward and starts a staggered star
 * reveal that also records the best star count for each level and mode. A separate delayed call
 * counts the coin and time labels up from zero with iTween. When the coin count finishes, its
 * scale tween starts the total count-up; when that ends, effects play, an ad may show, and then
 * the Next, Restart and Home buttons are enabled. Those buttons save progress through the
 * GameManager reference and load a scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Soomla.Store;

public class LevelCompleteScreenScript : ScreenScript {

	public int coins;
	public int time;
	public int total;

	public UILabel coinsLabel;
	public UILabel timeLabel;
	public UILabel totalCoinsLabel;

	public GameObject NextButton;
	public GameObject RestartButton;
	public GameObject HomeButton;
	public GameObject[] stars = new GameObject[3];
	public GUIAnimNGUI FBRewardPanel;

	public GameManager gameManagerHandler;
	

	private void Start()
    {
        // From level 41 upward the Next button is deactivated as soon as the screen starts; level
        // 40 still shows it.
        if(GameManager.instance.levelNo>40)
        { NextButton.SetActive(false); }
    }

    public override void showPanel()
    {
		GameManager.instance.musicAudioSource.volume = 0f;
		StartCoroutine (calculateStars ());
		// Time is worth a quarter coin per unit, using integer division: coins 30 and time 50 give
		// 30 + 12 = 42. ontweenCompleteCoins repeats this formula for the displayed total, so both
		// must change together.
		total = coins + time/4;
		StoreInventory.GiveItem (Assets.COINS_ITEM_ID,total);
		// Keeps a running lifetime count of coins earned, separate from the store balance granted
		// on the line above.
		PlayerPrefs.SetInt (PlayerPrefsTags.coinsEarned , PlayerPrefs.GetInt (PlayerPrefsTags.coinsEarned , 0) + total);
		base.showPanel ();
	}

    /// <summary>
    /// Picks a star count from the level and from levelTime as a percentage of totalTime. It
    /// reveals that many stars half a second apart, then saves the count under levelNo + "stars" +
    /// gameMode only if it beats the stored value, so a replay never lowers a record. Levels 1 to 3
    /// always get three stars, and the isTrashSomething path gives at most two.
    /// </summary>
    IEnumerator calculateStars()
    {
    		if(GameManager.instance.levelNo == 1 || GameManager.instance.levelNo == 2 || GameManager.instance.levelNo == 3)
			{
				for(int i=0; i<3; i++)
				{
					stars[i].SetActive (true);
					stars[i].GetComponent<GAngui> ().MoveIn ();
					yield return new WaitForSeconds(0.5f);
				}	

				int save = PlayerPrefs.GetInt (GameManager.instance.levelNo + "stars" + GameManager.instance.gameMode, 0);
				if((save) < 3){
					PlayerPrefs.SetInt (GameManager.instance.levelNo+"stars"+GameManager.instance.gameMode, 3);
				}
			}else if(GameManager.instance.isTrashSomething)
			{
				float temp = (GameManager.instance.levelTime / GameManager.instance.totalTime) * 100;
				UtilityScript.debugLog (temp.ToString ());
				if(temp > 20f){

					for(int i=0; i<2; i++)
					{
						stars[i].SetActive (true);
						stars[i].GetComponent<GAngui> ().MoveIn ();
						yield return new WaitForSeconds(0.5f);
					}	
					
					int save = PlayerPrefs.GetInt (GameManager.instance.levelNo + "stars" + GameManager.instance.gameMode, 0);
					if((save) < 2){
						PlayerPrefs.SetInt (GameManager.instance.levelNo+"stars"+GameManager.instance.gameMode, 2);
					}

				}else{

					for(int i=0; i<1; i++)
					{
						stars[i].SetActive (true);
						stars[i].GetComponent<GAngui> ().MoveIn ();
						yield return new WaitForSeconds(0.5f);
					}	
					
					int save = PlayerPrefs.GetInt (GameManager.instance.levelNo + "stars" + GameManager.instance.gameMode, 0);
					if((save) < 1){
						PlayerPrefs.SetInt (GameManager.instance.levelNo+"stars"+GameManager.instance.gameMode, 1);
					}

				}
			}
			else
			{
				float temp = (GameManager.instance.levelTime / GameManager.instance.totalTime) * 100;
				UtilityScript.debugLog (temp.ToString ());
				// Example: levelTime 30 of totalTime 100 gives 30, which is above 20, so three
				// stars; 15 gives two; 5 gives one.
				if(temp > 20f){

						for(int i=0; i<3; i++)
						{
							stars[i].SetActive (true);
							stars[i].GetComponent<GAngui> ().MoveIn ();
							yield return new WaitForSeconds(0.5f);
						}	
						
						int save = PlayerPrefs.GetInt (GameManager.instance.levelNo + "stars" + GameManager.instance.gameMode, 0);
						if((save) < 3){
							PlayerPrefs.SetInt (GameManager.instance.levelNo+"stars"+GameManager.instance.gameMode, 3);
						}
												
				}
				else if(temp >= 10f && temp <= 20f)
				{
						for(int i=0; i<2; i++)
						{
							stars[i].SetActive (true);
							stars[i].GetComponent<GAngui> ().MoveIn ();
							yield return new WaitForSeconds(0.5f);
						}	
	
						int save = PlayerPrefs.GetInt (GameManager.instance.levelNo + "stars" + GameManager.instance.gameMode, 0);
						if((save) < 2){
							PlayerPrefs.SetInt (GameManager.instance.levelNo+"stars"+GameManager.instance.gameMode, 2);
						}

				}else if(temp < 10f)
				{
					for(int i=0; i<1; i++)
					{
						stars[i].SetActive (true);
						stars[i].GetComponent<GAngui> ().MoveIn ();
						yield return new WaitForSeconds(0.5f);
					}	
						
					int save = PlayerPrefs.GetInt (GameManager.instance.levelNo + "stars" + GameManager.instance.gameMode, 0);
					if((save) < 1){
						PlayerPrefs.SetInt (GameManager.instance.levelNo+"stars"+GameManager.instance.gameMode, 1);
					}

				}

				

			}

     }
    
	public IEnumerator startCalculations(int delay)
	{
				// Coins and time count up together after the delay; only the coin count leads on
				// to the total.
				yield return StartCoroutine (UtilityScript.WaitForRealSeconds (delay));
				calCulateCoins (coins);
				calculateTime (time);
	}

	void calculateTime(float to)	{
		
		// iTween calls the onupdate and oncomplete methods by name on this GameObject, so renaming
		// those methods stops the label updates. The tween's target is the time field.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, 
													 "to", time, 
													 "time", 1, 
													 "onupdate", "ontweenUpdateTime", 
													 "oncomplete", "ontweenCompleteTime"));
		
	}

	void calCulateCoins(int to)	{
		
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, 
		                                            "to", coins, 
		                                            "time", 1, 
		                                            "onupdate", "ontweenUpdateCoins", 
		                                            "oncomplete", "ontweenCompleteCoins"));
		
	}


	void ontweenUpdateTime(int newValue)	{
		GameManager.instance.playeCoinSound();
		timeLabel.text = newValue.ToString();	}

	void ontweenUpdateCoins(int newValue)	{
		GameManager.instance.playeCoinSound();
		coinsLabel.text = newValue.ToString();	}

	void ontweenCompleteCoins()	{
		// The total count-up waits for the coin label's scale tween to finish. parameters[0] feeds
		// calculateTotal's float argument, here coins + time/4 again.
		EventDelegate del = new EventDelegate(this, "calculateTotal");
		del.parameters[0].value = coins+(time/4);
		EventDelegate.Add(coinsLabel.GetComponent<TweenScale>().onFinished, del);
		coinsLabel.GetComponent<TweenScale>().PlayForward();
		coinsLabel.GetComponent<TweenColor>().PlayForward();
	}

	void ontweenCompleteTime()	{
		timeLabel.GetComponent<TweenScale>().PlayForward();
		timeLabel.GetComponent<TweenColor>().PlayForward();
	}



	void calculateTotal(float to)	{
		
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, 
		                                            "to", to, 
		                                            "time", 1, 
		                                            "onupdate", "ontweenUpdateTotal", 
		                                            "oncomplete", "ontweenCompleteTotal"));
		
	}
	

	void ontweenUpdateTotal(int newValue)	{
		GameManager.instance.playeCoinSound();
		totalCoinsLabel.text = newValue.ToString();	}

	
	/// <summary>
	/// This is the end of the whole count sequence: the purchase sound plays and the buttons are
	/// enabled after a short pause.
	/// </summary>
	void ontweenCompleteTotal()	{

		totalCoinsLabel.GetComponent<TweenScale>().PlayForward();
		totalCoinsLabel.GetComponent<TweenColor>().PlayForward();
		GameManager.instance.playClip (GameManager.instance.purchaseClip);
		StartCoroutine (enableButtonsNow());
	}

	/// <summary>
	/// Enables the three UIButton components only after two waits totalling 0.6 seconds. The ad is
	/// requested only while the no-ads item balance is zero.
	/// </summary>
	IEnumerator enableButtonsNow()
	{
		yield return new WaitForSeconds (0.1f);
		if(StoreInventory.GetItemBalance(Assets.NO_ADS_ID) == 0) {
            ConsoliGSSUtills.showAd (2);
		}
		yield return new WaitForSeconds (0.5f);
		NextButton.GetComponent<UIButton> ().enabled = true;
		RestartButton.GetComponent<UIButton> ().enabled = true;
		HomeButton.GetComponent<UIButton> ().enabled = true;
	}

	public void Next(){
		// The next level number goes under LEVELNO, and WhatToLoad is set to LEVELSELECTION before
		// MainMenu loads.
		int levelToLoad = GameManager.instance.levelNo;
		levelToLoad += 1;
		gameManagerHandler.saveOrdersServedAndScores ();
		PlayerPrefs.SetInt (PlayerPrefsTags.LEVELNO, levelToLoad);
		PlayerPrefs.SetString (PlayerPrefsTags.WhatToLoad, PlayerPrefsTags.LEVELSELECTION);
		Application.LoadLevel ("MainMenu");
	}

	public void restart(){
		gameManagerHandler.saveOrdersServedAndScores ();
		Application.LoadLevel ("gameplay1");
	}

	public void home(){
		// Home requests ad 1, while the end of the count requests ad 2; both are skipped once the
		// no-ads balance is non-zero.
		if(StoreInventory.GetItemBalance(Assets.NO_ADS_ID) == 0) {
            ConsoliGSSUtills.showAd (1);
		}
		gameManagerHandler.saveOrdersServedAndScores ();
		PlayerPrefs.SetString (PlayerPrefsTags.WhatToLoad, PlayerPrefsTags.MAINMENU);
		Application.LoadLevel ("MainMenu");
	}

	public void ClosePanel(GUIAnimNGUI panel){
		panel.MoveOut ();
	}
}
