using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xefier.Threading.Asynchronous;

public class load_det1 : MonoBehaviour {
	
	private string nomeCenaDetalhes1;
	private string nomeCenaDetalhes2;
	private bool podeCarregar;


	/// <summary>
	/// Only loads "&lt;mapa&gt;_det1" when the extra-details preference is 1; otherwise this loader
	/// removes itself.
	/// </summary>
	void Start(){
		if (CyveviaPrefs.GetInt ("usarDetalhesExtras1", 0) == 1) {
			podeCarregar = true;
			string mapa = CyveviaPrefs.GetString ("mapa", string.Empty);
			nomeCenaDetalhes1 = mapa + "_det1";
			nomeCenaDetalhes2 = mapa + "_det2";
			StartCoroutine (CarregaCenaDetalhes (nomeCenaDetalhes1));
		} else {
			Destroy (gameObject);
		}
	}

	IEnumerator CarregaCenaDetalhes(string cenaPraCarregar){

		// Yielding null only delays one frame; it does not stop a second run.
		if (!podeCarregar) {
			yield return null;
		}
		podeCarregar = false;

		Debug.Log ("Vai carregar detalhes: " + cenaPraCarregar);

		//ATUALIZA CONTADOR DE CENAS CARREGANDO
		MEPCONTROL.contadorCenasCarregandoNaoTiled++;

		//ASYNC CARREGA A CENA cenaT
		AsyncOperation async = SceneManager.LoadSceneAsync(cenaPraCarregar, LoadSceneMode.Additive);
		yield return async;

		//ATUALIZA LUZ DAS RUAS E CHAMA UPDATE ENVIRONMENT
		Async.Run (MEPCONTROL.AtualizaLuzesDaRua);
		DynamicGI.UpdateEnvironment();



		//DECREMENTA O CONTADOR DE CENAS CARREGANDO
		MEPCONTROL.contadorCenasCarregandoNaoTiled--;

	}
}
