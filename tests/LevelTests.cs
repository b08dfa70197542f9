/*
 * Checks GameSetup's level flow, the GameDialogs dialogs, mission typing and the level timer
 * through scenes built with H. Level builds a scene with GameSetup on the camera, overrides
 * maxTime, registers the menus and runs one frame. Each test then calls button handlers, presses
 * keys or sets the static finish and pause flags, and advances time. Finally it reads dialogs,
 * Time.timeScale, played clips, loaded level and PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
	static GameSetup setup;

	static void Level(int index, string name, float maxTime = 60)
	{
		H.Scene(index, name, () => setup = H.Setup(H.Cam<AudioListener>().gameObject));
		// Set after loading so the caller's value replaces the 60 that H.Setup assigns.
		setup.maxTime = maxTime;
		Menus.Register();
		Engine.Frame();
	}

	[Fact]
	public void J5_LevelFlow()
	{
		// truckColor 2 is expected to pick truckTextures[1].
		excavatorselectionscript.truckColor = 2;
		Level(3, "level1");
		PlayerPrefs.SetInt("Cash", 1500);
		Engine.Frame();
		Assert.True(setup.missionStatementDialogue.activeSelf && !setup.Canves.activeSelf && !setup.pauseButton.activeSelf);
		Assert.Same(setup.truckTextures[1], setup.truckMaterial.mainTexture);
		// Time reads remaining/max padded to three digits; 2.1 s of play turns "060/060" into
		// "058/060".
		Assert.Equal("060/060", setup.timeText.text);
		Assert.Equal("$ 1500", setup.cashText.text);
		Assert.Equal("Earned money $ 1500", setup.successcashText.text);
		Assert.Equal("LEVEL 1", setup.levelText.text);
		// Escape while the mission dialog is still open does not open the pause dialog.
		Engine.Run(15);
		Menus.Press(KeyCode.Escape);
		Assert.False(setup.pauseDialogue.activeSelf);
		setup.btn_Play();
		AudioSource audio = setup.audio;
		Assert.True(!setup.missionStatementDialogue.activeSelf && setup.Canves.activeSelf && setup.levelDialogue.activeSelf);
		Assert.False(setup.GetComponent<Missions>().isMissionTyping);
		Assert.True(audio.clip == setup.Gp && audio.loop && audio.isPlaying);
		Engine.Run(2.1f);
		Assert.False(setup.levelDialogue.activeSelf);
		Assert.Equal("058/060", setup.timeText.text);
		Assert.True(setup.pauseButton.activeSelf && setup.timeBar.activeSelf);
		GameSetup.isLevelFinish = true;
		Engine.Frame();
		Assert.True(setup.successDialogue.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("complete", audio.oneShots[audio.oneShots.Count - 1].name);
		Assert.Equal(new[] { MoPubAds._interstitialOnGpEndId }, MoPubAds.shown);
		// Finishing level1 raises LevelOpen to 2. Next and restart are expected to load scene 4
		// and main scene 0.
		Assert.Equal(2, PlayerPrefs.GetInt("LevelOpen"));
		setup.btn_next();
		Engine.Frame();
		Assert.Equal(4, Application.loadedLevel);
		Level(4, "level2");
		setup.btn_restart();
		Engine.Frame();
		Assert.Equal(4, Application.loadedLevel);
		Level(4, "level2");
		setup.btn_main();
		Engine.Frame();
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void J5_TimeUpCrashAndGameOverShowTheirOwnDialog()
	{
		// Each pass triggers one ending with maxTime 1: end 0 lets time run out over 1.1 s, end 1
		// crashes and end 2 sets gameOver. Only the matching dialog may show.
		for (int end = 0; end < 3; end++)
		{
			Level(3, "level1", 1);
			setup.btn_Play();
			setup.isCrashed = end == 1;
			setup.gameOver = end == 2;
			Engine.Run(end == 0 ? 1.1f : 0.1f);
			GameObject[] dialogs = { setup.timeUpDialogue, setup.crashDialogue, setup.gameOverDialogue };
			for (int i = 0; i < 3; i++)
				Assert.Equal(i == end, dialogs[i].activeSelf);
			Assert.Equal(0, Time.timeScale);
			Assert.Equal("fail", setup.audio.oneShots[setup.audio.oneShots.Count - 1].name);
			Assert.Equal(new[] { MoPubAds._interstitialOnGpEndId }, MoPubAds.shown);
		}
		// Without btn_Play the timer does not run, so no time-up dialog shows after 2 seconds.
		Level(3, "level1", 1);
		Engine.Run(2);
		Assert.False(setup.timeUpDialogue.activeSelf);
	}

	[Fact]
	public void J5_LevelOpenIsRaisedOnlyWhenLower()
	{
		Level(4, "level2");
		// A stored LevelOpen of 4 is already above what finishing level2 would give, so it must
		// stay 4.
		PlayerPrefs.SetInt("LevelOpen", 4);
		setup.btn_Play();
		GameSetup.isLevelFinish = true;
		Engine.Frame();
		Assert.Equal(4, PlayerPrefs.GetInt("LevelOpen"));
	}

	[Fact]
	public void J5_PauseAndResumeByLevel()
	{
		foreach (string level in new[] { "level3", "level4", "level5", "level1" })
		{
			// Scene index is 3 for level1, otherwise 2 plus the level digit: level3 → 5, level4 →
			// 6, level5 → 7.
			Level(level == "level1" ? 3 : 2 + level[5] - '0', level);
			// Steering is expected only in level3 and level4. In level5 a parked truck keeps the
			// transport from driving.
			TruckDetection.isTruckParked = level == "level5";
			setup.btn_Play();
			Engine.Frame();
			Rotation steering = setup.transport.GetComponent<Rotation>();
			bool driving = level == "level3" || level == "level4";
			Assert.Equal(driving, steering.enabled);
			Menus.Press(KeyCode.Escape);
			Assert.True(setup.pauseDialogue.activeSelf && MoPubAds.bannerShown);
			Assert.Equal(0, Time.timeScale);
			Assert.False(steering.enabled || setup.Canves.activeSelf || setup.race.activeSelf);
			setup.btn_Resume();
			Assert.False(setup.pauseDialogue.activeSelf || MoPubAds.bannerShown);
			Assert.Equal(1, Time.timeScale);
			Assert.Equal(driving, steering.enabled && setup.race.activeSelf && setup.gear.activeSelf && setup.brake.activeSelf);
			Assert.Equal(!driving, setup.Canves.activeSelf);
		}
	}

	[Fact]
	public void J7_LevelDialogs()
	{
		GameDialogs dialogs = null;
		H.Scene(5, "level3", () => dialogs = H.Dialogs(H.Cam<AudioListener>().gameObject));
		PlayerPrefs.SetInt("Cash", 2000);
		Menus.Register();
		Engine.Frame();
		AudioSource audio = dialogs.audio;
		// The first success adds 1000 to the stored 2000 and sets LevelOpen to 4. Repeating it
		// with higher stored values leaves cash and LevelOpen unchanged.
		dialogs.Dia_Success();
		Assert.True(dialogs.success.activeSelf && dialogs.allBG.activeSelf && TimeController.isGamePaused);
		Assert.False(dialogs.gearpad.activeSelf || dialogs.breakpad.activeSelf || dialogs.racepad.activeSelf || dialogs.btn_Paused.activeSelf);
		Assert.Equal("complete", audio.oneShots[0].name);
		Assert.Equal(new[] { MoPubAds._interstitialOnGpEndId }, MoPubAds.shown);
		Assert.Equal(4, PlayerPrefs.GetInt("LevelOpen"));
		Assert.Equal(3000, PlayerPrefs.GetInt("Cash"));
		PlayerPrefs.SetInt("Cash", 5000);
		PlayerPrefs.SetInt("LevelOpen", 5);
		dialogs.Dia_Success();
		Assert.Equal(5000, PlayerPrefs.GetInt("Cash"));
		Assert.Equal(5, PlayerPrefs.GetInt("LevelOpen"));
		dialogs.Dia_Failed();
		dialogs.Dia_GameOver();
		dialogs.Dia_TimesUp();
		Assert.True(dialogs.failed.activeSelf && dialogs.gameover.activeSelf && dialogs.timesup.activeSelf);
		Assert.Equal(new[] { "complete", "complete", "fail", "fail" }, audio.oneShots.ConvertAll(c => c.name));
		dialogs.Dia_Paused(true);
		Assert.True(dialogs.paused.activeSelf && !dialogs.gearpad.activeSelf && MoPubAds.bannerShown);
		// Set to 0 by hand so Btn_Resume's reset to 1 can be seen.
		Time.timeScale = 0;
		dialogs.Btn_Resume();
		Assert.False(dialogs.paused.activeSelf || MoPubAds.bannerShown || TimeController.isGamePaused);
		Assert.True(dialogs.gearpad.activeSelf);
		Assert.Equal(1, Time.timeScale);
		// From scene 5, Next loads 6, Restart reloads the current 6 and Main loads 0.
		dialogs.Btn_Next();
		Engine.Frame();
		Assert.Equal(6, Application.loadedLevel);
		dialogs.Btn_Restart();
		Engine.Frame();
		Assert.Equal(6, Application.loadedLevel);
		dialogs.Btn_Main();
		Engine.Frame();
		Assert.Equal(0, Application.loadedLevel);
	}
	[Fact]
	public void J6_MissionTyping()
	{
		GameSetup setup = null;
		H.Scene(3, "level1", () => setup = H.Setup(H.Cam<AudioListener>().gameObject));
		Missions missions = setup.GetComponent<Missions>();
		Engine.Frame();
		// Typing shows "L" after one frame and a strict prefix after 0.2 s. btn_Play stops it,
		// leaving the text as it was.
		Assert.Equal("L", missions.missionText.text);
		Engine.Run(0.2f);
		string typed = missions.missionText.text;
		Assert.True(typed.Length > 1 && typed.Length < missions.missionStatement.Length && missions.missionStatement.StartsWith(typed));
		setup.btn_Play();
		Engine.Run(2);
		Assert.False(missions.isMissionTyping);
		Assert.Equal(typed, missions.missionText.text);
	}

	[Fact]
	public void J8_LevelTimer()
	{
		GameDialogs dialogs = null;
		H.Scene(5, "level3", () =>
		{
			// Both flags are set before the load, and the timer is expected to clear them within
			// half a second.
			TimeController.isGamePaused = TimeController.isTimeOver = true;
			dialogs = H.Dialogs(H.Cam<TimeController>().gameObject);
			dialogs.GetComponent<TimeController>().levelTime = 1;
		});
		Engine.Run(0.5f);
		Assert.False(TimeController.isGamePaused || TimeController.isTimeOver);
		// While paused, a full second does not use up the 1-second level time. After unpausing,
		// 0.6 s more does, so timesup shows and gearpad hides.
		TimeController.isGamePaused = true;
		Engine.Run(1);
		Assert.False(TimeController.isTimeOver);
		TimeController.isGamePaused = false;
		Engine.Run(0.6f);
		Assert.True(TimeController.isTimeOver);
		Assert.True(dialogs.timesup.activeSelf);
		Assert.False(dialogs.gearpad.activeSelf);
	}
}
