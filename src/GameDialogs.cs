/*
 * Dia_Failed shows the failed dialog by activating it.
 */
using UnityEngine;

public class GameDialogs : MonoBehaviour
{
	public GameObject failed;

	public void Dia_Failed ()
	{
		failed.SetActive (true);
	}
}
