/*
 * An edge trigger on a tile that loads the neighbouring tile scene in one grid direction. An
 * attempt starts from the player staying inside the trigger, or from a repeating timer when
 * continuous loading is on, or once at start if loadAtStart is set. Each attempt goes through
 * TentaCarregar, which checks the camera's distance and side, skips neighbours already loaded or
 * listed, and starts CarregaCena. CarregaCena waits until no other tile load is counted, loads the
 * scene additively, and moves its root one distPraMover step from this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using Xefier.Threading.Asynchronous;

public class CYVEVIATile_Trigger : MonoBehaviour {

	/// <summary>
	/// Supplies the coordinates of the tile this trigger sits on.
	/// </summary>
	public CYVEVIATile scriptTile;

	const string strTagPlayer = "Player";
	Camera cameraAtual;

	/// <summary>
	/// 4 targets the neighbour at x-1, 6 at x+1, 8 at y+1 and 2 at y-1; any other value loads
	/// nothing.
	/// </summary>
	public int tipoTile;
	public bool loadAtStart;

	/// <summary>
	/// jaTrigouSaPorra blocks OnTriggerStay for about half a second after each attempt; Update
	/// clears it.
	/// </summary>
	bool podeCarregar, jaTrigouSaPorra;
	float contadorJaTrigou;

	void Awake(){
		cameraAtual = Camera.main;

		// First attempt after 15 s, then at one interval between 7 and 15 s, picked once here.
		if(GerenciaTiles.carregarTilesContinuamente) //loadgroundcontinuously
			InvokeRepeating ("TentaCarregarAuto", 15, Random.Range (7f, 15f));
	}

	void Start(){
		if (loadAtStart) {
			Debug.LogError ("Vai carregar cenario forcado pq ta no LoadAtStart do trigger... ");
			// A forced load skips both the distance check and the side check.
			TentaCarregar (true, true);
		}
	}

	void TentaCarregarAuto(){
		TentaCarregar (false);
	}

	void Update(){
		if (jaTrigouSaPorra) {
			contadorJaTrigou += Time.deltaTime;
			
			if(contadorJaTrigou >= 0.5f){
				contadorJaTrigou = 0;
				jaTrigouSaPorra = false;
			}
		}
	}

	void OnTriggerStay(Collider c){

		// In continuous mode the timer drives loading, so contacts are ignored.
		if (GerenciaTiles.carregarTilesContinuamente) {
			return;
		}

		if (jaTrigouSaPorra) {
			return;
		}

		if (c.CompareTag (strTagPlayer)) {
			TentaCarregar (true);
		}
	}

	public void TentaCarregar(bool veioDoTrigger = false, bool loadForcado = false){
		// Set even when nothing loads, so every attempt restarts the half-second throttle.
		jaTrigouSaPorra = true;

		// Without forcing, the camera must be closer than distPraAtivar to this trigger.
		if (loadForcado || Vector3.Distance(transform.position, cameraAtual.transform.position) < GerenciaTiles.distPraAtivar) {

			//ChecaDirecaoDaCamera()
			Vector3 difPraCenter = cameraAtual.transform.position - transform.position;
			float dist = difPraCenter.magnitude;
			Vector3 dir = difPraCenter / dist;

			podeCarregar = true;

			int coordXTileAtual = scriptTile.coordX;
			int coordYTileAtual = scriptTile.coordY;

			switch (tipoTile) {
			case 4: 

				// Timer calls need the camera on the neighbour's side, here dir.x negative; calls
				// from the trigger skip this.
				if (dir.x >= 0 && !veioDoTrigger) {
					return;
				}

				// E.g. tile 3x2 with tipoTile 4 targets "2x2".
				coordXTileAtual--;

				// Checked without the map prefix, the form kept in listaDeCenas.
				if (GerenciaTiles.ChecaSeJaTaCarregada (coordXTileAtual.ToString() + "x" + coordYTileAtual.ToString()))
					return;

				StartCoroutine (CarregaCena (coordXTileAtual, coordYTileAtual));
				break;
			case 6: 

				if (dir.x <= 0 && !veioDoTrigger) {
					return;
				}

				coordXTileAtual++;

				if (GerenciaTiles.ChecaSeJaTaCarregada (coordXTileAtual.ToString() + "x" + coordYTileAtual.ToString()))
					return;

				StartCoroutine (CarregaCena (coordXTileAtual, coordYTileAtual));

				break;
			case 8: 
				
				if (dir.z <= 0 && !veioDoTrigger) {
					return;
				}

				coordYTileAtual++;

				if (GerenciaTiles.ChecaSeJaTaCarregada (coordXTileAtual.ToString() + "x" + coordYTileAtual.ToString()))
					return;

				StartCoroutine (CarregaCena (coordXTileAtual, coordYTileAtual));

				break;
			case 2: 

				if (dir.z >= 0 && !veioDoTrigger) {
					return;
				}

				coordYTileAtual--;

				if (GerenciaTiles.ChecaSeJaTaCarregada (coordXTileAtual.ToString() + "x" + coordYTileAtual.ToString()))
					return;

				StartCoroutine (CarregaCena (coordXTileAtual, coordYTileAtual));
				break;
			}//switch			
		}
	}

	IEnumerator CarregaCena(int tileX, int tileY){

		if (!podeCarregar) {
			yield return null;
		}
		podeCarregar = false;

		string nomeDaCena = tileX.ToString() + "x" + tileY.ToString();

		GerenciaTiles.Loga ("Vai carregar: " + nomeDaCena);

		//ADICIONA NA LISTA DE CENAS CARREGANDO
		GerenciaTiles.listaDeCenas.Add (nomeDaCena);

		//ESPERA ALEATORIAMENTE ATE O CONTADOR DE CENAS CARREGANDO FOR ZERO
		while (GerenciaTiles.contadorCenasCarregando > 0) {
			// Random 0.5–1.5 s polling staggers waiting triggers; a load starts only once no other
			// tile load is counted.
			yield return new WaitForSeconds (Random.Range (0.5f, 1.5f));
		}
		// Raised right after the wait so the next waiter keeps waiting.
		GerenciaTiles.contadorCenasCarregando++;

		//ASYNC CARREGA A CENA cenaT
		AsyncOperation async = SceneManager.LoadSceneAsync (GerenciaTiles.nomeDoMapa + "_" + nomeDaCena, LoadSceneMode.Additive);
		yield return async;
		// The loaded scene's root must be named exactly like the tile, e.g. "2x2".
		GameObject objCenaCarregada = GameObject.Find (nomeDaCena);

		if (objCenaCarregada) {
			Debug.Log ("ok " + nomeDaCena);
			//Posiciona no lugar correto

			Debug.Log ("vai mover a cena " + nomeDaCena);

			Vector3 posFinal = Vector3.zero;

			switch (tipoTile) {
			case 4: 
				// E.g. a trigger at x=3000 with distPraMover 3000 puts the west neighbour's root
				// at x=0, keeping y and z.
				posFinal = new Vector3 (transform.position.x - GerenciaTiles.distPraMover, transform.position.y, transform.position.z);
				break;
			case 6: 
				posFinal = new Vector3 (transform.position.x + GerenciaTiles.distPraMover, transform.position.y, transform.position.z);
				break;
			case 8: 
				posFinal = new Vector3 (transform.position.x, transform.position.y, transform.position.z + GerenciaTiles.distPraMover);
				break;
			case 2: 
				posFinal = new Vector3 (transform.position.x, transform.position.y, transform.position.z - GerenciaTiles.distPraMover);
				break;
			}

			GerenciaTiles.Loga ("Posição da cena "+ nomeDaCena +" solta: " + objCenaCarregada.transform.position.ToString ());
			objCenaCarregada.transform.position = posFinal;
			GerenciaTiles.Loga ("Posição da cena "+ nomeDaCena +" encaixada: " + objCenaCarregada.transform.position.ToString ());

			// Hands the street-light refresh to Async.Run and recomputes environment lighting for
			// the new geometry.
			Async.Run (MEPCONTROL.AtualizaLuzesDaRua);
			DynamicGI.UpdateEnvironment();
			//ajusta variaveis

			objCenaCarregada.GetComponent<CYVEVIATile>().jaEncaixouOTile = true;
		
			GerenciaTiles.Loga ("Carregou: " + nomeDaCena);
		} else {
			// A missing root drops the name so a later attempt can retry.
			GerenciaTiles.listaDeCenas.Remove (nomeDaCena);
		}

		//DECREMENTA CONTADOR DE CENAS CARREGANDO
		GerenciaTiles.contadorCenasCarregando--;
	}

}
