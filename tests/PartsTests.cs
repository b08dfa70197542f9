/*
 * Exercises small gameplay behaviours one at a time: the follow camera, bullets, self-moving
 * objects, persistent objects, aiming, rotation, and screen and key utilities. Each test builds a
 * minimal scene through an H.Scene callback, then advances time with Engine.Frame or Engine.Run
 * and checks transforms or object state. The static follow field is shared between the Follow
 * helper and the camera tests.
 */
using UnityEngine;
using Xunit;

public class PartsTests
{
	static SmoothFollow follow;

	/// <summary>
	/// Builds a level scene whose name is "level" + (index − 2), so index 3 gives level1. It sets
	/// up a follow camera with a cab target, a chase target and a second-truck target, plus an
	/// optional inactive dashboard.
	/// </summary>
	static void Follow(int index, bool dashboard = false)
	{
		H.Scene(index, "level" + (index - 2), () =>
		{
			follow = H.Cam<SmoothFollow>();
			(follow.carPlayScript = H.Go("play").Add<CarGamePlay>()).car = new GameObject[0];
			follow.targets = new[] { H.Go("cab").transform, H.Go("chase").transform };
			follow.target2 = new[] { H.Go("truck2").transform };
			follow.dashboard = dashboard ? H.Go("dashboard", null, false) : null;
			follow.headLights = H.Go("lights");
		});
		// Places the chase target at (2,1,3) facing +x (yaw 90), so the camera's settled position
		// can be predicted.
		follow.targets[1].position = new Vector3(2, 1, 3);
		follow.targets[1].eulerAngles = new Vector3(0, 90, 0);
		Engine.Frame();
	}

	[Fact]
	public void J21_FollowCamera()
	{
		Follow(3);
		// With carReachCount set to 1, the camera follows targets[1], the chase transform.
		follow.carPlayScript.carReachCount = 1;
		Engine.Run(10);
		Assert.Same(follow.targets[1], follow.target);
		Vector3 p = follow.transform.position;
		// The camera settles at (−8,6,3): 10 units behind the target along its +x facing (2 − 10)
		// and 5 above it (1 + 5), sharing its yaw of 90.
		Assert.True(Vector3.Distance(new Vector3(-8, 6, 3), p) < 0.01f, p.ToString());
		Assert.Equal(90, follow.transform.eulerAngles.y, 1);
		follow.LightSwitch();
		Assert.False(follow.headLights.activeSelf);
		follow.LightSwitch();
		Assert.True(follow.headLights.activeSelf);
		// ChangeCameraOnTruck switches to target2[0] only after the next frame.
		follow.ChangeCameraOnTruck();
		Engine.Frame();
		Assert.Same(follow.target2[0], follow.target);
	}

	[Fact]
	public void J21_SwitchCameraByLevel()
	{
		// In each of levels 5 to 7, the first SwitchCamera gives the cab view at distance 0.5 and
		// height 0.21, with the dashboard shown unless the truck is parked (index 7). The second
		// switch returns to the chase view at 18.36 and 7.5 with the dashboard hidden.
		foreach (int index in new[] { 5, 6, 7 })
		{
			Follow(index, true);
			TruckDetection.isTruckParked = index == 7;
			TruckDetection.isTruckParked = index == 7;
			follow.SwitchCamera();
			Engine.Frame();
			Assert.Same(follow.targets[0], follow.target);
			Assert.Equal(index != 7, follow.dashboard.activeSelf);
			Assert.Equal(0.5f, follow.distance);
			Assert.Equal(0.21f, follow.height);
			follow.SwitchCamera();
			Engine.Frame();
			Assert.Same(follow.targets[1], follow.target);
			Assert.False(follow.dashboard.activeSelf);
			Assert.Equal(18.36f, follow.distance);
			Assert.Equal(7.5f, follow.height);
		}
	}

	[Fact]
	public void J22_Bullet()
	{
		GameObject bullet = null;
		H.Scene(3, "level1", () => (bullet = H.Go("bullet")).Add<Bullet>());
		Time.timeScale = 0.5f;
		Engine.Run(1);
		Assert.Equal(10.4f, bullet.transform.position.z, 2);
		Engine.Run(1.1f);
		// Unity's bool conversion is false for a destroyed object, so this checks that the bullet
		// removed itself.
		Assert.False(bullet);
	}

	[Fact]
	public void J23_DelItSelf()
	{
		GameObject rising = null;
		H.Scene(3, "level1", () => (rising = H.Go("rising")).Add<DelItSelf>());
		Engine.Run(0.06f);
		Assert.Equal(0.3f, rising.transform.localPosition.y, 4);
	}

	[Fact]
	public void J24_Forever()
	{
		GameObject first = null;
		H.Scene(0, "mainmenu", () => (first = H.Go("forever")).Add<Forever>());
		// Scene 1 also creates a "forever" object, but after loading, the first one survives and
		// is the only one H.Find returns.
		Engine.AddScene(1, "vehicleselection", () => H.Go("forever").Add<Forever>());
		Application.LoadLevel(1);
		Engine.Frame();
		Engine.Frame();
		Assert.True(first);
		Assert.Same(first, H.Find("forever"));
	}

	[Fact]
	public void J25_LookAtTargetAndTargetPod()
	{
		LookAtTarget look = null;
		TargetPod pod = null;
		H.Scene(3, "level1", () =>
		{
			look = H.Go("look").Add<LookAtTarget>();
			pod = H.Go("pod").Add<TargetPod>();
			look.target = (pod.arrowTarget = H.Go("target")).transform;
			look.target.position = new Vector3(5, 0, 15);
		});
		Engine.Frame();
		Assert.Equal(45, look.transform.eulerAngles.y, 2);
		Assert.Equal(45, pod.transform.eulerAngles.y, 2);
		// With the pod at (10,0,15) and the target at (5,0,15), the direction is −x, which is yaw
		// 270.
		pod.transform.position = new Vector3(10, 0, 15);
		Engine.Frame();
		Assert.Equal(270, pod.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void J26_RotationExcavator()
	{
		rotationexcavator excavator = null;
		H.Scene(3, "level1", () => excavator = H.Go("excavator").Add<rotationexcavator>());
		// The rotation script sets a zeroed timeScale back to 1 while it runs.
		Time.timeScale = 0;
		Engine.Run(1);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(17.64f, excavator.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void J27_Utils()
	{
		H.Scene(3, "level1", null);
		Engine.screenWidth = 1920;
		Engine.screenHeight = 1080;
		// On a 1920×1080 screen, 400 maps to x 960 and 240 to y 540, half of each dimension.
		Assert.Equal(960, Utils.getX(400));
		Assert.Equal(960, Utils.percX(400));
		Assert.Equal(540, Utils.getY(240));
		Assert.Equal(540, Utils.percY(240));
		Engine.keysHeld.Add(KeyCode.Escape);
		Engine.Frame();
		// Escape stays in keysHeld, yet the second frame reads false, so the check reports only
		// the frame in which the press began.
		Assert.True(new Utils().isBackKeyPressed());
		Engine.Frame();
		Assert.False(new Utils().isBackKeyPressed());
	}
}
