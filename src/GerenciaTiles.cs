using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xefier.Threading.Asynchronous;

public class GerenciaTiles : MonoBehaviour {

	public static string nomeDoMapa = "Aricanduva";
	public static bool loadSaveGame = false;

	/// <summary>
	/// Neighbour tiles are placed this far from the trigger, so it must match the tile size the
	/// scenes were built for.
	/// </summary>
	public static float distPraMover = 3000;
	/// <summary>
	/// Must stay above distPraAtivar, otherwise a tile could be unloaded while still in range to be
	/// reloaded, and the two would keep cycling.
	/// </summary>
	public static float distPraDesativar = 3101;
	public static float distPraAtivar = 2122;

    #region bool teste
    public static bool carregarTilesContinuamente = false;
	#endregion bool teste

    #region variaveis core
    /// <summary>
    /// Shared by all tile loads; CarregaCena waits for it to reach zero, so a load that never
    /// decrements it blocks every later tile.
    /// </summary>
    public static int contadorCenasCarregando = 0;
	/// <summary>
	/// Names are added before the load starts, so a tile that is still loading already counts as
	/// present.
	/// </summary>
	public static List<string> listaDeCenas = new List<string> ();
	public static bool jaCarregouCenaInicial = false;
	#endregion variaveis core

	public static string textoStatusTiles = string.Empty;

	#region variaveis tecnicas
	public static bool carregarDetalhes1 = false;
	public static bool carregarDetalhesPC = false;

	/// <summary>
	/// Static state outlives scene reloads, so the list, the loading counter and the flags are
	/// reset here before the first tile starts loading.
	/// </summary>
	void Awake(){
        carregarDetalhes1 = CyveviaPrefs.GetInt ("usarDetalhesExtras1", 0) == 1 ? true : false;
		carregarDetalhesPC = false;

		carregarTilesContinuamente = CyveviaPrefs.GetInt ("carregarTilesContinuamente", 0) == 1 ? true : false;

		listaDeCenas = new List<string> ();
		contadorCenasCarregando = 0;

		jaCarregouCenaInicial = false;

		loadSaveGame = CyveviaPrefs.GetInt ("loadSaveGame", 0) == 1 ? true : false;

		if (loadSaveGame) {
			StartCoroutine (GerenciaSaveGames.LoadSaveGame ());
		} else {
			//Caso sem save game
			StartCoroutine (CarregaCenaInicial ());
		}
	}

	void OnDestroy(){
		loadSaveGame = false;
	}

	/// <summary>
	/// Compares by exact name; a tile name and its "_det1" detail name are separate entries.
	/// </summary>
	public static bool ChecaSeJaTemCenaNaLista(string nomeDaCena){
		bool jaTem = false;
		foreach (string s in listaDeCenas) {
			if (s.ToString ().Equals (nomeDaCena)) {
				jaTem = true;
				break;
			}
		}
		return jaTem;
	}

	/// <summary>
	/// Checks the scene manager first and the list last, so a scene that is loaded but not listed
	/// is still treated as present.
	/// </summary>
	public static bool ChecaSeJaTaCarregada(string nomeDaCena){
		bool jaTa = SceneManager.GetSceneByName(nomeDoMapa + "_" + nomeDaCena).isLoaded;
		if (jaTa == false) {
			jaTa = ChecaSeJaTemCenaNaLista (nomeDaCena); //Sempre deixar por ultimo
		}
		return jaTa;
	}

	public static void Loga(string s){
		textoStatusTiles = s;
		Debug.Log (s);
	}

	#endregion variaveis tecnicas

    #region metodos core

    /// <summary>
    /// The counter is raised before the map name is read, so neighbour loads wait until the entry
    /// tile has been placed.
    /// </summary>
    public static IEnumerator CarregaCenaInicial(){

		contadorCenasCarregando++;

		nomeDoMapa = CyveviaPrefs.GetString ("mapa", "Aricanduva");

		string nomeDaCena = CyveviaPrefs.GetString ("tileQueTemOEntryPoint", "0x0");

		// Listed before the async load, so triggers fired during the load do not request the same
		// tile again.
		listaDeCenas.Add (nomeDaCena);

		//Carrega o tile primario
		AsyncOperation async = SceneManager.LoadSceneAsync (nomeDoMapa + "_" + nomeDaCena, LoadSceneMode.Additive);
		yield return async;

		//Posiciona no lugar correto
		GameObject objCenaCarregada = GameObject.Find (nomeDaCena);

		// The root object must have the same name as the tile, e.g. "0x0"; if it is missing, the
		// counter is still lowered so later tile loads do not wait forever.
		if (objCenaCarregada) {
			Debug.Log ("Carregou ok " + nomeDaCena);

			// Waits one physics step before lighting and GI updates run on the new tile.
			yield return new WaitForFixedUpdate ();

			//CarregouCenaInicial
			jaCarregouCenaInicial = true;
			//	AtualizaLuzesDaRua
			Async.Run (MEPCONTROL.AtualizaLuzesDaRua);
			//	AtualizaEnvio
			DynamicGI.UpdateEnvironment ();

			//ReduzContadorCarregando
			contadorCenasCarregando--;

			objCenaCarregada.GetComponent<CYVEVIATile> ().jaEncaixouOTile = true;

			textoStatusTiles = "Carregou: " + nomeDaCena;

		} else {
			Debug.LogError ("falhou " + nomeDaCena + " - Nao achou o obj dela!");
			contadorCenasCarregando--;
		}

	}

	#endregion metodos core

	#region metodos tecnicos

	#endregion metodos tecnicos

}
