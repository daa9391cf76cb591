using UnityEngine;

/// <summary>
/// Builds the map resources MEPCONTROL loads: the sky materials (the sky pictures are art, so they
/// are blank and named after their path), the map's AI skin manager (one skin group, its pictures
/// from the skins folder) and its AI trains (none).
/// </summary>
public static class RecursosDoMapa
{
	public static Material Ceu(string caminho)
	{
		return new Material(Shader.Find("Skybox/6 Sided")) { name = caminho };
	}

	public static GameObject AISkinManager()
	{
		var obj = new GameObject("AISkinManager");
		obj.AddComponent<MepSkinManager>().grupoDeSkins = new[] { new MepSkinManager.skinsDoBusao { skinsPBC = new Texture[0], skinsVIP14portas = new Texture[0] } };
		return obj;
	}

	public static GameObject AITrains()
	{
		return new GameObject("AITrains");
	}
}
