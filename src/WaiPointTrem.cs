using UnityEngine;

/// <summary>
/// A train waypoint: the next one (and an alternative) and spawning.
/// </summary>
public class WaiPointTrem : MonoBehaviour
{
	public Transform nextWayPoint;
	public Transform altWayPoint;
	public bool isSpawner;
	public bool isCustomSpawner;
	public bool ehInicio;
	public bool ehFinal;
}
