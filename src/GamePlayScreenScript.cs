/*
 * Runs the gameplay HUD. It pulses the time, customer and coin labels with tweens, and it handles
 * the three power-up buttons: time stop, auto stop and auto trash. Each press first checks the
 * chef helper pack balance. Without the pack it needs at least one of that power-up and takes one;
 * with the pack it activates for free. Activation sets a flag or calls into the GameManager
 * singleton, disables the button's collider so it cannot fire twice, and plays a banner tween and
 * a sound. Only time stop is undone here, by a coroutine that resumes time after 20 seconds.
 */
using Soomla.Store;
using System.Collections;
using UnityEngine;

public class GamePlayScreenScript : ScreenScript
{
    public UILabel timeLabel;

    public UILabel customersServedLabel;

    public UILabel totalCustomers;

    public UILabel coinsLabel;

    public UISprite autoTrash;

    public UISprite autoShutdown;

    public UISprite timeStop;

    /// <summary>
    /// Activation banners, one per power-up; each press resets its tween before playing it forward,
    /// so it replays from the first frame every time.
    /// </summary>
    public TweenPosition timefreezeActivated;

    public TweenPosition autoStopActivated;

    public TweenPosition autoTrashActivated;

    /// <summary>
    /// Raised by OnAutoStopPress whenever an auto stop activates, whether it was paid for or
    /// covered by the pack; it carries no arguments, so listeners must read any state they need
    /// from GameManager.
    /// </summary>
    public event GamePlayScreenScript.autoStopDelegate autoStopTriggered;

    public override void showPanel()
    {
        // With no pack, any power-up whose balance is 0 is shown disabled; if the store is not
        // initialized yet, all checks are skipped and the buttons keep whatever state they already
        // had.
        if (SoomlaStore.Initialized && StoreInventory.GetItemBalance(Assets.CHEF_HELPER_PACK_ID) == 0)
        {
            if (StoreInventory.GetItemBalance(Assets.TIME_STOP_ID) == 0)
            {
                // Disabling the collider stops NGUI from delivering clicks; switching the UIButton
                // off and on again makes it re-run its enable logic and refresh its look from the
                // now-disabled collider.
                this.timeStop.GetComponent<BoxCollider>().enabled = false;
                this.timeStop.GetComponent<UIButton>().enabled = false;
                this.timeStop.GetComponent<UIButton>().enabled = true;
            }
            if (StoreInventory.GetItemBalance(Assets.AUTO_SHUTDOWN_ID) == 0)
            {
                this.autoShutdown.GetComponent<BoxCollider>().enabled = false;
                this.autoShutdown.GetComponent<UIButton>().enabled = false;
                this.autoShutdown.GetComponent<UIButton>().enabled = true;
            }
            if (StoreInventory.GetItemBalance(Assets.AUTO_TRASH_ID) == 0)
            {
                this.autoTrash.GetComponent<BoxCollider>().enabled = false;
                this.autoTrash.GetComponent<UIButton>().enabled = false;
                this.autoTrash.GetComponent<UIButton>().enabled = true;
            }
        }
        // The base panel is shown only after the buttons are set, so it appears with the
        // unavailable ones already disabled.
        base.showPanel();
    }

    public void AnimateTime()
    {
        // Resetting before playing restarts the pulse on every call, even if the previous pulse is
        // still running.
        this.timeLabel.GetComponent<TweenScale>().ResetToBeginning();
        this.timeLabel.GetComponent<TweenScale>().PlayForward();
        this.timeLabel.GetComponent<TweenColor>().ResetToBeginning();
        this.timeLabel.GetComponent<TweenColor>().PlayForward();
    }

    public void AnimateCustomersLabel()
    {
        this.customersServedLabel.GetComponent<TweenScale>().ResetToBeginning();
        this.customersServedLabel.GetComponent<TweenScale>().PlayForward();
        this.customersServedLabel.GetComponent<TweenColor>().ResetToBeginning();
        this.customersServedLabel.GetComponent<TweenColor>().PlayForward();
    }

    /// <summary>
    /// When both the pack and the auto trash balance are 0, this press does nothing at all.
    /// Example: with no pack and 2 auto trash, one press leaves 1 and sets isAutoTrashActivated.
    /// </summary>
    public void OnAutoTrashPress()
    {
        if (StoreInventory.GetItemBalance(Assets.CHEF_HELPER_PACK_ID) == 0)
        {
            if (StoreInventory.GetItemBalance(Assets.AUTO_TRASH_ID) > 0)
            {
                ConsoliGSSUtills.logScreen(string.Concat(new object[]
                {
                    "AutoTrashActivated ",
                    GameManager.instance.gameMode,
                    " ",
                    GameManager.instance.levelNo
                }));
                GameManager.instance.isAutoTrashActivated = true;
                StoreInventory.TakeItem(Assets.AUTO_TRASH_ID, 1);
                this.autoTrash.GetComponent<BoxCollider>().enabled = false;
                this.autoTrash.GetComponent<UIButton>().enabled = false;
                this.autoTrash.GetComponent<UIButton>().enabled = true;
                // Enabling the button's TweenScale starts it pulsing as an active marker; nothing
                // in this class turns it off again for auto trash.
                this.autoTrash.GetComponent<TweenScale>().enabled = true;
                this.autoTrashActivated.ResetToBeginning();
                this.autoTrashActivated.PlayForward();
                GameManager.instance.playClip(GameManager.instance.timeFreezeSound);
            }
        }
        else
        {
            // Pack owners take this branch: the same activation as above, but no item is taken.
            ConsoliGSSUtills.logScreen(string.Concat(new object[]
            {
                "AutoTrashActivated ",
                GameManager.instance.gameMode,
                " ",
                GameManager.instance.levelNo
            }));
            GameManager.instance.isAutoTrashActivated = true;
            this.autoTrash.GetComponent<BoxCollider>().enabled = false;
            this.autoTrash.GetComponent<UIButton>().enabled = false;
            this.autoTrash.GetComponent<UIButton>().enabled = true;
            this.autoTrash.GetComponent<TweenScale>().enabled = true;
            this.autoTrashActivated.ResetToBeginning();
            this.autoTrashActivated.PlayForward();
            GameManager.instance.playClip(GameManager.instance.timeFreezeSound);
        }
    }

    /// <summary>
    /// Unlike the other two power-ups this sets no flag; it calls stopTime and relies on
    /// timeStopRoutine to undo it after the wait.
    /// </summary>
    public void OnTimeStopPress()
    {
        if (StoreInventory.GetItemBalance(Assets.CHEF_HELPER_PACK_ID) == 0)
        {
            if (StoreInventory.GetItemBalance(Assets.TIME_STOP_ID) > 0)
            {
                ConsoliGSSUtills.logScreen(string.Concat(new object[]
                {
                    "TimeStopActivated ",
                    GameManager.instance.gameMode,
                    " ",
                    GameManager.instance.levelNo
                }));
                StoreInventory.TakeItem(Assets.TIME_STOP_ID, 1);
                this.timeStop.GetComponent<BoxCollider>().enabled = false;
                this.timeStop.GetComponent<UIButton>().enabled = false;
                this.timeStop.GetComponent<UIButton>().enabled = true;
                this.timeStop.GetComponent<TweenScale>().enabled = true;
                GameManager.instance.stopTime();
                // The coroutine runs on this component, so if this GameObject is deactivated
                // during the 20 seconds, Unity stops it and resumeTime is not called from here.
                base.StartCoroutine(this.timeStopRoutine());
                this.timefreezeActivated.ResetToBeginning();
                this.timefreezeActivated.PlayForward();
                GameManager.instance.playClip(GameManager.instance.timeFreezeSound);
                // A time-up warning that is already playing is paused for the freeze;
                // timeStopRoutine unpauses it afterwards.
                if (GameManager.instance.timeUpAudioSource != null && GameManager.instance.timeUpAudioSource.isPlaying)
                {
                    GameManager.instance.timeUpAudioSource.Pause();
                }
            }
        }
        else
        {
            ConsoliGSSUtills.logScreen(string.Concat(new object[]
            {
                "TimeStopActivated ",
                GameManager.instance.gameMode,
                " ",
                GameManager.instance.levelNo
            }));
            this.timeStop.GetComponent<BoxCollider>().enabled = false;
            this.timeStop.GetComponent<UIButton>().enabled = false;
            this.timeStop.GetComponent<UIButton>().enabled = true;
            this.timeStop.GetComponent<TweenScale>().enabled = true;
            GameManager.instance.stopTime();
            base.StartCoroutine(this.timeStopRoutine());
            this.timefreezeActivated.ResetToBeginning();
            this.timefreezeActivated.PlayForward();
            GameManager.instance.playClip(GameManager.instance.timeFreezeSound);
            if (GameManager.instance.timeUpAudioSource != null && GameManager.instance.timeUpAudioSource.isPlaying)
            {
                GameManager.instance.timeUpAudioSource.Pause();
            }
        }
    }

    /// <summary>
    /// Auto stop also locks the auto trash button, so auto trash cannot be started once auto stop
    /// is on; the auto trash flag itself is left unchanged.
    /// </summary>
    public void OnAutoStopPress()
    {
        if (StoreInventory.GetItemBalance(Assets.CHEF_HELPER_PACK_ID) == 0)
        {
            if (StoreInventory.GetItemBalance(Assets.AUTO_SHUTDOWN_ID) > 0)
            {
                ConsoliGSSUtills.logScreen(string.Concat(new object[]
                {
                    "AutoStopActivated ",
                    GameManager.instance.gameMode,
                    " ",
                    GameManager.instance.levelNo
                }));
                GameManager.instance.isAutoStopActivated = true;
                StoreInventory.TakeItem(Assets.AUTO_SHUTDOWN_ID, 1);
                this.autoShutdown.GetComponent<BoxCollider>().enabled = false;
                this.autoShutdown.GetComponent<UIButton>().enabled = false;
                this.autoShutdown.GetComponent<UIButton>().enabled = true;
                this.autoShutdown.GetComponent<TweenScale>().enabled = true;
                this.autoTrash.GetComponent<BoxCollider>().enabled = false;
                this.autoTrash.GetComponent<UIButton>().enabled = false;
                this.autoTrash.GetComponent<UIButton>().enabled = true;
                this.autoStopActivated.ResetToBeginning();
                this.autoStopActivated.PlayForward();
                // Raised after the flag is set, so listeners already see isAutoStopActivated as
                // true; with no subscribers the null check skips the call.
                this.autoStopTriggered?.Invoke();
                GameManager.instance.playClip(GameManager.instance.timeFreezeSound);
            }
        }
        else
        {
            ConsoliGSSUtills.logScreen(string.Concat(new object[]
            {
                "AutoStopActivated ",
                GameManager.instance.gameMode,
                " ",
                GameManager.instance.levelNo
            }));
            GameManager.instance.isAutoStopActivated = true;
            this.autoShutdown.GetComponent<BoxCollider>().enabled = false;
            this.autoShutdown.GetComponent<UIButton>().enabled = false;
            this.autoShutdown.GetComponent<UIButton>().enabled = true;
            this.autoTrash.GetComponent<BoxCollider>().enabled = false;
            // Same steps as the paid branch but in a different order; both buttons end in the same
            // state either way.
            this.autoShutdown.GetComponent<TweenScale>().enabled = true;
            this.autoTrash.GetComponent<UIButton>().enabled = false;
            this.autoTrash.GetComponent<UIButton>().enabled = true;
            this.autoStopActivated.ResetToBeginning();
            this.autoStopActivated.PlayForward();
            this.autoStopTriggered?.Invoke();
            GameManager.instance.playClip(GameManager.instance.timeFreezeSound);
        }
    }

    /// <summary>
    /// The label text comes from GameManager.instance.coinsEarned, not from the argument, so the
    /// caller must add the coins to that total before calling.
    /// </summary>
    public void AddCoin(int coins)
    {
        this.coinsLabel.GetComponent<TweenScale>().ResetToBeginning();
        this.coinsLabel.GetComponent<TweenScale>().PlayForward();
        this.coinsLabel.GetComponent<TweenColor>().ResetToBeginning();
        this.coinsLabel.GetComponent<TweenColor>().from = new Color(251f, 255f, 0f);
        this.coinsLabel.GetComponent<TweenColor>().to = new Color(0f, 255f, 33f);
        this.coinsLabel.GetComponent<TweenColor>().PlayForward();
        GameManager.instance.playClip(GameManager.instance.purchaseClip);
        this.coinsLabel.text = GameManager.instance.coinsEarned.ToString();
    }

    public void takeCoins(int coin)
    {
        // No floor is applied: with 50 earned, takeCoins(80) stores and shows -30.
        GameManager.instance.coinsEarned -= coin;
        this.coinsLabel.text = GameManager.instance.coinsEarned.ToString();
        this.coinsLabel.GetComponent<TweenColor>().ResetToBeginning();
        this.coinsLabel.GetComponent<TweenColor>().to = new Color(255f, 0f, 0f, 255f);
        this.coinsLabel.GetComponent<TweenColor>().PlayForward();
        this.coinsLabel.GetComponent<TweenScale>().ResetToBeginning();
        this.coinsLabel.GetComponent<TweenScale>().PlayForward();
        // The error sound plays through MainMenuScript's singleton, so that instance must exist
        // during gameplay.
        MainMenuScript.instance.playClip(MainMenuScript.instance.invalidClip);
    }

    private IEnumerator timeStopRoutine()
    {
        // WaitForSeconds counts scaled time, so the 20 seconds stop advancing while Time.timeScale
        // is 0.
        yield return new WaitForSeconds(20f);
        // Makes the time stop button pressable again; the next press still goes through the pack
        // and balance checks.
        this.timeStop.GetComponent<BoxCollider>().enabled = true;
        this.timeStop.GetComponent<UIButton>().enabled = false;
        this.timeStop.GetComponent<UIButton>().enabled = true;
        this.timeStop.GetComponent<TweenScale>().enabled = false;
        // The pulse tween is disabled partway through its cycle, so the scale is snapped back to 1
        // rather than left wherever the tween stopped.
        this.timeStop.gameObject.transform.localScale = Vector3.one;
        if (GameManager.instance.timeUpAudioSource != null)
        {
            GameManager.instance.timeUpAudioSource.UnPause();
        }
        // Time resumes last, after the button and audio have been restored.
        GameManager.instance.resumeTime();
        yield break;
    }

    /// <summary>
    /// Signature of autoStopTriggered: no parameters and no return value.
    /// </summary>
    public delegate void autoStopDelegate();
}
