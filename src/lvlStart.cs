/*
 * Runs the start and the failure of a level. It resets shared static flags and hides the HUD until
 * the player presses play. It then sets up the selected player object, enemy wave, controls and
 * minimap from LevelManager's current level. Start queues a short intro coroutine that messages
 * the camera and shows MD, and Btn_Play later hides MD and turns the HUD on. The LevelFailed
 * coroutines do the opposite: they turn controls and the minimap off, wait, show the failed dialog
 * through GameDialogs and freeze time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class lvlStart : MonoBehaviour
{
	public GameObject[] players;
	public Sprite[] BG;
	public GameObject[] enemypositions;
	public GameObject[] playerpositions;
	public GameObject[] videos;
	public GameObject[] buttons;
	public GameObject[] joysticks;
	public GameObject hero;
	public GameObject MD;
	public GameObject timebg;
	public GameObject target;
	public GameObject paused;
	public GameObject lifebg;
	public GameObject pause;
	public GameObject map;
	public GameObject infobtnlaserman;
	public GameObject infobtndeadpool;
	public GameObject infobtnironman;
	public GameObject infobtnantman;

	public GameObject mainCamera2;
	public GameObject maincamera;
	public GameObject enemyFake;
	public GameObject gunParticlesPos;
	public GameObject gunparticles;
	public GameObject gunParticlesPos2;
	public GameObject gunparticles2;
	public GameObject gunParticlesPos3;
	public GameObject gunparticles3;
	public GameObject blastparticlespos;
	public GameObject blastparticles;
	public GameObject newposition;
	public GameObject newposition2;
	public GameObject fixpos;
	public GameObject gunman;
	public GameObject carcontrols;
	public GameObject carcamera;
	GameObject clone;
	GameObject clone2;
	GameObject clone3;
	GameObject blastclone;
	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject enemy3;
	public GameObject enemy4;
	public GameObject citizen;
	public AudioClip hitsound;
	public AudioClip punchsound;

	public Material[] newtexs;

	/// <summary>
	/// Static flags keep their values across scene reloads, so Start resets them each time the
	/// level begins.
	/// </summary>
	static bool particlesstart = false;
	public static bool istimecomplete;
	public static bool enemiesspawned;
	public Text lvlfailmessage;

	private void Awake ()
	{
	}

    private void Start()
    {
        // These static counters and flags on other classes also survive reloads. Clearing them
        // here keeps a replayed level from starting with the previous run's state.
        HeroController.carcount = 0;
        CarController.destinationcount = 0;

        // The HUD stays hidden until Btn_Play turns these parts on.
        timebg.SetActive(false);
        target.SetActive(false);
        lifebg.SetActive(false);
        pause.SetActive(false);
        particlesstart = false;
        istimecomplete = false;
        HeroController.islevelcomplete = false;
        HeroController.isBomb = false;
        HeroController.isGirlHold = false;
        enemiesspawned = false;

        // The three groups together cover levels 1 to 15 and all start the same intro. Any other
        // level number starts none, so MD is not shown. The coroutine is started by name, so the
        // same string can stop it.
        if (LevelManager.Instance.currentLevel.levelNumber == 1 ||
            LevelManager.Instance.currentLevel.levelNumber == 4 || LevelManager.Instance.currentLevel.levelNumber == 7 ||
            LevelManager.Instance.currentLevel.levelNumber == 10 || LevelManager.Instance.currentLevel.levelNumber == 13)
        {
            
            StartCoroutine("lvlstart006_1");

        }
        if (LevelManager.Instance.currentLevel.levelNumber == 2 ||
            LevelManager.Instance.currentLevel.levelNumber == 5 || LevelManager.Instance.currentLevel.levelNumber == 8 ||
            LevelManager.Instance.currentLevel.levelNumber == 11 || LevelManager.Instance.currentLevel.levelNumber == 14)
        {
            
            StartCoroutine("lvlstart006_1");


        }
        if (LevelManager.Instance.currentLevel.levelNumber == 3 ||
            LevelManager.Instance.currentLevel.levelNumber == 6 || LevelManager.Instance.currentLevel.levelNumber == 9 ||
            LevelManager.Instance.currentLevel.levelNumber == 12 || LevelManager.Instance.currentLevel.levelNumber == 15)
        {
            
            StartCoroutine("lvlstart006_1");
        }
    }

    void Update ()
	{

	}
    IEnumerator lvlstart006_1()
    {
        yield return new WaitForSeconds(0.1f);
        // SendMessageUpwards calls SetTar2 on the components of mainCamera2 and its parents. MD is
        // shown only after that call, 0.1 s into the level.
        mainCamera2.SendMessageUpwards("SetTar2");
        MD.SetActive(true);
    }
    /// <summary>
    /// These three intros differ from lvlstart006_1 only in the message sent to the camera.
    /// </summary>
    IEnumerator lvlstart006()
    {
        yield return new WaitForSeconds(0.1f);
        mainCamera2.SendMessageUpwards("Dead_Pool");
        MD.SetActive(true);
    }
    IEnumerator lvlstart006_2()
    {
        yield return new WaitForSeconds(0.1f);
        mainCamera2.SendMessageUpwards("Iron_Man");
        MD.SetActive(true);
    }
    IEnumerator lvlstart006_3()
    {
        yield return new WaitForSeconds(0.1f);
        mainCamera2.SendMessageUpwards("Ant_Man");
        MD.SetActive(true);
    }

    /// <summary>
    /// Sets the enemyFake children to dead states first: child 0 plays death and child 1 gets
    /// isDead. Then the pause button, controls and minimap are turned off before the camera
    /// receives SetTar.
    /// </summary>
    IEnumerator LevelFailed()
	{
		yield return new WaitForSeconds(0.1f);
		enemyFake.transform.GetChild (0).GetComponent<Animator> ().SetBool ("isidle", false);
		enemyFake.transform.GetChild (0).GetComponent<Animator> ().Play ("death");
		enemyFake.transform.GetChild (1).GetComponent<Animator> ().SetBool ("isDead", true);
		enemyFake.transform.GetChild (1).GetComponent<Animator> ().SetBool ("isAttack1", false);
		pause.SetActive (false);
		joysticks [0].SetActive (false);
		joysticks [1].SetActive (false);
		buttons [0].SetActive (false);
		buttons [1].SetActive (false);

		// These child index paths must match the minimap layout. Btn_Play turns the same five
		// components back on.
		map.transform.GetChild (0).GetComponent<Image> ().enabled = false;
		map.transform.GetChild (0).GetComponent<MapCanvasController> ().enabled = false;
		map.transform.GetChild(0).GetChild (0).GetComponent<Image> ().enabled = false;
		map.transform.GetChild(0).GetChild (0).GetChild (1).GetComponent<Image> ().enabled = false;
		map.transform.GetChild(0).GetChild (1).GetComponent<Image> ().enabled = false;
		mainCamera2.SendMessageUpwards ("SetTar");
		// The wait runs in scaled time, so it has to finish before timeScale is set to 0. The
		// dialog opens first, and then the game freezes.
		yield return new WaitForSeconds(3f);
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Failed ();
		Time.timeScale = 0;
	}
	IEnumerator LevelFailed2()
	{
		yield return new WaitForSeconds(0.01f);
		mainCamera2.SendMessageUpwards ("Dead");
		pause.SetActive (false);
		joysticks [0].SetActive (false);
		joysticks [1].SetActive (false);
		buttons [0].SetActive (false);
		buttons [1].SetActive (false);
		map.transform.GetChild (0).GetComponent<Image> ().enabled = false;
		map.transform.GetChild (0).GetComponent<MapCanvasController> ().enabled = false;
		map.transform.GetChild(0).GetChild (0).GetComponent<Image> ().enabled = false;
		map.transform.GetChild(0).GetChild (0).GetChild (1).GetComponent<Image> ().enabled = false;
		map.transform.GetChild(0).GetChild (1).GetComponent<Image> ().enabled = false;
		// The blast copy is removed after 0.5 s. Adding a Rigidbody hands newposition to the
		// physics engine, and unparenting newposition2 stops it moving with its old parent before
		// its death animation plays.
		GameObject houseblast = Instantiate (blastparticles, newposition.transform.position, newposition.transform.rotation);
		Destroy (houseblast, 0.5f);
		newposition.AddComponent<Rigidbody> ();
		newposition.GetComponent<AudioSource> ().enabled = false;
		newposition2.transform.parent=null;
		newposition2.GetComponent<AudioSource> ().enabled = true;
		newposition2.transform.GetChild (0).GetChild(3).gameObject.SetActive (false);
		newposition2.GetComponent<Animation> ().CrossFade("death");
		// Four seconds of scaled time let the blast and the animation play before the failed
		// dialog and the freeze.
		yield return new WaitForSeconds (4);
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Failed ();
		Time.timeScale = 0;
	}

	public void Btn_Play ()
	{
		// gameEnvirement selects the player object and indexes players, joysticks, buttons and BG,
		// so it must be inside each array. Only values 0 to 3 get controls below.
		GetComponent<EnemySpawner> ().Player = players [LevelManager.Instance.currentLevel.gameEnvirement];
		players [LevelManager.Instance.currentLevel.gameEnvirement].SetActive (true);
		// On level 1 the player object keeps its position from the scene. Other levels move it to
		// the PlayerPosition marker.
		if (LevelManager.Instance.currentLevel.levelNumber != 1) {
			players [LevelManager.Instance.currentLevel.gameEnvirement].transform.position = playerpositions [LevelManager.Instance.currentLevel.PlayerPosition].transform.position;
		}
		enemypositions [LevelManager.Instance.currentLevel.EnemyWave].SetActive (true);
		GetComponent<EnemySpawner> ().eneCount = LevelManager.Instance.currentLevel.enemycount;
		// When enemycount is 0 the spawner's enabled state is not changed, though eneCount is
		// still set to 0.
		if (LevelManager.Instance.currentLevel.enemycount>0) {
			GetComponent<EnemySpawner> ().enabled = true;
		}
			// The target label shows the sum of enemycount and benemycount: 8 and 2 show as / 10.
			target.transform.GetChild (0).GetComponent<Text> ().text = "/ "+(LevelManager.Instance.currentLevel.enemycount+LevelManager.Instance.currentLevel.benemycount).ToString();
		MD.SetActive (false);
		pause.SetActive (true);
		target.SetActive (true);
		lifebg.SetActive (true);
		if (LevelManager.Instance.currentLevel.gameEnvirement == 0) {
			joysticks [0].SetActive (true);
			buttons [0].SetActive (true);
			lifebg.GetComponent<Image> ().sprite = BG [0];
			infobtnlaserman.SetActive (true);
		}

		if (LevelManager.Instance.currentLevel.gameEnvirement == 1) {
			joysticks [1].SetActive (true);
			buttons [1].SetActive (true);
			lifebg.GetComponent<Image> ().sprite = BG [1];
			infobtndeadpool.SetActive (true);
		}
		if (LevelManager.Instance.currentLevel.gameEnvirement == 2) {
			joysticks [2].SetActive (true);
			buttons [2].SetActive (true);
			lifebg.GetComponent<Image> ().sprite = BG [2];
			infobtnironman.SetActive (true);
		}
		if (LevelManager.Instance.currentLevel.gameEnvirement == 3) {
			joysticks [3].SetActive (true);
			buttons [3].SetActive (true);
			lifebg.GetComponent<Image> ().sprite = BG [3];
			infobtnantman.SetActive (true);
		}
		map.transform.GetChild (0).GetComponent<Image> ().enabled = true;
		map.transform.GetChild (0).GetComponent<MapCanvasController> ().enabled = true;
		map.transform.GetChild(0).GetChild (0).GetComponent<Image> ().enabled = true;
		map.transform.GetChild(0).GetChild (0).GetChild (1).GetComponent<Image> ().enabled = true;
		map.transform.GetChild(0).GetChild (1).GetComponent<Image> ().enabled = true;

			// TimeController is enabled here, when play is pressed, rather than in Start.
			GetComponent<TimeController> ().enabled = true;

			// The minimap follows the player object selected above through both of its transform
			// fields.
			map.transform.GetChild (0).GetComponent<MapCanvasController> ().playerTransform = players [LevelManager.Instance.currentLevel.gameEnvirement].transform;
			map.transform.GetChild (0).GetComponent<MapCanvasController> ().player = players [LevelManager.Instance.currentLevel.gameEnvirement].transform;		
	}
}
