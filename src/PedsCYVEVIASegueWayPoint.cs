using UnityEngine;

/// <summary>
/// A pedestrian that follows waypoints, or sits.
/// </summary>
public class PedsCYVEVIASegueWayPoint : MonoBehaviour
{
	public int tipoMovimento;
	public bool tahSentado;
}
