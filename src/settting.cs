/*
 * Runs a stage. On start it shows only the car matching SelectedCar, writes the level number and
 * time to the HUD, starts a once-per-second countdown and attaches a pointer arrow to the car. The
 * countdown reaching zero, a fire collision seen in Update, or an outside call to GameOver ends
 * the run: the car is frozen and the game-over window appears two seconds later, with at most one
 * ad per scene load. The remaining handlers serve the pause, restart, next, menu, sound and
 * quality buttons, and clear the static FinishPoint flag before leaving.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class settting : MonoBehaviour
{

    public GameObject imgLoading;

    public GameObject settingWindow;
    public GameObject gameoverWindow;
    public GameObject levelCompletedWindow;
    GameObject arrow;
    public GameObject stuntCar1;
    public GameObject stuntCar2;
    public GameObject stuntCar3;
    public GameObject stuntCar4;

    public Text txtLevelNumber;
    public Text txtLevelTime;
    public Toggle soundToggle;
    public Toggle graphicToggle;

    /// <summary>
    /// Static, so it is reset in Start; it keeps a double GameOver, such as timer and fire
    /// together, from showing two ads.
    /// </summary>
    public static bool isAdShowed=false;
    void Start()
    {
		isAdShowed = false;
		DorbeVan.HideAddBanner ();
        // All four cars start hidden, so a SelectedCar outside 1 to 4 leaves every car hidden.
        stuntCar1.SetActive(false);
        stuntCar2.SetActive(false);
        stuntCar3.SetActive(false);
        stuntCar4.SetActive(false);

        if (LevelSelection.levelInfo.SelectedCar == 1)
        {
            stuntCar1.SetActive(true);
            stuntCar2.SetActive(false);
            stuntCar3.SetActive(false);
            stuntCar4.SetActive(false);
        }
        if (LevelSelection.levelInfo.SelectedCar == 2)
        {
            stuntCar1.SetActive(false);
            stuntCar2.SetActive(true);
            stuntCar3.SetActive(false);
            stuntCar4.SetActive(false);
        }
        if (LevelSelection.levelInfo.SelectedCar == 3)
        {
            stuntCar1.SetActive(false);
            stuntCar2.SetActive(false);
            stuntCar3.SetActive(true);
            stuntCar4.SetActive(false);
        }

        if (LevelSelection.levelInfo.SelectedCar == 4)
        {
            stuntCar1.SetActive(false);
            stuntCar2.SetActive(false);
            stuntCar3.SetActive(false);
            stuntCar4.SetActive(true);
        }



        settingWindow.SetActive(false);
        txtLevelNumber.text = LevelSelection.levelInfo.LevelNumber.ToString();
        txtLevelTime.text = LevelSelection.levelInfo.LevelTime.ToString();
        // First tick after one second, then every second; Invoke timing uses scaled time, so the
        // pause at timeScale 0 also stops the countdown.
        InvokeRepeating("DecreaseTime", 1, 1);

		if (LevelSelection.levelInfo.SelectedCar == 1)
        {
			// The arrow is parented to PowerCar without keeping its world position; cars 1 and 2
			// share one offset, and cars 3 and 4 share a taller one.
			arrow = Instantiate (Resources.Load<GameObject> ("arrow"),GameObject.Find ("PowerCar").transform, false);
			arrow.transform.localPosition = new Vector3 (0.107f, 1.505f, -2.029f);
        }

		if (LevelSelection.levelInfo.SelectedCar == 2)
		{
			arrow = Instantiate (Resources.Load<GameObject> ("arrow"),GameObject.Find ("PowerCar").transform, false);
			arrow.transform.localPosition = new Vector3 (0.107f, 1.505f, -2.029f);
		}

		if (LevelSelection.levelInfo.SelectedCar == 3)
		{
			arrow = Instantiate (Resources.Load<GameObject> ("arrow"),GameObject.Find ("PowerCar").transform, false);
			arrow.transform.localPosition = new Vector3 (-0.086f, 2.112f, -2.196f);
		}
		
		if (LevelSelection.levelInfo.SelectedCar == 4)
		{
			arrow = Instantiate (Resources.Load<GameObject> ("arrow"),GameObject.Find ("PowerCar").transform, false);
			arrow.transform.localPosition = new Vector3 (-0.086f, 2.112f, -2.196f);
		}
    }


    void DecreaseTime()
    {
        // Once the level is completed, the countdown cancels itself on its next tick.
        if (FinishPoint.isLevelCompleted==true)
        {
            CancelInvoke("DecreaseTime");
            return;
        }
        // The HUD text is the only store of remaining time: 20 becomes 19 and is written back, so
        // after 20 ticks it reads 0.
        int n = System.Convert.ToInt16(txtLevelTime.text);
        n--;

        txtLevelTime.text = n.ToString();

        // GameOver fires exactly when the count reaches 0; ToInt16 limits the parsed value to the
        // short range.
        if (System.Convert.ToInt16(txtLevelTime.text) == 0)
        {
           GameOver();
        }

    }

    void Update()
    {
        if (FireEmitter.isCollidedWithFire)
        {
            // The static flag is cleared first so one fire contact ends the run only once.
            FireEmitter.isCollidedWithFire = false;
            GameOver();
        }

		// Turns the arrow toward FinishLine each frame, looking it up by name every time.
		if(arrow!=null)
			arrow.transform.LookAt(GameObject.Find ("FinishLine").transform);
    }

	public void GameOver()
	{
		// Without a game-over window nothing happens; otherwise physics is frozen, power is cut
		// and the timer is stopped before the window appears.
		if (gameoverWindow != null) {
			GameObject.Find ("PowerCar physics").GetComponent<Rigidbody>().isKinematic=true;
			GameObject.Find ("PowerCar").GetComponent<vehicleController>().horsepower=0;
			CancelInvoke ("DecreaseTime");

			// Scaled-time delay of two seconds; it does not run while the game is paused.
			Invoke ("ShowGameOverWindow", 2.0f);
		}
	}

	void ShowGameOverWindow()
	{
		GameObject btnClicked = Instantiate (Resources.Load<GameObject> ("btnClick"));
		btnClicked.GetComponent<AudioSource>().Play ();
		gameoverWindow.SetActive (true);
		// Same ADDS_NUM cycle as the menu, guarded so a second call in this scene shows the window
		// without another ad.
		if (!isAdShowed) {
			isAdShowed = true;
			if (PlayerPrefs.GetInt ("ADDS_NUM", 0) == 0 || PlayerPrefs.GetInt ("ADDS_NUM", 0) == 1) {
				DorbeVan.ShowInterstitial ();
				PlayerPrefs.SetInt ("ADDS_NUM", PlayerPrefs.GetInt ("ADDS_NUM", 0) + 1);
			} else if (PlayerPrefs.GetInt ("ADDS_NUM", 0) == 2) {
				PlayerPrefs.SetInt ("ADDS_NUM", 0);
				DorbeVan.ShowUnityAd ();
			}
		}
	}

    public void BtnResume()
    {
        settingWindow.SetActive(false);
        // Restores normal speed after BtnSetting paused everything.
        Time.timeScale = 1;
    }

    public void BtnSetting()
    {
        GameObject btnClicked = Instantiate(Resources.Load<GameObject>("btnClick"));
        btnClicked.GetComponent<AudioSource>().Play();
        settingWindow.SetActive(true);
        Time.timeScale = 0;
    }

    public void BtnRestart()
    {

        imgLoading.SetActive(true);

        // Time.timeScale is global, so a restart from the pause window must undo the pause before
        // loading.
        Time.timeScale = 1;
        // FinishPoint.isLevelCompleted is static and survives the reload, so it is cleared here;
        // otherwise the new countdown would stop at its first tick.
        FinishPoint.isLevelCompleted = false;

        // Each level 1 to 20 reloads its own stage.
        if (LevelSelection.levelInfo.LevelNumber == 1)
        {
            // LevelNumber 1 reloads Stage01; a number outside 1 to 20 loads nothing and leaves the
            // loading image up.
            SceneManager.LoadScene("Stage01");
        }
        else if (LevelSelection.levelInfo.LevelNumber == 2)
        {
            SceneManager.LoadScene("Stage02");

        }
        else if (LevelSelection.levelInfo.LevelNumber == 3)
        {
            SceneManager.LoadScene("Stage03");

        }
        else if (LevelSelection.levelInfo.LevelNumber == 4)
        {
            SceneManager.LoadScene("Stage04");

        }
        else if (LevelSelection.levelInfo.LevelNumber == 5)
        {
            SceneManager.LoadScene("Stage05");

        }
        else if (LevelSelection.levelInfo.LevelNumber == 6)
        {
            SceneManager.LoadScene("Stage06");

        }
        else if (LevelSelection.levelInfo.LevelNumber == 7)
        {
            SceneManager.LoadScene("Stage07");

        }
        else if (LevelSelection.levelInfo.LevelNumber == 8)
        {
            SceneManager.LoadScene("Stage08");

        }
        else if (LevelSelection.levelInfo.LevelNumber == 9)
        {
            SceneManager.LoadScene("Stage09");

        }
        else if (LevelSelection.levelInfo.LevelNumber == 10)
        {
            SceneManager.LoadScene("Stage10");

        }
        else if (LevelSelection.levelInfo.LevelNumber == 11)
        {
            SceneManager.LoadScene("Stage11");

        }
        else if (LevelSelection.levelInfo.LevelNumber == 12)
        {
            SceneManager.LoadScene("Stage12");

        }
        else if (LevelSelection.levelInfo.LevelNumber == 13)
        {
            SceneManager.LoadScene("Stage13");
        }
        else if (LevelSelection.levelInfo.LevelNumber == 14)
        {
            SceneManager.LoadScene("Stage14");
        }
        else if (LevelSelection.levelInfo.LevelNumber == 15)
        {
            SceneManager.LoadScene("Stage15");
        }
        else if (LevelSelection.levelInfo.LevelNumber == 16)
        {
            SceneManager.LoadScene("Stage16");
        }
        else if (LevelSelection.levelInfo.LevelNumber == 17)
        {
            SceneManager.LoadScene("Stage17");
        }
        else if (LevelSelection.levelInfo.LevelNumber == 18)
        {
            SceneManager.LoadScene("Stage18");
        }
        else if (LevelSelection.levelInfo.LevelNumber == 19)
        {
            SceneManager.LoadScene("Stage19");
        }
        else if (LevelSelection.levelInfo.LevelNumber == 20)
        {
            SceneManager.LoadScene("Stage20");
        }
    }

    public void BtnNext()
    {
        imgLoading.SetActive(true);
        FinishPoint.isLevelCompleted = false;
        // Returns to level selection after clearing the completion flag for the next stage.
        SceneManager.LoadScene("LevelSelection");
    }

    public void BtnMenue()
    {
        imgLoading.SetActive(true);
        FinishPoint.isLevelCompleted = false;
        Time.timeScale = 1;
        // timeScale is set back to 1, since the pause from BtnSetting would otherwise carry into
        // the menu.
        SceneManager.LoadScene("MainScene");
    }

    public void SoundOnOrOff()
    {
        // Only flips the global volume between exactly 1 and 0; any other volume is left as it is.
        if (soundToggle.isOn == false && AudioListener.volume == 1)
        {
            AudioListener.volume = 0;
        }
        else if (soundToggle.isOn == true && AudioListener.volume == 0)
        {
            AudioListener.volume = 1;
        }

    }


    public void QualityHighOrLow()
    {
       
        // Toggle off selects quality index 2 and toggle on selects index 0, as indexes into the
        // project's quality list.
        if (graphicToggle.isOn==false)
        {
            QualitySettings.SetQualityLevel(2);
        }
        if (graphicToggle.isOn == true)
        {
            
            QualitySettings.SetQualityLevel(0);
        }



    }
}
