/*
 * Translates the labels of the in-game menu canvas into English. On Awake it takes the string
 * stored under the key "idioma", with "en-US" as the default argument, and only for that exact
 * value overwrites each Inspector-assigned Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TraduzCanvasPC : MonoBehaviour {

	public 	Text Entrada,Letreiros,Controles,HoraEClima,Sair,Teclado,Mouse,TecladoNumerico,MouseETeclado;
	public 	Text VolanteLogitech,VolanteThrustmaster,VolanteGenerico,SensibilidadeTeclado,SeuOnibus,AjusteDoBanco,SalvarJogo,CarregarJogo;

	private void Awake () {
		AplicaTraducao( CyveviaPrefs.GetString ("idioma","en-US") );
	}

	private void AplicaTraducao (  string lang ) {
		if (lang.Equals ("en-US")) {
			// One try covers every assignment, so an unassigned Text ends the block silently and
			// all later labels keep their scene text.
			try{
				Entrada.text = "Start Screen";
				Letreiros.text = "Destination";
				Controles.text = "Controls";
				HoraEClima.text = "Time and Date";
				Sair.text = "Exit Game";
				Teclado.text = "Keyboard";
				Mouse.text = "Mouse";
				TecladoNumerico.text = "Numeric Keypad";
				MouseETeclado.text = "Mouse + Keyboard";
				VolanteLogitech.text = "St Wheel Logitech";
				VolanteThrustmaster.text = "St Thrustmaster";
				VolanteGenerico.text = "Generic St Wheel";
				SensibilidadeTeclado.text = "Keyboard Sens.";
				SeuOnibus.text = "Your Bus";
				AjusteDoBanco.text = "Seat Adjustment";
				SalvarJogo.text = "Save game...";
				CarregarJogo.text = "Load game..";
			}catch{
			}
		}
	}
}
