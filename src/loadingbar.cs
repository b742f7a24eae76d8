/*
 * Starts loading level1 in the background and shows its progress as the fill of this object's
 * Image.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class loadingbar : MonoBehaviour {
	private RectTransform rectComponent;
	private Image imageComp;
	public float speed;
	private AsyncOperation asych;

	IEnumerator Start () {
		asych = Application.LoadLevelAsync ("level1");
		rectComponent = GetComponent<RectTransform> ();
		imageComp = rectComponent.GetComponent<Image> ();
		imageComp.fillAmount = 0f;
		yield return asych;
	}

	void Update () {
		// Once the fill reaches 1, it resets to 0 for one frame, then tracks progress again.
		if (imageComp.fillAmount != 1) {
			imageComp.fillAmount = asych.progress;
		} else {
			imageComp.fillAmount = 0;
		}
	}

} //class 
