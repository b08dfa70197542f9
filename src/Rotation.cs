using UnityEngine;

public class Rotation : MonoBehaviour {

	CarController car;

	void Start () {
		car = GetComponent<CarController>();
	}

	// Update is called once per frame
	void Update () {
		// "steering" 0 steers with the Horizontal axis and 1 with the tilt, as CarController's wheels read it.
		if(PlayerPrefs.GetInt("steering") == 0) {
			car.steer = Input.GetAxis("Horizontal") * car.maxSteer;
		}
		else {
			car.steer = Input.acceleration.x * car.maxSteer;
		}
	}
}
