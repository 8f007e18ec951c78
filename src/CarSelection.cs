/*
 * Drives a four-car selection screen. Start turns level progress into saved unlock flags. The Next
 * and Back handlers step selectedCarNum between 1 and 4, show only that car's model, and show a
 * lock overlay when the car's flag is unset. BtnPlay records the shown car in
 * LevelSelection.levelInfo, then GoToStageScene loads the stage that matches the current level.
 * Unlock state lives in the PlayerPrefs keys IsCar2Unlock to IsCar4Unlock, where 1 means unlocked
 * and a missing key reads as 0; car 1 has no key and is always playable.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CarSelection : MonoBehaviour {

	/// <summary>
	/// After a Next or Back press exactly one of the four car objects is active, and BtnPlay reads
	/// activeSelf to tell which car is on screen.
	/// </summary>
	public GameObject imgLoading, car1, car2, car3, car4;
	public AudioSource btnSound;
	public GameObject carLock;
	/// <summary>
	/// Kept within 1..4 by the bounds checks in BtnNext and BtnBack.
	/// </summary>
	public int selectedCarNum = 1;

	// Use this for initialization
	void Start () {

		DorbeVan.ShowAddBanner (DorbeVan.TeldetixAdPostion.TopCenter);

		carLock.SetActive (false);

		// These flags are only ever set to 1, never cleared, so unlocks persist across sessions.
		// For example, LevelNumber 10 unlocks cars 2 and 3 but leaves car 4 locked until level 11.
		if (LevelSelection.levelInfo.LevelNumber >= 8) {
			PlayerPrefs.SetInt ("IsCar2Unlock", 1);
		}
		if (LevelSelection.levelInfo.LevelNumber >= 10) {
			PlayerPrefs.SetInt ("IsCar3Unlock", 1);
		}
		if (LevelSelection.levelInfo.LevelNumber >= 11) {
			PlayerPrefs.SetInt ("IsCar4Unlock", 1);
		}

	}
	
	// Update is called once per frame
	void Update () {

	}

	//NEXT BUTTON CLICK
	public void BtnNext(){
		// At 4 the press is ignored entirely, including the click sound.
		if (selectedCarNum < 4) {
			btnSound.Stop ();
			btnSound.Play ();

			selectedCarNum++;

			if (selectedCarNum == 2) {
				car1.SetActive (false);
				car2.SetActive (true);
				car3.SetActive (false);
				car4.SetActive (false);

				// The two checks cover only the values 1 and 0; any other stored value leaves the
				// overlay as it was.
				if (PlayerPrefs.GetInt ("IsCar2Unlock", 0) == 1) {
					carLock.SetActive (false);
				}
				if (PlayerPrefs.GetInt ("IsCar2Unlock", 0) == 0) {
					carLock.SetActive (true);
				}
			}
			if (selectedCarNum == 3) {
				car1.SetActive (false);
				car2.SetActive (false);
				car3.SetActive (true);
				car4.SetActive (false);

				if (PlayerPrefs.GetInt ("IsCar3Unlock", 0) == 1) {
					carLock.SetActive (false);
				}
				if (PlayerPrefs.GetInt ("IsCar3Unlock", 0) == 0) {
					carLock.SetActive (true);
				}
			}
			if (selectedCarNum == 4) {
				car1.SetActive (false);
				car2.SetActive (false);
				car3.SetActive (false);
				car4.SetActive (true);

				if (PlayerPrefs.GetInt ("IsCar4Unlock", 0) == 1) {
					carLock.SetActive (false);
				}
				if (PlayerPrefs.GetInt ("IsCar4Unlock", 0) == 0) {
					carLock.SetActive (true);
				}
			}
		}
	}
	//BACK BUTTON CLICK
	public void BtnBack(){
		// At 1 the press is ignored. Decrementing can only land on 1, 2 or 3, so this handler has
		// no car-4 branch.
		if (selectedCarNum > 1) {
			btnSound.Stop ();
			btnSound.Play ();
			
			selectedCarNum--;

			if (selectedCarNum == 2) {
				car1.SetActive (false);
				car2.SetActive (true);
				car3.SetActive (false);
				car4.SetActive (false);

				if (PlayerPrefs.GetInt ("IsCar2Unlock", 0) == 1) {
					carLock.SetActive (false);
				}
				if (PlayerPrefs.GetInt ("IsCar2Unlock", 0) == 0) {
					carLock.SetActive (true);
				}
			}
			if (selectedCarNum == 3) {
				car1.SetActive (false);
				car2.SetActive (false);
				car3.SetActive (true);
				car4.SetActive (false);

				if (PlayerPrefs.GetInt ("IsCar3Unlock", 0) == 1) {
					carLock.SetActive (false);
				}
				if (PlayerPrefs.GetInt ("IsCar3Unlock", 0) == 0) {
					carLock.SetActive (true);
				}
			}
			if (selectedCarNum == 1) {
				car1.SetActive (true);
				car2.SetActive (false);
				car3.SetActive (false);
				car4.SetActive (false);

				// Car 1 has no unlock key, so its overlay is always hidden.
				carLock.SetActive (false);
			}
		}
	}
	public void BtnPlay(){
		btnSound.Stop ();
		btnSound.Play ();

		// A shown car that is still locked matches none of these checks, so Play does nothing for
		// it. The checks are separate ifs and rely on only one car being active.
		if (car1.activeSelf) {
			LevelSelection.levelInfo.SelectedCar = 1;
			GoToStageScene ();
		}
		if (car2.activeSelf && PlayerPrefs.GetInt("IsCar2Unlock",0) == 1){
			LevelSelection.levelInfo.SelectedCar = 2;
			GoToStageScene ();
		}
		if (car3.activeSelf && PlayerPrefs.GetInt("IsCar3Unlock",0) == 1){
			LevelSelection.levelInfo.SelectedCar = 3;
			GoToStageScene ();
		}
		if (car4.activeSelf && PlayerPrefs.GetInt("IsCar4Unlock",0) == 1){
			LevelSelection.levelInfo.SelectedCar = 4;
			GoToStageScene ();
		}
	}

	/// <summary>
	/// Maps LevelNumber to a scene name with a two-digit suffix: 7 loads Stage07 and 12 loads
	/// Stage12. Outside 1..20 no scene loads, but the loading image is still shown.
	/// </summary>
	public void GoToStageScene(){
		imgLoading.SetActive (true);
		
		if (LevelSelection.levelInfo.LevelNumber == 1) {
			SceneManager.LoadScene ("Stage01");
		} else if (LevelSelection.levelInfo.LevelNumber == 2) {
			SceneManager.LoadScene ("Stage02");
		} else if (LevelSelection.levelInfo.LevelNumber == 3) {
			SceneManager.LoadScene ("Stage03");
		} else if (LevelSelection.levelInfo.LevelNumber == 4) {
			SceneManager.LoadScene ("Stage04");
		} else if (LevelSelection.levelInfo.LevelNumber == 5) {
			SceneManager.LoadScene ("Stage05");
		} else if (LevelSelection.levelInfo.LevelNumber == 6) {
			SceneManager.LoadScene ("Stage06");
		} else if (LevelSelection.levelInfo.LevelNumber == 7) {
			SceneManager.LoadScene ("Stage07");
		} else if (LevelSelection.levelInfo.LevelNumber == 8) {
			SceneManager.LoadScene ("Stage08");
		} else if (LevelSelection.levelInfo.LevelNumber == 9) {
			SceneManager.LoadScene ("Stage09");
		} else if (LevelSelection.levelInfo.LevelNumber == 10) {
			SceneManager.LoadScene ("Stage10");
		} else if (LevelSelection.levelInfo.LevelNumber == 11) {
			SceneManager.LoadScene ("Stage11");
		} else if (LevelSelection.levelInfo.LevelNumber == 12) {
			SceneManager.LoadScene ("Stage12");
		} else if (LevelSelection.levelInfo.LevelNumber == 13) {
			SceneManager.LoadScene ("Stage13");
		} else if (LevelSelection.levelInfo.LevelNumber == 14) {
			SceneManager.LoadScene ("Stage14");
		} else if (LevelSelection.levelInfo.LevelNumber == 15) {
			SceneManager.LoadScene ("Stage15");
		} else if (LevelSelection.levelInfo.LevelNumber == 16) {
			SceneManager.LoadScene ("Stage16");
		} else if (LevelSelection.levelInfo.LevelNumber == 17) {
			SceneManager.LoadScene ("Stage17");
		} else if (LevelSelection.levelInfo.LevelNumber == 18) {
			SceneManager.LoadScene ("Stage18");
		} else if (LevelSelection.levelInfo.LevelNumber == 19) {
			SceneManager.LoadScene ("Stage19");
		} else if (LevelSelection.levelInfo.LevelNumber == 20) {
			SceneManager.LoadScene ("Stage20");
		}
	}
}
