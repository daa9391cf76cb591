/*
 * Marks a tile scene's root with its grid coordinates and manages how long that scene stays
 * loaded. When GerenciaTiles enables detail loading, a non-detail tile additively loads its
 * matching "_det1" scene at start and moves that scene's root onto its own position. Every 30
 * seconds it measures the distance to the main camera. Past the shared or custom radius, it
 * removes its name from GerenciaTiles.listaDeCenas and unloads its own scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using Xefier.Threading.Asynchronous;

public class CYVEVIATile : MonoBehaviour{

	public int coordX, coordY;

	Camera cameraAtual;

	/// <summary>
	/// Loaders set jaEncaixouOTile once the root has been moved into place; ehCenaDeDetalhes stops
	/// a detail tile from loading details of its own.
	/// </summary>
	public bool ehCenaDeDetalhes, jaEncaixouOTile;

	string nomeCenaDetalhes;

	bool podeCarregar;

	public bool useCustomRadiusToDisable;
	/// <summary>
	/// Replaces GerenciaTiles.distPraDesativar only while useCustomRadiusToDisable is set.
	/// </summary>
	public float customRadiusToDisable = 3001;

  void Awake(){
    cameraAtual = Camera.main; 
  }

	void Start(){
		if (!ehCenaDeDetalhes && GerenciaTiles.carregarDetalhes1) {
			CarregaDetalhes ();
		}

		// First check after 30 s, then every 30 s for the object's lifetime.
		InvokeRepeating ("DesativaQdTaLonge", 30, 30);

	}

	void DesativaQdTaLonge(){

		float distPraDescarregar = GerenciaTiles.distPraDesativar;

		if (useCustomRadiusToDisable) {
			distPraDescarregar = customRadiusToDisable;
		}

		if (Vector3.Distance (transform.position, cameraAtual.transform.position) > distPraDescarregar) {

			bool podeDesativar = true;

			// With continuous loading on, a far tile is unloaded only while
			// MEPCONTROL.ehCameraInterna is true.
			if (GerenciaTiles.carregarTilesContinuamente) {
				podeDesativar = MEPCONTROL.ehCameraInterna;		
			}

			if (podeDesativar) {
				GerenciaTiles.Loga ("Vai descarregar: " + gameObject.name);

				try {
					// Dropping the name lets ChecaSeJaTaCarregada report the tile as absent once
					// the unload finishes, so a trigger can load it again.
					GerenciaTiles.listaDeCenas.Remove (gameObject.name);
				} catch {
				}

				//Descarrega o tile 
				try {
					// The scene name is map name, underscore, root name, e.g. "Aricanduva" and
					// root "3x2" give "Aricanduva_3x2".
					SceneManager.UnloadSceneAsync (GerenciaTiles.nomeDoMapa + "_" + gameObject.name);
				} catch {
				}
			}
		}
	}

	void CarregaDetalhes(){
		podeCarregar = true;
		// E.g. coordX 3 and coordY -1 give "3x-1_det1".
		nomeCenaDetalhes = coordX.ToString () + "x" + coordY.ToString () + "_det1";
		if (GerenciaTiles.ChecaSeJaTaCarregada (nomeCenaDetalhes))
			return;
		
        StartCoroutine (CarregaCenaDetalhes ());
	}

	IEnumerator CarregaCenaDetalhes(){

		if (!podeCarregar) {
			yield return null;
		}
		podeCarregar = false;

		//	Carrega	o	detalhe1
		Debug.Log ("Vai carregar detalhes: " + nomeCenaDetalhes);
		// Listing the name first makes a repeated request see it as pending; raising the counter
		// makes trigger loads wait.
		GerenciaTiles.listaDeCenas.Add (nomeCenaDetalhes);
		GerenciaTiles.contadorCenasCarregando++;

		AsyncOperation async = SceneManager.LoadSceneAsync (GerenciaTiles.nomeDoMapa + "_" + nomeCenaDetalhes, LoadSceneMode.Additive);
		yield return async;
		// Relies on the detail scene's root object carrying exactly this name and a CYVEVIATile
		// component.
		GameObject objCenaCarregada = GameObject.Find (nomeCenaDetalhes);

		if (objCenaCarregada) {
			Debug.Log ("ok " + nomeCenaDetalhes);
			//	Move detalhe1
			Debug.Log ("vai mover a cena " + nomeCenaDetalhes);

			GerenciaTiles.Loga ("Posição da cena "+ nomeCenaDetalhes +" solta: " + objCenaCarregada.transform.position.ToString ());
			objCenaCarregada.transform.position = transform.position;
			GerenciaTiles.Loga ("Posição da cena "+ nomeCenaDetalhes +" encaixada: " + objCenaCarregada.transform.position.ToString ());


			Async.Run (MEPCONTROL.AtualizaLuzesDaRua);
			DynamicGI.UpdateEnvironment();
			objCenaCarregada.GetComponent<CYVEVIATile>().jaEncaixouOTile = true;
			GerenciaTiles.Loga ("Carregou: " + nomeCenaDetalhes);
		} else {
			// A missing root drops the name so a later request can retry.
			GerenciaTiles.listaDeCenas.Remove (nomeCenaDetalhes);
		}
		// Lowered on both branches so trigger loads waiting for zero can continue.
		GerenciaTiles.contadorCenasCarregando--;

	}
}
