// Stand-in for the EasyJoystick on-screen joystick asset: the members that the scripts use. It is
// moved through On_Manual and raises On_JoystickMove while off centre and On_JoystickMoveEnd when
// it comes back to centre.
using UnityEngine;

public class MovingJoystick
{
	public string joystickName;
	public Vector2 joystickAxis;
}

public class EasyJoystick : MonoBehaviour
{
	public delegate void JoystickMoveHandler(MovingJoystick move);

	public static event JoystickMoveHandler On_JoystickMove;
	public static event JoystickMoveHandler On_JoystickMoveEnd;

	public bool visible = true;
	bool moving;

	public void On_Manual(Vector2 movement)
	{
		MovingJoystick move = new MovingJoystick { joystickName = name, joystickAxis = movement };
		if (movement.x != 0 || movement.y != 0)
		{
			moving = true;
			if (On_JoystickMove != null)
				On_JoystickMove(move);
		}
		else if (moving)
		{
			moving = false;
			if (On_JoystickMoveEnd != null)
				On_JoystickMoveEnd(move);
		}
	}
}
