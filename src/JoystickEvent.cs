/*
 * Hooks this object into EasyJoystick's static move events while it is enabled and unhooks it when
 * disabled or destroyed. Subscribing in OnEnable and unsubscribing in both OnDisable and OnDestroy
 * keeps the handlers paired.
 */
using UnityEngine;

public class JoystickEvent : MonoBehaviour
{
	public Transform Player;

	
	void OnEnable()
	{
		// Player falls back to this object's own transform when nothing is assigned in the
		// inspector.
		if(Player==null) {Player = this.gameObject.transform;UnityEngine.Debug.Log(Player.name);}
		EasyJoystick.On_JoystickMove += On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;
	}
	
	void OnDisable()
	{
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
		
	}
	
	void OnDestroy()
	{
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
		
	}
	
	void On_JoystickMoveEnd(MovingJoystick move)
	{
		Debug.Log(move.joystickName);
		// Renames this GameObject to the joystick's name, so any lookup by name afterward sees
		// that new name.
		this.name=move.joystickName;
		if (move.joystickName == "MoveControl")
		{	
		}
	}

	public void On_JoystickMove( MovingJoystick move)
	{
		Debug.Log(move.joystickName+"MOve");
		if (move.joystickName == "MoveControl")
		{
			Debug.Log("level failed true move");
			
			if (Mathf.Abs(move.joystickAxis.y) > 0f && Mathf.Abs(move.joystickAxis.y) < 0.5f)
			{
			}
			else
				if (Mathf.Abs(move.joystickAxis.y) >= 0.5f)
				{
				}
		}
	}

	

	void OnControllerColliderHit (ControllerColliderHit hit) 
	{
		
	}

	public void WaitFunText(){

	}
}
