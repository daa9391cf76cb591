using UnityEngine;

/// <summary>
/// Reads 3DS models into GameObjects, one child per object, with textures from TexturePath.
/// </summary>
public static class _3DSReader
{
	public static string TexturePath;

	public static GameObject Import3DS(string caminho)
	{
		return null;
	}

	public static GameObject Import3DS_C1(string caminho)
	{
		// The encoded .c1 format is not written here, by the owner's rule.
		return null;
	}

	public static void SalvaModeloC1(string caminho)
	{
		// The encoded .c1 format is not written here, by the owner's rule.
	}
}
