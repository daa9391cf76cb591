/// <summary>
/// Folders of the files that players add: mods live under the data folder.
/// </summary>
public static class ProtonPaths
{
	public static string pastaMods { get { return UnityEngine.Application.persistentDataPath + "/mods"; } }

	public static string pastaModsBuses { get { return pastaMods + "/buses/"; } }
}
