/*
 * Tracks lives and parking for a vehicle. Each new collision with anything not tagged ground or
 * parkref hides one life icon, and on the last life it shows the failure dialog. Entering the
 * Parking2 trigger snaps the vehicle to parkingRef and, three seconds later, pauses it and asks
 * the camera to switch to the truck. Parking3 snaps it to greenparkingRef and ends in the success
 * dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Detection2 : MonoBehaviour {

	RaycastHit hit;
	public GameObject parking;
	public GameObject parkingRef;
	public GameObject greenparking;
	public GameObject greenparkingRef;
	public GameObject Barrier;
	bool parked;
	Camera cam;
	public GameObject[] jalnotraLife;
	private AudioClip crash;
	public int lifeCount;
	private bool isCollided;
	int life =150;
	
	void Start () {
		cam = GameObject.FindWithTag("MainCamera").camera;
		crash = Resources.Load<AudioClip>("collides");  
	}
	
	void Update () {

	}
	
	IEnumerator Delay(float t) {
		GetComponent<CarController>().Pause(true);
		GetComponent<Rotation>().enabled=false;
		yield return new WaitForSeconds(t);
		GameObject.FindWithTag("MainCamera").SendMessageUpwards("ChangeCameraOnTruck");
		GameObject.FindWithTag("MainCamera").GetComponent<VehicleController>().ChangeCar();
	}

	IEnumerator Delaygreen(float t) {
		GetComponent<CarController>().Pause(true);
		GetComponent<Rotation>().enabled=false;
		TimeController.isGamePaused = true;
		yield return new WaitForSeconds(t);
		cam.GetComponent<GameDialogs>().Dia_Success();
		GetComponent<CarController>().Pause(true);
		GetComponent<Rotation>().enabled=false;		
	}

	void OnCollisionEnter(Collision col) {
		// isCollided blocks repeat hits until the contact ends. For example, with lifeCount 3 the
		// first two hits hide icons 2 and 1 and decrement, and the third hides icon 0 and fails
		// the level.
		if(col.collider.tag != "ground" && col.collider.tag != "parkref" && !isCollided) {
			audio.PlayOneShot(crash);
			Debug.Log ("Bus Takra with Cone "+life);
				jalnotraLife[lifeCount-1].SetActive(false);
				if(lifeCount >1)
				{
					lifeCount--;
				}
				else
				{
					cam.GetComponent<GameDialogs>().Dia_Failed();
					
					Debug.Log ("Bhai g dobara start karo");

					rigidbody.isKinematic =true;
				}
				isCollided = true;
			}
	}

	void OnCollisionExit(Collision col)
	{
		// Any exit from a non-ground contact rearms hit counting.
		if(col.collider.tag != "ground") 
		{
			isCollided = false;
		}
	}
	
	void OnTriggerEnter(Collider col) {
		Debug.Log(col.collider.name);
		if(col.collider.name == "Parking2" && !parked){
			rigidbody.isKinematic = true;
			transform.position = new Vector3(parkingRef.transform.position.x,transform.position.y,parkingRef.transform.position.z);
			transform.rotation = parkingRef.transform.rotation;
			parked = true;
			parking.SetActive(true);
			greenparking.SetActive(true);
			// The barrier is hidden only in scenes 5, 8 and 12.
			if(Application.loadedLevel == 5 || Application.loadedLevel == 8 || Application.loadedLevel == 12)
			{
				Barrier.SetActive(false);
			}
			StartCoroutine("Delay",3);
		}

		if(col.collider.name == "Parking3")
		{
			rigidbody.isKinematic = true;
			transform.position = new Vector3(greenparkingRef.transform.position.x,transform.position.y,greenparkingRef.transform.position.z);
			transform.rotation = greenparkingRef.transform.rotation;
			parked = true;
			greenparking.SetActive(true);
			StartCoroutine("Delaygreen",3);
		}
	}
}
