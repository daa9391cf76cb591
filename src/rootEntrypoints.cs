using UnityEngine;

/// <summary>
/// Root of the map's entry points, the places a bus can start from.
/// </summary>
public class rootEntrypoints : MonoBehaviour
{
	public GameObject[] entrypointsFilhos;
}
