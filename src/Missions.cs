/*
 * Shows a one-line mission briefing when a level starts and types it into a UI Text one letter at
 * a time, playing a sound for each letter. Start picks the text from the loaded scene index or the
 * current level number. StartMissionMessage then clears the label and starts a coroutine chain.
 * Each link waits, plays the clip, appends one letter through missionOne or missionTwo, and starts
 * the next link. When the index l reaches the end, the typing flag stops the chain and the label
 * is hidden after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Missions : MonoBehaviour
{
	public AudioClip clip;
	/// <summary>
	/// Index of the next letter to append. Both typing paths read and advance it, and each
	/// StartMissionMessage overload resets it to zero.
	/// </summary>
	private int l;

	public Text missionTextMesh;
	public AudioSource audioSource;
	/// <summary>
	/// False while letters are still being added. missionOne or missionTwo set it true at the end,
	/// which makes the next coroutine link exit without waiting.
	/// </summary>
	public bool isMissionTyping;

	string mission1 = string.Empty;
	string mission2 = "Criminal is Breaking Out his Gang Members";

	void Start ()
	{
		// The scene index is checked first, so scene 2 shows its own text whatever the level
		// number is. A level number outside 1 to 15 leaves mission1 empty and starts no message,
		// so the label is not touched.
		if (Application.loadedLevel == 2) {
			mission1 = "Aliens are causing chaos in the city. Kill them all.";
			StartMissionMessage (0.1f, mission1);
		} else if (LevelManager.Instance.currentLevel.levelNumber == 1) {
			mission1 = "Robots have attacked the city some rogue heroes are controlling them. Go as American Hero and beat the villains.";
			StartMissionMessage (0.1f, mission1);
		} else if (LevelManager.Instance.currentLevel.levelNumber == 2) {
			mission1 = "Robots have attacked the downtown area. Go there and kill all of them. Play as super boy hero.";	
			StartMissionMessage (0.1f, mission1);
		} else if (LevelManager.Instance.currentLevel.levelNumber == 3) {
			mission1 = "Robots are raging on the city with the help of rogue villains. Kill all of them. Play as hammer hero.";	
			StartMissionMessage (0.1f, mission1);
		} else if (LevelManager.Instance.currentLevel.levelNumber == 4) {
			mission1 = "Robots are coming towards Silver Bridge along with some rogue heroes. Go as American Hero and beat the villains.";
			StartMissionMessage (0.1f, mission1);
		} else if (LevelManager.Instance.currentLevel.levelNumber == 5) {
			mission1 = "Robots are causing disturbance on the backside-beach town. Go there and kill all of them. Play as super boy hero.";
			StartMissionMessage (0.1f, mission1);
		} else if (LevelManager.Instance.currentLevel.levelNumber == 6) {
			mission1 = "Robots are raging on the city with the help of rogue villains. Kill all of them. Play as hammer hero.";
			StartMissionMessage (0.1f, mission1);
		} else if (LevelManager.Instance.currentLevel.levelNumber == 7) {
			mission1 = "Clear the area and kill Robots rogue heroes. Go as American Hero and beat the villains.";
			StartMissionMessage (0.1f, mission1);
		} else if (LevelManager.Instance.currentLevel.levelNumber == 8) {
			mission1 = "Rogue evil heroes are controlling the warrior robots. Kill all of them. Play as super boy hero.";	
			StartMissionMessage (0.1f, mission1);
		} else if (LevelManager.Instance.currentLevel.levelNumber == 9) {
			mission1 = "Clear the area and kill Robots rogue heroes. Play as hammer hero.";	
			StartMissionMessage (0.1f, mission1);
		} else if (LevelManager.Instance.currentLevel.levelNumber == 10) {
			mission1 = "Robots have attacked the city some rogue heroes are controlling them. Go as American Hero and beat the villains.";
			StartMissionMessage (0.1f, mission1);
		} else if (LevelManager.Instance.currentLevel.levelNumber == 11) {
			mission1 = "Rogue evil heroes are controlling the warrior robots. Kill all of them. Play as super boy hero.";	
			StartMissionMessage (0.1f, mission1);
		} else if (LevelManager.Instance.currentLevel.levelNumber == 12) {
			mission1 = "Robots are raging on the city with the help of rogue villains. Kill all of them. Play as hammer hero.";
			StartMissionMessage (0.1f, mission1);
		} else if (LevelManager.Instance.currentLevel.levelNumber == 13) {
			mission1 = "Clear the area and kill Robots rogue heroes. Go as American Hero and beat the villains.";
			StartMissionMessage (0.1f, mission1);
		} else if (LevelManager.Instance.currentLevel.levelNumber == 14) {
			mission1 = "Robots have attacked the Sunday market. Go there and kill all of them. Play as super boy hero.";	
			StartMissionMessage (0.1f, mission1);
		} else if (LevelManager.Instance.currentLevel.levelNumber == 15) {
			mission1 = "Clear the area and kill Robots rogue villains. Play as hammer hero.";	
			StartMissionMessage (0.1f, mission1);
		}
	}

	void Update ()
	{

	}

	public void StartMissionMessage (float showtime,string str)
	{ 
		// Stops any message still being typed and starts from the first letter on a cleared label.
		StopAllCoroutines ();
		l = 0;
		missionTextMesh.text = string.Empty;
		missionTextMesh.gameObject.SetActive (true);
		isMissionTyping = false;
		StartCoroutine (MissionCorutine (showtime, str));
	}
	/// <summary>
	/// Types the fixed mission2 text instead, at a fixed 0.1 s per letter, through
	/// MissionCorutine2.
	/// </summary>
	public void StartMissionMessage ()
	{ 
		StopAllCoroutines ();
		l = 0;
		missionTextMesh.text = string.Empty;
		missionTextMesh.gameObject.SetActive (true);
		isMissionTyping = false;
		StartCoroutine (MissionCorutine2 (mission2));
	}

	/// <summary>
	/// Each link handles one letter and then starts a fresh link rather than looping. Example: a
	/// 50-letter text at t = 0.1 takes 51 waiting links, about 5.1 s, because the last link only
	/// ends the typing.
	/// </summary>
	IEnumerator MissionCorutine (float t,string str)
	{
		if (isMissionTyping == false) {
			yield return new WaitForSeconds (t);
			audioSource.GetComponent<AudioSource> ().PlayOneShot (clip);
			missionOne (str);
			StartCoroutine (MissionCorutine (t,str));
		}
	}
	IEnumerator MissionCorutine2 (string str)
	{
		if (isMissionTyping == false) {
			yield return new WaitForSeconds (0.1f);
			audioSource.GetComponent<AudioSource> ().PlayOneShot (clip);
			missionTwo (str);
			StartCoroutine (MissionCorutine2 (str));
		}
	}


	public void missionOne (string st)
	{
		// The letter is read from mission1, not from st, so st only sets the length. Start passes
		// mission1 itself, and the label hides 2 s after the last letter.
		if (l < st.Length) {
			missionTextMesh.text = missionTextMesh.text + mission1 [l];
			l++;
		} else {
			isMissionTyping = true;
			Invoke ("DeActiveUIlable", 2);
		}
	}
	public void missionTwo (string st)
	{
		if (l < st.Length) {
			// Same rule as missionOne: st must not be longer than mission2. l is shared with
			// missionOne.
			missionTextMesh.text = missionTextMesh.text + mission2 [l];
			l++;
		} else {
			isMissionTyping = true;
			// The fixed message stays on screen 5 s after its last letter, longer than the 2 s
			// used for level briefings.
			Invoke ("DeActiveUIlable", 5);
		}
	}
	void DeActiveUIlable ()
	{		
		// Only hides the label. The text stays, and the next StartMissionMessage clears it before
		// showing the label again.
		missionTextMesh.gameObject.SetActive (false);
	}
}
