/*
 * Sets one level button's look from saved progress. State 0 shows the lock, 1 the unfinished face
 * and 2 the completed face, and the first saved-count star sprites light up. Level 1 is unlocked
 * the first time it is checked.
 */
using UnityEngine;

public class LevelsInfoScript : MonoBehaviour {
	
	GameManager.GameMode mode;
	public int levelToLoad;
	public GameObject completed;
	public GameObject notCompleted;
	public GameObject locked;
	public GameObject levelname;
	public GameObject[] starsobjects = new GameObject[3];
	int stars;
	int levelState;
	
	public void checkLevelNow()
	{
		for(int i=0; i<3; i++)
		{
			starsobjects[i].GetComponent<UISprite>().spriteName = "stardull";
		}
		mode = (GameManager.GameMode)PlayerPrefs.GetInt (PlayerPrefsTags.GAMEMODE, 0);
		// These keys join the level, a tag and the mode, in the same pattern the level complete
		// screen uses for its star key.
		levelState = PlayerPrefs.GetInt(levelToLoad+"completed"+mode, 0);
		
		if(levelToLoad == 1 && levelState == 0)
		{
			PlayerPrefs.SetInt(levelToLoad+"completed"+mode, 1);
			levelState = 1;
		}
		stars = PlayerPrefs.GetInt (levelToLoad+"stars"+ mode, 0);
		if(levelState == 1)
		{
			completed.SetActive (false);
			notCompleted.SetActive (true);
			locked.SetActive (false);
			levelname.SetActive (true);
		}else if(levelState == 2){
			completed.SetActive (true);
			notCompleted.SetActive (false);
			locked.SetActive (false);
			levelname.SetActive (true);
		}else if(levelState == 0){
			completed.SetActive (false);
			notCompleted.SetActive (false);
			locked.SetActive (true);
			levelname.SetActive (false);
		}
		if(stars > 0){
			for(int i=0; i<stars; i++)
			{
				starsobjects[i].GetComponent<UISprite>().spriteName = "star";
			}
		}
		
	}
	
	public void onPress()
	{
		// Presses on locked levels (state 0) are ignored; any other press stores the level and a
		// load flag, then loads gameplay1.
		if(levelState >= 1 && levelState <= 2)
		{
			PlayerPrefs.SetInt ("levelno", levelToLoad);
			PlayerPrefs.SetInt ("load", 1);
			Application.LoadLevel ("gameplay1");
			ConsoliGSSUtills.hideBanner ();
		}
	}		
}
