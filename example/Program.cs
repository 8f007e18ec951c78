// Does the engine's part for the game's scripts: builds each scene's objects as the scene would, then
// takes one action a line from standard input and prints what a player would see.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the game's scripts through the Engine stub. Setup registers prefabs and scene builders.
/// Do turns one input line into a run of frames, a click or a collision, and Show prints the loaded
/// scene. Both find scripts by searching Engine.objects, so they see only the scene loaded last.
/// </summary>
public static class Program
{
	// The windows, images, cars and lock of the loaded scene, printed when shown.
	static List<GameObject> seen = new List<GameObject> ();

	static void Main ()
	{
		Setup ();
		// Setup has already loaded the title scene and run its Start, so the first print is the
		// title screen; the loop ends when ReadLine gives null at end of input.
		Show ();
		string line;
		while ((line = System.Console.ReadLine ()) != null) {
			Do (line.Trim ());
			Show ();
		}
	}

	public static void Setup ()
	{
		// Only the two sound prefabs get an AudioSource, which Show uses to leave their clones out
		// of the stage listing.
		foreach (string name in new[] { "btnClick", "bastSound", "Fireworks", "BasicExplosion 1", "FireCar 1", "arrow" }) {
			GameObject prefab = new GameObject (name);
			if (name == "btnClick" || name == "bastSound")
				prefab.AddComponent<AudioSource> ();
			// AddPrefab takes the prefab back out of Engine.objects, so Find, Get and the frame
			// loop see only its Instantiate copies.
			Engine.AddPrefab (prefab);
		}
		Engine.AddScene ("MainScene", BuildTitle);
		Engine.AddScene ("LevelSelection", BuildLevelMenu);
		Engine.AddScene ("CarSelection", BuildCars);
		// The "00" format pads the number, so i = 3 gives "Stage03"; all twenty stages share one
		// builder.
		for (int i = 1; i <= 20; i++)
			Engine.AddScene ("Stage" + i.ToString ("00"), BuildStage);
		Engine.Load ("MainScene");
	}

	public static void Do (string line)
	{
		// Splits on single spaces: "wait 1.5" gives two words, while a bare "wait" fails the
		// length check and falls through to Locked and Click.
		string[] words = line.Split (' ');
		// Non-null only while a stage is loaded, so on other screens sound, graphics, finish, fire
		// and crash are passed on to Click.
		settting stage = Get<settting> ();
		float seconds;
		// The invariant culture makes "0.5" parse the same in any locale; Run rounds the seconds
		// to whole 1/16 s frames.
		if (words [0] == "wait" && words.Length == 2 && float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
			Engine.Run (seconds);
		} else if (line == "sound" && stage != null) {
			// The toggle is flipped before the click so the handler called next sees the value a
			// player's tap would leave.
			stage.soundToggle.isOn = !stage.soundToggle.isOn;
			Engine.Click ("SoundOnOrOff");
		} else if (line == "graphics" && stage != null) {
			stage.graphicToggle.isOn = !stage.graphicToggle.isOn;
			Engine.Click ("QualityHighOrLow");
		} else if ((line == "finish" || line == "fire" || line == "crash") && stage != null) {
			Collider car = GameObject.Find ("StuntCar02_Rigged physics").GetComponent<Collider> ();
			// "finish" reaches FinishLine as a trigger carrying the car's Collider, while "fire"
			// and "crash" reach objects of those names as a collision; Find skips inactive
			// objects.
			Engine.Collide (GameObject.Find (line == "finish" ? "FinishLine" : line), car, line == "finish");
		} else if (Locked (line)) {
			System.Console.WriteLine (line + ": the button is locked");
		} else if (!Engine.Click (line)) {
			System.Console.WriteLine (line + ": nothing here does that");
		}
	}

	// A level button or the settings button that is not interactable takes no click.
	static bool Locked (string line)
	{
		LevelSelection menu = Get<LevelSelection> ();
		FinishPoint finish = Get<FinishPoint> ();
		int level;
		// "GoToLevel" is nine characters, so "GoToLevel12" gives 12 and checks btnList[11]; a
		// number outside 1..Count, or no number, counts as unlocked and goes on to Click.
		if (menu != null && line.StartsWith ("GoToLevel") && int.TryParse (line.Substring (9), out level) && level >= 1 && level <= menu.btnList.Count)
			return !menu.btnList [level - 1].interactable;
		return finish != null && line == "BtnSetting" && !finish.btnSetting.interactable;
	}

	static void Show ()
	{
		List<string> shown = new List<string> ();
		foreach (GameObject o in seen)
			if (o.activeSelf)
				shown.Add (o.name);
		string text = "[" + SceneManager.GetActiveScene ().name + "] shown: " + (shown.Count == 0 ? "nothing" : string.Join (", ", shown));
		MainScene title = Get<MainScene> ();
		LevelSelection menu = Get<LevelSelection> ();
		settting stage = Get<settting> ();
		if (title != null)
			text += title.bgSound.isPlaying ? " | music playing" : " | music stopped";
		if (menu != null) {
			text += menu.bgSound.isPlaying ? " | music playing | open levels:" : " | music stopped | open levels:";
			for (int i = 0; i < menu.btnList.Count; i++)
				if (menu.btnList [i].interactable)
					text += " " + (i + 1);
		}
		if (stage != null) {
			GameObject arrow = GameObject.Find ("arrow(Clone)");
			text += " | level " + stage.txtLevelNumber.text + ", time " + stage.txtLevelTime.text;
			text += arrow == null ? ", no arrow" : ", arrow at " + arrow.transform.localPosition + " over " + arrow.transform.parent.name + " points " + arrow.transform.forward;
			text += ", power " + GameObject.Find ("PowerCar").GetComponent<vehicleController> ().horsepower;
			text += " and " + GameObject.Find ("StuntCar02_Rigged").GetComponent<vehicleController> ().horsepower;
			text += GameObject.Find ("PowerCar physics").GetComponent<Rigidbody> ().isKinematic ? ", frozen" : "";
			text += Get<FinishPoint> ().btnSetting.interactable ? "" : ", settings button off";
			text += ", volume " + AudioListener.volume + ", quality " + QualitySettings.GetQualityLevel ();
			// Lists the remaining clones, such as effects, with their parent.
			foreach (GameObject o in Engine.objects)
				if (o.name.EndsWith ("(Clone)") && o.GetComponent<AudioSource> () == null && o != arrow)
					text += "\n  " + o.name + (o.transform.parent == null ? "" : " under " + o.transform.parent.name);
		}
		System.Console.WriteLine (text);
		System.Console.WriteLine ("saved: UNLOCK_LEVEL {0}, ADDS_NUM {1}, car2 {2}, car3 {3}, car4 {4}", PlayerPrefs.GetInt ("UNLOCK_LEVEL", 0),
			PlayerPrefs.GetInt ("ADDS_NUM", 0), PlayerPrefs.GetInt ("IsCar2Unlock", 0), PlayerPrefs.GetInt ("IsCar3Unlock", 0), PlayerPrefs.GetInt ("IsCar4Unlock", 0));
	}

	/// <summary>
	/// Returns the first match in creation order, inactive objects included, since GetComponent
	/// checks no activity; null when the scene has none.
	/// </summary>
	static T Get<T> () where T : Component
	{
		foreach (GameObject o in Engine.objects)
			if (o.GetComponent<T> () != null)
				return o.GetComponent<T> ();
		return null;
	}

	static GameObject Make (string name, bool active)
	{
		GameObject o = new GameObject (name);
		o.SetActive (active);
		seen.Add (o);
		return o;
	}

	/// <summary>
	/// Not added to seen, so sounds never appear in the listing.
	/// </summary>
	static AudioSource Sound (string name)
	{
		return new GameObject (name).AddComponent<AudioSource> ();
	}

	static void BuildTitle ()
	{
		seen.Clear ();
		MainScene s = new GameObject ("MainScene").AddComponent<MainScene> ();
		s.imgLoading = Make ("loading image", false);
		s.btnSound = Sound ("click");
		s.bgSound = Sound ("music");
		// Started here so Show reports the music playing until a script stops it.
		s.bgSound.Play ();
		s.androidRateUs = "https://store.example/android/rate";
		s.androidMoreGame = "https://store.example/android/more";
		s.iosRateUs = "https://store.example/ios/rate";
		s.iosMoreGame = "https://store.example/ios/more";
	}

	static void BuildLevelMenu ()
	{
		seen.Clear ();
		LevelSelection s = new GameObject ("LevelSelection").AddComponent<LevelSelection> ();
		// btnList[i - 1] belongs to level i, as Locked and Show assume.
		for (int i = 1; i <= 20; i++)
			s.btnList.Add (new GameObject ("level " + i).AddComponent<Button> ());
		s.imgLoading = Make ("loading image", false);
		s.btnSound = Sound ("click");
		s.bgSound = Sound ("music");
		s.bgSound.Play ();
	}

	static void BuildCars ()
	{
		seen.Clear ();
		CarSelection s = new GameObject ("CarSelection").AddComponent<CarSelection> ();
		s.car1 = Make ("car1", true);
		s.car2 = Make ("car2", false);
		s.car3 = Make ("car3", false);
		s.car4 = Make ("car4", false);
		s.carLock = Make ("lock", true);
		s.imgLoading = Make ("loading image", false);
		s.btnSound = Sound ("click");
	}

	static void BuildStage ()
	{
		seen.Clear ();
		settting s = new GameObject ("settting").AddComponent<settting> ();
		s.settingWindow = Make ("settings window", false);
		s.gameoverWindow = Make ("game over window", false);
		s.levelCompletedWindow = Make ("level completed window", false);
		s.stuntCar1 = Make ("car1", true);
		s.stuntCar2 = Make ("car2", true);
		s.stuntCar3 = Make ("car3", true);
		s.stuntCar4 = Make ("car4", true);
		s.txtLevelNumber = new GameObject ("level number").AddComponent<Text> ();
		s.txtLevelTime = new GameObject ("time").AddComponent<Text> ();
		s.soundToggle = new GameObject ("sound toggle").AddComponent<Toggle> ();
		s.graphicToggle = new GameObject ("graphics toggle").AddComponent<Toggle> ();
		s.imgLoading = Make ("loading image", false);
		// One button shared by FinishPoint and StageOne, so either switching it off shows in
		// Locked and Show.
		Button settings = new GameObject ("settings button").AddComponent<Button> ();

		// Do and Show look these names up with GameObject.Find; both controllers start at 500 so a
		// cut to zero shows.
		new GameObject ("PowerCar").AddComponent<vehicleController> ().horsepower = 500;
		new GameObject ("PowerCar physics").AddComponent<Rigidbody> ();
		new GameObject ("StuntCar02_Rigged").AddComponent<vehicleController> ().horsepower = 500;
		new GameObject ("StuntCar02_Rigged physics").AddComponent<Collider> ();
		new GameObject ("CarAxisFix");
		new GameObject ("Main Camera").tag = "MainCamera";

		FinishPoint finish = new GameObject ("FinishLine").AddComponent<FinishPoint> ();
		finish.transform.position = new Vector3 (60, 0, 80);
		finish.btnSetting = settings;
		finish.levelCompletedWindow = s.levelCompletedWindow;
		// The objects Do collides with for "fire" and "crash".
		new GameObject ("fire").AddComponent<FireEmitter> ();
		StageOne crash = new GameObject ("crash").AddComponent<StageOne> ();
		crash.gameoverWindow = s.gameoverWindow;
		crash.btnSetting = settings;
	}
}
