/*
 * Trigger zone that reacts once to a vehicle tagged "truck" and once to one tagged "car". The
 * first truck entry freezes the first truck and its trailer, shows the second trailer, and pays
 * 1000 cash. On level3, level4 and level5 it also moves the camera and shows the second parking
 * spot. It then deactivates this object. A car entry freezes the second truck front and starts a
 * delayed level finish.
 */
using UnityEngine;
using System.Collections;

public class TruckDetection : MonoBehaviour
{
	public GameObject truckfront;
	public GameObject truckback;
	public GameObject truck2Front;
	public GameObject truck2Back;
	
	private AudioSource audioSource;
	public AudioClip truckParkedAudio;
	
	public GameObject parking2;
	
	/// <summary>
	/// Static, so every instance shares these flags, and each branch runs at most once.
	/// </summary>
	public static bool isTruckParked;
	public static bool isCarParked;
	
	// Use this for initialization
	void Start ()
	{
		// Reset here because static values persist across scene loads.
		isTruckParked = false;
		isCarParked = false;
		if (audio) {
			audioSource = audio;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnTriggerEnter(Collider colInfo)
	{
		if (colInfo.gameObject.tag == "truck" && !isTruckParked) {
			isTruckParked = true;
			
			truckfront.transform.GetChild (0).gameObject.SetActive (false);
			
			truckfront.GetComponent<Rigidbody> ().isKinematic = true;
			truckfront.GetComponent<CarController> ().enabled  = false;
			truckfront.GetComponent<Rotation> ().enabled  = false;
			truckback.GetComponent<CarController> ().enabled  = false;
			truckback.GetComponent<Rigidbody> ().isKinematic  = true;
			
			truck2Back.SetActive (true);
			
			colInfo.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			
			// GetInt returns 0 for a missing key, so the first reward stores 1000.
			PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 1000);
			
			if(Application.loadedLevelName == "level3")
			{
				GameObject.Find ("MainCamera").GetComponent<GameSetup> ().transport = truck2Front;
				GameObject.Find ("MainCamera").GetComponent<SmoothFollow> ().ChangeCameraOnTruck ();
				
				parking2.SetActive(true);
			}
			if(Application.loadedLevelName == "level4" || Application.loadedLevelName == "level5")
			{
				GameObject.Find ("MainCamera").GetComponent<SmoothFollow> ().ChangeCameraOnTruck ();

				truck2Front.SetActive(true);
				
				truckfront.SetActive(false);
				truckback.SetActive(false);
				
				parking2.SetActive(true);
			}
			
			// Deactivating this object stops its trigger callbacks.
			gameObject.SetActive(false);
			
		}
		
		else if (colInfo.gameObject.tag == "car" && !isCarParked) {
			isCarParked = true;

			truck2Front.GetComponent<Rigidbody> ().isKinematic = true;
			truck2Front.GetComponent<Rotation> ().enabled  = false;
			truck2Front.GetComponent<CarController> ().enabled  = false;
			truck2Front.transform.GetChild (0).gameObject.SetActive (false);
			
			// After two seconds this adds 3000 cash and sets GameSetup.isLevelFinish.
			StartCoroutine (FinishDelay (2));
		}
	}
	
	IEnumerator FinishDelay(float time)
	{
		yield return new WaitForSeconds (time);
		
		PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 3000);
		
		GameSetup.isLevelFinish = true;
	}
}
