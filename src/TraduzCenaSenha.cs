/*
 * Translates the username and password screen into English when the stored language is exactly
 * "en-US". This covers the back button, both field labels and two explanatory messages.
 */
using UnityEngine;
using UnityEngine.UI;

public class TraduzCenaSenha : MonoBehaviour {

	public 	Text btVoltar,msgEmbaixo,labelUser,labelSenha,labelSuperior;

	private void Awake () {
		AplicaTraducao( CyveviaPrefs.GetString ("idioma","en-US") );
	}

	private void AplicaTraducao (  string lang ) {
		if (lang.Equals ("en-US")) {
			try{
				btVoltar.text = "back";
				msgEmbaixo.text = "This is for the PC version, or to restore it on another device.";
				labelUser.text = "Username";
				labelSenha.text = "Password";
				// The \n sequences are line breaks inside the message, so the on-screen layout
				// depends on where they sit in this string.
				labelSuperior.text = "If you are a L3 donor, please write to support@busgame.example and provide us the Google Play invoice number. So you'll be able to gain full access to the PC version too! The code comes at your Google email and may be retrieved at:\npayments.google.com\nPLEASE, WRITE ONLY IF YOU HAVE A VALID CODE, IT WILL BE NECESSARY!\nKeep the Google invoice to restore it in the future.";
				}catch{
			}
		}
	}

}
