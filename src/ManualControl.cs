using UnityEngine;

public class ManualControl : MonoBehaviour {
	public EasyJoystick Joystick;
	// Update is called once per frame
	void Update()
	{
		
		
		#if !UNITY_EDITOR

		if(Application.platform==RuntimePlatform.WindowsPlayer && Joystick != null)
		{
			Joystick.visible = false;
			
			Joystick.On_Manual(new Vector2(Input.GetAxis("Horizontal"),Input.GetAxis("Vertical")));
		}
		#endif
	}
}
