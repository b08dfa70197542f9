/*
 * Records each car's starting position and rotation in Start, and CarReset returns the car at
 * carReachCount, the index CarDetection advances, to that recorded pose.
 */
using UnityEngine;

public class CarGamePlay : MonoBehaviour {

	public GameObject[] car;
	public GameObject[] destination;
	public GameObject[] arrow;
	public int carReachCount;
	public GameObject carResetPoint;
	Vector3[] carResetPositions;
	Vector3[] carResetRotation;

	void Start () 
	{
		carResetPositions = new Vector3[car.Length];
		carResetRotation = new Vector3[car.Length];
		for (int i = 0; i < car.Length; i++) {
			carResetPositions [i] = car [i].transform.position;
			carResetRotation [i] = car [i].transform.eulerAngles;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{

	
	}
	public void CarReset()
	{
		// Needs carReachCount below car.Length, since both reset arrays are sized from car in
		// Start.
		car [carReachCount].transform.position = carResetPositions [carReachCount];
		car [carReachCount].transform.eulerAngles = carResetRotation [carReachCount];
	}
}
