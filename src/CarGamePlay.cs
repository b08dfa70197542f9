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
	
	}
	
	// Update is called once per frame
	void Update () 
	{

	
	}
	public void CarReset()
	{
		car [carReachCount].transform.position = carResetPositions [carReachCount];
		car [carReachCount].transform.eulerAngles = carResetRotation [carReachCount];
	}
}
