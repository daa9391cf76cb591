using UnityEngine;

/// <summary>
/// Root of the map's GPS routes, one child per line named after its entrypoint; shows only the
/// current line's route.
/// </summary>
public class rootGPS : MonoBehaviour
{
	void Start()
	{
		AtivaSoLinhaAtual();
	}

	public void AtivaSoLinhaAtual()
	{
		string linhaAtual = CyveviaPrefs.GetString("entrypoint", "DEFAULT");
		foreach (Transform filho in transform)
			filho.gameObject.SetActive(filho.name == linhaAtual);
	}
}
