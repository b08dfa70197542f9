using UnityEngine;

public class SmoothFollow : MonoBehaviour
{


    public Transform target;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;

    public float X = 0;
    public float Y = 0;

	public Transform[] targets;
	public Transform[] target2;
    public GameObject[] carBodyParts;
	public GameObject dashboard;
	
	public CarGamePlay carPlayScript;

    private bool switchLight;
    public GameObject headLights;
    public bool cameraSwitch;
	
	

	void Start() 
	{
		cameraSwitch=false;
        switchLight = true;
	}
    void Update()
    {
		
		// Without a dashboard, the camera follows targets[carReachCount], so targets must cover
		// every value that count reaches.
		if(!dashboard)
		{
			target = targets[carPlayScript.carReachCount];
		}
		else if(dashboard)
		{
			// These distance and height values are rewritten every frame while a dashboard exists,
			// which overrides inspector values.
			if(cameraSwitch)
			{
				target = targets[0];
				if(Application.loadedLevelName == "level3")
				{
					dashboard.SetActive(true);
				}
				else if(Application.loadedLevelName == "level4" || Application.loadedLevelName == "level5")
				{
					// In level4 and level5 the dashboard shows only while TruckDetection.isTruckParked is
					// false.
					if(TruckDetection.isTruckParked)
					{
							dashboard.SetActive(false); 
					}
					else if(!TruckDetection.isTruckParked)
					{
							dashboard.SetActive(true); 
					}
						
				}
					distance = 0.5f;
					height = 0.21f;
			}
			else if(!cameraSwitch)
			{
				target = targets[1];
				if(Application.loadedLevelName == "level3")
				{
					dashboard.SetActive(false);
				}
				else if(Application.loadedLevelName == "level4" || Application.loadedLevelName == "level5")
				{
					if(TruckDetection.isTruckParked)
					{
							dashboard.SetActive(false); 
					}
					else if(!TruckDetection.isTruckParked)
					{
							dashboard.SetActive(false); 
					}
				}
				distance = 18.36f;
				height = 7.5f;
			}
		}
    }
	
	public void ChangeCameraOnTruck()
	{
		// After this, both views track target2[0] and differ only by distance and height.
		targets[0] = target2[0];
		targets[1] = target2[0];
	}

    public void LightSwitch()
    {
        // Starts true, so the first call turns the headlights off.
        switchLight = !switchLight;
        if (switchLight)
        {
			headLights.SetActive(true);
        }
        else
        {
			 headLights.SetActive(false);
        }
    }

    public void SwitchCamera()
    {
		Debug.Log("Camera sWITCH");
        cameraSwitch = !cameraSwitch;
        if (cameraSwitch)
        {
			// Snapping here lets the damped height start at the cab instead of easing down from
			// the chase height.
			transform.position= targets[0].position;
        }
        else
        {
			target=targets[1];
        }
    }
    void LateUpdate()
    {
        // Early out if we don't have a target
        if (!target)
            return;


        // Calculate the current rotation angles
        float wantedRotationAngle = target.eulerAngles.y + X;
        float wantedHeight = target.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);


        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target.position;
        // Only yaw and height are damped. X and Z follow the target with no lag.
        transform.position -= currentRotation * Vector3.forward * distance;


        // Set the height of the camera
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);


        // Always look at the target
        transform.LookAt(target);
    }
}
