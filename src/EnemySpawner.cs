/*
 * Clones the inactive enemy template eneCount times near Player, then activates and tags the
 * clones.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
	public GameObject Player;
	public GameObject enemy;
	public int eneCount;

	// Runs once, when lvlStart.Btn_Play first enables the spawner.
	void Start ()
	{
		for (int i = 0; i < eneCount; i++) {
			// Clones go five units ahead in z; with eneCount 2 their x offsets are -2 and 0.
			GameObject clone = Instantiate (enemy, Player.transform.position + new Vector3 (2 * i - eneCount, 0, 5), Quaternion.identity);
			clone.tag = "Enemy";
			clone.SetActive (true);
		}
		lvlStart.enemiesspawned = true;
	}
}
