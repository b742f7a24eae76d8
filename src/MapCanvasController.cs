using UnityEngine;

public class MapCanvasController : MonoBehaviour
{
	public Transform playerTransform;
	public Transform player;

	// Keeps the player at the minimap's centre: the map, child 0, moves against the player's x and z.
	void Update ()
	{
		transform.GetChild (0).localPosition = new Vector3 (-playerTransform.position.x, -playerTransform.position.z, 0);
	}
}
