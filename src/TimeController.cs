using UnityEngine;

public class TimeController : MonoBehaviour
{
	public float time;

	// Enabled by lvlStart.Btn_Play; counts the level's time down and fails the level once it runs out.
	void Update ()
	{
		time -= Time.deltaTime;
		if (time <= 0) {
			lvlStart.istimecomplete = true;
			GetComponent<lvlStart> ().StartCoroutine ("LevelFailed");
			enabled = false;
		}
	}
}
