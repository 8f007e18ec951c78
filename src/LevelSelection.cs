/*
 * Drives the level-select screen. On start it shows a bottom banner and enables one button per
 * unlocked level. Each GoToLevelN handler, wired to a button, fills a fresh shared LevelInfo with
 * that level's number and time limit and then loads the car selection scene. The static levelInfo
 * outlives the scene load, so later scenes read the chosen level from it, and the car number is
 * filled in afterwards.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelSelection : MonoBehaviour
{
	public GameObject imgLoading;

	public List<Button> btnList = new List<Button> ();

	public AudioSource btnSound;
	public AudioSource bgSound;

	/// <summary>
	/// Static so it survives SceneManager.LoadScene; the stage scripts read LevelNumber, LevelTime
	/// and SelectedCar from here. Each GoToLevelN replaces it, so values from an earlier run do not
	/// carry over.
	/// </summary>
	public static LevelInfo levelInfo = new LevelInfo();

	void Start ()
	{
		DorbeVan.ShowAddBanner (DorbeVan.TeldetixAdPostion.BannerBottom);

		// Everything is disabled first so the loop below only has to turn on the unlocked front of
		// the list.
		foreach (Button btn in btnList)
             btn.interactable=false;
	
		// The first button is enabled even when UNLOCK_LEVEL is missing or 0; an empty btnList
		// makes this index throw.
		btnList [0].interactable = true;

		// UNLOCK_LEVEL is a count, not an index: a value of 3 enables buttons 0 to 2. A value
		// larger than btnList.Count (21 after finishing level 20) enables every button.
		for (int i =0 ;i <PlayerPrefs.GetInt("UNLOCK_LEVEL",0) && i < btnList.Count;i++)
                      btnList [i].interactable = true;
	
	}

	/// <summary>
	/// Empty per-frame hook; all work here happens in Start and the button handlers.
	/// </summary>
	void Update ()
	{
		
	}

	public void GoToLevel1()
	{
        // A new instance resets SelectedCar to 0, so the car must be picked again in the
        // CarSelection scene.
        levelInfo=new LevelInfo();
		levelInfo.LevelNumber = 1;
		// LevelTime is the number of seconds the stage's countdown starts from; level 1 gets 20.
		levelInfo.LevelTime=20;
		bgSound.Stop ();
		btnSound.Play ();
		imgLoading.SetActive (true);
		// Loading goes through CarSelection, not straight to the stage, and the loading image
		// shown above covers the switch.
		SceneManager.LoadScene ("CarSelection");
	}

	public void GoToLevel2()
	{
        levelInfo=new LevelInfo();

		levelInfo.LevelNumber = 2;
		// Level 2 is the only one with 30 seconds; each handler sets its own time, and the times
		// do not rise steadily (level 3 drops back to 20).
		levelInfo.LevelTime=30;
		bgSound.Stop ();
		btnSound.Play ();
		imgLoading.SetActive (true);
		SceneManager.LoadScene ("CarSelection");
	}

	public void GoToLevel3()
	{
        levelInfo=new LevelInfo();

		levelInfo.LevelNumber = 3;
		levelInfo.LevelTime=20;

		bgSound.Stop ();
		btnSound.Play ();
		imgLoading.SetActive (true);
		SceneManager.LoadScene ("CarSelection");
	}

	public void GoToLevel4()
	{
        levelInfo=new LevelInfo();

		levelInfo.LevelNumber = 4;
		// From level 4 the limits jump to 100, then to 150 and 300 for levels 5 to 7.
		levelInfo.LevelTime=100;

		bgSound.Stop ();
		btnSound.Play ();
		imgLoading.SetActive (true);
		SceneManager.LoadScene ("CarSelection");
	}

	public void GoToLevel5()
	{
        levelInfo=new LevelInfo();

		levelInfo.LevelNumber = 5;
		levelInfo.LevelTime=150;

		bgSound.Stop ();
		btnSound.Play ();
		imgLoading.SetActive (true);
		SceneManager.LoadScene ("CarSelection");
	}

	public void GoToLevel6()
	{
        levelInfo=new LevelInfo();

		levelInfo.LevelNumber = 6;
		levelInfo.LevelTime=300;

		bgSound.Stop ();
		btnSound.Play ();
		imgLoading.SetActive (true);
		SceneManager.LoadScene ("CarSelection");
	}

	public void GoToLevel7()
	{
        levelInfo=new LevelInfo();

		levelInfo.LevelNumber = 7;
		levelInfo.LevelTime=300;

		bgSound.Stop ();
		btnSound.Play ();
		imgLoading.SetActive (true);
		SceneManager.LoadScene ("CarSelection");
	}

	public void GoToLevel8()
	{
        levelInfo=new LevelInfo();

		levelInfo.LevelNumber = 8;
		// Levels 8 and 9 both allow 200 seconds.
		levelInfo.LevelTime=200;

		bgSound.Stop ();
		btnSound.Play ();
		imgLoading.SetActive (true);
		SceneManager.LoadScene ("CarSelection");
	}

	public void GoToLevel9()
	{
        levelInfo=new LevelInfo();
		levelInfo.LevelNumber = 9;
		levelInfo.LevelTime=200;

		bgSound.Stop ();
		btnSound.Play ();
		imgLoading.SetActive (true);
		SceneManager.LoadScene ("CarSelection");
	}

	public void GoToLevel10()
	{
        levelInfo=new LevelInfo();
		levelInfo.LevelNumber = 10;
		levelInfo.LevelTime=250;

		bgSound.Stop ();
		btnSound.Play ();
		imgLoading.SetActive (true);
		SceneManager.LoadScene ("CarSelection");
	}



	public void GoToLevel11()
	{
        levelInfo=new LevelInfo();

		levelInfo.LevelNumber = 11;
		levelInfo.LevelTime=250;

		bgSound.Stop ();
		btnSound.Play ();
		imgLoading.SetActive (true);
		SceneManager.LoadScene ("CarSelection");
	}

	public void GoToLevel12()
	{
        levelInfo=new LevelInfo();

		levelInfo.LevelNumber = 12;
		// Level 12 gets 350 seconds and level 13 the largest limit, 500.
		levelInfo.LevelTime=350;

		bgSound.Stop ();
		btnSound.Play ();
		imgLoading.SetActive (true);
		SceneManager.LoadScene ("CarSelection");
	}

	public void GoToLevel13()
	{
        levelInfo=new LevelInfo();

		levelInfo.LevelNumber = 13;
		levelInfo.LevelTime=500;

		bgSound.Stop ();
		btnSound.Play ();
		imgLoading.SetActive (true);
		SceneManager.LoadScene ("CarSelection");
	}

	public void GoToLevel14()
	{
        levelInfo=new LevelInfo();

		levelInfo.LevelNumber = 14;
		// Levels 14 to 20 share a 250-second limit, like levels 10 and 11.
		levelInfo.LevelTime=250;

		bgSound.Stop ();
		btnSound.Play ();
		imgLoading.SetActive (true);
		SceneManager.LoadScene ("CarSelection");
	}


	public void GoToLevel15()
	{
        levelInfo=new LevelInfo();

		levelInfo.LevelNumber = 15;
		levelInfo.LevelTime=250;

		bgSound.Stop ();
		btnSound.Play ();
		imgLoading.SetActive (true);
		SceneManager.LoadScene ("CarSelection");
	}

	public void GoToLevel16()
	{
        levelInfo=new LevelInfo();

		levelInfo.LevelNumber = 16;
		levelInfo.LevelTime=250;
		bgSound.Stop ();
		btnSound.Play ();
		imgLoading.SetActive (true);
		SceneManager.LoadScene ("CarSelection");
	}


	public void GoToLevel17()
	{
        levelInfo=new LevelInfo();

		levelInfo.LevelNumber = 17;
		levelInfo.LevelTime=250;

		bgSound.Stop ();
		btnSound.Play ();
		imgLoading.SetActive (true);
		SceneManager.LoadScene ("CarSelection");
	}

	public void GoToLevel18()
	{
        levelInfo=new LevelInfo();

		levelInfo.LevelNumber = 18;
		levelInfo.LevelTime=250;

		bgSound.Stop ();
		btnSound.Play ();
		imgLoading.SetActive (true);
		SceneManager.LoadScene ("CarSelection");
	}

	public void GoToLevel19()
	{
        levelInfo=new LevelInfo();

		levelInfo.LevelNumber = 19;
		levelInfo.LevelTime=250;

		bgSound.Stop ();
		btnSound.Play ();
		imgLoading.SetActive (true);
		SceneManager.LoadScene ("CarSelection");
	}

	public void GoToLevel20()
	{
        levelInfo=new LevelInfo();

		levelInfo.LevelNumber = 20;
		// The last handler; its number 20 matches the highest stage that BtnRestart can reload.
		levelInfo.LevelTime=250;

		bgSound.Stop ();
		btnSound.Play ();
		imgLoading.SetActive (true);
		SceneManager.LoadScene ("CarSelection");
	}
}
