using UnityEngine;

/// <summary>
/// The touch horn button; says whether it is held.
/// </summary>
public class Buzina : MonoBehaviour
{
	public static bool buzinaTocando;
}
