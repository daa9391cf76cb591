using UnityEngine;

/// <summary>
/// Gives an AI bus the map's paint scheme for its sector, from MepSkinManager.
/// </summary>
public class TrocaSkin_AI : MonoBehaviour
{
	public int setorDesteBus;
	public bool jaAplicouSkin;

	public void AlteraSkinDoMapa()
	{
	}
}
