/*
 * Runs one level's flow: Start shows the mission statement with pauseActive set so controls stay
 * hidden, btn_Play restarts the countdown and shows the driving controls, and each Update counts
 * time down, refreshes the cash and level texts and checks for crash, game over, time up or level
 * finish. Any of those outcomes freezes Time.timeScale, sets pauseActive and opens the matching
 * dialog once. Pause, resume and play pick which controls to show from the scene name and
 * TruckDetection.isTruckParked, and the button handlers reload, advance or leave the scene.
 */
using UnityEngine;
using System.Collections;

public class GameSetup : MonoBehaviour {

	public GameObject timeBar,successDialogue,timeUpDialogue,missionStatementDialogue,pauseButton, pauseDialogue,levelDialogue,crashDialogue,gameOverDialogue;
	public GameObject lightButton;
	public GameObject brake,gear,race,Canves,carRestartBtn,cameraSwitchBtn,miniMap,truckIcon,parkingIcon;
	public TextMesh timeText,cashText,gameOvercashText,timeUpcashText,successcashText,levelText;
	public float maxTime, timePassed;
	private bool timeUp ;
	public GameObject[] cars;
	public GameObject transport;
	public GameObject BackPart;
	public bool isCrashed;
	public bool gameOver;
	/// <summary>
	/// Static, so it outlives scene loads; Start clears it and Update ends the level when it is
	/// true while playing.
	/// </summary>
	public static bool isLevelFinish;
	/// <summary>
	/// Static and shared: true means not playing, which hides the controls and blocks the end
	/// checks in Update.
	/// </summary>
	public static bool pauseActive;
	private AudioSource audioSource;
	public AudioClip levelComplete,levelFail,buttonSound,Gp;
	public CarGamePlay carPlayScript;
	public Texture[] truckTextures;
	public Material truckMaterial;
	void Awake()
	{
		MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);//GamePlay EXit IntersTInial
		
		MoPubAds.hideBanner();
	}
	void Start () 
	{
		// Level-end dialogs and pause leave timeScale at 0, so a restarted or next level must set
		// it back.
		Time.timeScale = 1;
		
		isLevelFinish= false;
		timePassed = maxTime ;
		// Starts as not playing so the mission statement shows without controls or end checks
		// until btn_Play.
		pauseActive = true;
		timeUp = false; 
		isCrashed = false ;
		gameOver = false;
		
		missionStatementDialogue.SetActive(true) ;
		Canves.SetActive(false);
		pauseButton.SetActive(false);
		timeBar.SetActive(false);
		
		if ( GetComponent<AudioSource>()) 
		{
			audioSource = GetComponent<AudioSource>();
		}
		
		levelComplete = Resources.Load<AudioClip>("complete");
		levelFail = Resources.Load<AudioClip>("fail");
		buttonSound = Resources.Load<AudioClip>("button");

		for (int i = 0; i < truckTextures.Length; i++) {
			// truckColor holds the selection scene's choice from 1 upward, so choice 2 picks
			// truckTextures[1]; with no match the material keeps its texture.
			if(excavatorselectionscript.truckColor-1 == i)
			{
			truckMaterial.mainTexture = truckTextures[i];
			}
		
		}
	}
	
	void Update () 
	{
		timePassed-=Time.deltaTime;
		// e.g. 45.6 s left of 120 shows "046/120".
		timeText.text = Mathf.Round(timePassed).ToString("000") + "/" + maxTime.ToString("000");	
		cashText.text = "$ "+PlayerPrefs.GetInt("Cash");
		gameOvercashText.text = "Earned money $ "+ PlayerPrefs.GetInt("Cash");
		timeUpcashText.text = "Earned money $ " + PlayerPrefs.GetInt("Cash");
		successcashText.text = "Earned money $ " + PlayerPrefs.GetInt("Cash");
		// Level number is the scene index minus two, so scene 3 shows "LEVEL 1".
		levelText.text = "LEVEL " + (Application.loadedLevel-2);
		if (pauseActive) 
		{
			if(carRestartBtn)
			{carRestartBtn.SetActive(false);}
			if(cameraSwitchBtn)
			{cameraSwitchBtn.SetActive(false);}
			if(miniMap)
			{
				miniMap.SetActive(false);
				truckIcon.SetActive(false);
				parkingIcon.SetActive(false);
			}
			if(lightButton)
			{
				lightButton.SetActive(false);
				
			}
			levelDialogue.SetActive(false);
			race.SetActive(false);
			gear.SetActive(false);
			brake.SetActive(false);
			
			timeBar.SetActive(false);
			pauseButton.SetActive(false);
		}
		else
		{
			if(carRestartBtn)
			{carRestartBtn.SetActive(true);}
			if(cameraSwitchBtn)
			{cameraSwitchBtn.SetActive(true);}
			if(miniMap)
			{
				
			}
			if(lightButton)
			{
				lightButton.SetActive(true);
				
			}
			if(Application.loadedLevelName == "level3")
			{
				race.SetActive(true);
				gear.SetActive(true);
				brake.SetActive(true);
			}
			else
				if(Application.loadedLevelName == "level4" || Application.loadedLevelName == "level5")
				{

					// A parked truck switches from the driving controls to the Canves controls and
					// minimap.
					if(TruckDetection.isTruckParked)
					{
						miniMap.SetActive(true);
						Canves.SetActive(true);
						race.SetActive(false);
						gear.SetActive(false);
						brake.SetActive(false);
					}
					else
					{
						Canves.SetActive(false);
						race.SetActive(true);
						gear.SetActive(true);
						brake.SetActive(true);
					}
				}
			timeBar.SetActive(true);
			pauseButton.SetActive(true);
		}
		
		
		if (Input.GetKeyDown (KeyCode.Escape) && !pauseActive) 
		{
			btn_Pause();
				
		}
		
		// isCrashed and gameOver stay true, so the !pauseActive check below, with pauseActive then
		// set true, is what makes this block run once; timeUp adds a guard for the timer case.
		if ((timePassed <= 0f && !timeUp)|| isCrashed || gameOver)
		{
			if(!pauseActive)
			{
				timeUp = true;
				Time.timeScale = 0;
				timeBar.SetActive(false);
				pauseButton.SetActive(false);
				// If several hold, crash wins over game over, which wins over time up.
				if(isCrashed)
				{
					crashDialogue.SetActive(true);
				}
				else 
					if(gameOver)
				{
					gameOverDialogue.SetActive(true);
				} 
				else 
					if(timePassed <= 0)
				{
					timeUpDialogue.SetActive(true);
				}
				pauseActive = true;
				audio.PlayOneShot(levelFail);
				MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
				Debug.Log("TimeUp");
			}
		}
		if (isLevelFinish && !pauseActive) 
		{
			Time.timeScale = 0;
			pauseActive = true;
			successDialogue.SetActive(true);
			audio.PlayOneShot(levelComplete);
			MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
			
			// Unlocks progress as scene index minus one and never lowers it, e.g. finishing scene
			// 4 raises LevelOpen to 3 if lower.
			if (PlayerPrefs.GetInt("LevelOpen") < Application.loadedLevel-1) {
				PlayerPrefs.SetInt("LevelOpen",Application.loadedLevel-1);
			}
		}
	}
	public void btn_Pause()
	{
		
		audio.PlayOneShot(buttonSound);

		// What is hidden depends on the level: level3 stops the transport's Rotation, level4 and
		// level5 depend on whether the truck is parked, others hide Canves.
		if(Application.loadedLevelName == "level3")
		{
			transport.GetComponent<Rotation>().enabled = false;
		}
		else 
			if(Application.loadedLevelName == "level4" || Application.loadedLevelName == "level5")
			{
				if(TruckDetection.isTruckParked)
				{
					Canves.SetActive(false);
				}
				else
				{
					transport.GetComponent<Rotation>().enabled = false;
					race.SetActive(false);
					gear.SetActive(false);
					brake.SetActive(false);
				}}
				else
				{
					Canves.SetActive(false);
			
				}
		
			
		Time.timeScale = 0;
		pauseActive = true;
		pauseDialogue.SetActive(true);
		MoPubAds.showBanner();
	}
	public void btn_Resume()
	{

		Time.timeScale = 1;
		if(Application.loadedLevelName == "level3")
		{
			transport.GetComponent<Rotation>().enabled = true;
			race.SetActive(true);
			gear.SetActive(true);
			brake.SetActive(true);
		}
		else 
			if(Application.loadedLevelName == "level4" || Application.loadedLevelName == "level5")
			{
				if(TruckDetection.isTruckParked)
				{
					Canves.SetActive(true);
				}
				else
				{

					transport.GetComponent<Rotation>().enabled = true;
					race.SetActive(true);
					gear.SetActive(true);
					brake.SetActive(true);
				}
			}
			else
			{
				Canves.SetActive(true);
				
			}

		pauseActive = false;
		audio.PlayOneShot(buttonSound);
		pauseDialogue.SetActive(false);
		MoPubAds.hideBanner();
	}
	public void btn_Play()
	{
		// Clears the mission text typing flag and stops this component's coroutines, such as a
		// LevelDelay left from an earlier call.
		GetComponent<Missions>().isMissionTyping = false;
		StopAllCoroutines();
		if(Application.loadedLevelName == "level3")
		{	
			transport.GetComponent<Rotation>().enabled = true;
			BackPart.GetComponent<CarController>().enabled = true;
			transport.GetComponent<CarController>().enabled = true;
			
		}
		else 
			if(Application.loadedLevelName == "level4" || Application.loadedLevelName == "level5")
			{
				if(TruckDetection.isTruckParked)
				{
					Canves.SetActive(true);
				}
				else
				{
					transport.GetComponent<Rotation>().enabled = true;
					BackPart.GetComponent<CarController>().enabled = true;
					transport.GetComponent<CarController>().enabled = true;
					
					race.SetActive(true);
					gear.SetActive(true);
					brake.SetActive(true);
					
				}
				
			}
			else
			{
				Canves.SetActive(true);
				
			}
			audio.clip = Gp;
			audio.loop = true;
			audio.Play();
		
		audio.PlayOneShot(buttonSound);
		levelDialogue.SetActive(true);
		StartCoroutine(LevelDelay(2f));/// WAits for 2 sec and then hides the dialog containg Level NO	
		pauseActive = false;
		// The countdown already ran during the mission statement, since Update decrements it while
		// timeScale is 1, so it restarts here.
		timePassed = maxTime;
		missionStatementDialogue.SetActive(false);
	}
	public void btn_main()
	{
		audio.PlayOneShot(buttonSound);
		Application.LoadLevel(0);
	}
	public void btn_next()
	{
		audio.PlayOneShot(buttonSound);
		
		Application.LoadLevel(Application.loadedLevel + 1);
	}
	public void btn_restart()
	{
		
		MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
		
		audio.PlayOneShot(buttonSound);
		Application.LoadLevel(Application.loadedLevel);
	}

	IEnumerator LevelDelay(float time)
	{
		// WaitForSeconds counts scaled time, so a pause during these two seconds delays hiding the
		// level dialog.
		yield return new WaitForSeconds(time);
		levelDialogue.SetActive(false);
	}
	
}
