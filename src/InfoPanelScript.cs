/*
 * Shows a pop-up with a header and a message, and shows or hides the Buttons array according to
 * showOtherButtons. OkPress and openStore both clear that flag and hide the panel. Only OkPress
 * brings back the pause and side buttons and sets Time.timeScale back to 1.
 */
using UnityEngine;

public class InfoPanelScript : ScreenScript
{
    public UILabel header;
    public UILabel message;
    /// <summary>
    /// One-shot flag: showPanel reads it and each action method clears it, so it must be set again
    /// before every showing that needs the extra buttons.
    /// </summary>
    public bool showOtherButtons;
    public GameObject[] Buttons;
    public GameObject pauseButton;
    public GameObject sideBtns;

    public void OkPress()
    {
        this.pauseButton.SetActive(true);
        this.sideBtns.SetActive(true);
        if (this.showOtherButtons)
        {
            for (int i = 0; i < this.Buttons.Length; i++)
            {
                this.Buttons[i].SetActive(true);
            }
            this.showOtherButtons = false;
        }
        base.hidePanel();
        // Play resumes only here; watchVideo and openStore leave Time.timeScale as it is.
        Time.timeScale = 1f;
    }

    public override void showPanel()
    {
        if (this.showOtherButtons)
        {
            for (int i = 0; i < this.Buttons.Length; i++)
            {
                this.Buttons[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < this.Buttons.Length; i++)
            {
                this.Buttons[i].SetActive(false);
            }
        }
        base.showPanel();
    }

    public void watchVideo()
    {
        // Stored on GameManager before the rewarded video is requested; this method does not hide
        // the panel.
        GameManager.instance.watchVideoString = "coins";
        ConsoliGSSUtills.showRewardedVideo();
        ConsoliGSSUtills.logScreen("WatchVideoGamePlay");
        this.showOtherButtons = false;
    }

    public void openStore()
    {
        ConsoliGSSUtills.logScreen("StoreGamePlayOpened");
        GameManager.instance.storeScreen.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        GameManager.instance.storeScreen.gameObject.GetComponent<StoreScreenScript>().OpenCoins();
        if (this.showOtherButtons)
        {
            for (int i = 0; i < this.Buttons.Length; i++)
            {
                this.Buttons[i].SetActive(true);
            }
            this.showOtherButtons = false;
        }
        base.hidePanel();
    }
}
