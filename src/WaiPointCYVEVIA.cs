using UnityEngine;

/// <summary>
/// A traffic waypoint: the next one (and an alternative), spawning, and what cars do on it.
/// </summary>
public class WaiPointCYVEVIA : MonoBehaviour
{
	public Transform nextWayPoint;
	public Transform altWayPoint;
	public bool isSpawner;
	public bool isCustomSpawner;
	public bool ehInicio;
	public bool ehFinal;
	public bool rightBlinker;
	public bool leftBlinker;
	public bool doExtraCheckAtFront;
	public bool aplicarMultiplicadorVelocidade;
	public float multiplicadorVelocidade;
}
