/*
 * Main menu: shows a top banner and opens store links. After Play it waits 1.8 seconds with the
 * loading image up, then shows an ad and loads level selection.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainScene : MonoBehaviour
{
	public GameObject imgLoading;

	public string androidRateUs;
	public string androidMoreGame;

	public string iosRateUs;
	public string iosMoreGame;

	public AudioSource btnSound;
	public AudioSource bgSound;
	void Start ()
	{
		DorbeVan.ShowAddBanner (DorbeVan.TeldetixAdPostion.BannerTop);
	}

	void Update ()
	{
		
	}

	public void BtnPlay()
	{
		bgSound.Stop ();
		btnSound.Play ();
		imgLoading.SetActive (true);
		Invoke ("GoToNextScene", 1.8f);
	}
	
	void GoToNextScene ()
	{
		// ADDS_NUM cycles 0→1→2→0: two visits show an interstitial, and the third shows the other
		// ad and resets; any other stored value skips ads.
		if (PlayerPrefs.GetInt ("ADDS_NUM", 0) == 0 || PlayerPrefs.GetInt ("ADDS_NUM", 0) == 1) {
			DorbeVan.ShowInterstitial ();
			PlayerPrefs.SetInt ("ADDS_NUM", PlayerPrefs.GetInt ("ADDS_NUM", 0) + 1);
		} else if (PlayerPrefs.GetInt ("ADDS_NUM", 0) == 2) {
			PlayerPrefs.SetInt ("ADDS_NUM", 0);
			DorbeVan.ShowUnityAd ();
		}


		SceneManager.LoadScene ("LevelSelection");
	}
	public void BtnRateUs()
	{
		btnSound.Play ();
		Application.OpenURL (androidRateUs);
	}

	public void BtnMoreGame()
	{
		btnSound.Play ();
		Application.OpenURL (androidMoreGame);
	}

}
