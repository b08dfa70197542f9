/*
 * Drives the container-loading, truck-parking, car-carrier, bus-parking and ramp scripts through
 * scenes built by hand, then checks what they do to objects, static flags and the saved cash. Each
 * scenario first calls a builder that goes through H.Scene. That resets the engine and the shared
 * flags, then loads a scene whose build lambda creates and wires the objects. The test then sends
 * trigger contacts or separations and advances simulated time with Engine.Frame and Engine.Run.
 * The static fields hold what the latest builder created, so each test must call its builder
 * before reading them.
 */
using UnityEngine;
using Xunit;

public class GoalTests
{
	/// <summary>
	/// Word suffixes for container names: container i (1-based) is "Container" + numbers[i - 1], so
	/// a scene can have at most five containers.
	/// </summary>
	static readonly string[] numbers = { "One", "Two", "Three", "Four", "Five" };
	/// <summary>
	/// Trigger colliders of the two objects named "Hanger" from the latest Containers call. They
	/// are kept in fields because a name lookup cannot tell the two apart.
	/// </summary>
	static BoxCollider hook, carried;
	/// <summary>
	/// Has four inactive "hanging" children; J15 expects child 1 to turn active once the second
	/// container is hooked.
	/// </summary>
	static GameObject hanger1;

	// The hook "Hanger" and the carried load Hanger2, also named "Hanger", over the containers and spots.
	static void Containers(int index, string level, int count)
	{
		// The lambda is registered for scene index and run by the load inside H.Scene, so every
		// object below belongs to that scene.
		H.Scene(index, level, () =>
		{
			hanger1 = H.Go("Hanger1");
			for (int i = 0; i < 4; i++)
				H.Go("hanging" + i, hanger1, false);
			// Both objects are named "Hanger", but only the hook gets the inactive "load" child,
			// which J15 expects to turn active on hooking.
			GameObject hookObject = H.Go("Hanger"), carriedObject = H.Go("Hanger");
			H.Go("load", hookObject, false);
			// Both hangers share one DetectionContainer setup, pointing at the same hanger1 and at
			// the carried object.
			foreach (GameObject o in new[] { hookObject, carriedObject })
			{
				DetectionContainer detection = o.Add<DetectionContainer>();
				detection.Hanger1 = hanger1;
				detection.Hanger2 = carriedObject;
			}
			(hook = hookObject.Add<BoxCollider>()).isTrigger = true;
			(carried = carriedObject.Add<BoxCollider>()).isTrigger = true;
			// Only set 1 starts usable: ContainerOne's collider and Arrow1's renderer are enabled,
			// and every spot collider starts disabled. With count 3 this builds
			// ContainerOne..Three, Arrow1..3 under arrows1..3, and C1..C3.
			for (int i = 1; i <= count; i++)
			{
				H.Go("Container" + numbers[i - 1]).Add<BoxCollider>().enabled = i == 1;
				H.Go("Arrow" + i, H.Go("arrows" + i)).Add<MeshRenderer>().enabled = i == 1;
				GameObject spot = H.Go("C" + i);
				spot.Add<BoxCollider>().enabled = false;
				// Each spot gets two inactive children in this order, child 0 "placed" and child 1
				// "marker", and J15 reads them by index.
				H.Go("placed", spot, false);
				H.Go("marker", spot, false);
			}
		});
		Engine.Frame();
	}

	/// <summary>
	/// Completes one delivery for set i: the hook touches the container and then the load touches
	/// spot Ci. This order is needed because J15 shows a spot's collider turns on only after its
	/// container is hooked.
	/// </summary>
	static void Load(int i)
	{
		Engine.Contact(hook, H.Find("Container" + numbers[i - 1]).collider);
		Engine.Contact(carried, H.Find("C" + i).collider);
	}

	[Fact]
	public void J15_ContainerLoading()
	{
		Containers(3, "level1", 3);
		GameObject spot = H.Find("C1");
		// Hooking ContainerOne is expected to remove Arrow1 from name lookup, enable C1 and its
		// marker, show the hook's load child, and enable the carried collider and its
		// DetectionContainer.
		Engine.Contact(hook, H.Find("ContainerOne").collider);
		Assert.True(!H.Find("Arrow1") && spot.collider.enabled && spot.transform.GetChild(1).gameObject.activeSelf);
		Assert.True(hook.transform.GetChild(0).gameObject.activeSelf && carried.enabled && carried.GetComponent<DetectionContainer>().enabled);
		// Dropping on C1 disables the carried collider and C1, hides the marker, shows "placed"
		// and turns on Arrow2, which readies the next set.
		Engine.Contact(carried, spot.collider);
		Assert.False(carried.enabled || spot.collider.enabled || spot.transform.GetChild(1).gameObject.activeSelf);
		Assert.True(spot.transform.GetChild(0).gameObject.activeSelf && H.Find("Arrow2").GetComponent<MeshRenderer>().enabled);
		Engine.Contact(hook, H.Find("ContainerTwo").collider);
		Assert.True(hanger1.transform.GetChild(1).gameObject.activeSelf);
		// Cash reads 1000 after the first drop; after all three sets it reads 2000.
		Assert.Equal(1000, PlayerPrefs.GetInt("Cash"));
		Engine.Contact(carried, H.Find("C2").collider);
		Load(3);
		Assert.Equal(2000, PlayerPrefs.GetInt("Cash"));
		// The level is expected to finish once 2.1 seconds pass after the last drop.
		Engine.Run(2.1f);
		Assert.True(GameSetup.isLevelFinish);
	}

	[Fact]
	public void J15_OtherLevelsAndGates()
	{
		// Each row is {scene index, container count, expected cash}, and the level name is index −
		// 2; {6, 3, 2000} loads "level4" with three containers. For the row {5, 3, 0} ("level3")
		// the test expects no cash and no level finish.
		int[][] levels = { new[] { 6, 3, 2000 }, new[] { 4, 5, 2500 }, new[] { 7, 4, 3000 }, new[] { 5, 3, 0 } };
		foreach (int[] level in levels)
		{
			Containers(level[0], "level" + (level[0] - 2), level[1]);
			for (int i = 1; i <= level[1]; i++)
				Load(i);
			Assert.Equal(level[2], PlayerPrefs.GetInt("Cash"));
			Engine.Run(2.1f);
			Assert.Equal(level[2] > 0, GameSetup.isLevelFinish);
		}
		// Gate checks: the load touching C1 before its container is hooked leaves C1's
		// hand-enabled collider on, so that drop is ignored.
		Containers(3, "level1", 3);
		H.Find("C1").collider.enabled = true;
		Engine.Contact(carried, H.Find("C1").collider);
		Assert.True(H.Find("C1").collider.enabled);
		// Once the hook is renamed from "Hanger", touching ContainerOne changes nothing and Arrow1
		// can still be found.
		hook.name = "Hook";
		Engine.Contact(hook, H.Find("ContainerOne").collider);
		Assert.True(H.Find("Arrow1"));
	}

	/// <summary>
	/// zone starts active; secondZone starts inactive and is zone's parking2.
	/// </summary>
	static TruckDetection zone, secondZone;
	static GameSetup setup;

	static void Trucks(int index, string level)
	{
		H.Scene(index, level, () =>
		{
			// H.Setup gives the transport and BackPart with their driving scripts off.
			setup = H.Setup(H.Cam<AudioListener>().gameObject);
			SmoothFollow follow = setup.gameObject.Add<SmoothFollow>();
			follow.dashboard = H.Go("dashboard");
			// Both follow targets start as the transport. The tests expect target, or targets[1]
			// in level3, to switch to truck2.
			follow.targets = new[] { setup.transport.transform, setup.transport.transform };
			GameObject truck2 = H.Car("truck2", setup.gameObject).gameObject;
			follow.target2 = new[] { truck2.transform };
			TruckDetection[] zones = new TruckDetection[2];
			for (int i = 0; i < 2; i++)
			{
				// H.Fill gives each zone its own inactive objects for any unset GameObject field,
				// truck2Back among them; only zone0 starts active.
				zones[i] = H.Fill(H.Go("zone" + i, null, i == 0).Add<TruckDetection>());
				zones[i].gameObject.Add<BoxCollider>().isTrigger = true;
				zones[i].truckfront = setup.transport;
				zones[i].truckback = setup.BackPart;
				zones[i].truck2Front = truck2;
			}
			zone = zones[0];
			zone.parking2 = (secondZone = zones[1]).gameObject;
			// truck2 is active only in level3; in level4 it starts inactive and the zone contact
			// is expected to show it.
			truck2.SetActive(level == "level3");
			setup.transport.tag = "truck";
		});
		Engine.Frame();
	}

	[Fact]
	public void J16_TruckAndCarDelivery()
	{
		Trucks(6, "level4");
		// Parking the tagged transport shows truck2 and the second zone, hides the transport,
		// BackPart and the first zone, freezes both parts and sets cash to 1000.
		Engine.Contact(zone.collider, setup.transport.collider);
		Assert.True(TruckDetection.isTruckParked);
		Assert.True(zone.truck2Front.activeSelf && zone.truck2Back.activeSelf && secondZone.gameObject.activeSelf);
		Assert.False(setup.transport.activeSelf || setup.BackPart.activeSelf || zone.gameObject.activeSelf);
		Assert.True(setup.transport.rigidbody.isKinematic && setup.BackPart.rigidbody.isKinematic);
		Assert.Equal(1000, PlayerPrefs.GetInt("Cash"));
		// One frame later the camera follow target is truck2's front.
		Engine.Frame();
		Assert.Same(zone.truck2Front.transform, setup.GetComponent<SmoothFollow>().target);
		GameObject car = H.Go("car");
		car.tag = "car";
		// A car tagged "car" reaching the second zone freezes truck2 and stops its Rotation. After
		// 2.1 seconds the level finishes with cash at 4000.
		Engine.Contact(secondZone.collider, car.Add<BoxCollider>());
		Assert.True(zone.truck2Front.rigidbody.isKinematic);
		Assert.False(zone.truck2Front.GetComponent<Rotation>().enabled);
		Engine.Run(2.1f);
		Assert.True(GameSetup.isLevelFinish);
		Assert.Equal(4000, PlayerPrefs.GetInt("Cash"));
	}

	[Fact]
	public void J16_Level3HandsTheTransportOver()
	{
		Trucks(5, "level3");
		// In level3 the zone contact makes truck2Front the transport object itself and keeps it
		// active, instead of hiding it.
		Engine.Contact(zone.collider, setup.transport.collider);
		Assert.Same(zone.truck2Front, setup.transport);
		Assert.True(zone.truckfront.activeSelf && secondZone.gameObject.activeSelf);
		Assert.Same(zone.truck2Front.transform, setup.GetComponent<SmoothFollow>().targets[1]);
	}

	[Fact]
	public void J17_ParkingCarsOnTheCarrier()
	{
		CarDetection carrier = null;
		CarGamePlay play = null;
		H.Scene(3, "level1", () =>
		{
			play = H.Go("play").Add<CarGamePlay>();
			play.car = new GameObject[2];
			for (int i = 0; i < 2; i++)
			{
				GameObject car = play.car[i] = H.Go("car" + i);
				car.tag = "car";
				// Car i starts at x = i with yaw 30·i, so car1 starts at (1,0,0) with yaw 30.
				// CarReset must restore that after car1 is moved to (3,3,3).
				car.transform.position = new Vector3(i, 0, 0);
				car.transform.eulerAngles = new Vector3(0, 30 * i, 0);
				car.Add<Rigidbody>();
				car.Add<BoxCollider>();
				car.Add<CarController>().enabled = false;
				car.Add<Rotation>();
			}
			carrier = H.Go("carrier").Add<CarDetection>();
			carrier.gameObject.Add<BoxCollider>().isTrigger = true;
			carrier.gameObject.Add<MeshRenderer>();
			carrier.carPlayScript = play;
			carrier.popUp = H.Go("popUp");
			carrier.popUp.Add<Animation>();
			carrier.parkingPoints = new[] { H.Go("point0"), H.Go("point1") };
			// Car1 is expected to snap to point1's pose at (5,2,9) with yaw 90 when it touches the
			// carrier.
			carrier.parkingPoints[1].transform.position = new Vector3(5, 2, 9);
			carrier.parkingPoints[1].transform.eulerAngles = new Vector3(0, 90, 0);
		});
		Engine.Frame();
		// Parking car0 plays "popUP", adds 50 cash, freezes the car, stops its Rotation and hides
		// the carrier's renderer.
		Engine.Contact(carrier.collider, play.car[0].collider);
		Assert.Equal(new[] { "popUP" }, carrier.popUp.animation.played);
		Assert.Equal(50, PlayerPrefs.GetInt("Cash"));
		Assert.True(play.car[0].rigidbody.isKinematic && !carrier.GetComponent<MeshRenderer>().enabled);
		Assert.False(play.car[0].GetComponent<Rotation>().enabled);
		Engine.Run(2.1f);
		Assert.Equal(1, play.carReachCount);
		play.car[1].transform.position = new Vector3(3, 3, 3);
		play.CarReset();
		Assert.Equal(new Vector3(1, 0, 0), play.car[1].transform.position);
		Assert.Equal(30, play.car[1].transform.eulerAngles.y, 3);
		Engine.Contact(carrier.collider, play.car[1].collider);
		Assert.Equal(new Vector3(5, 2, 9), play.car[1].transform.position);
		Assert.Equal(90, play.car[1].transform.eulerAngles.y, 3);
		// carReachCount is still 1 after the second car parks, as the test expects.
		Engine.Run(2.1f);
		Assert.Equal(1, play.carReachCount);
	}

	static GameObject bus;
	static GameDialogs dialogs;

	/// <summary>
	/// Builds scene index under the name "level" + (index − 2), so 5 gives "level3". The scene has
	/// the vehicles, dialogs and a bus carrying detection T, and H.Fill supplies T's unset
	/// GameObject fields.
	/// </summary>
	static T Parking<T>(int index) where T : MonoBehaviour, new()
	{
		T detection = null;
		H.Scene(index, "level" + (index - 2), () =>
		{
			VehicleController vehicles = H.Vehicles();
			dialogs = H.Dialogs(vehicles.gameObject);
			bus = H.Car("bus", vehicles.gameObject).gameObject;
			H.Fill(detection = bus.Add<T>());
			foreach (string name in new[] { "Parking1", "Parking2", "Parking3" })
				H.Go(name).Add<BoxCollider>().isTrigger = true;
			// Parking1 sits at (0,-2,10); Parking2 and Parking3 are placed far lower, at y −30.
			H.Find("Parking1").transform.position = new Vector3(0, -2, 10);
			H.Find("Parking2").transform.position = H.Find("Parking3").transform.position = new Vector3(0, -30, 10);
		});
		return detection;
	}

	[Fact]
	public void J18_ParkingByRaycast()
	{
		Detection detection = Parking<Detection>(3);
		// The bus is expected to park within one frame, with no contact sent. It takes
		// parkingRef's x, z and yaw but y 0, so (4,7,20) becomes (4,0,20).
		detection.parkingRef.transform.position = new Vector3(4, 7, 20);
		detection.parkingRef.transform.eulerAngles = new Vector3(0, 90, 0);
		Engine.Frame();
		Assert.Equal(new Vector3(4, 0, 20), bus.transform.position);
		Assert.Equal(90, bus.transform.eulerAngles.y, 3);
		Assert.True(detection.parking.activeSelf && TimeController.isGamePaused && bus.rigidbody.isKinematic);
		Assert.False(bus.GetComponent<Rotation>().enabled);
		// The success dialog appears between 1.9 and 2.1 seconds after parking.
		Engine.Run(1.9f);
		Assert.False(dialogs.success.activeSelf);
		Engine.Run(0.2f);
		Assert.True(dialogs.success.activeSelf);
	}

	[Fact]
	public void J19_ParkingWithLives()
	{
		Detection2 detection = Parking<Detection2>(5);
		detection.jalnotraLife = new[] { H.Go("life1"), H.Go("life2") };
		detection.lifeCount = 2;
		Engine.Frame();
		GameObject cone = H.Go("cone"), ground = H.Go("ground"), parkref = H.Go("parkref");
		ground.tag = "ground";
		parkref.tag = "parkref";
		// After contacts with ground, parkref and the cone twice without separating, only life2 is
		// off and "collides" has played, with no failure yet.
		foreach (GameObject o in new[] { ground, parkref, cone, cone })
			Engine.Contact(bus.collider, o.Add<BoxCollider>());
		Assert.Equal(new[] { true, false }, System.Array.ConvertAll(detection.jalnotraLife, l => l.activeSelf));
		Assert.Equal("collides", bus.audio.oneShots[0].name);
		Assert.False(dialogs.failed.activeSelf);
		// Separating and touching the cone again costs the last life, shows failed and freezes the
		// bus.
		Engine.Separate(bus.collider, cone.collider);
		Engine.Contact(bus.collider, cone.collider);
		Assert.False(detection.jalnotraLife[0].activeSelf);
		Assert.True(dialogs.failed.activeSelf && bus.rigidbody.isKinematic);
	}

	[Fact]
	public void J19_ParkingHandsOverThenParksGreen()
	{
		// Indices 5, 8, 12 and 6 load level3, level6, level10 and level4. A Parking2 contact parks
		// the bus at parkingRef with y 0. The Barrier stays active only for index 6.
		foreach (int index in new[] { 5, 8, 12, 6 })
		{
			Detection2 detection = Parking<Detection2>(index);
			detection.parkingRef.transform.position = new Vector3(3, 9, 12);
			detection.Barrier.SetActive(true);
			Engine.Frame();
			Engine.Contact(bus.collider, H.Find("Parking2").collider);
			Assert.Equal(new Vector3(3, 0, 12), bus.transform.position);
			Assert.True(detection.parking.activeSelf && detection.greenparking.activeSelf);
			Assert.Equal(index == 6, detection.Barrier.activeSelf);
		}
		// After the last scene the dumper's CarController turns on between 2.9 and 3.1 seconds,
		// and a frame later the camera follows it.
		Engine.Run(2.9f);
		Assert.False(H.dumper.GetComponent<CarController>().enabled);
		Engine.Run(0.2f);
		Assert.True(H.dumper.GetComponent<CarController>().enabled);
		Engine.Frame();
		Assert.Same(H.dumper.transform, Camera.main.GetComponent<SmoothFollow>().target);
		Detection2 green = Parking<Detection2>(5);
		green.greenparkingRef.transform.position = new Vector3(-3, 9, 14);
		Engine.Frame();
		// A Parking3 contact parks the bus at greenparkingRef, (-3,9,14) becoming (-3,0,14), and
		// success shows within 3.1 seconds.
		Engine.Contact(bus.collider, H.Find("Parking3").collider);
		Assert.Equal(new Vector3(-3, 0, 14), bus.transform.position);
		Engine.Run(3.1f);
		Assert.True(dialogs.success.activeSelf);
	}

	[Fact]
	public void J20_Ramp()
	{
		rampOpenScript ramp = null;
		GameObject car = null;
		H.Scene(3, "level1", () =>
		{
			ramp = H.Fill(H.Go("rampzone").Add<rampOpenScript>());
			ramp.gameObject.Add<BoxCollider>().isTrigger = true;
			ramp.ramp.SetActive(true);
			// The clip length of 1.5 seconds sets the time checked below: not opened at 1.4 s,
			// opened at 1.6 s.
			ramp.ramp.Add<Animation>()["open_ramp"].length = 1.5f;
			car = H.Car("car", H.Cam<AudioListener>().gameObject).gameObject;
			car.tag = "car";
		});
		Engine.Frame();
		// The handle shows while the car is inside the zone and hides on separation.
		Engine.Contact(ramp.collider, car.collider);
		Assert.True(ramp.rampHandle.activeSelf);
		Engine.Separate(ramp.collider, car.collider);
		Assert.False(ramp.rampHandle.activeSelf);
		Engine.Contact(ramp.collider, car.collider);
		// OpenRamp plays "open_ramp" and disables the handle, the zone collider and the car's
		// driving until the clip ends. Then longRamp replaces ramp and driving returns.
		ramp.OpenRamp();
		Assert.Equal(new[] { "open_ramp" }, ramp.ramp.animation.played);
		Assert.False(ramp.rampHandle.activeSelf || ramp.collider.enabled || car.GetComponent<CarController>().enabled);
		Assert.True(car.rigidbody.isKinematic);
		Engine.Run(1.4f);
		Assert.False(ramp.rampOpened || ramp.longRamp.activeSelf);
		Engine.Run(0.2f);
		Assert.True(ramp.rampOpened && ramp.longRamp.activeSelf && !ramp.ramp.activeSelf);
		Assert.True(car.GetComponent<CarController>().enabled && car.GetComponent<Rotation>().enabled && !car.rigidbody.isKinematic);
	}
}
