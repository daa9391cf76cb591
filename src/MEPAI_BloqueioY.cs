using UnityEngine;

//Esse script é o que gerencia os semaforos invisiveis.
public class MEPAI_BloqueioY : MonoBehaviour {
	public MEPAI_BloqueioYArea Area1, Area2;
	public GameObject bloqueio1, bloqueio2;
	bool podeAtivarSemaforoInvisivel;
	/// <summary>
	/// Seconds into the cycle; only advances while both areas report a bus.
	/// </summary>
	float TikTak;

	void Update () {
		//se tem carro nas 2 areas
		podeAtivarSemaforoInvisivel = 
			Area1.temCarroNessaArea && Area2.temCarroNessaArea;

		//se tiver algum carro nas areas, fica ativo, senão desativa
		if (podeAtivarSemaforoInvisivel) {
			//só alterna se tiver carros nas areas. 
			//CYCLE = 24 SEGUNDOS
			TikTak += Time.deltaTime;

			// Phases: 0-10 s only bloqueio1, 10-12 s both, 12-22 s only bloqueio2, 22-24 s both,
			// then a reset near 24-25 s.
			if (TikTak <= 10f) {
				bloqueio1.SetActive(true);
				bloqueio2.SetActive(false);
				//10 SEGUNDOS
			} else if (TikTak <= 12f) {
				bloqueio1.SetActive(true);
				bloqueio2.SetActive(true);
				//2 SEGUNDOS
			} else if (TikTak <= 22f) {
				bloqueio1.SetActive(false);
				bloqueio2.SetActive(true);
				//10 segundos
			} else if (TikTak <= 24f) {
				bloqueio1.SetActive(true);
				bloqueio2.SetActive(true);
				//2 segundos
			} else if (TikTak <= 25f) {
				TikTak = 0f;
			}
		} else {
			// With either area empty both blockers are off and the cycle restarts from zero.
			bloqueio1.SetActive(false);
			bloqueio2.SetActive(false);
			TikTak = 0f;
		}
	}
}
