using UnityEngine;

public class TimeController : MonoBehaviour {

	public static bool isGamePaused;
	public static bool isTimeOver;
	public float levelTime = 120;
	public float timeLeft;

	void Start () {
		// Both flags are static, so a restarted level clears them again.
		isGamePaused = false;
		isTimeOver = false;
		timeLeft = levelTime;
	}

	// Update is called once per frame
	void Update () {
		if(isGamePaused || isTimeOver)
			return;
		timeLeft -= Time.deltaTime;
		if(timeLeft <= 0) {
			timeLeft = 0;
			isTimeOver = true;
			GetComponent<GameDialogs>().Dia_TimesUp();
		}
	}
}
