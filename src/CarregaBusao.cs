using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads a bus mod from its ini file and folder and places it at an entry point: a second way into
/// CarregaModBusV1, for an ini outside the mods' buses folder (its baseDir is still read from there).
/// </summary>
public class CarregaBusao : MonoBehaviour
{
	public IEnumerator CarregaBusaoAgora(string arquivoIni, string pasta, Transform entryPoint)
	{
		var carregador = new GameObject().AddComponent<CarregaModBusV1>();
		GameObject bus = carregador.LoadBusModV1(Path.GetRelativePath(ProtonPaths.pastaModsBuses, arquivoIni), CyveviaPrefs.GetString("skinDoMod", "zzz"));
		Destroy(carregador.gameObject);
		if (bus != null)
		{
			bus.transform.position = entryPoint.position;
			bus.transform.rotation = entryPoint.rotation;
		}
		yield break;
	}
}
