using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void J6_MissionTyping()
	{
		GameSetup setup = null;
		H.Scene(3, "level1", () => setup = H.Setup(H.Cam<AudioListener>().gameObject));
		Missions missions = setup.GetComponent<Missions>();
		Engine.Frame();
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
			TimeController.isGamePaused = TimeController.isTimeOver = true;
			dialogs = H.Dialogs(H.Cam<TimeController>().gameObject);
			dialogs.GetComponent<TimeController>().levelTime = 1;
		});
		Engine.Run(0.5f);
		Assert.False(TimeController.isGamePaused || TimeController.isTimeOver);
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
