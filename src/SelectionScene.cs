/*
 * Level-select screen: Awake reads the unlocked-level count from PlayerPrefs, Start reveals and
 * enables that many buttons, and OpenLevel hands the chosen LevelManager to the shared instance
 * before showing Loading.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SelectionScene : MonoBehaviour
{

	public GameObject Loading;
	[Space(15)]
	public LevelManager[] levels;

	int currentLevels;
	int unlockedLevels;
	

	void Awake()
	{
		// A missing key reads as 0, so a first run opens level 1; a saved 11 is pulled back to 10.
		if(PlayerPrefs.GetInt ("LevelOpen")==0)
		{
			PlayerPrefs.SetInt ("LevelOpen",1);
		}
		if(PlayerPrefs.GetInt ("LevelOpen")==11)
		{
			PlayerPrefs.SetInt ("LevelOpen",10);
		}
		unlockedLevels = PlayerPrefs.GetInt ("LevelOpen");

	}



	void Start ()
	{
		// Buttons are found by name, "Button1" up to the unlocked count.
		for(int t=1;t<=unlockedLevels;t++)
		{
			GameObject.Find("Button" + t).transform.GetChild (0).gameObject.SetActive (false);
			GameObject.Find("Button" + t).GetComponent<Button>().enabled=true;
		}
		Time.timeScale = 1f;
	}	


	void Update ()
	{
	}

	public void OpenLevel(int num)
	{
		// num is 1-based, so button 3 picks levels[2].
		LevelManager.Instance.currentLevel = levels[num-1];
		LevelManager.Instance.currentLevel.levelNumber = num;
		Loading.SetActive (true) ;

		GameObject.Find("Button" + num).GetComponent<Image>().enabled=false;
	}

	public void homeButtonPressed(){
		Application.LoadLevel("MainMenu");
	}

	public void backBtnPressed()
	{ 
		Application.LoadLevel("MainMenu");
	}	

	public void ExitGame()
	{
		Application.Quit();
	}

	public void backlevel()
	{
		Application.LoadLevel("MainMenu");
	}


}
