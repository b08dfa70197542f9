/*
 * Reads the unlocked-level count from PlayerPrefs and, every frame, makes that many level objects
 * clickable. A click on a level object loads the scene named after that object, while Escape or a
 * click on backBtn loads the previous scene index.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour 
{
    public bool check;
	public GameObject backBtn;
	public GameObject loading;

    RaycastHit hit;
    public GameObject[] levels;
	
	AudioSource audioSource;

    [Range(0, 5)]
    public int levelOpen;
	
	public AudioClip buttonSound;

	void Awake()
	{
		MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId);

		// A missing key reads as 0, so it becomes 1, and stored values of 6 or more become 5; for
		// example, a stored 9 gives levelOpen 5.
		if(PlayerPrefs.GetInt("LevelOpen") == 0)
		{
			PlayerPrefs.SetInt("LevelOpen",1);
		}
		if(PlayerPrefs.GetInt("LevelOpen") >= 6)
		{
			PlayerPrefs.SetInt("LevelOpen",5);
		}
		
		levelOpen = PlayerPrefs.GetInt("LevelOpen");
	}
	
	void Start()
	{
		MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);

		if(audio)
		{
			audioSource = audio;
		}
		buttonSound = (AudioClip)Resources.Load("button");    
	}

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel(Application.loadedLevel - 1);
        }
        // Only indices below levelOpen get their collider on and their sprite off, so only those
        // can be hit by the ray.
        for (int i = 0; i < levelOpen; i++)
        {
            levels[i].GetComponent<BoxCollider>().enabled = true;
            levels[i].GetComponent<SpriteRenderer>().enabled = false;
        }
        check = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit);

        if (check)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Any collider other than backBtn passes its object name to LoadLevel, so each
                // level object's name must be a scene name.
                if (hit.collider != null && hit.collider.gameObject != backBtn)
                {
					audio.PlayOneShot(buttonSound);
					loading.SetActive(true);
                    Application.LoadLevel(hit.collider.name);
                }
                else
                {
					audio.PlayOneShot(buttonSound);
                    Application.LoadLevel(Application.loadedLevel - 1);
                }
            }
        }
    }
}
