/*
 * Sets up the excavator and dumper scene. The dumper starts kinematic and only the exc entry
 * matching the stored "choice" index stays active. ChangeCar later gives the dumper physics and
 * CarController control.
 */
using UnityEngine;

public class VehicleController : MonoBehaviour {
	
	public GameObject excavator1;
	public GameObject excavator2;
	public GameObject dumper;
	
	public GameObject[] exc;
	// Use this for initialization
	void Start () {
		dumper.rigidbody.isKinematic = true;
		ActiveExc();
		GetComponent<AudioListener>().enabled = true;
	}
	public void ActiveExc()
	{
		for(int i=0; i<exc.Length; i++)
		{
			// Every other entry is deactivated, so a choice outside the array leaves no entry
			// active.
			if(i!=PlayerPrefs.GetInt("choice"))
			{
				exc[i].SetActive(false);
			}
			else
			{
				
			}
		}
		
	}
	// Update is called once per frame
	void Update () {

	}
	public void ChangeCar()
	{
		dumper.rigidbody.isKinematic = false;
		dumper.GetComponent<CarController>().enabled = true;
		dumper.GetComponent<CarController>().Default();

		dumper.GetComponent<Rotation>().enabled = true;
	}
	
	public void ApplyBreaks(bool a)
	{
		excavator1.SendMessage("ApplyBreaks");
		dumper.SendMessage("ApplyBreaks");	
	}
}
