using UnityEngine;

/// <summary>
/// Pool of parked cars; says whether cars may spawn near the bus after it was moved.
/// </summary>
public class CYVEVIACarParkPool : MonoBehaviour
{
	public static bool podeSpawnarPertoPqReposicionouOBus;
}
