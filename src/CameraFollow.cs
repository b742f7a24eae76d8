/*
 * Each Update puts its object at offset from whichever target SetTar or SetTar2 chose last; until
 * then it stays put.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	public Transform target;
	public Transform target2;
	public Vector3 offset;
	Transform current;

	void Update ()
	{
		if (current != null) {
			transform.position = current.position + offset;
		}
	}

	public void SetTar ()
	{
		current = target;
	}

	public void SetTar2 ()
	{
		current = target2;
	}
}
