/*
 * Drives a wheel-collider vehicle from on-screen pads. On each unpaused frame, Update reads mouse
 * clicks in the editor or touches on a device, raycasts them from hcamera onto the gas, brake,
 * gear, joystick and horn objects, and turns the hits into the apply_gas, apply_brakes and
 * isForwardGear flags. Those flags then become motor and brake torque on the wheels array through
 * GetCollider, while the idle loop's pitch follows whether gas is held. Start must run first,
 * because it creates the audio sources, positions the pads and reads settings from PlayerPrefs.
 * Pause, SoundStop and isGameStarted let other scripts halt driving or sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarController : MonoBehaviour {

	/// <summary>
	/// Each entry must carry a WheelCollider. Indices 0 and 1 are steered, 2 and 3 are always
	/// driven, 0 and 1 are also driven under four-wheel drive, and 4 and 5 are used only when the
	/// object is tagged truck.
	/// </summary>
	public Transform[] wheels;
	/// <summary>
	/// Two entries are rotated each frame to show the steer angle, except when the object is tagged
	/// backpart.
	/// </summary>
	public Transform[] frdisks;
	public Transform[] tyre;
	GameObject car;	
	public Vector3 Center_of_Mass = new Vector3(0,0,0);
	/// <summary>
	/// Used as the rigidbody's center of mass only on frames where the brake pad is active.
	/// </summary>
	public Vector3 Center_of_Mass_Break;
	/// <summary>
	/// Scales the base power of 0.6 into motor torque, so a value of 500 gives 300 forward or -300
	/// in reverse.
	/// </summary>
	public float enginePower = 0;
	public float maxSteer = 30.0f;
	public float power = 0;
	public float brake = 0;    
	public float steer = 0;  
	float yamount = 0;
	public  float divider = 30.0f;
	string gearstring = "Forward";
	public bool isForwardGear;
	public bool isjoystickup;
	int	keypressed = 0;
	public GameObject GasPad;
	public GameObject BreakPad;
	public GameObject GearPad;
	public GameObject joystick;
	public GameObject timeTextMesh;
	public GameObject excavatorinsand;
	public GameObject sandindumper;
	public Sprite gearForward;
	public Sprite gearReverse;
	public Sprite joyForward;
	public Sprite joyReverse;
	bool isCollisionEnable = true;
	/// <summary>
	/// Rounded speed estimate from collider 3, refreshed each frame. Gas adds torque only while
	/// this lies within plus or minus maxSpeed.
	/// </summary>
	public float currentSpeed = 0f;
	public float maxSpeed;
	/// <summary>
	/// Brake torque put on the driven wheels whenever gas is not held, so the vehicle slows on its
	/// own.
	/// </summary>
	public float deacclerationSpeed;
	public GameObject excavatorbody;
	public Camera hcamera;
	bool front = false;
	bool back = false;
	bool apply_gas = false;
	bool apply_brakes = false;
	bool isPaused = false;
	bool animat = false;
	CarController carscript;
	bool EngineStart = true;
	public bool soundPlay = true;
	public bool soundStopFlag = true;

	void Start(){
		
		collisionSound = Resources.Load<AudioClip>("collides");
		sound_carIdle = Resources.Load<AudioClip>("car_engine");     
		sound_raceUp = Resources.Load<AudioClip>("car_engine");
		isGameStart = true;
		yamount = 0;
		rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		// Start point for the half-second wait after which Update turns isCollisionEnable back on.
		timeToCollide = Time.timeSinceLevelLoad;

		isCollisionEnable = true;
		iscollided = false;
		rigidbody.centerOfMass = Center_of_Mass;
		isForwardGear = true;
		isjoystickup = true;
		
		apply_gas = false;
		apply_brakes = false;
		// Stored as an int and compared with cast RuntimePlatform values to choose between mouse
		// and touch input.
		platform = (int)Application.platform;

		carscript = ((CarController)transform.GetComponent("CarController"));
		flag = false;
		//------------- Default screen changes
		Vector3 tempPos = hcamera.WorldToScreenPoint(GasPad.transform.position);
		// Each pad is taken to screen space, given an x measured in from the right screen edge
		// through Utils.getX, and taken back. This keeps its y and depth, so only its horizontal
		// spot changes.
		tempPos.x = Screen.width - Utils.getX(70);
		Vector3 pos1 = hcamera.ScreenToWorldPoint(tempPos);
		GasPad.transform.position = pos1; 

		tempPos = hcamera.WorldToScreenPoint(BreakPad.transform.position);
		tempPos.x = Screen.width - Utils.getX(180);
		pos1 = hcamera.ScreenToWorldPoint(tempPos);
		BreakPad.transform.position = pos1; 
		
		tempPos = hcamera.WorldToScreenPoint(GearPad.transform.position);
		tempPos.x = Screen.width - Utils.getX(70);
		pos1 = hcamera.ScreenToWorldPoint(tempPos);
		GearPad.transform.position = pos1; 
		
		// The saved steer setting divides 270, so the default of 15 gives 18.
		divider = 270/ (float)PlayerPrefs.GetInt("steer",15);
              
                // Four-wheel drive is on only when the saved value is exactly 1; a missing key
                // reads as 0.
                isFourWheelDrive =  PlayerPrefs.GetInt("fourwheeldrive")==1;
		
		handleTexture = (Texture2D)Resources.Load("handle", typeof(Texture2D));  
		
		// The idle loop starts two seconds after Start. Until it is playing, the touch branch of
		// Update does not change the gas state from pitch.
		carIdle_audio = transform.gameObject.AddComponent<AudioSource>();
		carIdle_audio.clip = sound_carIdle;
		carIdle_audio.playOnAwake = false;
		carIdle_audio.rolloffMode = AudioRolloffMode.Logarithmic;
		carIdle_audio.volume = 1f;
		carIdle_audio.loop = true;
		carIdle_audio.PlayDelayed(2);

		raceUp_audio = transform.gameObject.AddComponent<AudioSource>();
		raceUp_audio.clip = sound_raceUp;
		raceUp_audio.playOnAwake = false;
		raceUp_audio.pitch = 0;
	}

	public void SoundPlayOneTime(){
		soundPlay = false;
		soundStopFlag = true;
	}
	
	/// <summary>
	/// Stops the idle loop and flips both sound flags back, the reverse of SoundPlayOneTime.
	/// </summary>
	public void SoundStop(){
                carIdle_audio.Stop();
		soundStopFlag = false;
		soundPlay = true;
	}
	
	public void isGameStarted(bool temp){
		isGameStart = temp;
	}
	
	public void Default(){
		GearPad.GetComponent<SpriteRenderer>().sprite = gearForward;
	}
	
	#region Private Variables
	private Vector3 v3StartRot;
	private Vector2 v2Axis;
	private float fStartAngle = 0.0f;
	private bool flag = false;
	private Vector2 lastMousePosition;
	public float totalRotation = 0;
	private bool reachedMaxRotation = false;
	private bool isMouseUp = false;
	#endregion
	
	int platform;
	RaycastHit hitt;
	public int i = 0;
	#region Public Variables
	RaycastHit hit;
	RaycastHit hit2;
	Ray ray;
	bool isGameOver = false;
	private WheelHit whit;
	
	public bool isFourWheelDrive;
	public bool isGameStart = false;
	
	public AudioClip sound_carIdle;
	
	public AudioClip sound_raceUp; 
	public AudioClip sound_raceDown;
	
	public AudioSource carIdle_audio;
	public AudioSource raceUp_audio; 
	
	public AudioClip crashsound;
	private float timeToCollide;
	
	
	private Texture2D handleTexture;
	
	RaycastHit hitinside;
	private bool StartTheCar = false;
	public AudioClip Carignition;
	
	public GameObject StartTheCarText;
	
	public GameObject hornButton;		//Horn Sound
	public AudioClip hornSound;		//Horn Sound
	
	public float Brake = 0 ;
	
	private bool iscollided;
	private bool status;
	private bool isGameFinished=false;
	
	public bool isGameHasMoreTires = false;
	private AudioClip collisionSound;
	
	bool touchDown = false;
	private string previousCollider = string.Empty;
	public float forceStrength = 0;
	
	#endregion
	
	void Update () {
		
		
		
		// Driving runs only while not paused, not over and started. The time controller's static
		// flags can also end the frame early, before any torque is changed, so the wheels keep
		// last frame's torques.
		if(!isPaused && !isGameOver && isGameStart){
			
		
			if(TimeController.isTimeOver || TimeController.isGamePaused)
				return;
			
			ray = hcamera.ScreenPointToRay(Input.mousePosition);
				if(Input.touchCount > 0) {
					ray = hcamera.ScreenPointToRay(Input.GetTouch(0).position);
				}
	
			
			// Reset each frame so that the brake center of mass set further down lasts only while
			// braking.
			rigidbody.centerOfMass = Center_of_Mass;
			
			// Pads are drawn flat here and tilted 30 degrees further down if active, which gives
			// them a pressed look.
			GasPad.transform.localRotation = Quaternion.Euler(0,0,00);
			BreakPad.transform.localRotation = Quaternion.Euler(0,0,00);
			
			power = 0;
			brake = 0;
			
			int i = 0;
	
			int tCount = Input.touchCount;
			// On a phone with no touches at all, both pedals are released, so lifting every finger
			// stops gas and brake.
			if(tCount == 0){
				if(platform == (int)RuntimePlatform.Android || platform == (int)RuntimePlatform.IPhonePlayer){
				
					power = 0;
					brake = 0;
					
					apply_brakes = false;
					apply_gas = false;
				}
			}
		//-----------------
			touchDown = false;

			// In the editor the mouse stands in for one finger. Holding it over gas keeps gas on,
			// while brake and gear react only on the press frame.
			if(platform == (int)RuntimePlatform.OSXEditor || platform == (int)RuntimePlatform.WindowsEditor){
				ray = hcamera.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray, out hit)) {

					if (Input.GetMouseButton(0)) {
						if(hit.collider.gameObject == hornButton && EngineStart){
							audio.PlayOneShot(hornSound);
						}
						if(hit.collider.gameObject == GasPad ){
							apply_gas = true;
							apply_brakes = false;
							touchDown = true;
						}	
					}
					
					if(Input.GetMouseButtonDown(0)){
						if(hit.collider.gameObject == BreakPad){
							Debug.Log(hit.collider.gameObject.name);
							apply_brakes = true;
							apply_gas = false;
						}
						
						if(hit.collider.gameObject == GearPad ){
							Debug.Log(hit.collider.gameObject.name);
							if(isForwardGear){
								hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearReverse;
							}else{
								hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearForward;
							}
							isForwardGear = !isForwardGear;
						}
					}
					
					// On release a fresh ray decides; releasing away from the pads leaves the
					// flags as they were.
					if(Input.GetMouseButtonUp(0)){
						if (Physics.Raycast(ray, out hit)) {
							if(hit.collider.gameObject == GasPad || hit.collider.gameObject == BreakPad){
								power = 0;
								brake = 0;
								apply_brakes = false;
								apply_gas = false;
							}
						}
					}
				}


				// Engine pitch climbs 0.01 per frame while gas is held, up to about 1.41, and
				// falls 0.02 per frame back toward 1 when released.
				if(touchDown){
					if(carIdle_audio.pitch <= 1.4f){
						carIdle_audio.pitch += 0.01f; 
					}
				}else if(!touchDown){
					if(carIdle_audio.pitch > 1){
						carIdle_audio.pitch -= 0.02f; 
					}else if(carIdle_audio.pitch < 0){
						carIdle_audio.pitch = 0f;
					}
				}




			}else{
				// First pass: each touch that began over a pad acts as a press, and one that ended
				// over gas or brake releases both pedals.
				while (i < tCount && !isGameOver) {

					Touch touch = Input.GetTouch(i);

					ray = hcamera.ScreenPointToRay(touch.position);

					if (Physics.Raycast(ray, out hit) ) {
						if (touch.phase == TouchPhase.Began) {

							if(hit.collider.gameObject == hornButton && EngineStart){
								audio.PlayOneShot(hornSound);
							}
							if(hit.collider.gameObject == GasPad ){
								apply_gas = true;
								apply_brakes = false;
								touchDown = true;
							}
							
							if(hit.collider.gameObject == BreakPad){
								apply_brakes = true;
								apply_gas = false;
							}
							
							if(hit.collider.gameObject == joystick){
								if(isjoystickup){
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = joyReverse;
								}else{
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = joyForward;
								}
								isjoystickup = !isjoystickup;
							}
							
							if(hit.collider.gameObject == GearPad ){
								if(isForwardGear){
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearReverse;
								}else{
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearForward;
								}
								isForwardGear = !isForwardGear;
							}
						}
						if (touch.phase == TouchPhase.Ended ) {
							if(hit.collider.gameObject == GasPad ||  hit.collider.gameObject == BreakPad){
								power = 0;
								brake = 0;
								apply_brakes = false;
								apply_gas = false;
							}
						}
					}

					i++;
				}

				// Second pass: gas counts as held if any current touch, in any phase, rays onto
				// the gas pad.
				touchDown = false;
				i = 0;
				while (i < tCount && !isGameOver) {
					Touch touch = Input.GetTouch(i);
					ray = hcamera.ScreenPointToRay(touch.position);
					if (Physics.Raycast(ray, out hit) ) {
						if(hit.collider.gameObject == GasPad ){
							touchDown = true;
							break;
						}
					}
					i++;
				}
				
				// Gas changes here only inside the pitch checks. It turns on while pitch is at
				// most 1.4 and off while pitch is at least 1, so below 1 a lifted finger leaves
				// apply_gas as it was. For example, at pitch 1.2 with the finger lifted, pitch
				// drops to 1.18 and gas clears.
				if(carIdle_audio.isPlaying){
					if(touchDown){
						if(carIdle_audio.pitch <= 1.4f){
							carIdle_audio.pitch += 0.01f;
							apply_gas = true;
							apply_brakes = false;
						}
					}else if(!touchDown){
						if(carIdle_audio.pitch >= 1f){
							carIdle_audio.pitch -= 0.02f;
							power = 0;
							brake = 0;
							apply_gas = false;
						}
					}
				}
				
			}
			
			
			// Base power is 0.6 forward or -0.6 in reverse, and only while currentSpeed is within
			// plus or minus maxSpeed. Beyond that range, power stays at the 0 it was reset to
			// above.
			if(apply_gas){
				GasPad.transform.localRotation = Quaternion.Euler(30,0,00);
				if(currentSpeed <= maxSpeed && currentSpeed >=-maxSpeed){
					if(isForwardGear){
						power = 600/1000f;
					}else{
						power = -600/1000f;
					}
				}
			}else if(!apply_gas){
				// Without gas, the driven wheels get the coasting brake and no motor torque.
				GetCollider(2).brakeTorque = deacclerationSpeed;
				GetCollider(3).brakeTorque = deacclerationSpeed;

				if(gameObject.tag == "truck"){
					GetCollider(4).brakeTorque = deacclerationSpeed;
					GetCollider(5).brakeTorque = deacclerationSpeed;
				}
				GetCollider(2).motorTorque = 0;
				GetCollider(3).motorTorque = 0;
				if(gameObject.tag == "truck"){
					GetCollider(4).motorTorque = 0;
					GetCollider(5).motorTorque = 0;
				}
			}
			
			
			// Brake force scales with mass, so a mass of 1000 gives 3. The center of mass moves to
			// the braking point for this frame.
			if(apply_brakes){
				BreakPad.transform.localRotation = Quaternion.Euler(30,0,00);
				rigidbody.centerOfMass = Center_of_Mass_Break;
				brake = rigidbody.mass * 0.003f;
			}
			
			
			power = power * enginePower;
			
			GetCollider(0).steerAngle  = steer;
			GetCollider(1).steerAngle  = steer;  
			
			// Any brake overrides gas: colliders 0 to 3, plus 4 and 5 on a truck, get the brake
			// torque, and motor torque on colliders 0 to 3 is zeroed.
			if(brake > 0){
				GetCollider(0).brakeTorque = brake;
				GetCollider(1).brakeTorque = brake;
				GetCollider(2).brakeTorque = brake;
				GetCollider(3).brakeTorque = brake;

				if(gameObject.tag == "truck"){
					GetCollider(4).brakeTorque = brake;
					GetCollider(5).brakeTorque = brake;
				}
				
				GetCollider(0).motorTorque = 0;
				GetCollider(1).motorTorque = 0;
				GetCollider(2).motorTorque = 0;
				GetCollider(3).motorTorque = 0;
				
			}else{
				GetCollider(0).brakeTorque = 0;
				GetCollider(1).brakeTorque = 0;
				// With gas held the rear brake is released; otherwise the coasting brake stays on.
				GetCollider(2).brakeTorque = apply_gas ? 0 : deacclerationSpeed;
				GetCollider(3).brakeTorque = apply_gas ? 0 : deacclerationSpeed;
				if(gameObject.tag == "truck"){
					GetCollider(4).brakeTorque = apply_gas ? 0 : deacclerationSpeed;
					GetCollider(5).brakeTorque = apply_gas ? 0 : deacclerationSpeed;
				}
					
				GetCollider(2).motorTorque = power;
				GetCollider(3).motorTorque = power;

				// Under four-wheel drive the front wheels get the same torque as the rear.
				if(isFourWheelDrive){
					GetCollider(0).motorTorque = power;
					GetCollider(1).motorTorque = power;
				}
				
			}
			
			//-------------- ------------------
			if(PlayerPrefs.GetInt("steering") == 0) {
				// With the saved steering mode at 0, the disks copy the collider steer angle. Any
				// other mode turns them by the device's sideways acceleration times 20, so 0.5
				// gives 10 degrees.
				if (gameObject.tag!="backpart"){
					frdisks[0].localRotation = Quaternion.Euler( 0,GetCollider(0).steerAngle , 0);
					frdisks[1].localRotation = Quaternion.Euler( 0,GetCollider(1).steerAngle , 0);
				}
				
			}
			else {
				if (gameObject.tag !="backpart"){
					frdisks[0].localRotation = Quaternion.Euler( 0, Input.acceleration.x*20 , 0);
					frdisks[1].localRotation = Quaternion.Euler( 0, Input.acceleration.x*20 , 0);
				}
			}
			
			// rpm times 6 is degrees per second (360 per revolution over 60 seconds), so 60 rpm
			// turns the tyres 360 degrees a second.
			foreach (Transform T in tyre) {
					T.Rotate( GetCollider(0).rpm * 6 * Time.deltaTime, 0, 0);
			}
			
			// The formula is 6 times radius times rpm times 60, divided by 1000. A radius of 0.5
			// at 100 rpm gives 18 after rounding.
			currentSpeed = 6 * GetCollider(3).radius * GetCollider(3).rpm * 60 / 1000;
			currentSpeed = Mathf.Round(currentSpeed);
			
			// Collision handling turns back on half a second after timeToCollide.
			if(Time.timeSinceLevelLoad - timeToCollide > 0.5f && !isCollisionEnable){
				isCollisionEnable = true;
			}
		}
	}
	
	public void stopAllSounds(){
		carIdle_audio.Stop();
	}
	
	/// <summary>
	/// Looks up the WheelCollider on the indexed wheel on every call; an index past the end of the
	/// wheels array throws.
	/// </summary>
	WheelCollider GetCollider(int n) {
		return wheels[n].gameObject.GetComponent<WheelCollider>();
	}
	
	public void ApplyBreaks(){
		Debug.Log(transform.name+" breaks");
	}

	
	/// <summary>
	/// Puts a mass-scaled brake on colliders 0 to 3 (a mass of 1000 gives 900) and clears drive,
	/// whatever val is. Update rewrites these torques on the next frame it runs.
	/// </summary>
	public void Pause(bool val){
		isGameFinished = val;
		isPaused = val;
		power = 0;
		brake = 0;
		apply_brakes = false;
		apply_gas = false;
		
		GetCollider(0).brakeTorque = rigidbody.mass*0.9f;
		GetCollider(1).brakeTorque = rigidbody.mass*0.9f;
		GetCollider(2).brakeTorque = rigidbody.mass*0.9f;
		GetCollider(3).brakeTorque = rigidbody.mass*0.9f;
		
		GetCollider(2).motorTorque = 0;
		GetCollider(3).motorTorque = 0;
	}
	
	void SetGameOverWithCrash(bool val){
		isGameOver = val;		
	}	
	
	/// <summary>
	/// Plays the collision clip on every contact, whatever was hit.
	/// </summary>
	void OnCollisionEnter(Collision collision){		
		audio.PlayOneShot(collisionSound);
	}
	
	void OnCollisionStay(Collision collision){
			
	}
	/// <summary>
	/// Checks only the first touch, as do isTouchMoved and isTouchEnded.
	/// </summary>
	bool isTouchDown(){
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				return true;
			}
		}
		return false;
	}
	
	bool isTouchMoved(){
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Moved){
				return true;
			}
		}
		return false;
	}	
	
	bool isTouchEnded(){
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				return true;
			}
		}
		return false;
	}
	
}
