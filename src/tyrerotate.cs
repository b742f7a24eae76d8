using UnityEngine;

public class tyrerotate : MonoBehaviour
{
	public float speed;

	// Turns the tyre about its axle while enabled.
	void Update ()
	{
		transform.Rotate (speed * Time.deltaTime, 0, 0);
	}
}
