/*
 * Drives the menu scenes with simulated clicks, key presses and frames, then checks scene loads,
 * ad calls, saved preferences and which named buttons exist. Each test opens a menu scene with
 * H.Menu, acts through H.Click or Menus.Press, and uses H.Find to test whether a named object is
 * present. Engine.Frame advances one update so that start-up logic runs before the assertions.
 * Scene 0 is the main menu, 1 vehicle selection, 2 level selection and 3 the scene named level1.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void J0_Example()
	{
		// Each script line is one click, and the three clicks walk from the main menu through
		// vehicle and level selection to level1, which is index 3.
		H.Menu(0);
		Menus.Play(new StringReader("click play\nclick select\nclick level1\n"));
		Assert.Equal("level1", Application.loadedLevelName);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void J1_MainMenu()
	{
		H.Menu(0);
		Engine.Frame();
		Assert.True(MoPubAds.bannerShown);
		Assert.Equal(MoPubAdPosition.TopLeft, MoPubAds.bannerPosition);
		H.Click("moreapps");
		H.Click("feedback");
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Sample%20Developer&hl=en", Engine.log);
		Assert.Contains(Engine.log, l => l.StartsWith("OpenURL mailto:"));
		H.Click("exit");
		// While the exit dialog is open, every main-menu button is gone, and "no" brings them all
		// back.
		Assert.True(H.Find("dialogexit") && !H.Find("feedback") && !H.Find("exit") && !H.Find("play") && !H.Find("moreapps"));
		H.Click("no");
		Assert.True(!H.Find("dialogexit") && H.Find("feedback") && H.Find("exit") && H.Find("play") && H.Find("moreapps"));
		H.Click("exit");
		H.Click("yes");
		Assert.True(Engine.quit);
		// "no" closes the dialog again so that "play" can be clicked, and that click should load
		// scene 1 and set mainmenu.isBack.
		H.Click("no");
		H.Click("play");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(mainmenu.isBack);
	}

	[Fact]
	public void J1_EscapeShowsTheExitDialogOnceUntilNo()
	{
		H.Menu(0);
		// The first Escape opens the dialog and shows the exit interstitial once. Reloading the ad
		// and pressing Escape again while the dialog is open adds no second show. Only after "no"
		// closes it does Escape show the ad again, for a count of 2.
		Menus.Press(KeyCode.Escape);
		Assert.True(H.Find("dialogexit") && !H.Find("play"));
		Assert.Equal(new[] { MoPubAds._interstitialOnExit }, MoPubAds.shown);
		MoPubAds.loadAd(MoPubAds._interstitialOnExit);
		Menus.Press(KeyCode.Escape);
		Assert.Single(MoPubAds.shown);
		H.Click("no");
		Menus.Press(KeyCode.Escape);
		Assert.Equal(2, MoPubAds.shown.Count);
		Assert.True(H.Find("dialogexit"));
	}

	[Fact]
	public void J2_VehicleSelection()
	{
		H.Menu(1);
		PlayerPrefs.SetInt("Cash", 6000);
		Engine.Load(1);
		Engine.Frame();
		excavatorselectionscript shop = Camera.main.GetComponent<excavatorselectionscript>();
		Assert.Equal("$ 6000", shop.cash.text);
		Assert.Equal("$ 0", shop.price.text);
		// The first truck costs "$ 0" and sits at the right end, so neither "right" nor "buy"
		// exists for it.
		Assert.True(!H.Find("right") && !H.Find("buy"));
		string[] prices = { "$ 5000", "$ 8000", "$ 10000" };
		// Each "left" moves one truck on: trucks 2, 3 and 4 cost 5000, 8000 and 10000. Each step
		// stores choice = truck − 1 and truckColor = truck. After truck 4, "left" disappears.
		for (int truck = 2; truck <= 4; truck++)
		{
			H.Click("left");
			Assert.Equal(prices[truck - 2], shop.price.text);
			Assert.Equal("truck" + truck, shop.carMaterial.mainTexture.name);
			Assert.True(H.Find("buy") && H.Find("right"));
			Assert.Equal(truck - 1, PlayerPrefs.GetInt("choice"));
			Assert.Equal(truck, excavatorselectionscript.truckColor);
		}
		Assert.False(H.Find("left"));
		// Two "right" clicks go back to truck 2 at $5000. Buying it marks redtruckstatus and
		// leaves 6000 − 5000 = 1000 cash, and "buy" then disappears because the truck is owned.
		H.Click("right");
		H.Click("right");
		H.Click("buy");
		Assert.Equal(1, PlayerPrefs.GetInt("redtruckstatus"));
		Assert.Equal(1000, PlayerPrefs.GetInt("Cash"));
		Assert.False(H.Find("buy"));
		H.Click("select");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void J2_TooLittleCashAndATruckNotOwned()
	{
		H.Menu(1);
		// 7999 is one short of the $8000 price of truck 3, which two "left" clicks reach. The
		// purchase is refused and cash stays unchanged.
		PlayerPrefs.SetInt("Cash", 7999);
		H.Click("left");
		H.Click("left");
		H.Click("buy");
		Assert.Equal(0, PlayerPrefs.GetInt("backtruckstatus"));
		Assert.Equal(7999, PlayerPrefs.GetInt("Cash"));
		SpriteRenderer select = H.Find("select").GetComponent<SpriteRenderer>();
		// The cash dialog hides "back" and disables the select button's renderer until "okbutton"
		// closes it.
		Assert.True(H.Find("cashdialog") && !H.Find("back") && !select.enabled);
		H.Click("okbutton");
		Assert.True(!H.Find("cashdialog") && H.Find("back") && select.enabled);
		// Selecting a truck that is not owned stays on scene 1, while "back" returns to scene 0.
		H.Click("select");
		Assert.Equal(1, Application.loadedLevel);
		H.Click("back");
		Assert.Equal(0, Application.loadedLevel);
		H.Menu(1);
		// Escape on vehicle selection acts like "back".
		Menus.Press(KeyCode.Escape);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void J3_LevelSelection()
	{
		H.Menu(2);
		Engine.Frame();
		// After the first frame of level selection, LevelOpen is 1 and the selection interstitial
		// has been shown. The open level has its collider on and sprite off, and locked level2 has
		// the reverse.
		Assert.Equal(1, PlayerPrefs.GetInt("LevelOpen"));
		Assert.Equal(new[] { MoPubAds._interstitialOnSelectionId }, MoPubAds.shown);
		GameObject level1 = H.Find("level1"), level2 = H.Find("level2");
		Assert.True(level1.GetComponent<BoxCollider>().enabled && !level1.GetComponent<SpriteRenderer>().enabled);
		Assert.True(!level2.GetComponent<BoxCollider>().enabled && level2.GetComponent<SpriteRenderer>().enabled);
		H.Click("level2");
		Assert.Equal(2, Application.loadedLevel);
		GameObject loading = Camera.main.GetComponent<LevelSelection>().loading;
		// Clicking the open level turns on the loading object and loads level1.
		Menus.Click(level1);
		Assert.True(loading.activeSelf);
		Assert.Equal("level1", Application.loadedLevelName);
		H.Menu(2);
		H.Click("back");
		Assert.Equal(1, Application.loadedLevel);
		H.Menu(2);
		Menus.Press(KeyCode.Escape);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void J3_LevelOpenIsClampedToFive()
	{
		H.Menu(1);
		// A stored LevelOpen of 9 is cut down to 5 when level selection starts, and level 5 then
		// becomes clickable.
		PlayerPrefs.SetInt("LevelOpen", 9);
		Engine.Load(2);
		Engine.Frame();
		Assert.Equal(5, PlayerPrefs.GetInt("LevelOpen"));
		Assert.True(H.Find("level5").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void J4_MainButtonsPlay()
	{
		MainButtons buttons = null;
		H.Scene(0, "mainmenu", () => buttons = H.Go("buttons").Add<MainButtons>());
		Menus.Register();
		// Btn_Play only takes effect after the following frame, which loads scene 1.
		buttons.Btn_Play();
		Engine.Frame();
		Assert.Equal(1, Application.loadedLevel);
	}
}
