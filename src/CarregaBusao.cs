using System.Collections;
using UnityEngine;

/// <summary>
/// Loads a bus mod from its ini file and folder and places it at an entry point.
/// </summary>
public class CarregaBusao : MonoBehaviour
{
	public IEnumerator CarregaBusaoAgora(string arquivoIni, string pasta, Transform entryPoint)
	{
		yield break;
	}
}
