using UnityEngine;

/// <summary>
/// Gives an AI bus the map's paint scheme for its sector, from MepSkinManager.
/// </summary>
public class TrocaSkin_AI : MonoBehaviour
{
	public int setorDesteBus;
	public bool jaAplicouSkin;
	public Renderer[] pecasPraMudarSkin;

	// One of the sector's pictures, drawn at random; a sector with none leaves the paint as it is.
	public void AlteraSkinDoMapa()
	{
		Texture[] skins = MepSkinManager.instance.grupoDeSkins[setorDesteBus].skinsPBC;
		if (skins.Length == 0)
			return;
		Texture skin = skins[Random.Range(0, skins.Length)];
		for (int i = 0; i < pecasPraMudarSkin.Length; i++)
			pecasPraMudarSkin[i].material.mainTexture = skin;
		jaAplicouSkin = true;
	}
}
