using UnityEngine;

/// <summary>
/// The ad component; shows no ad, and says whether a whole ad was watched.
/// </summary>
public class carregaAnuncioAwake : MonoBehaviour
{
	public static bool viuAnuncioInteiro;
}
