using UnityEngine;

/// <summary>
/// Moves the world back to the origin when FloatingOrigin asks for it.
/// </summary>
public class FloatingOriginMove : MonoBehaviour
{
	public static Vector3 cameraPosition;
	public static bool podeMover;
}
