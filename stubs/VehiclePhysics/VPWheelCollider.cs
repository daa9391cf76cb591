// Stand-in for Vehicle Physics Pro's VPWheelCollider (global namespace, as src uses it): the wheel's settings as plain fields.
using UnityEngine;

public class VPWheelCollider : MonoBehaviour
{
	public float radius = 0.5f;
	public float mass = 20f;
	public Vector3 center;
	public float suspensionDistance = 0.2f;
	public float suspensionAnchor = 1f;
	public float springRate = 9250f;
	public float damperRate = 925f;
	public float groundPenetration = 0.02f;
	public bool invertedRotation;
}
