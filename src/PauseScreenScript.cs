using System;
using UnityEngine;

public class PauseScreenScript : ScreenScript
{
    public UISprite musicSprite;
    private bool isMusicOn;
    public UISprite soundSprite;
    private bool isSoundOn;
    public GameManager gameManagerHandler;

    public void ToggleMusic()
    {
        if (!isMusicOn)
        {
            GameManager.instance.musicAudioSource.volume = .7f;
            musicSprite.spriteName = "musicOn";
            isMusicOn = true;
            PlayerPrefs.SetString("music", isMusicOn.ToString());
        }
        else
        {
            GameManager.instance.musicAudioSource.volume = 0;
            musicSprite.spriteName = "musicOff";
            isMusicOn = false;
            PlayerPrefs.SetString("music", isMusicOn.ToString());
        }
    }

    public void ToggleSound()
    {
        if (!isSoundOn)
        {
            AudioListener.volume = 1;
            soundSprite.spriteName = "SoundOn";
            isSoundOn = true;
            PlayerPrefs.SetString("sound", isSoundOn.ToString());
        }
        else
        {
            AudioListener.volume = 0;
            soundSprite.spriteName = "soundOff";
            isSoundOn = false;
            PlayerPrefs.SetString("sound", isSoundOn.ToString());
        }
    }

    void Start()
    {

        // Reads the same "True"/"False" prefs the main menu writes, with missing keys counting as
        // on.
        if (PlayerPrefs.GetString("sound", "True") == "True")
        {
            isSoundOn = true;
            AudioListener.volume = 1;
            soundSprite.spriteName = "SoundOn";
        }
        else
        {
            isSoundOn = false;
            AudioListener.volume = 0;
            soundSprite.spriteName = "soundOff";
        }
        if (PlayerPrefs.GetString("music", "True") == "True")
        {
            // Picks a random track when music is on; audioMusics must hold at least one clip. The
            // 0.7 volume matches ToggleMusic.
            GameManager.instance.musicAudioSource.clip = GameManager.instance.audioMusics[UnityEngine.Random.Range(0,GameManager.instance.audioMusics.Length)];
            GameManager.instance.musicAudioSource.volume = .7f;
            GameManager.instance.musicAudioSource.Play();
            isMusicOn = true;
            GameManager.instance.musicAudioSource.volume = .7f;
            musicSprite.spriteName = "musicOn";
        }
        else
        {
            isMusicOn = false;
            GameManager.instance.musicAudioSource.volume = 0;
            musicSprite.spriteName = "musicOff";
        }
    }

    public void onResume()
    {
        hidePanel();
        GameManager.instance.resumeTime();

        // Restores normal speed after resumeTime, before the gameplay panel returns.
        Time.timeScale = 1;
        GameManager.instance.gameplayScreenScript.showPanel();
    }

    public void onRestart()
    {
        hidePanel();
        // Orders and scores are saved before the scene load replaces this scene.
        gameManagerHandler.saveOrdersServedAndScores();
        Application.LoadLevel("gameplay1");
    }

    public void OnHome()
    {
        // An ad is requested only while the player owns no NO_ADS item.
        if (Soomla.Store.StoreInventory.GetItemBalance(Assets.NO_ADS_ID) == 0)
        {
            ConsoliGSSUtills.showAd(1);
        }
        gameManagerHandler.saveOrdersServedAndScores();
        Application.LoadLevel("MainMenu");
    }
}
