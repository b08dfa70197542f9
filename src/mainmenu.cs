/*
 * Drives the main menu: Awake sets up the top-left banner and preloads two interstitials, and
 * Start shows the banner and, when isBack is set, the gameplay-end interstitial. Each click is
 * resolved by raycasting from the mouse and matching the hit collider's name or object; play loads
 * scene 1, while exit and Escape open a quit dialog whose yes button quits and whose no button
 * restores the menu.
 */
using UnityEngine;
using System.Collections;
//_______________ MAIN MENU_____________#
// Please turn on the Is_Back Bool in this script to show addeventually with this mainmenu comes in
public class mainmenu : MonoBehaviour {
	
	private Ray ray;
	private RaycastHit hit;
	private AudioSource audioSource;
	public GameObject dialogexit, fb, exit, play, moreapps;
	public GameObject yes, no;
	private AudioClip buttonSound;
	/// <summary>
	/// Static, so after play sets it the value survives the scene change and a later return to the
	/// menu shows the interstitial.
	/// </summary>
	public static bool isBack = false;
	/// <summary>
	/// Blocks Escape from showing the exit ad again until the no button clears it.
	/// </summary>
	private bool Exitadd;
	void Awake()
	{
		MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
		
		MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
		
		MoPubAds.loadAd(MoPubAds._interstitialOnExit);
		
	}
	
	void Start() 
	{
		Exitadd = false;
		MoPubAds.showBanner();

		if (isBack) {MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);}
		
		if (GetComponent<AudioSource>())
		{
			audioSource = GetComponent<AudioSource>();
		}
		buttonSound = Resources.Load<AudioClip>("button");

	}
	void Update () 
	{
		
		if(Input.GetKeyDown(KeyCode.Escape) && !Exitadd)
		{
			MoPubAds.showAd(MoPubAds._interstitialOnExit);
			dialogexit.SetActive(true);
			fb.SetActive(false);
			exit.SetActive(false);
			play.SetActive(false);
			moreapps.SetActive(false);
			Exitadd = true;		
		}
		
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		if (Physics.Raycast(ray,out hit))
		{
			if (Input.GetMouseButtonDown(0))
			{
				
				Debug.Log(hit.collider.name);
				if(hit.collider.name == "play")
				{
					isBack = true;
					audio.PlayOneShot(buttonSound);
					// Pressed buttons tint gray and changecolor turns them white again 0.2 s
					// later.
					hit.collider.gameObject.GetComponent<SpriteRenderer>().color = Color.gray;
					StartCoroutine(changecolor(hit.collider.gameObject));
					
					Application.LoadLevel(1);
				}
				// Matches by name or by the moreapps reference, so either identifies the button.
				if (hit.collider.name == "moreapps" || hit.collider.gameObject == moreapps)
				{
					hit.collider.gameObject.GetComponent<SpriteRenderer>().color = Color.gray;
					StartCoroutine(changecolor(hit.collider.gameObject));
					
					Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Developer&hl=en");
					audio.PlayOneShot(buttonSound);
				}
				if(hit.collider.name == "feedback")
				{
					AGameUtils.SendFeedbackMail();
					audio.PlayOneShot(buttonSound);					
				}
				if(hit.collider.name == "exit")
				{
					audio.PlayOneShot(buttonSound);
					hit.collider.gameObject.GetComponent<SpriteRenderer>().color = Color.gray;
					StartCoroutine(changecolor(hit.collider.gameObject));
					
					dialogexit.SetActive(true);
					fb.SetActive(false);
					exit.SetActive(false);
					play.SetActive(false);
					moreapps.SetActive(false);
				}
				// Yes and no are matched by object reference rather than name.
				if (hit.collider.gameObject == yes)  //_________ Exit Option dialog box_____________#
				{
					audio.PlayOneShot(buttonSound);
					Application.Quit();
				}
				if (hit.collider.gameObject == no)
				{
					audio.PlayOneShot(buttonSound);
					Exitadd = false;
					Debug.Log("quit");
					dialogexit.SetActive(false);					
					fb.SetActive(true);
					exit.SetActive(true);
					play.SetActive(true);					
					moreapps.SetActive(true);				
					
				}
			}
		}
	}
	IEnumerator changecolor(GameObject gob)
	{
		yield return new WaitForSeconds(0.2f);
		gob.GetComponent<SpriteRenderer>().color = Color.white;
	}
	
	
}
