/*
 * Ends a run when the named stunt car hits this object: it disables the settings button, plays one
 * blast with explosion effects, cuts the car's power and opens the game-over window three seconds
 * later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StageOne : MonoBehaviour
{
	public GameObject gameoverWindow;
	public Button btnSetting;

	bool blastDone = false;
	void Start ()
	{
		
	}

	void Update ()
	{
		
	}


	void OnCollisionEnter (Collision other)
	{
		// Matches on the exact object name, so a renamed car body is ignored.
		if (other.gameObject.name == "StuntCar02_Rigged physics") {

			if (btnSetting != null)
				btnSetting.interactable = false;

			// blastDone keeps a second contact from spawning more explosions or scheduling GameOver
			// again. Power is still cut on every contact.
			if (!blastDone) {
				GameObject blastSound = Instantiate (Resources.Load<GameObject> ("bastSound"));
				blastSound.GetComponent<AudioSource>().Play ();
				blastDone = true;
				Instantiate (Resources.Load<GameObject> ("BasicExplosion 1"), other.gameObject.transform.position, Quaternion.identity);
				// Only car 1 gets the extra fire effect, parented under CarAxisFix at a fixed
				// local offset.
				if (LevelSelection.levelInfo.SelectedCar == 1) {
					GameObject carFire = Instantiate (Resources.Load<GameObject> ("FireCar 1"));
					carFire.transform.SetParent (GameObject.Find ("CarAxisFix").transform);
					carFire.transform.localPosition = new Vector3 (0.14f, 0.55f, -1.82f);
				}
				Invoke ("GameOver", 3f);
			}
			GameObject.Find ("StuntCar02_Rigged").GetComponent<vehicleController> ().horsepower = 0;
		}
	}

	void GameOver ()
	{
		if (gameoverWindow != null) {
			gameoverWindow.SetActive (true);
			
		}
		// Advances the same ADDS_NUM cycle as the other scenes but shows no ad itself.
		if (PlayerPrefs.GetInt ("ADDS_NUM", 0) == 0 || PlayerPrefs.GetInt ("ADDS_NUM", 0) == 1) {
			
			PlayerPrefs.SetInt ("ADDS_NUM", PlayerPrefs.GetInt ("ADDS_NUM", 0) + 1);
		} else if (PlayerPrefs.GetInt ("ADDS_NUM", 0) == 2) {
			PlayerPrefs.SetInt ("ADDS_NUM", 0);
			
		}
	}
}
