/*
 * Checks vehicle control: pedal and gear pads, touch input, pause states, steering, switching from
 * excavator to dumper, digging, the on-screen joystick and the crane scrollbar. Drive, Dig and
 * Joystick each build a fresh level1 scene into static fields. Hold and Touch set mouse or touch
 * input over a pad and advance one frame. Torque reads the rounded motor or brake torque of each
 * wheel in the order of car.wheels. The expected arrays index those six wheels.
 */
using UnityEngine;
using Xunit;

public class VehicleTests
{
	static CarController car;

	/// <summary>
	/// The fourwheeldrive preference is stored before H.Car creates the truck. The gear and
	/// joystick sprites are shared objects, so either pad can be checked against the same sprite.
	/// The platform is set after the scene is built, and then one frame runs.
	/// </summary>
	static void Drive(RuntimePlatform platform = RuntimePlatform.WindowsEditor, int fourWheelDrive = 0)
	{
		H.Scene(3, "level1", () =>
		{
			PlayerPrefs.SetInt("fourwheeldrive", fourWheelDrive);
			car = H.Car("truck", H.Cam<AudioListener>().gameObject);
			car.tag = "truck";
			car.deacclerationSpeed = 9;
			car.gearForward = car.joyForward = new Sprite();
			car.gearReverse = car.joyReverse = new Sprite();
		});
		Engine.platform = platform;
		Engine.Frame();
	}

	/// <summary>
	/// Converts a pad's world position to screen coordinates so that simulated mouse and touch
	/// input land on it.
	/// </summary>
	static Vector3 OnScreen(GameObject pad)
	{
		return Camera.main.WorldToScreenPoint(pad.transform.position);
	}

	static void Hold(GameObject pad, bool held = true)
	{
		Engine.mousePosition = OnScreen(pad);
		Engine.mouseHeld = held;
		Engine.Frame();
	}

	/// <summary>
	/// Replaces all touches with one at the pad in the given phase. The touch stays set for later
	/// frames until it is reassigned.
	/// </summary>
	static void Touch(GameObject pad, TouchPhase phase)
	{
		Engine.touches = new[] { new Touch { position = OnScreen(pad), phase = phase } };
		Engine.Frame();
	}

	static float[] Torque(bool brake = false)
	{
		return System.Array.ConvertAll(car.wheels, w => Mathf.Round(brake ? w.GetComponent<WheelCollider>().brakeTorque : w.GetComponent<WheelCollider>().motorTorque));
	}

	[Fact]
	public void J9_Driving()
	{
		Drive();
		// The gas and gear pads sit at screen x 730 and the brake pad at 620.
		Assert.Equal(730, OnScreen(car.GasPad).x, 2);
		Assert.Equal(620, OnScreen(car.BreakPad).x, 2);
		Assert.Equal(730, OnScreen(car.GearPad).x, 2);
		Hold(car.GasPad);
		Engine.Run(0.2f);
		// Gas drives only wheels 2 and 3 at 60 each and raises the idle pitch above 1.05.
		Assert.Equal(new float[] { 0, 0, 60, 60, 0, 0 }, Torque());
		Assert.True(car.carIdle_audio.pitch > 1.05f);
		Hold(car.GasPad, false);
		// Releasing the gas brakes wheels 2 to 5 with deacclerationSpeed 9.
		Assert.Equal(new float[] { 0, 0, 9, 9, 9, 9 }, Torque(true));
		Hold(car.GearPad);
		Hold(car.GearPad, false);
		// A press and release on the gear pad switches to reverse and shows the gearReverse
		// sprite, after which gas gives −60 with no brake.
		Assert.Same(car.gearReverse, car.GearPad.GetComponent<SpriteRenderer>().sprite);
		Hold(car.GasPad);
		Assert.Equal(new float[] { 0, 0, -60, -60, 0, 0 }, Torque());
		Assert.Equal(new float[6], Torque(true));
		Hold(car.GasPad, false);
		Hold(car.BreakPad);
		// The brake pad applies 3 to all six wheels and removes motor torque.
		Assert.Equal(new float[] { 3, 3, 3, 3, 3, 3 }, Torque(true));
		Assert.Equal(new float[6], Torque());
		Engine.Contact(car.collider, H.Go("wall").Add<BoxCollider>());
		Assert.Equal("collides", car.audio.oneShots[0].name);
	}

	[Fact]
	public void J9_FourWheelDriveOnTouches()
	{
		Drive(RuntimePlatform.Android, 1);
		Touch(car.GasPad, TouchPhase.Began);
		Touch(car.GasPad, TouchPhase.Stationary);
		// With fourwheeldrive set to 1, a held touch drives wheels 0 to 3 at 60.
		Assert.Equal(new float[] { 60, 60, 60, 60, 0, 0 }, Torque());
		Touch(car.BreakPad, TouchPhase.Began);
		// A brake touch cancels all motor torque, and clearing the touches leaves it at zero.
		Assert.Equal(new float[6], Torque());
		Touch(car.GasPad, TouchPhase.Ended);
		Engine.touches = new Touch[0];
		Engine.Frame();
		Assert.Equal(new float[6], Torque());
		Touch(car.joystick, TouchPhase.Began);
		// Touching the joystick swaps its sprite to joyReverse. After that, holding the mouse on
		// gas on Android still gives no motor torque.
		Assert.Same(car.joyReverse, car.joystick.GetComponent<SpriteRenderer>().sprite);
		Hold(car.GasPad);
		Assert.Equal(new float[6], Torque());
	}

	[Fact]
	public void J9_PauseAndTimeControllerStopInput()
	{
		Drive();
		car.Pause(true);
		Hold(car.GasPad);
		// While paused, the first four wheels brake at 900 and the last two at 9, and the gas
		// gives nothing.
		Assert.Equal(new float[] { 900, 900, 900, 900, 9, 9 }, Torque(true));
		Assert.Equal(new float[6], Torque());
		car.Pause(false);
		// Either TimeController flag, paused or time over, is enough to block the gas.
		foreach (bool paused in new[] { true, false })
		{
			Drive();
			TimeController.isGamePaused = paused;
			TimeController.isTimeOver = !paused;
			Hold(car.GasPad);
			Assert.Equal(new float[6], Torque());
		}
	}

	[Fact]
	public void J10_Steering()
	{
		Drive();
		// A Horizontal axis of 0.5 steers 15 degrees, both on the car and on wheel 0.
		Engine.axes["Horizontal"] = 0.5f;
		Engine.Run(0.1f);
		Assert.Equal(15, car.steer);
		Assert.Equal(15, car.wheels[0].GetComponent<WheelCollider>().steerAngle);
		// With tilt steering on, an x acceleration of −0.2 steers −6 degrees, the same 30-degree
		// scale as the axis.
		PlayerPrefs.SetInt("steering", 1);
		Engine.acceleration = new Vector3(-0.2f, 0, 0);
		Engine.Frame();
		Assert.Equal(-6, car.steer, 3);
		// With the Rotation component disabled, a reset steer stays at 0.
		car.GetComponent<Rotation>().enabled = false;
		car.steer = 0;
		Engine.Frame();
		Assert.Equal(0, car.steer);
	}


	[Fact]
	public void J11_VehicleSwitch()
	{
		VehicleController vehicles = null;
		H.Scene(3, "level1", () => vehicles = H.Vehicles());
		// Choice 1 activates only exc[1], and the dumper starts kinematic.
		PlayerPrefs.SetInt("choice", 1);
		Engine.Frame();
		GameObject dumper = vehicles.dumper;
		Assert.True(dumper.rigidbody.isKinematic);
		Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(vehicles.exc, e => e.activeSelf));
		CarController driving = dumper.GetComponent<CarController>();
		driving.gearForward = new Sprite();
		// ChangeCar makes the dumper dynamic, enables its CarController and Rotation, and shows
		// the forward gear sprite.
		vehicles.ChangeCar();
		Engine.Frame();
		Assert.False(dumper.rigidbody.isKinematic);
		Assert.True(driving.enabled && dumper.GetComponent<Rotation>().enabled);
		Assert.Same(driving.gearForward, driving.GearPad.GetComponent<SpriteRenderer>().sprite);
		// ApplyBreaks(true) logs a brake for both the excavator and the dumper.
		vehicles.ApplyBreaks(true);
		Assert.Contains("excavator breaks", Engine.log);
		Assert.Contains("dumper breaks", Engine.log);
	}

	static excavatormovement digger;

	static void Dig()
	{
		H.Scene(3, "level1", () =>
		{
			VehicleController vehicles = H.Vehicles();
			GameObject excavator = H.Go("excavatorarm");
			// The dig animation is 3 seconds long, which the timings in the digging tests rely on.
			excavator.Add<Animation>()["Take 001"].length = 3;
			digger = H.Fill(excavator.Add<excavatormovement>());
			digger.hcamera = vehicles.camera;
			digger.excavatorbody.SetActive(true);
			digger.joystick = Menus.Button("joystick", -6, -3);
			digger.joyForward = new Sprite();
			digger.joyReverse = new Sprite();
		});
		Engine.Frame();
	}

	[Fact]
	public void J12_Digging()
	{
		Dig();
		Menus.Click(digger.joystick);
		Assert.Equal(new[] { "Take 001" }, digger.animation.played);
		Assert.True(digger.excavatorinsand.activeSelf);
		Assert.Same(digger.joyReverse, digger.joystick.GetComponent<SpriteRenderer>().sprite);
		// At 2.9 s the sand is in the dumper while the arm rotates. The dumper arrow, hidden
		// joystick, enabled dumper and camera handover come only after the 3-second animation ends
		// (3.1 s).
		Engine.Run(2.9f);
		Assert.True(digger.sandindumper.activeSelf && !digger.excavatorinsand.activeSelf);
		Assert.NotEqual(0, digger.excavatorbody.transform.eulerAngles.y);
		Assert.False(digger.dumperArrow.activeSelf);
		Engine.Run(0.2f);
		Assert.True(digger.dumperArrow.activeSelf && !digger.joystick.activeSelf);
		Assert.True(H.dumper.GetComponent<CarController>().enabled);
		Engine.Frame();
		Assert.Same(H.dumper.transform, Camera.main.GetComponent<SmoothFollow>().target);
		Assert.DoesNotContain(Engine.log, l => l.StartsWith("Error"));
	}

	[Fact]
	public void J12_FillAgainAndBlockedPresses()
	{
		Dig();
		// With three picks required, a click during the running animation is ignored. After the
		// first pass (3.1 s), "fill again" shows with the sand at scale 1. The next click hides
		// it, and after that pass the sand grows to 1.5.
		digger.howManyTimesPick = 3;
		Menus.Click(digger.joystick);
		Engine.Run(1);
		Menus.Click(digger.joystick);
		Assert.Single(digger.animation.played);
		Engine.Run(2.1f);
		Assert.True(digger.fillAgainTextMesh.activeSelf && !digger.dumperArrow.activeSelf);
		Assert.Equal(1, digger.sandindumper.transform.localScale.y);
		Menus.Click(digger.joystick);
		Assert.False(digger.fillAgainTextMesh.activeSelf);
		Engine.Run(3);
		Assert.Equal(1.5f, digger.sandindumper.transform.localScale.y);
		Assert.True(digger.fillAgainTextMesh.activeSelf);
	}

	static EasyJoystick joystick;
	static JoystickEvent listener;

	static void Joystick(RuntimePlatform platform)
	{
		H.Scene(3, "level1", () =>
		{
			joystick = H.Go("MoveControl").Add<EasyJoystick>();
			H.Go("keyboard").Add<ManualControl>().Joystick = joystick;
			listener = H.Go("listener").Add<JoystickEvent>();
		});
		Engine.platform = platform;
		// A keyboard axis of 0.3 is set before the first frame so that the joystick reports
		// movement.
		Engine.axes["Horizontal"] = 0.3f;
		Engine.Frame();
	}

	[Fact]
	public void J13_OnScreenJoystick()
	{
		Joystick(RuntimePlatform.WindowsPlayer);
		// On a desktop player the joystick is hidden, but keyboard movement still reaches the
		// listener, which logs "MoveControlMOve". On Android the joystick is visible and nothing
		// is logged.
		Assert.False(joystick.visible);
		Assert.Contains("MoveControlMOve", Engine.log);
		Engine.axes["Horizontal"] = 0;
		Engine.Frame();
		Assert.Equal("MoveControl", listener.name);
		Joystick(RuntimePlatform.Android);
		Assert.True(joystick.visible);
		Assert.DoesNotContain("MoveControlMOve", Engine.log);
		Joystick(RuntimePlatform.WindowsPlayer);
		Engine.log.Clear();
		// A disabled listener stops the log even on desktop.
		listener.enabled = false;
		Engine.Frame();
		Assert.DoesNotContain("MoveControlMOve", Engine.log);
	}

	[Fact]
	public void J14_CraneScroll()
	{
		Example crane = null;
		H.Scene(3, "level1", () =>
		{
			crane = H.Go("crane").Add<Example>();
			crane.myCraneScroll = H.Go("scroll").Add<UnityEngine.UI.Scrollbar>();
			crane.transform.localPosition = new Vector3(-102, 0, 0);
		});
		// From −102, a scroll value of 0.6 moves the crane +2.85 in 0.1 s, to −99.15.
		crane.myCraneScroll.value = 0.6f;
		Engine.Run(0.1f);
		Assert.Equal(-99.15f, crane.transform.localPosition.x, 3);
		// Ending the drag snaps the scrollbar back to 0.5, which stops further movement.
		crane.OnDragEnd();
		Engine.Run(0.3f);
		Assert.Equal(0.5f, crane.myCraneScroll.value);
		Assert.Equal(-99.15f, crane.transform.localPosition.x, 3);
		crane.transform.localPosition = new Vector3(-268, 0, 0);
		// A value of 0.4 moves the crane the same 2.85 the other way: −268 becomes −270.85.
		crane.myCraneScroll.value = 0.4f;
		Engine.Run(0.1f);
		Assert.Equal(-270.85f, crane.transform.localPosition.x, 3);
	}
}
