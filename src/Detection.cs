/*
 * Snaps the vehicle into a parking spot. Each frame a 20-unit ray cast along the object's down
 * direction looks for the collider named Parking1. The first hit freezes the body, aligns it to
 * parkingRef and, after a delay, shows the success dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Detection : MonoBehaviour {

	RaycastHit hit;
	public GameObject parking;
	public GameObject parkingRef;
	bool parked;
	Camera cam;

	void Start () {
		cam = GameObject.FindWithTag("MainCamera").camera;
	}
	
	void Update () {
		Vector3 downward = transform.TransformDirection(Vector3.up);
		if (Physics.Raycast(transform.position, -downward, out hit, 20) ) {
			if(hit.collider.name == "Parking1" && !parked) {
				rigidbody.isKinematic = true;
				transform.position = new Vector3(parkingRef.transform.position.x,transform.position.y,parkingRef.transform.position.z);
				transform.rotation = parkingRef.transform.rotation;
				parked = true;
				parking.SetActive(true);
				StartCoroutine("Delay",2);
			}
		}
	}

	IEnumerator Delay(float t) {
		GetComponent<CarController>().Pause(true);
		GetComponent<Rotation>().enabled=false;
		TimeController.isGamePaused = true;
		yield return new WaitForSeconds(t);
		cam.GetComponent<GameDialogs>().Dia_Success();
	}
}
