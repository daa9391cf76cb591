using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Changes the bus's destination signs, chosen by pref letreiro (-1 = automatic).
/// A sign is a folder persistentDataPath/dest/0..9 holding a picture per sign kind, named after
/// the mod part the loader took that kind from: TDE1.png (digital front), TDE2.png (digital back),
/// TDL1.png (canvas line), TDL2.png (canvas destination), TDPVC.png (plate). Automatic shows the
/// route's sign: the one numbered as the route's place in the map's list of routes. A kind with no
/// picture keeps the art the bus came with.
/// </summary>
public class TrocaItinerario : MonoBehaviour
{
	public Renderer[] meshsLetreiros;
	public Renderer[] meshsCapelinhasDigitais;
	public Renderer[] meshsLetreirosLonaSoLinha;
	public Renderer[] meshsLetreirosLonaSoDestinos;
	public Renderer[] meshsCapelinhasPVC;
	public bool usarLetreiroDigital;
	public bool usarCapelinhaDigital;
	public bool usarLetreiroLonaSoLinha;
	public bool usarLetreiroLonaSoDestino;
	public bool usarCapelinhaPVC;

	static readonly string[] nomesDosArquivos = { "TDE1", "TDE2", "TDL1", "TDL2", "TDPVC" };
	Dictionary<Renderer, Texture> texturasOriginais;

	public void TrocaItinerarioAutomatico()
	{
		int letreiro = CyveviaPrefs.GetInt("letreiro", -1);
		if (letreiro > -1 && MostraLetreiro(letreiro))
		{
			return;
		}
		MostraLetreiro(NumeroDaLinha());
		if (letreiro > -1)
		{
			// Past the last sign the choice goes back to automatic; the throw tells the caller
			// (CyveviaMobileControls.TrocaLetreiro) to count from automatic again.
			CyveviaPrefs.SetInt("letreiro", -1);
			throw new FileNotFoundException("Sem letreiro em dest/" + letreiro);
		}
	}

	// The route's place among the lines (continuous maps) or the entry points, as the route list shows them.
	int NumeroDaLinha()
	{
		string linha = CyveviaPrefs.GetString("entrypoint", "DEFAULT");
		if (MEPCONTROL.EhMapaContinuo())
		{
			rootListaDeLinhas lista = FindObjectOfType<rootListaDeLinhas>();
			return lista == null ? -1 : System.Array.IndexOf(lista.tdsAsLinhas, linha);
		}
		rootEntrypoints entrypoints = FindObjectOfType<rootEntrypoints>();
		return entrypoints == null ? -1 : System.Array.FindIndex(entrypoints.entrypointsFilhos, e => e.name == linha);
	}

	// True when the folder has a picture for a sign kind this bus has.
	bool MostraLetreiro(int id)
	{
		Renderer[][] grupos = { meshsLetreiros, meshsCapelinhasDigitais, meshsLetreirosLonaSoLinha, meshsLetreirosLonaSoDestinos, meshsCapelinhasPVC };
		bool[] usar = { usarLetreiroDigital, usarCapelinhaDigital, usarLetreiroLonaSoLinha, usarLetreiroLonaSoDestino, usarCapelinhaPVC };
		if (texturasOriginais == null)
		{
			texturasOriginais = new Dictionary<Renderer, Texture>();
		}
		bool achou = false;
		for (int i = 0; i < grupos.Length; i++)
		{
			if (!usar[i])
			{
				continue;
			}
			string arquivo = Application.persistentDataPath + "/dest/" + id + "/" + nomesDosArquivos[i] + ".png";
			Texture textura = File.Exists(arquivo) ? CyveviaUtils.CarregaTextura(arquivo) : null;
			achou |= textura != null;
			foreach (Renderer r in grupos[i])
			{
				if (!texturasOriginais.ContainsKey(r))
				{
					texturasOriginais[r] = r.material.mainTexture;
				}
				r.material.mainTexture = textura != null ? textura : texturasOriginais[r];
			}
		}
		return achou;
	}
}
