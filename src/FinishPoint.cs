/*
 * Handles the car reaching the finish trigger. When a listed car collider enters, it raises the
 * saved unlocked-level count and shows at most one ad per scene load, rotating between two ad
 * calls. It then stops the car, spawns fireworks once, and opens the completion window two seconds
 * later through Invoke.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FinishPoint : MonoBehaviour {

	public Button btnSetting;
	/// <summary>
	/// Static, so a new scene load does not reset it; this class only ever sets it to true.
	/// </summary>
	public static bool isLevelCompleted = false;
	public GameObject levelCompletedWindow;
	public static bool isAdShowed;
	private bool isCollisionDone;

	// Use this for initialization
	void Start () {
		// Static, so it is cleared here on each scene load, allowing one ad per load.
		isAdShowed = false;
	}
	
	// Update is called once per frame
	void Update () {

	}
	//LEVEL COMPLETE
	void OnTriggerEnter(Collider other){

		// Runs for any collider that enters, before the name check.
		btnSetting.interactable = false;

		// The car's body and wheel colliders each raise this event, so the code below can run
		// several times for one finish.
		if (other.name == "StuntCar02_Rigged physics" || other.name == "colLB" || other.name == "colLF" || other.name == "colRB" || other.name == "colRF" || other.name == "colBody") {
			// Progress only ever goes up: with 5 stored, finishing level 5 saves 6, while
			// finishing level 3 leaves 5.
			if(PlayerPrefs.GetInt("UNLOCK_LEVEL",0) <= LevelSelection.levelInfo.LevelNumber){
				PlayerPrefs.SetInt ("UNLOCK_LEVEL", LevelSelection.levelInfo.LevelNumber + 1);
			}
						
			if(!isAdShowed){
				isAdShowed = true;
				// ADDS_NUM cycles 0, 1, 2. At 0 and 1 an interstitial is shown and the counter
				// increments; at 2 the counter resets to 0 and the other ad is shown.
				if (PlayerPrefs.GetInt ("ADDS_NUM", 0) == 0 || PlayerPrefs.GetInt ("ADDS_NUM", 0) == 1) {
					DorbeVan.ShowInterstitial ();
					PlayerPrefs.SetInt ("ADDS_NUM", PlayerPrefs.GetInt ("ADDS_NUM", 0) + 1);
				} 
				else if (PlayerPrefs.GetInt ("ADDS_NUM", 0) == 2) {
					PlayerPrefs.SetInt ("ADDS_NUM", 0);
					DorbeVan.ShowUnityAd ();
				}
			}
			
			isLevelCompleted = true;
			Invoke ("ShowLevelCompletedWindow", 2.0f);
			// Zero horsepower plus a kinematic rigidbody holds the car in place.
			GameObject.Find ("PowerCar").GetComponent<vehicleController> ().horsepower = 0.0f;
			GameObject.Find ("PowerCar physics").GetComponent<Rigidbody> ().isKinematic = true;

			// Keeps repeated entries from the car's several colliders from spawning more than one
			// fireworks object.
			if (!isCollisionDone) {
				GameObject fireworks = Instantiate (Resources.Load<GameObject> ("Fireworks"), GameObject.FindWithTag ("MainCamera").transform);
				fireworks.transform.localPosition = new Vector3 (1.78f, 0.4f, 1.15f);

				isCollisionDone = true;
			}
		}
	}
	
	//SHOW LEVEL COMPLETED WINDOW
	void ShowLevelCompletedWindow(){
		GameObject btnClicked = GameObject.Instantiate (Resources.Load<GameObject> ("btnClick"));
		btnClicked.GetComponent<AudioSource> ().Play ();

		levelCompletedWindow.SetActive (true);
	}
}
