/*
 * Builds the game's scenes in code for the host. Register fills Host.scenes in build order, so
 * MainMenu gets index 0, level1 index 1 and LevelSelection index 2, which is what
 * Application.loadedLevel reports. LevelSelection and Level1 create their GameObjects through Make
 * and wire them into the scripts' public fields. Many objects start inactive and several scripts
 * start disabled, so Find cannot see those objects and Host runs no Start or Update on those
 * scripts until something turns them on. Each builder runs when Host.Load picks its scene, after
 * the previous scene's objects are cleared.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// Unity's part: the build's scenes, built in code as their scene files would hold them. Art is blank.
public static class Scenes
{
	public static void Register ()
	{
		// Clearing makes Register repeatable: the tests call it from every constructor, which also
		// drops any scene a test inserted.
		Host.scenes.Clear ();
		// Builds nothing; it exists so that its name loads at index 0.
		Host.scenes.Add (("MainMenu", () => { }));
		Host.scenes.Add (("level1", Level1));
		Host.scenes.Add (("LevelSelection", LevelSelection));
	}

	static GameObject Make (string name, GameObject parent, bool active, params Type[] components)
	{
		var o = new GameObject (name, components);
		// A null parent leaves a root object; the parent setter keeps the world position, so the
		// new object stays at the origin.
		o.transform.parent = parent?.transform;
		o.SetActive (active);
		return o;
	}

	public static void LevelSelection ()
	{
		SelectionScene selection = Make ("LevelSelection", null, true, typeof (SelectionScene)).GetComponent<SelectionScene> ();
		selection.levels = new LevelManager [15];
		for (int n = 1; n <= 15; n++) {
			// For n = 7 this gives gameEnvirement 2, PlayerPosition 1, EnemyWave 1, enemycount 2
			// and benemycount 1.
			selection.levels [n - 1] = new LevelManager { gameEnvirement = (n - 1) % 4, PlayerPosition = n % 3, EnemyWave = n % 3, enemycount = n % 5, benemycount = n % 2 };
			GameObject button = Make ("Button" + n, null, true, typeof (Image), typeof (Button));
			// Every button starts disabled, with its Lock as child 0; the callers count a level as
			// unlocked only once its button is enabled.
			button.GetComponent<Button> ().enabled = false;
			Make ("Lock", button, true);
		}
		// Loading starts inactive, so GameObject.Find cannot see its child Bar until Loading is
		// activated.
		selection.Loading = Make ("Loading", null, false);
		Make ("Bar", selection.Loading, true, typeof (RectTransform), typeof (Image), typeof (loadingbar));
	}

	public static void Level1 ()
	{
		// EnemySpawner and TimeController are disabled below, so Host gives them no Start or
		// Update until they are enabled.
		GameObject level = Make ("Level", null, true, typeof (lvlStart), typeof (EnemySpawner), typeof (TimeController));
		lvlStart start = level.GetComponent<lvlStart> ();
		level.GetComponent<EnemySpawner> ().enabled = false;
		// The template is inactive, so Find and Raycast ignore it; EnemySpawner activates only its
		// clones.
		level.GetComponent<EnemySpawner> ().enemy = Make ("Enemy", null, false, typeof (Collider));
		level.GetComponent<TimeController> ().enabled = false;
		// 20 s is 1000 frames of 0.02 s at full time scale.
		level.GetComponent<TimeController> ().time = 20f;
		start.players = new GameObject [4];
		start.joysticks = new GameObject [4];
		start.buttons = new GameObject [4];
		start.BG = new Sprite [4];
		start.playerpositions = new GameObject [3];
		start.enemypositions = new GameObject [3];
		for (int i = 0; i < 4; i++) {
			start.players [i] = Make ("hero" + i, null, false, typeof (Collider));
			// All four heroes are tagged Player but start inactive, so FindWithTag sees only the
			// ones activated later.
			start.players [i].tag = "Player";
			start.joysticks [i] = Make ("joystick" + i, null, false);
			start.buttons [i] = Make ("buttons" + i, null, false);
			start.BG [i] = new Sprite { name = "BG" + i };
		}
		for (int i = 0; i < 3; i++) {
			start.playerpositions [i] = Make ("playerposition" + i, null, true);
			// x is -9, -3 and 3 for i = 0, 1 and 2.
			start.playerpositions [i].transform.position = new Vector3 (6 * i - 9, 0, 0);
			start.enemypositions [i] = Make ("wave" + i, null, false);
		}
		start.infobtnlaserman = Make ("infolaserman", null, false);
		start.infobtndeadpool = Make ("infodeadpool", null, false);
		start.infobtnironman = Make ("infoironman", null, false);
		start.infobtnantman = Make ("infoantman", null, false);
		start.target = Make ("target", null, true);
		Make ("count", start.target, true, typeof (Text));
		start.lifebg = Make ("lifebg", null, true, typeof (Image));
		start.pause = Make ("pause", null, true);
		start.timebg = Make ("timebg", null, true);
		start.map = Make ("map", null, true);
		// GetChild order follows creation order: minimap's children are area (0) and frame (1);
		// area's children are roads (0) and heroicon (1).
		GameObject minimap = Make ("minimap", start.map, true, typeof (Image), typeof (MapCanvasController));
		GameObject area = Make ("area", minimap, true, typeof (Image));
		Make ("frame", minimap, true, typeof (Image));
		Make ("roads", area, true);
		Make ("heroicon", area, true, typeof (Image));
		minimap.GetComponent<MapCanvasController> ().enabled = false;
		// Turns off the Images of minimap, area, frame and heroicon.
		foreach (GameObject o in new[] { minimap, area, minimap.transform.GetChild (1).gameObject, area.transform.GetChild (1).gameObject })
			o.GetComponent<Image> ().enabled = false;
		start.enemyFake = Make ("enemyFake", null, true);
		Make ("robot", start.enemyFake, true, typeof (Animator)).GetComponent<Animator> ().SetBool ("isidle", true);
		Make ("villain", start.enemyFake, true, typeof (Animator)).GetComponent<Animator> ().SetBool ("isAttack1", true);
		// The children keep their local offsets, so they move to z 30 with enemyFake.
		start.enemyFake.transform.position = new Vector3 (0, 0, 30);

		start.mainCamera2 = Make ("mainCamera2", null, true, typeof (CameraFollow));
		CameraFollow follow = start.mainCamera2.GetComponent<CameraFollow> ();
		// CameraFollow moves the camera only after SetTar or SetTar2; SetTar2 puts it at (0, 20,
		// -20) + (0, 5, -10) = (0, 25, -30).
		follow.target = start.enemyFake.transform;
		follow.target2 = Make ("cityview", null, true).transform;
		follow.target2.position = new Vector3 (0, 20, -20);
		follow.offset = new Vector3 (0, 5, -10);

		start.MD = Make ("MD", null, false, typeof (Missions), typeof (AudioSource));
		Missions missions = start.MD.GetComponent<Missions> ();
		missions.missionTextMesh = Make ("label", start.MD, true, typeof (Text)).GetComponent<Text> ();
		missions.audioSource = start.MD.GetComponent<AudioSource> ();
		missions.clip = new AudioClip { name = "typeclick" };

		GameObject mainCamera = Make ("MainCamera", null, true, typeof (GameDialogs), typeof (herohealth));
		// The tag lets FindWithTag("MainCamera") reach GameDialogs and herohealth.
		mainCamera.tag = "MainCamera";
		mainCamera.GetComponent<GameDialogs> ().failed = Make ("faileddialog", null, false);
		herohealth health = mainCamera.GetComponent<herohealth> ();
		health.healthbar = Make ("healthbar", null, true, typeof (Image));
		health.buttons = start.buttons;
		health.joysticks = start.joysticks;

		// A car whose path crosses where the heroes stand.
		GameObject car = Make ("car", null, true, typeof (SWS.splineMove), typeof (StopTarffic));
		car.tag = "traffic";
		car.transform.position = new Vector3 (-20, 0, 0);
		// From x -20 it drives to x 20 and back, passing x 0 and the player positions at -9, -3
		// and 3.
		car.GetComponent<SWS.splineMove> ().waypoints = new[] { new Vector3 (20, 0, 0), new Vector3 (-20, 0, 0) };
		for (int i = 0; i < 4; i++) {
			Make ("tyre" + i, car, true, typeof (tyrerotate)).GetComponent<tyrerotate> ().speed = 360f;
			// The tyre just made is child i: i = 0..3 gives corners (-0.5, -0.5), (0.5, -0.5),
			// (-0.5, 0.5) and (0.5, 0.5) in x and z.
			car.transform.GetChild (i).localPosition = new Vector3 (i % 2 - 0.5f, 0, i / 2 - 0.5f);
		}
		car.GetComponent<StopTarffic> ().raycube = Make ("raycube", car, true);
		// As a child of the car, the cube stays 1.5 units along the car's local z and turns with
		// it.
		car.GetComponent<StopTarffic> ().raycube.transform.localPosition = new Vector3 (0, 0, 1.5f);
	}
}
