using UnityEngine;

/// <summary>
/// Root of the map's GPS routes; shows only the current line's route.
/// </summary>
public class rootGPS : MonoBehaviour
{
	public void AtivaSoLinhaAtual()
	{
	}
}
