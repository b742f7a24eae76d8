/*
 * Mirrors lifecount onto the health bar's fill each frame; once it drops below zero, it hides the
 * on-screen buttons and joysticks, waits three seconds, then shows the failure dialog and freezes
 * game time.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

using UnityEngine.UI;

public class herohealth : MonoBehaviour {

	public static bool lifeEnd = false;
	public Material theNewMaterial;
	public GameObject bloodparticles;
	public GameObject bloodclone;
	public GameObject pausebtn;
	public GameObject[] buttons;
	public GameObject[] joysticks;
	public GameObject MainCamera;
	public GameObject healthbar;
	public float lifecount = 1f;

	void Start () {
		lifecount = 1f; 
		lifeEnd = false;
	}
	
	void Update () {
		if (lifecount >= 0) {
			healthbar.GetComponent<Image>().fillAmount = lifecount; 
		} else if (lifeEnd == false) {
			lifeEnd = true;
			buttons [0].SetActive (false); 
			buttons [1].SetActive (false); 
			joysticks [0].SetActive (false); 
			joysticks [1].SetActive (false); 
			buttons [2].SetActive (false); 
			buttons [3].SetActive (false); 
			joysticks [2].SetActive (false); 
			joysticks [3].SetActive (false);
			StartCoroutine (lvlfailed());
		}
	}

	IEnumerator lvlfailed(){
		yield return new WaitForSeconds(3f);
		transform.gameObject.GetComponent<GameDialogs>().Dia_Failed();
		Time.timeScale = 0;
	}

} //class 
