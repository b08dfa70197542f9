using UnityEngine;
using Xunit;

public class VehicleTests
{
	static CarController car;

	static void Drive()
	{
		H.Scene(3, "level1", () => car = H.Car("truck", H.Cam<AudioListener>().gameObject));
		Engine.Frame();
	}

	[Fact]
	public void J10_Steering()
	{
		Drive();
		Engine.axes["Horizontal"] = 0.5f;
		Engine.Run(0.1f);
		Assert.Equal(15, car.steer);
		Assert.Equal(15, car.wheels[0].GetComponent<WheelCollider>().steerAngle);
		PlayerPrefs.SetInt("steering", 1);
		Engine.acceleration = new Vector3(-0.2f, 0, 0);
		Engine.Frame();
		Assert.Equal(-6, car.steer, 3);
		car.GetComponent<Rotation>().enabled = false;
		car.steer = 0;
		Engine.Frame();
		Assert.Equal(0, car.steer);
	}
}
