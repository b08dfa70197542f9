using UnityEngine;

public class VehicleStabilization : MonoBehaviour
{	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
