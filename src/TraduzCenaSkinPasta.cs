/*
 * Translates the folder-based skin screen into English when the stored language is exactly
 * "en-US". This covers the map prompt, the refresh, bundled-skin and gallery buttons, and several
 * warnings about the skins directory. Any other value keeps the scene's texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class TraduzCenaSkinPasta : MonoBehaviour {

	public 	Text escolherMapa,avisoTela,skinsLiberadas,botaoRefreshSkins,botaoSkinsEmbutidas;
	public 	Text txtAvisoPastaSkins,btAjuda,btCarregarDaGaleria,txtAvisoTestarSkin,txtAvisoBetaSkin;


	private void Awake () {
		AplicaTraducao( CyveviaPrefs.GetString ("idioma","en-US") );
	}

	private void AplicaTraducao (  string lang ) {
		if (lang.Equals ("en-US")) {
			try{
				// Button captions embed \n to wrap onto fixed lines. Shortening a caption may need
				// its breaks moved.
				btAjuda.text = "tutorial &\ndownload\n+ skins";
				escolherMapa.text = "select map...";
				avisoTela.text = "In the future skins will be placed in a folder!";
				skinsLiberadas.text = "*** UNLOCKED SKINS FOR THIS SESSION! ***";
				botaoRefreshSkins.text = "refresh\nlist";
				botaoSkinsEmbutidas.text = "bundled\nskins...";
				txtAvisoPastaSkins.text = "*** PUT SKINS (JPG or PNG) INSIDE THE DIRECTORY LISTED BELOW ***";
				btCarregarDaGaleria.text = "pick\nfrom\ngallery...";
				txtAvisoTestarSkin.text = "To test your skins while editing, use the\nReload skin button in the game tools!";
				txtAvisoBetaSkin.text = "BETA: skins for articulated buses don't work here! Put in the directory. The back part has t1_ before filename.";
			}catch{
			}
		}
	}

}
