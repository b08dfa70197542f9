/*
 * Shows the end-of-level, pause and failure panels on the camera and handles their buttons. Each
 * result dialog sets the static pause flag, shows its panel over the shared background, hides the
 * driving pads and shows an interstitial ad. Dia_Success also saves progress to PlayerPrefs, and
 * Btn_Resume undoes Dia_Paused.
 */
using UnityEngine;

public class GameDialogs : MonoBehaviour {

	public GameObject success;
	public GameObject failed;
	public GameObject timesup;
	public GameObject gameover;
	public GameObject paused;
	public GameObject allBG;
	public GameObject gearpad, breakpad, racepad;
	
	public TextMesh timesuccess, timefail;
	public GameObject btn_Paused;

	private AudioClip levelcomplete;
	private AudioClip levelfail;
	
	void Awake () {
			MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
			MoPubAds.hideBanner();
	}

	// Use this for initialization
	void Start () {
		Time.timeScale = 1f;
		// Looked up by its path in the scene hierarchy; ShowAdd hides it.
		btn_Paused = GameObject.Find("excavatorcontrollers/pause");	

		levelcomplete = Resources.Load<AudioClip>("complete");  
		levelfail = Resources.Load<AudioClip>("fail");  
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShowAdd(){
		btn_Paused.SetActive(false);
			MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
	}
	
	
	public void Dia_Success(){
		TimeController.isGamePaused = true;

		audio.PlayOneShot(levelcomplete);
		success.SetActive(true);
		allBG.SetActive(true);
		DisableVehControls(false);
		ShowAdd();

		// Unlocked progress only rises: it is set to the scene index minus 1 when that is higher.
		if(PlayerPrefs.GetInt("LevelOpen") < Application.loadedLevel-1)
			PlayerPrefs.SetInt("LevelOpen",Application.loadedLevel-1);


		// Cash is raised to a floor, not added to. In scene 5 the floor is 3000, so 1200 becomes
		// 3000 while 5000 stays.
		int prevCash = PlayerPrefs.GetInt("Cash");
		int addCash =( Application.loadedLevel-2)*1000;
		if(prevCash < addCash)
				PlayerPrefs.SetInt("Cash",(Application.loadedLevel-2)*1000);

	}
	
	public void Dia_Failed(){
		TimeController.isGamePaused = true;
		audio.PlayOneShot(levelfail);
		failed.SetActive(true);
		allBG.SetActive(true);
		DisableVehControls(false);
		ShowAdd();
	}
	public void Dia_Paused(bool show){

		paused.SetActive(show);
		allBG.SetActive(show);
		// Pads are hidden while the pause panel shows and restored when it closes.
		DisableVehControls(!show);
		if(show){
			MoPubAds.showBanner();
		}else{
				MoPubAds.hideBanner();
		}
		
	}
	public void Dia_GameOver(){
		TimeController.isGamePaused = true;
		gameover.SetActive(true);
		allBG.SetActive(true);
		DisableVehControls(false);
		ShowAdd();
	}
	public void Dia_TimesUp(){
		audio.PlayOneShot(levelfail);
		TimeController.isGamePaused = true;
		timesup.SetActive(true);
		allBG.SetActive(true);
		DisableVehControls(false);
		ShowAdd();
	}
	
	public void DisableVehControls(bool active){
		gearpad.SetActive(active);
		breakpad.SetActive(active);
		racepad.SetActive(active);
		
	}
	
	public void Btn_Main(){
		Debug.Log("Main Clicked");
		Application.LoadLevel(0);
	}
	
	public void Btn_Restart(){
		ShowAdd();
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void Btn_Next(){
		Application.LoadLevel(Application.loadedLevel+1);
	}
	
	public void Btn_Resume(){
		Dia_Paused(false);
		TimeController.isGamePaused = false;
		Time.timeScale = 1f;
	}
	
}
