// Stand-in for the touch control widgets (joystick, steering wheel, pedals): their values are static fields that the host sets.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public static Vector3 InputDirection;
}

public class SteeringWheel : MonoBehaviour
{
	public static float angle;
}

public class Accelerator : MonoBehaviour
{
	public static float acceleration;
}

public class Brake : MonoBehaviour
{
	// -1 while the brake button is held, 0 otherwise.
	public static float brake;
}
