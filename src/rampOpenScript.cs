/*
 * A trigger around the ramp: a car tagged "car" entering shows rampHandle and is remembered, and
 * leaving hides it. OpenRamp plays the open_ramp animation, freezes the remembered car, disables
 * this trigger, and after the clip's length swaps ramp for longRamp, returns control to the car
 * and sets rampOpened.
 */
using UnityEngine;
using System.Collections;

public class rampOpenScript : MonoBehaviour 
{
	public GameObject ramp, longRamp, rampHandle, truckUpperRamp;
	private GameObject car;
	public GameObject firstCar;
	public bool rampOpened;
	public GameObject race, brake, gear;
	public int openUpperRampCount;
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		


	}
	
	void OnTriggerExit(Collider colInfo)
	{
		if (colInfo.gameObject.tag == "car") 
		{
			rampHandle.SetActive(false);
		}
	}
	
	void OnTriggerEnter(Collider colInfo)
	{
		if(colInfo.gameObject.tag == "car")
		{
			rampHandle.SetActive(true);
			car = colInfo.gameObject;
		}
	}
	public void OpenRamp()
	{
		rampHandle.SetActive(false);
		ramp.animation.Play("open_ramp");
		if (car) 
		{
			// The trigger is turned off so the frozen car does not fire enter or exit again while
			// the ramp opens.
			transform.gameObject.GetComponent<BoxCollider>().enabled = false;
			car.GetComponent<CarController>().enabled = false;
			car.GetComponent<Rotation>().enabled = false;
			car.GetComponent<Rigidbody>().isKinematic = true;
		}
		StartCoroutine(OpenDelay(ramp.animation["open_ramp"].length));
	}
	IEnumerator OpenDelay(float time)
	{
		yield return new WaitForSeconds (time);
		ramp.SetActive(false);
		longRamp.SetActive(true);
		car.GetComponent<CarController>().enabled = true;
		car.GetComponent<Rotation>().enabled = true;
		car.GetComponent<Rigidbody>().isKinematic = false;
		rampOpened = true;
	}


}
