/*
 * Runs the excavator's dig cycle from taps on a joystick sprite. Each tap plays an animation and
 * swings excavatorbody. When the animation ends, a coroutine either shows the fill-again prompt
 * or, once the tap count reaches howManyTimesPick, hands play to the dumper through the main
 * camera's scripts. isJoyStickPressed blocks new taps until the coroutine finishes.
 */
using UnityEngine;
using System.Collections;

public class excavatormovement : MonoBehaviour {
	public GameObject dumperArrow;
	bool status;
	bool isjoystickup;
	
	float  yamount;
	RaycastHit hit;
	RaycastHit hit2;
	public Camera hcamera;
	Ray ray;
	public GameObject excavatorinsand;
	public GameObject sandindumper;
	public GameObject excavatorbody;
	
	public GameObject joystick;
	public GameObject sandpar;
	public Sprite joyForward;
	public Sprite joyReverse;

	
	public GameObject fillAgainTextMesh;
	
	public int howManyTimesPick;
	int Counter;
	
	bool dumped;

	bool isJoyStickPressed;
	
	/// <summary>
	/// Start looks this up by the loaded scene's build index to set howManyTimesPick.
	/// </summary>
	int[] pictimeCal={0,0,0,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1};

	void Start () {
		
		if(sandpar)
		{
			sandpar.SetActive(false);
		}
		
		howManyTimesPick = pictimeCal[Application.loadedLevel];
		
		fillAgainTextMeshPos=fillAgainTextMesh.transform.localPosition;
		yamount = 0.0f;
		isjoystickup=true;
	
		dumped = false;
	}
	
	Vector3 fillAgainTextMeshPos;
	
	// Update is called once per frame
	void Update () {

		// While status is true, yamount rises by 0.005 per frame and the body turns by yamount
		// degrees each frame, so the swing speeds up. Past 0.69, reached after about 139 frames
		// from 0, status flips and the block below unwinds the swing.
		if (status == true && yamount <= 0.70f ) {
						excavatorinsand.SetActive (true);
						yamount = yamount + 0.005f;
			if (yamount > 0.69) {
				// The sand in the dumper grows by 0.5 on Y at most once per fill, and only from
				// the second tap on; SwitchVehicle resets dumped.
				if (Counter > 1 && !dumped) {
						sandindumper.transform.localScale = new Vector3(sandindumper.transform.localScale.x, sandindumper.transform.localScale.y + 0.5f, sandindumper.transform.localScale.z);
					dumped = true;
					
				}
				Debug.Log (yamount);
				status = false;
				excavatorinsand.SetActive (false);
                sandindumper.SetActive(true);
			             }
				excavatorbody.transform.Rotate(0,yamount,0);
						
				}
		if (status == false && yamount >= 0) {
						yamount = yamount - 0.005f;
						excavatorbody.transform.Rotate (0,-yamount,0);
			
			if(yamount >= 0.30){
			
			
			}
			
				}
		ray = hcamera.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast (ray, out hit) && Input.GetMouseButtonDown (0)) {
			if (hit.collider.gameObject == joystick && !isJoyStickPressed) {
				fillAgainTextMesh.transform.localPosition=fillAgainTextMeshPos;
				fillAgainTextMesh.SetActive(false);
				Debug.Log ("new "+hit.collider.gameObject.name);	

				
						status = !status;
				 
				hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = joyReverse;
						isjoystickup = !isjoystickup;
				isJoyStickPressed=true;


                animation.Play("Take 001");
				Counter++;
				StartCoroutine("SwitchVehicle", animation["Take 001"].length);
				}
		}
					
	}


	IEnumerator SwitchVehicle(float t)

	{
		
		yield return new WaitForSeconds(t);
		
		isJoyStickPressed = false;
		
		joystick.GetComponent<SpriteRenderer>().sprite = joyForward;
		
		// Counter counts taps since Start. A match hands control to the dumper, and any other
		// count shows the prompt again.
		if(Counter == howManyTimesPick )
		{
			dumperArrow.SetActive(true);
			joystick.SetActive(false);

			GameObject.FindWithTag("MainCamera").SendMessageUpwards("ChangeCameraOnTruck");
			
			GameObject.FindWithTag("MainCamera").GetComponent<VehicleController>().ChangeCar();
			
			Debug.Log("Car Change");
			
			
			dumped = true;
			
		}
		else
		{
			fillAgainTextMesh.SetActive(true);
			dumped = false;
		}
		
	}
}
