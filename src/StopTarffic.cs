using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StopTarffic : MonoBehaviour {

	private Ray ray;         // The ray.
	Vector3 frontoffSets;
	private RaycastHit hit;  // The variable to store information about what the ray hits.
	public GameObject raycube;
	public bool carstop;
	// Use this for initialization
	void Start () {
	
		carstop = false;
	}
	
	// Update is called once per frame
	void Update () {


			var direction = raycube.transform.TransformDirection(Vector3.forward*6f);
			Debug.DrawRay(raycube.transform.position+frontoffSets, direction, Color.red);

			// The debug line is drawn 6 units long, but the hit test reaches only 2 units.
			if (Physics.Raycast(raycube.transform.position+frontoffSets, direction, out hit, 2))
			{
				// Only these four tags stop the car; other colliders are ignored.
				if(hit.collider.tag=="Player" ||hit.collider.tag=="Enemy"||hit.collider.tag=="BEnemy"||hit.collider.tag=="traffic")
				{
					print("Hit with " + hit.collider.name);
					carstop = true;
					transform.GetComponent<SWS.splineMove>().Stop();
					// Children 0 to 3 must each carry a tyrerotate component.
					transform.GetChild(0).GetComponent<tyrerotate>().enabled=false;
					transform.GetChild(1).GetComponent<tyrerotate>().enabled=false;
					transform.GetChild(2).GetComponent<tyrerotate>().enabled=false;
					transform.GetChild(3).GetComponent<tyrerotate>().enabled=false;
					// A new hit replaces the pending restart, so the car drives on 5 s after the way is clear.
					StopCoroutine("MoveAgain");
					StartCoroutine("MoveAgain");
				}
			}

	}


	IEnumerator MoveAgain(){
		
		yield return new WaitForSeconds(5);
		transform.GetComponent<SWS.splineMove>().StartMove2();
		transform.GetChild(0).GetComponent<tyrerotate>().enabled=true;
		transform.GetChild(1).GetComponent<tyrerotate>().enabled=true;
		transform.GetChild(2).GetComponent<tyrerotate>().enabled=true;
		transform.GetChild(3).GetComponent<tyrerotate>().enabled=true;
	}
}
