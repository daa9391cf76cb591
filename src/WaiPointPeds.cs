using UnityEngine;

/// <summary>
/// A pedestrian waypoint: the next one and spawning.
/// </summary>
public class WaiPointPeds : MonoBehaviour
{
	public Transform nextWayPoint;
	public bool isCustomSpawner;
	public bool ehInicio;
	public bool ehFinal;
}
