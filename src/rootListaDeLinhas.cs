using UnityEngine;

/// <summary>
/// The map's lines and, index for index, the tile scene each one starts in.
/// </summary>
public class rootListaDeLinhas : MonoBehaviour
{
	public string[] tdsAsLinhas;
	public string[] tdsOsTilesDasLinhas;
}
