/*
 * Finds the skins folder of the bus mod chosen earlier, lists the .txt files there in a dropdown,
 * and stores the chosen name in prefs before loading the map selection scene. Awake builds the
 * folder path from the mod's INI file and then fills the list, so every later step depends on that
 * path. Arrow keys cycle the dropdown with wraparound, Enter saves, and Escape frees memory and
 * returns to the bus selection scene. The static texture is set to null when the object is
 * destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.IO;
using System;
using UnityEngine.Events;
using XenStudio.UI;

public class cenaEscolhaSkinPastaMod : MonoBehaviour {
	private string busFile;

	private string pastaDaSkinNoAparelho;

	private string nomeDaSkinEscolhida;

	private string caminhoCompletoDaSkin;

	public static Texture2D load_s01_texture;

	public Dropdown listaEscolhaSkin;

	public Text textoNomeSkin;

	public RawImage imgSkin;

	public Text txtPasta;

	private void Update () {
		if (Input.GetKeyUp (KeyCode.Escape)) {
			GC.Collect ();
			Resources.UnloadUnusedAssets ();
			SceneManager.LoadScene ("LOAD1_cenaEscolhaOnibusMod");
		} else if (Input.GetKeyUp (KeyCode.LeftArrow)) {
			SetasVoltarAvancar (-1);
		} else if (Input.GetKeyUp (KeyCode.RightArrow)) {
			SetasVoltarAvancar (1);
		} else if (Input.GetKeyUp (KeyCode.Return)) {
			SalvaSkinEVaiProMapa ();
		}
	}

	public void clicouAtualizaSkinsDaPasta () {
		listaEscolhaSkin.ClearOptions ();
		AddSkinsDaPastaNaLista ();
		listaSkinsTrocouAtualizaVisualizacao ();
	}

	public void AddSkinsDaPastaNaLista () {
		try {
			List<string> list = new List<string> ();
			// If the folder does not exist, GetFiles throws and the empty catch leaves the
			// dropdown with no options.
			DirectoryInfo dir = new DirectoryInfo (pastaDaSkinNoAparelho);

			FileInfo[] info = dir.GetFiles ("*.txt");
			foreach (FileInfo f in info) {
				list.Add (f.Name);
			}

			listaEscolhaSkin.AddOptions(list);

		}
		catch {
		}
	}

	private void Awake ()	{
		// The mod file name comes from the onibusDaPasta pref. The return stops Awake from opening
		// a missing file, because LoadScene only switches scenes later.
		busFile = ProtonPaths.pastaMods+"/buses/" + CyveviaPrefs.GetString ("onibusDaPasta", "zzz");
		if (!File.Exists (busFile)) {
			Debug.LogError ("Mod inexistente! " + busFile);
			SceneManager.LoadScene (0);
			return;
		}

		INIParser inip = new INIParser ();
		inip.Open (busFile);
		String basePath = ProtonPaths.pastaMods+"/buses/" + inip.ReadValue ("config", "baseDir", "zzz") + "/";

		// Example: a baseDir of Bus1 with no skins key gives <mods>/buses/Bus1/skins/. The path
		// ends in a slash so a file name can be appended directly.
		pastaDaSkinNoAparelho = basePath + inip.ReadValue ("folders", "skins", "skins") + "/";
		try {
			txtPasta.text = pastaDaSkinNoAparelho;
		}
		catch {
		}

		inip.Close ();
		clicouAtualizaSkinsDaPasta ();
	}


	private void OnDestroy()
	{
		cenaEscolhaSkinPastaMod.load_s01_texture = null;
	}

	private void puxaSkinDoArquivo () {
		
	}

	public void listaSkinsTrocouAtualizaVisualizacao () {
		// The name comes from the text component, not from the dropdown index, and is joined to
		// the folder path to form the full skin path.
		nomeDaSkinEscolhida = textoNomeSkin.text;
		caminhoCompletoDaSkin = pastaDaSkinNoAparelho + nomeDaSkinEscolhida;
		puxaSkinDoArquivo ();
		GC.Collect ();
		Resources.UnloadUnusedAssets ();
	}


	public void SetasVoltarAvancar (int indice) {
		try {
			// Wraps both ways: with three options, index 2 plus 1 goes to 0, and index 0 minus 1
			// goes to 2.
			if (listaEscolhaSkin.value == listaEscolhaSkin.options.Count - 1 && indice > 0) {
				listaEscolhaSkin.value = 0;
			} else if (listaEscolhaSkin.value == 0 && indice < 0) {
				listaEscolhaSkin.value = listaEscolhaSkin.options.Count - 1;
			} else {
				listaEscolhaSkin.value = listaEscolhaSkin.value + indice;
			}
		}
		catch {
			listaEscolhaSkin.value = 0;
		}
	}


	public void SalvaSkinEVaiProMapa () {
		nomeDaSkinEscolhida = textoNomeSkin.text;
		// An empty name keeps the skin stored earlier, but prefs are still saved and the map scene
		// still loads.
		if( nomeDaSkinEscolhida != string.Empty){			
			CyveviaPrefs.SetString ( "skinDoMod", nomeDaSkinEscolhida );
		}

		CyveviaPrefs.Save ();
		SceneManager.LoadScene ("LOAD3_cenaEscolhaMapa");
	}

}
