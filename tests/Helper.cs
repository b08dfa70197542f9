/*
 * Builds the scenes the script tests load. Scene and Menu clear the engine and the static flags
 * that scripts share, then load a scene index. The other methods create named GameObjects and wire
 * the fields a script reads. Car, Dialogs, Setup and Vehicles combine Go, Add and Fill into full
 * rigs. The assembly attribute runs tests one at a time, since every test shares these statics.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the few objects a script needs, as a scene holds them, on a fresh engine.
static class H
{
	/// <summary>
	/// Fresh must come first so the previous scene and flags are cleared before build is registered
	/// for index and loaded.
	/// </summary>
	public static void Scene(int index, string name, Action build)
	{
		Fresh();
		Engine.AddScene(index, name, build);
		Engine.Load(index);
	}

	/// <summary>
	/// Uses the scenes Menus.Register provides instead of a build lambda.
	/// </summary>
	public static void Menu(int index)
	{
		Fresh();
		Menus.Register();
		Engine.Load(index);
	}

	/// <summary>
	/// Without this, a finished, paused or parked flag from an earlier test would carry into the
	/// next scene.
	/// </summary>
	static void Fresh()
	{
		Engine.Reset();
		MoPubAds.loaded.Clear();
		MoPubAds.shown.Clear();
		MoPubAds.bannerShown = false;
		GameSetup.isLevelFinish = TruckDetection.isTruckParked = TruckDetection.isCarParked = mainmenu.isBack = false;
		TimeController.isGamePaused = TimeController.isTimeOver = false;
		Forever.newf = null;
	}

	/// <summary>
	/// A null parent makes a root object. Unity's GameObject.Find skips inactive objects, so Find
	/// only sees objects built active.
	/// </summary>
	public static GameObject Go(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = Menus.Button(name, 0, 0, parent, false);
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(this GameObject go) where T : Component, new()
	{
		return go.AddComponent<T>();
	}

	public static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	public static void Click(string name)
	{
		Menus.Click(GameObject.Find(name));
	}

	// Fills unset GameObject fields with inactive objects named after them, and TextMesh fields.
	public static T Fill<T>(T script) where T : Component
	{
		// GetFields with no flags visits only public instance fields. Fields already set are kept,
		// so callers assign their own objects before Fill. TextMesh fields get an active holder
		// object, unlike GameObject fields.
		foreach (FieldInfo f in typeof(T).GetFields())
			if (f.GetValue(script) == null && f.FieldType == typeof(GameObject))
				f.SetValue(script, Go(f.Name, null, false));
			else if (f.GetValue(script) == null && f.FieldType == typeof(TextMesh))
				f.SetValue(script, Go(f.Name).Add<TextMesh>());
		return script;
	}

	// A vehicle with six wheels, its pads in front of the camera, CarController and Rotation.
	public static CarController Car(string name, GameObject cam)
	{
		GameObject car = Go(name);
		car.Add<Rigidbody>().mass = 1000;
		car.Add<AudioSource>();
		car.Add<BoxCollider>();
		CarController cc = car.Add<CarController>();
		// Six wheels, each with a WheelCollider; wheels 0 and 1 double as the front disks, and
		// tyre is left empty.
		cc.wheels = new Transform[6];
		for (int i = 0; i < 6; i++)
			(cc.wheels[i] = Go("wheel" + i, car).transform).gameObject.Add<WheelCollider>();
		cc.frdisks = new[] { cc.wheels[0], cc.wheels[1] };
		cc.tyre = new Transform[0];
		cc.enginePower = 100;
		cc.maxSpeed = 50;
		cc.hcamera = cam.camera;
		// The pads are separate buttons, named after the car, placed at fixed offsets.
		cc.GasPad = Menus.Button(name + "gas", 0, -3);
		cc.BreakPad = Menus.Button(name + "brake", 0, -3.5f);
		cc.GearPad = Menus.Button(name + "gear", 0, 1);
		cc.joystick = Menus.Button(name + "joystick", -6, -3);
		car.Add<Rotation>();
		return cc;
	}

	public static T Cam<T>() where T : Component, new()
	{
		T script = Menus.MainCamera<T>();
		script.gameObject.name = "MainCamera";
		return script;
	}

	public static GameDialogs Dialogs(GameObject cam)
	{
		Go("pause", Go("excavatorcontrollers"));
		GameDialogs dialogs = cam.Add<GameDialogs>();
		// Fill creates gearpad, breakpad and racepad inactive, so they are turned on here to match
		// a running level.
		Fill(dialogs).gearpad.SetActive(true);
		dialogs.breakpad.SetActive(true);
		dialogs.racepad.SetActive(true);
		return dialogs;
	}

	// GameSetup and Missions on the camera; the transport and its back part not driving yet.
	public static GameSetup Setup(GameObject cam)
	{
		GameSetup setup = cam.Add<GameSetup>();
		Missions missions = cam.Add<Missions>();
		missions.missionText = Go("mission").Add<TextMesh>();
		missions.missionStatement = "Load the truck";
		setup.maxTime = 60;
		setup.transport = Car("transport", cam).gameObject;
		setup.BackPart = Car("backpart", cam).gameObject;
		foreach (GameObject vehicle in new[] { setup.transport, setup.BackPart })
			vehicle.GetComponent<CarController>().enabled = vehicle.GetComponent<Rotation>().enabled = false;
		// Four textures; J5 with truckColor 2 expects truckTextures[1] on the material.
		setup.truckTextures = new Texture[] { new Texture(), new Texture(), new Texture(), new Texture() };
		setup.truckMaterial = new Material();
		setup.Gp = new AudioClip();
		return Fill(setup);
	}

	public static GameObject dumper;

	// VehicleController with the excavator and the dumper, SmoothFollow on the excavator.
	public static VehicleController Vehicles()
	{
		VehicleController vehicles = Cam<VehicleController>();
		GameObject cam = vehicles.gameObject;
		cam.Add<AudioListener>();
		vehicles.excavator1 = Car("excavator", cam).gameObject;
		// Kept in the static dumper so tests can check its controller and the camera follow
		// target.
		dumper = vehicles.dumper = Car("dumper", cam).gameObject;
		dumper.GetComponent<CarController>().enabled = dumper.GetComponent<Rotation>().enabled = false;
		vehicles.exc = new[] { Go("exc0"), Go("exc1"), Go("exc2") };
		SmoothFollow follow = cam.Add<SmoothFollow>();
		follow.carPlayScript = cam.Add<CarGamePlay>();
		follow.carPlayScript.car = new GameObject[0];
		follow.targets = new[] { vehicles.excavator1.transform, vehicles.excavator1.transform };
		follow.target2 = new[] { dumper.transform };
		return vehicles;
	}
}
