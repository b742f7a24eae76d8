/*
 * Checks the game's behaviour by stepping the host frame by frame. The constructor redirects the
 * console's output and error streams to StringWriters, resets timeScale and registers the scenes
 * again. Helpers then load LevelSelection, open a level, wait on conditions and press Play.
 * Assertions read the captured text, such as PlayOneShot and hit lines, along with object activity
 * and component fields. Statics on lvlStart, HeroController and Host carry over between tests, so
 * the tests run one at a time and each one starts its scenes with Host.Load.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static host, so the tests take turns.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	const string Mission9 = "Clear the area and kill Robots rogue heroes. Play as hammer hero.";
	const string Mission2 = "Criminal is Breaking Out his Gang Members";
	readonly StringWriter output = new StringWriter ();
	readonly StringWriter errors = new StringWriter ();

	public GameTests ()
	{
		Console.SetOut (output);
		Console.SetError (errors);
		// A test can end with timeScale at 0; without this reset the next test's frames would have
		// zero length, because Host scales each frame by timeScale.
		Time.timeScale = 1f;
		Scenes.Register ();
	}

	static void Until (Func<bool> done)
	{
		// Capped at 5000 steps, which is 100 s at full scale, so a condition that never holds
		// fails the assertion instead of hanging.
		for (int i = 0; i < 5000 && !done (); i++)
			Host.Step ();
		Assert.True (done ());
	}

	static SelectionScene Select (int storedLevelOpen = 0)
	{
		// Stored before the load and the following Step, so the selection scene's scripts see this
		// value when they first run.
		PlayerPrefs.SetInt ("LevelOpen", storedLevelOpen);
		Host.Load ("LevelSelection");
		Host.Step ();
		return GameObject.Find ("LevelSelection").GetComponent<SelectionScene> ();
	}

	// Presses level n on the selection screen and steps until level1 has started.
	static lvlStart Open (int n)
	{
		Select ().OpenLevel (n);
		Until (() => Application.loadedLevel == 1);
		// Level1 is built during the Step that completes the load; its scripts get Awake and Start
		// only on this extra Step.
		Host.Step ();
		return GameObject.Find ("Level").GetComponent<lvlStart> ();
	}

	static lvlStart Play (int n)
	{
		lvlStart start = Open (n);
		Host.Run (0.2f);
		start.Btn_Play ();
		// One Step after Btn_Play, so the behaviours it enabled run Start; this is when
		// EnemySpawner spawns.
		Host.Step ();
		return start;
	}

	static bool Unlocked (int n)
	{
		GameObject button = GameObject.Find ("Button" + n);
		// Unlocked means the button is enabled and its Lock, child 0, is inactive.
		return button.GetComponent<Button> ().enabled && !button.transform.GetChild (0).gameObject.activeSelf;
	}

	static void FailedDialogShowsThreeSecondsLaterAndTimeStops ()
	{
		GameObject dialog = GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().failed;
		// 145 frames keep the dialog hidden; the next 5 frames reach 3 s, within which it must
		// appear and time must stop.
		Host.Run (2.9f);
		Assert.False (dialog.activeSelf);
		Host.Run (0.1f);
		Assert.True (dialog.activeSelf);
		Assert.Equal (0f, Time.timeScale);
	}

	[Fact]
	public void SelectionUnlocksTheOpenLevels ()
	{
		// Starting at timeScale 0 shows that loading the selection scene brings it back to 1.
		Time.timeScale = 0f;
		Select ();
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelOpen"));
		Assert.True (Unlocked (1));
		Assert.False (Unlocked (2));
		Assert.Equal (1f, Time.timeScale);
		Select (11);
		// A stored 11 is expected back as 10, with Button10 unlocked and Button11 locked.
		Assert.Equal (10, PlayerPrefs.GetInt ("LevelOpen"));
		Assert.True (Unlocked (1) && Unlocked (10));
		Assert.False (Unlocked (11));
	}

	[Fact]
	public void OpenLevelMakesItCurrentAndShowsLoading ()
	{
		SelectionScene selection = Select ();
		selection.OpenLevel (3);
		Assert.Same (selection.levels [2], LevelManager.Instance.currentLevel);
		Assert.Equal (3, LevelManager.Instance.currentLevel.levelNumber);
		Assert.True (selection.Loading.activeSelf);
		Assert.False (GameObject.Find ("Button3").GetComponent<Image> ().enabled);
	}

	[Fact]
	public void MenuButtonsLoadMainMenuAndExitQuits ()
	{
		// Each button is pressed on a freshly loaded selection scene and must lead to index 0,
		// MainMenu, which builds nothing, so LevelSelection is gone.
		foreach (Action<SelectionScene> press in new Action<SelectionScene>[] { s => s.homeButtonPressed (), s => s.backBtnPressed (), s => s.backlevel () }) {
			press (Select ());
			Assert.Null (GameObject.Find ("LevelSelection"));
			Assert.Equal (0, Application.loadedLevel);
		}
		Select ().ExitGame ();
		Assert.True (Host.quit);
	}

	[Fact]
	public void LoadingBarFollowsTheLoadIntoLevel1 ()
	{
		Select ().OpenLevel (2);
		Image bar = GameObject.Find ("Bar").GetComponent<Image> ();
		var fills = new System.Collections.Generic.List<float> ();
		// Capped at 10 samples; the expected fills trail the host's progress by one step, because
		// Host adds the 0.25 after the Updates have run.
		for (Host.Step (); Application.loadedLevel != 1 && fills.Count < 10; Host.Step ())
			fills.Add (bar.fillAmount);
		Assert.Equal (new[] { 0f, 0.25f, 0.5f }, fills);
		Assert.NotNull (GameObject.Find ("Level"));
		Assert.Equal (2, LevelManager.Instance.currentLevel.levelNumber);
	}

	[Fact]
	public void LevelStartResetsStaticsThenAimsTheCameraAndShowsTheBriefing ()
	{
		// Every static is set to a nonzero or true value first, so the assertions prove that
		// opening the level resets them.
		HeroController.carcount = CarController.destinationcount = 3;
		HeroController.islevelcomplete = HeroController.isBomb = HeroController.isGirlHold = true;
		lvlStart.istimecomplete = lvlStart.enemiesspawned = true;
		lvlStart start = Open (1);
		Assert.Equal (0, HeroController.carcount + CarController.destinationcount);
		Assert.False (HeroController.islevelcomplete || HeroController.isBomb || HeroController.isGirlHold);
		Assert.False (lvlStart.istimecomplete || lvlStart.enemiesspawned || start.MD.activeSelf || start.pause.activeSelf);
		Host.Run (0.1f);
		Assert.True (start.MD.activeSelf);
		Host.Step ();
		CameraFollow camera = start.mainCamera2.GetComponent<CameraFollow> ();
		// One Step after the briefing appears, the camera is expected at (0, 20, -20) + (0, 5,
		// -10).
		Assert.Equal (camera.target2.position + camera.offset, start.mainCamera2.transform.position);
		// Empty means that no SendMessageUpwards call lacked a receiver and nothing else called
		// LogError.
		Assert.Empty (errors.ToString ());
	}

	[Fact]
	public void BriefingTypesTheMissionALetterAndAClickEveryTenthOfASecond ()
	{
		lvlStart start = Open (9);
		Host.Run (0.1f);
		Host.Step ();
		Text label = start.MD.GetComponent<Missions> ().missionTextMesh;
		// 1 s is 50 frames; at one letter every 0.1 s that means 10 letters and 10 PlayOneShot
		// lines logged by AudioSource.
		Host.Run (1f);
		Assert.Equal (Mission9.Substring (0, 10), label.text);
		Assert.Equal (10, output.ToString ().Split ('\n').Count (line => line.StartsWith ("PlayOneShot")));
		Host.Run (0.1f * Mission9.Length - 0.9f);
		Assert.Equal (Mission9, label.text);
		// The label must stay for about 2 s after the last letter and be gone within the following
		// 0.1 s.
		Host.Run (1.9f);
		Assert.True (label.gameObject.activeSelf);
		Host.Run (0.1f);
		Assert.False (label.gameObject.activeSelf);

		// A scene at build index 2 briefs the alien mission whatever the level.
		Host.scenes.Insert (2, ("aliens", Scenes.Level1));
		Host.Load ("aliens");
		Host.Run (7f);
		Assert.Equal ("Aliens are causing chaos in the city. Kill them all.", GameObject.Find ("label").GetComponent<Text> ().text);
	}

	[Fact]
	public void SecondMessageIsTypedAloneOnAClearedLabel ()
	{
		Missions missions = Open (9).MD.GetComponent<Missions> ();
		GameObject label = missions.missionTextMesh.gameObject;
		// Waits until the first message has finished and its label is hidden while MD stays
		// active.
		Until (() => missions.gameObject.activeSelf && !label.activeSelf);
		missions.StartMissionMessage ();
		Host.Run (4.2f);
		Assert.Equal (Mission2, missions.missionTextMesh.text);
		Host.Run (4.9f);
		Assert.True (label.activeSelf);
		Host.Run (0.1f);
		Assert.False (label.activeSelf);

		// Second case: the new message starts 1 s in, while the first one is still typing, and the
		// label must then hold only Mission2.
		missions = Open (9).MD.GetComponent<Missions> ();
		Host.Run (1f);
		missions.StartMissionMessage ();
		Until (() => missions.isMissionTyping);
		Assert.Equal (Mission2, missions.missionTextMesh.text);
	}

	[Fact]
	public void PlaySetsUpTheLevelsHeroEnemiesAndControls ()
	{
		// Level 7: hero 2 at player position 1, wave 1, two enemies and one boss enemy.
		lvlStart start = Play (7);
		GameObject hero = start.players [2];
		Assert.True (hero.activeSelf && start.enemypositions [1].activeSelf);
		Assert.Equal (start.playerpositions [1].transform.position, hero.transform.position);
		// Only the active clones count; the template is untagged and inactive.
		Assert.Equal (2, Host.objects.Count (o => o.tag == "Enemy" && o.activeInHierarchy));
		Assert.True (lvlStart.enemiesspawned);
		// Expected to equal enemycount + benemycount: 2 + 1 for level 7, and 0 + 1 for level 5.
		Assert.Equal ("/ 3", start.target.transform.GetChild (0).GetComponent<Text> ().text);
		Assert.False (start.MD.activeSelf || start.joysticks [0].activeSelf);
		Assert.All (new[] { start.pause, start.target, start.lifebg, start.joysticks [2], start.buttons [2], start.infobtnironman }, o => Assert.True (o.activeSelf));
		Assert.Same (start.BG [2], start.lifebg.GetComponent<Image> ().sprite);
		Transform minimap = start.map.transform.GetChild (0);
		Assert.True (minimap.GetComponent<Image> ().enabled && minimap.GetChild (0).GetChild (1).GetComponent<Image> ().enabled);
		// The hero stands at playerposition 1, (-3, 0, 0), so area should sit at (3, 0, 0) once
		// MapCanvasController has run.
		Assert.Equal (new Vector3 (-hero.transform.position.x, -hero.transform.position.z, 0), minimap.GetChild (0).localPosition);
		float time = start.GetComponent<TimeController> ().time;
		Host.Step ();
		Assert.True (start.GetComponent<TimeController> ().time < time);

		// Level 1 keeps the hero where the scene put it; level 5 has no enemies to spawn.
		Assert.Equal (new Vector3 (0, 0, 0), Play (1).players [0].transform.position);
		start = Play (5);
		// Level 5 has enemycount 5 % 5 = 0, so nothing is expected to enable the spawner.
		Assert.False (start.GetComponent<EnemySpawner> ().enabled || lvlStart.enemiesspawned);
		Assert.Equal ("/ 1", start.target.transform.GetChild (0).GetComponent<Text> ().text);
	}

	[Fact]
	public void TimeOutFailsTheLevel ()
	{
		lvlStart start = Play (1);
		// With 1 s left, TimeController reaches zero after 50 frames.
		start.GetComponent<TimeController> ().time = 1f;
		Until (() => lvlStart.istimecomplete);
		Host.Run (0.1f);
		// Child 0 is robot and child 1 is villain.
		Assert.False (start.enemyFake.transform.GetChild (0).GetComponent<Animator> ().GetBool ("isidle"));
		Assert.True (start.enemyFake.transform.GetChild (1).GetComponent<Animator> ().GetBool ("isDead"));
		Assert.False (start.pause.activeSelf || start.joysticks [0].activeSelf || start.buttons [0].activeSelf);
		Assert.False (start.map.transform.GetChild (0).GetComponent<MapCanvasController> ().enabled);
		Host.Step ();
		CameraFollow camera = start.mainCamera2.GetComponent<CameraFollow> ();
		// The camera is expected at enemyFake (0, 0, 30) + offset (0, 5, -10) = (0, 5, 20).
		Assert.Equal (camera.target.position + camera.offset, start.mainCamera2.transform.position);
		FailedDialogShowsThreeSecondsLaterAndTimeStops ();
	}

	[Fact]
	public void HeroHealthBarFollowsLifeAndFailsBelowZero ()
	{
		lvlStart start = Play (1);
		herohealth health = GameObject.FindWithTag ("MainCamera").GetComponent<herohealth> ();
		// A life of exactly 0 must empty the bar without ending the game; only a negative value
		// sets lifeEnd.
		health.lifecount = 0f;
		Host.Step ();
		Assert.Equal (0f, health.healthbar.GetComponent<Image> ().fillAmount);
		Assert.False (herohealth.lifeEnd);
		health.lifecount = -0.1f;
		Host.Step ();
		Assert.True (herohealth.lifeEnd);
		Assert.False (start.buttons [0].activeSelf || start.joysticks [0].activeSelf);
		FailedDialogShowsThreeSecondsLaterAndTimeStops ();
	}

	[Fact]
	public void TrafficStopsBeforeATaggedColliderAndDrivesOnFiveSecondsAfterItClears ()
	{
		// Open rather than Play, so hero0 stays at the origin where the scene made it.
		GameObject hero = Open (1).players [0];
		GameObject car = GameObject.Find ("car");
		Transform tyre = car.transform.GetChild (0);
		hero.SetActive (true);
		// At 5 units per second the car needs 4 s to cover the 20 units from x -20 to the hero at
		// 0, so it meets the hero within this run.
		Host.Run (4f);
		Assert.Contains ("Hit with hero0", output.ToString ());
		Vector3 stopped = car.transform.position;
		Quaternion turned = tyre.rotation;
		Host.Run (8f);
		Assert.Equal (stopped, car.transform.position);
		// The tyres are expected to stop turning along with the car.
		Assert.Equal (turned, tyre.rotation);
		hero.SetActive (false);
		// The car is expected to drive on between 4.9 s and 5.1 s after the hero is deactivated.
		Host.Run (4.9f);
		Assert.Equal (stopped, car.transform.position);
		Host.Run (0.2f);
		Assert.NotEqual (stopped, car.transform.position);

		// Once untagged, the hero no longer stops the car, which should pass it within 2 s.
		hero.tag = "Untagged";
		hero.SetActive (true);
		Host.Run (2f);
		Assert.True (car.transform.position.x > hero.transform.position.x);
	}
}
