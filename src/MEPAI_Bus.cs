/*
 * Each time it is enabled, chooses a random skin group for this bus and passes it to TrocaSkin_AI
 * to apply, unless map skins are turned off. Awake runs first, so the component is resolved before
 * use.
 */
using UnityEngine;

public class MEPAI_Bus : MonoBehaviour {

	public string destinoLetreiro;

	public int setorDesteBus;

	public TrocaSkin_AI scriptTrocadorSkin;

	void Awake(){
		if (!scriptTrocadorSkin)
			scriptTrocadorSkin = GetComponent<TrocaSkin_AI> ();
	}

	void AtualizaSkinDeAcordoComARota(){
					if (!MepSkinManager.usarSkinsDoMapa)
						return;
				
				int lengthSemSkins = MepSkinManager.instance.grupoDeSkins.Length - 1;
		
		if (lengthSemSkins > 0) {
			// Integer Random.Range excludes its maximum: with 4 groups it returns 0 to 2, so the
			// last group is never chosen. With a single group, setorDesteBus keeps its current
			// value.
			setorDesteBus = Random.Range (0, lengthSemSkins);
		} else {
			lengthSemSkins = 0;
		}
				
				scriptTrocadorSkin.setorDesteBus = setorDesteBus;


				//CHAMA A TROCA 
				scriptTrocadorSkin.AlteraSkinDoMapa();
	}

	void OnEnable(){
		AtualizaSkinDeAcordoComARota ();
	}

}
