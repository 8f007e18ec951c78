// Plays the game's jobs through the example's scenes and the stand-in engine's loop.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance per test, so the constructor resets before each one; the assembly
/// attribute above keeps tests sequential because engine lists, statics, the PlayerPrefs file and
/// the console are shared.
/// </summary>
public class GameTests
{
	StringWriter output = new StringWriter ();

	public GameTests ()
	{
		// Deletes the PlayerPrefs file in the working folder, so progress from an earlier test or
		// run cannot leak in.
		PlayerPrefs.DeleteAll ();
		UnityEngine.Time.timeScale = 1;
		AudioListener.volume = 1;
		QualitySettings.SetQualityLevel (0);
		// Static fields of the game scripts outlive scene loads and tests, so they are set back
		// here.
		FinishPoint.isLevelCompleted = false;
		FireEmitter.isCollidedWithFire = false;
		LevelSelection.levelInfo = new LevelInfo ();
		// Setup runs after the redirect, so the title scene's Start output is already in the
		// buffer when a test begins.
		Console.SetOut (output);
		Program.Setup ();
	}

	// What the lines printed.
	string Play (params string[] lines)
	{
		// Do never calls Show, so the text holds only what the scripts and Do's notices printed
		// for these lines.
		output.GetStringBuilder ().Clear ();
		foreach (string line in lines)
			Program.Do (line);
		return output.ToString ();
	}

	void ToStage (int level, int car)
	{
		PlayerPrefs.SetInt ("UNLOCK_LEVEL", level);
		PlayerPrefs.SetInt ("IsCar" + car + "Unlock", 1);
		// "wait 2" lets the title's delayed move to the level menu happen; each BtnNext then steps
		// one car on, so car 3 takes two presses.
		Play ("BtnPlay", "wait 2", "GoToLevel" + level);
		for (int i = 1; i < car; i++)
			Play ("BtnNext");
		Play ("BtnPlay");
	}

	static GameObject Obj (string name)
	{
		// Unlike GameObject.Find, this also finds inactive objects, so hidden windows and cars can
		// be checked.
		return Engine.objects.Find (o => o.name == name);
	}

	static string Scene ()
	{
		return SceneManager.GetActiveScene ().name;
	}

	static string TimeShown ()
	{
		return Obj ("time").GetComponent<UnityEngine.UI.Text> ().text;
	}

	static float Power (string car)
	{
		return Obj (car).GetComponent<vehicleController> ().horsepower;
	}

	[Fact]
	public void TitleScreenPlaysAdStepsThenOpensTheLevelMenu ()
	{
		Assert.Contains ("ad: banner BannerTop", output.ToString ());
		Assert.Contains ("open: https://store.example/android/rate", Play ("BtnRateUs"));
		Assert.Contains ("open: https://store.example/android/more", Play ("BtnMoreGame"));
		AudioSource music = Obj ("music").GetComponent<AudioSource> ();
		// 1.75 s is 28 frames; the "wait 0.1" below rounds 1.6 frames to 2, reaching 1.875 s, so
		// the ad step and scene change fall between these times.
		string played = Play ("BtnPlay", "wait 1.75");
		Assert.Contains ("sound: click", played);
		Assert.False (music.isPlaying);
		Assert.True (Obj ("loading image").activeSelf);
		Assert.DoesNotContain ("ad:", played);
		Assert.Contains ("ad: interstitial", Play ("wait 0.1"));
		Assert.Equal (1, PlayerPrefs.GetInt ("ADDS_NUM", 0));
		Assert.Equal ("LevelSelection", Scene ());
	}

	[Theory]
	[InlineData (1, 20)] [InlineData (2, 30)] [InlineData (3, 20)] [InlineData (4, 100)] [InlineData (5, 150)]
	[InlineData (6, 300)] [InlineData (7, 300)] [InlineData (8, 200)] [InlineData (9, 200)] [InlineData (10, 250)]
	[InlineData (11, 250)] [InlineData (12, 350)] [InlineData (13, 500)] [InlineData (14, 250)] [InlineData (15, 250)]
	[InlineData (16, 250)] [InlineData (17, 250)] [InlineData (18, 250)] [InlineData (19, 250)] [InlineData (20, 250)]
	public void LevelButtonGivesAFreshLevelInfoAndOpensCarSelection (int level, int seconds)
	{
		PlayerPrefs.SetInt ("UNLOCK_LEVEL", 20);
		Play ("BtnPlay", "wait 2");
		// Set nonzero first so the zero checked below proves the level button replaced levelInfo.
		LevelSelection.levelInfo.SelectedCar = 3;
		AudioSource music = Obj ("music").GetComponent<AudioSource> ();
		GameObject loading = Obj ("loading image");
		Assert.Contains ("sound: click", Play ("GoToLevel" + level));
		Assert.False (music.isPlaying);
		Assert.True (loading.activeSelf);
		Assert.Equal (level, LevelSelection.levelInfo.LevelNumber);
		Assert.Equal (seconds, LevelSelection.levelInfo.LevelTime);
		Assert.Equal (0, LevelSelection.levelInfo.SelectedCar);
		Assert.Equal ("CarSelection", Scene ());
	}

	[Fact]
	public void LevelMenuOpensLevelOneAndTheSavedCount ()
	{
		Assert.Contains ("ad: banner BannerBottom", Play ("BtnPlay", "wait 2"));
		Assert.True (Obj ("level 1").GetComponent<UnityEngine.UI.Button> ().interactable);
		Assert.False (Obj ("level 2").GetComponent<UnityEngine.UI.Button> ().interactable);
		// The notice comes from Program.Locked, since with nothing saved only level 1's button is
		// interactable.
		Assert.Contains ("locked", Play ("GoToLevel2"));
		Assert.Equal ("LevelSelection", Scene ());

		PlayerPrefs.SetInt ("UNLOCK_LEVEL", 3);
		// Load rebuilds the menu at once and runs Start again, so the new saved count is read.
		Engine.Load ("LevelSelection");
		Assert.True (Obj ("level 3").GetComponent<UnityEngine.UI.Button> ().interactable);
		Assert.False (Obj ("level 4").GetComponent<UnityEngine.UI.Button> ().interactable);
	}

	[Fact]
	public void FinishingLevelTwentyLeavesEveryLevelOpen ()
	{
		ToStage (20, 1);
		string played = Play ("finish", "wait 2", "BtnNext");
		// One past the last level; the "Exception" check catches the type name Engine.Call prints
		// when a script throws.
		Assert.Equal (21, PlayerPrefs.GetInt ("UNLOCK_LEVEL", 0));
		Assert.Equal ("LevelSelection", Scene ());
		Assert.DoesNotContain ("Exception", played);
		Assert.True (Obj ("level 20").GetComponent<UnityEngine.UI.Button> ().interactable);
	}

	[Fact]
	public void CarSelectionStartSetsTheUnlockFlagsOfTheLevel ()
	{
		PlayerPrefs.SetInt ("UNLOCK_LEVEL", 10);
		Assert.Contains ("ad: banner TopCenter", Play ("BtnPlay", "wait 2", "GoToLevel10"));
		Assert.False (Obj ("lock").activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("IsCar2Unlock", 0));
		Assert.Equal (1, PlayerPrefs.GetInt ("IsCar3Unlock", 0));
		Assert.Equal (0, PlayerPrefs.GetInt ("IsCar4Unlock", 0));
	}

	[Fact]
	public void NextAndBackStepThroughTheCarsAndStopAtTheEnds ()
	{
		Play ("BtnPlay", "wait 2", "GoToLevel1");
		// An empty result means no sound and no notice: Back on the first car does nothing.
		Assert.Equal ("", Play ("BtnBack"));
		Assert.True (Obj ("car1").activeSelf);
		Assert.Contains ("sound: click", Play ("BtnNext", "BtnNext", "BtnNext"));
		Assert.True (Obj ("car4").activeSelf && Obj ("lock").activeSelf);
		Assert.False (Obj ("car1").activeSelf || Obj ("car2").activeSelf || Obj ("car3").activeSelf);
		Assert.Equal ("", Play ("BtnNext"));
		PlayerPrefs.SetInt ("IsCar3Unlock", 1);
		Play ("BtnBack");
		Assert.True (Obj ("car3").activeSelf);
		Assert.False (Obj ("car4").activeSelf || Obj ("lock").activeSelf);
		Play ("BtnBack", "BtnBack");
		Assert.True (Obj ("car1").activeSelf);
		Assert.False (Obj ("car2").activeSelf || Obj ("lock").activeSelf);
	}

	[Fact]
	public void PlayStartsTheStageOnlyWithAnUnlockedCar ()
	{
		Play ("BtnPlay", "wait 2", "GoToLevel1", "BtnNext");
		GameObject loading = Obj ("loading image");
		// A locked car still clicks but stays on car selection with the loading image hidden.
		Assert.Contains ("sound: click", Play ("BtnPlay"));
		Assert.Equal ("CarSelection", Scene ());
		Assert.False (loading.activeSelf);

		PlayerPrefs.SetInt ("IsCar2Unlock", 1);
		Play ("BtnPlay");
		Assert.True (loading.activeSelf);
		Assert.Equal ("Stage01", Scene ());
		Assert.Equal (2, LevelSelection.levelInfo.SelectedCar);
	}

	[Fact]
	public void StageShowsTheChosenCarTheLevelAndAnArrowToTheFinish ()
	{
		PlayerPrefs.SetInt ("UNLOCK_LEVEL", 11);
		Assert.Contains ("ad: banner hidden", Play ("BtnPlay", "wait 2", "GoToLevel11", "BtnNext", "BtnNext", "BtnPlay", "wait 0.5"));
		Assert.Equal ("Stage11", Scene ());
		Assert.True (Obj ("car3").activeSelf);
		Assert.False (Obj ("car1").activeSelf || Obj ("car2").activeSelf || Obj ("car4").activeSelf);
		Assert.Equal ("11", Obj ("level number").GetComponent<UnityEngine.UI.Text> ().text);
		Assert.Equal ("250", TimeShown ());
		Transform arrow = Obj ("arrow(Clone)").transform;
		Assert.Equal ("PowerCar", arrow.parent.name);
		Assert.Equal (2.112f, arrow.localPosition.y);
		// Compared as F2 strings so float rounding cannot fail the test; the arrow should point
		// from its world position to the finish at (60, 0, 80).
		Vector3 toFinish = (Obj ("FinishLine").transform.position - arrow.position).normalized;
		Assert.Equal (toFinish.ToString (), arrow.forward.ToString ());
	}

	[Fact]
	public void CountdownDropsEachSecondAndEndsInGameOver ()
	{
		ToStage (1, 1);
		// Level 1 allows 20 s: one second shows "19", 19.5 s shows "1", and "0" comes only at the
		// full 20 s, with the car frozen and its power cut.
		Play ("wait 1");
		Assert.Equal ("19", TimeShown ());
		Play ("wait 18.5");
		Assert.Equal ("1", TimeShown ());
		Assert.Equal (500, Power ("PowerCar"));
		Play ("wait 0.5");
		Assert.Equal ("0", TimeShown ());
		Assert.True (Obj ("PowerCar physics").GetComponent<Rigidbody> ().isKinematic);
		Assert.Equal (0, Power ("PowerCar"));
	}

	[Fact]
	public void GameOverShowsItsWindowLaterAndStepsTheAdsOncePerRun ()
	{
		ToStage (1, 1);
		// At 21.5 s the window is still hidden; by 22 s it shows, with the click sound and the
		// second ad step.
		Play ("wait 21.5");
		Assert.False (Obj ("game over window").activeSelf);
		string played = Play ("wait 0.5");
		Assert.Contains ("sound: btnClick(Clone)", played);
		Assert.Contains ("ad: interstitial", played);
		Assert.True (Obj ("game over window").activeSelf);
		Assert.Equal (2, PlayerPrefs.GetInt ("ADDS_NUM", 0));

		Assert.DoesNotContain ("ad:", Play ("fire", "wait 5"));
		Assert.Equal ("0", TimeShown ());
		Assert.Equal (2, PlayerPrefs.GetInt ("ADDS_NUM", 0));
	}

	[Fact]
	public void PauseHoldsTheCountdownUntilResume ()
	{
		ToStage (1, 1);
		Assert.Contains ("sound: btnClick(Clone)", Play ("wait 1", "BtnSetting"));
		Assert.True (Obj ("settings window").activeSelf);
		// Five paused seconds leave the clock at 19; one running second after resume takes it to
		// 18.
		Play ("wait 5");
		Assert.Equal ("19", TimeShown ());
		Play ("BtnResume", "wait 1");
		Assert.False (Obj ("settings window").activeSelf);
		Assert.Equal ("18", TimeShown ());
	}

	[Fact]
	public void RestartNextAndMenuLeaveTheStageWithTimeRunning ()
	{
		ToStage (3, 1);
		// Restart reloads the same stage with level 3's full 20 s and time running at scale 1.
		Play ("wait 2", "BtnSetting", "BtnRestart");
		Assert.Equal ("Stage03", Scene ());
		Assert.Equal ("20", TimeShown ());
		Assert.Equal (1, UnityEngine.Time.timeScale);

		// Leaving by Next or by Menu clears the static completed flag, so it cannot carry into the
		// next stage.
		Play ("finish", "BtnNext");
		Assert.False (FinishPoint.isLevelCompleted);
		Assert.Equal ("LevelSelection", Scene ());

		Play ("GoToLevel3", "BtnPlay", "finish", "BtnSetting", "BtnMenue");
		Assert.False (FinishPoint.isLevelCompleted);
		Assert.Equal ("MainScene", Scene ());
		Assert.Equal (1, UnityEngine.Time.timeScale);
	}

	[Fact]
	public void RestartReloadsTheHigherLevels ()
	{
		ToStage (13, 1);
		// Restart works here without opening settings, and the reload shows level 13's 500 s with
		// the loading image hidden.
		Play ("wait 3", "BtnRestart");
		Assert.Equal ("Stage13", Scene ());
		Assert.Equal ("500", TimeShown ());
		Assert.False (Obj ("loading image").activeSelf);
	}

	[Fact]
	public void SoundAndGraphicsTogglesSetVolumeAndQuality ()
	{
		ToStage (1, 1);
		// One flip each gives volume 0 and quality 2; a second flip restores 1 and 0.
		Play ("sound", "graphics");
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal (2, QualitySettings.GetQualityLevel ());
		Play ("sound", "graphics");
		Assert.Equal (1, AudioListener.volume);
		Assert.Equal (0, QualitySettings.GetQualityLevel ());
	}

	[Fact]
	public void FinishSavesTheNextLevelStopsTheCarAndShowsTheWindowLater ()
	{
		ToStage (5, 1);
		// Level 5 allows 150 s: one second gives 149, which holds through the three seconds after
		// the finish; the second finish leaves the saved level at 6 (5 + 1), the ad count at 2 and
		// one firework.
		string played = Play ("wait 1", "finish", "finish", "wait 3");
		Assert.Equal (6, PlayerPrefs.GetInt ("UNLOCK_LEVEL", 0));
		Assert.Equal (2, PlayerPrefs.GetInt ("ADDS_NUM", 0));
		Assert.Equal ("149", TimeShown ());
		Assert.Equal (0, Power ("PowerCar"));
		Assert.True (Obj ("PowerCar physics").GetComponent<Rigidbody> ().isKinematic);
		Assert.Equal ("Main Camera", Obj ("Fireworks(Clone)").transform.parent.name);
		Assert.Single (Engine.objects, o => o.name == "Fireworks(Clone)");
		Assert.Contains ("sound: btnClick(Clone)", played);
		Assert.True (Obj ("level completed window").activeSelf);
		Assert.Contains ("locked", Play ("BtnSetting"));
	}

	[Fact]
	public void FinishKeepsAHigherSavedLevelAndIgnoresOtherColliders ()
	{
		ToStage (3, 1);
		PlayerPrefs.SetInt ("UNLOCK_LEVEL", 7);
		// A collider other than the car's, sent straight through Engine, must not complete the
		// level.
		Engine.Collide (Obj ("FinishLine"), new GameObject ("rock").AddComponent<Collider> (), true);
		Assert.False (Obj ("settings button").GetComponent<UnityEngine.UI.Button> ().interactable);
		Assert.False (FinishPoint.isLevelCompleted);
		Play ("finish");
		// The saved 7 is above 3 + 1 = 4, so finishing level 3 keeps 7.
		Assert.Equal (7, PlayerPrefs.GetInt ("UNLOCK_LEVEL", 0));
	}

	[Fact]
	public void FireBlastsAndRunsGameOver ()
	{
		ToStage (1, 1);
		// Fire at 1 s leaves the clock at 19 and brings game over within two seconds.
		Assert.Contains ("sound: bastSound(Clone)", Play ("wait 1", "fire"));
		Play ("wait 2");
		Assert.True (Obj ("game over window").activeSelf);
		Assert.Equal (0, Power ("PowerCar"));
		Assert.Equal ("19", TimeShown ());
	}

	[Fact]
	public void CrashBlowsUpTheCarOnceAndShowsGameOverWithoutAnAd ()
	{
		ToStage (1, 1);
		// After 2.5 s the window is still hidden; by 3 s it shows, and that last half second
		// prints no ad.
		string played = Play ("crash", "wait 2.5");
		Assert.False (Obj ("settings button").GetComponent<UnityEngine.UI.Button> ().interactable);
		Assert.Contains ("sound: bastSound(Clone)", played);
		Assert.Equal ("CarAxisFix", Obj ("FireCar 1(Clone)").transform.parent.name);
		Assert.Equal (0, Power ("StuntCar02_Rigged"));
		Assert.False (Obj ("game over window").activeSelf);
		played = Play ("wait 0.5");
		Assert.True (Obj ("game over window").activeSelf);
		Assert.DoesNotContain ("ad:", played);
		Assert.Equal (2, PlayerPrefs.GetInt ("ADDS_NUM", 0));
		Assert.DoesNotContain ("bastSound", Play ("crash"));
		Assert.Single (Engine.objects, o => o.name == "BasicExplosion 1(Clone)");
	}

	[Fact]
	public void CrashPutsNoFireUnderOtherCars ()
	{
		// With car 2 the crash still makes the explosion, but no car fire, which the test above
		// finds under CarAxisFix for car 1.
		ToStage (8, 2);
		Play ("crash");
		Assert.NotNull (Obj ("BasicExplosion 1(Clone)"));
		Assert.Null (Obj ("FireCar 1(Clone)"));
	}

	[Fact]
	public void AdRotationRunsAcrossScreens ()
	{
		// ADDS_NUM reads 1 after the title, 2 after game over, and after a restart the finish
		// shows the Unity ad and sets it back to 0.
		ToStage (1, 1);
		Assert.Equal (1, PlayerPrefs.GetInt ("ADDS_NUM", 0));
		Assert.Contains ("ad: interstitial", Play ("wait 22"));
		Assert.Equal (2, PlayerPrefs.GetInt ("ADDS_NUM", 0));
		Assert.Contains ("ad: Unity ad", Play ("BtnRestart", "finish"));
		Assert.Equal (0, PlayerPrefs.GetInt ("ADDS_NUM", 0));
	}
}
