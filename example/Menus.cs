using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Does the engine's part for the menus: registers the build's scenes, builds the objects of scenes
/// 0, 1 and 2 as the scenes hold them, and plays typed lines as clicks, keys and waits. The level
/// scenes are not built: loading one prints its name and holds nothing.
/// </summary>
public static class Menus
{
	public static void Register()
	{
		Scene(0, "mainmenu", MainMenu);
		Scene(1, "vehicleselection", VehicleSelection);
		Scene(2, "levelselection", LevelSelection);
		for (int level = 1; level <= 5; level++)
			Scene(level + 2, "level" + level, null);
	}

	static void Scene(int index, string name, Action build)
	{
		Engine.AddScene(index, name, () =>
		{
			Console.WriteLine("scene " + index + " loads: " + name);
			if (build != null)
				build();
		});
	}

	/// <summary>Loads scene 0 and plays each line of <paramref name="input"/> until it ends or the game quits.</summary>
	public static void Play(TextReader input)
	{
		Register();
		Engine.Load(0);
		Engine.Frame();
		string line;
		float seconds;
		while (!Engine.quit && (line = input.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ');
			if (words[0] == "click" && words.Length == 2)
			{
				if (!Click(GameObject.Find(words[1])))
					Console.WriteLine("nothing active is named " + words[1]);
			}
			else if (line.Trim() == "key escape")
				Press(KeyCode.Escape);
			else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				Engine.Run(seconds);
			else
				Console.WriteLine("type: click NAME, key escape or wait SECONDS");
		}
		if (Engine.quit)
			Console.WriteLine("the game quits");
	}

	/// <summary>Aims the mouse at the object through the main camera, presses and releases the button.</summary>
	public static bool Click(GameObject target)
	{
		if (target == null)
			return false;
		Engine.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
		Engine.mouseHeld = true;
		Engine.Frame();
		Engine.mouseHeld = false;
		Engine.Frame();
		return true;
	}

	public static void Press(KeyCode key)
	{
		Engine.keysHeld.Add(key);
		Engine.Frame();
		Engine.keysHeld.Remove(key);
		Engine.Frame();
	}

	/// <summary>The scene's camera, tagged MainCamera, with an AudioSource and the scene's script.</summary>
	public static T MainCamera<T>() where T : Component, new()
	{
		GameObject cam = new GameObject("MainCamera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		return cam.AddComponent<T>();
	}

	/// <summary>An object ten units in front of the camera, clickable where it has a BoxCollider.</summary>
	public static GameObject Button(string name, float x, float y, GameObject parent = null, bool collider = true)
	{
		GameObject button = new GameObject(name);
		button.transform.position = new Vector3(x, y, 10);
		if (parent != null)
			button.transform.parent = parent.transform;
		if (collider)
			button.AddComponent<BoxCollider>();
		button.AddComponent<SpriteRenderer>();
		return button;
	}

	static TextMesh Text(string name)
	{
		return Button(name, 0, 5, null, false).AddComponent<TextMesh>();
	}

	static void MainMenu()
	{
		mainmenu menu = MainCamera<mainmenu>();
		menu.play = Button("play", 0, 2);
		menu.moreapps = Button("moreapps", 3, 2);
		menu.fb = Button("feedback", -3, 2);
		menu.exit = Button("exit", 0, -2);
		menu.dialogexit = Button("dialogexit", 0, 0, null, false);
		menu.yes = Button("yes", -2, 0, menu.dialogexit);
		menu.no = Button("no", 2, 0, menu.dialogexit);
		menu.dialogexit.SetActive(false);
	}

	static void VehicleSelection()
	{
		excavatorselectionscript selection = MainCamera<excavatorselectionscript>();
		selection.price = Text("price");
		selection.cash = Text("cash");
		selection.carMaterial = new Material();
		selection.texture1 = new Texture2D { name = "truck1" };
		selection.texture2 = new Texture2D { name = "truck2" };
		selection.texture3 = new Texture2D { name = "truck3" };
		selection.texture4 = new Texture2D { name = "truck4" };
		selection.truck = new GameObject("truck").transform;
		selection.leftSelectButton = Button("left", 5, 0);
		selection.rightSelectButton = Button("right", -5, 0);
		selection.buy = Button("buy", 4, -4);
		selection.cashdialog = Button("cashdialog", 0, 0, null, false);
		selection.Okbutton = Button("okbutton", 0, -1, selection.cashdialog);
		selection.cashdialog.SetActive(false);
		selection.buttons = new[] { Button("back", -7, 4), selection.buy, Button("select", 0, -4) };
	}

	static void LevelSelection()
	{
		LevelSelection selection = MainCamera<LevelSelection>();
		selection.levels = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			selection.levels[i] = Button("level" + (i + 1), i * 3 - 6, 1);
			selection.levels[i].GetComponent<BoxCollider>().enabled = false;
		}
		selection.backBtn = Button("back", -7, 4);
		selection.loading = Button("loading", 0, 0, null, false);
		selection.loading.SetActive(false);
	}
}
