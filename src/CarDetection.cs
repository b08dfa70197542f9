/*
 * Parks each object tagged "car" that enters this trigger: adds 50 to the saved "Cash", snaps the
 * car to the parking point at CarGamePlay.carReachCount, freezes its physics and controls, hides
 * this zone's mesh, and two seconds later advances that shared count.
 */
using UnityEngine;
using System.Collections;

public class CarDetection : MonoBehaviour {

	public GameObject popUp;
	public CarGamePlay carPlayScript;
	public GameObject[] parkingPoints;
	private int reachCount;
	private AudioSource audioSource;
	public AudioClip carParkedAudio; 

	void Start () 
	{
		if (GetComponent<AudioSource>()) 
		{
			audioSource = GetComponent<AudioSource>();
		}
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
		void OnTriggerEnter(Collider colInfo)
		{
		if (colInfo.gameObject.tag == "car") 
			{
			Debug.Log("Parked");
			popUp.animation.Play("popUP");
			PlayerPrefs.SetInt("Cash",PlayerPrefs.GetInt("Cash") + 50);
			colInfo.gameObject.transform.position = parkingPoints[carPlayScript.carReachCount].transform.position;
			colInfo.gameObject.transform.rotation = parkingPoints[carPlayScript.carReachCount].transform.rotation;
			colInfo.gameObject.GetComponent<Rigidbody>().isKinematic = true;
			colInfo.gameObject.GetComponent<CarController>().enabled = false;
			colInfo.gameObject.GetComponent<Rotation>().enabled = false;
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			StartCoroutine(IncrementDelay(2));
				
			}	
		}
	IEnumerator IncrementDelay(float time)
	{
		yield return new WaitForSeconds(time);
		// Caps the count at the last index, e.g. three points stop it at 2, so later parks reuse
		// the last point.
		if (carPlayScript.carReachCount < parkingPoints.Length - 1) 
		{
			carPlayScript.carReachCount++;
		}
	}

}
