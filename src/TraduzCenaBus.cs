/*
 * Rewrites the bus-scene labels into English on Awake when the saved language is "en-US"; any
 * other saved value leaves the scene texts unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>Traducao dos textos na cena do onibus</summary>
public class TraduzCenaBus : MonoBehaviour
{
    public Text avisoOnibusBloqueados, escolherPintura, paginaArtista3D
        , usarVersaoLite, usarCambioManual, usarEmbreagem, usarCobrador, usarPlacas, avisoLiteAnimacoes;

    private void Awake()
    {
        // With no saved "idioma" value the default here is "en-US", so this scene shows English
        // even before the entrance scene has saved a language.
        AplicaTraducao(CyveviaPrefs.GetString("idioma", "en-US"));
    }

    private void AplicaTraducao(string lang)
    {

        if (lang.Equals("en-US"))
        {
            // A null label reference throws, and the catch skips the remaining assignments.
            try
            {

                avisoOnibusBloqueados.text = "DO YOU LIKE THIS? BECOME A DONOR AND PLAY WITHOUT ADS!";
                escolherPintura.text = "select skin...";
                paginaArtista3D.text = "3D\nartist's\npage";
                usarVersaoLite.text = "Lite";
                usarCambioManual.text = "Man. Gearbox";
                usarEmbreagem.text = "Clutch";
                usarCobrador.text = "Collector";
                usarPlacas.text = "Signs";
                avisoLiteAnimacoes.text = "NOTICE: enabling 'lite' will disable extra animations (windows, wipers etc).";
            }
            catch
            {
                // nao faz nada
            }
        }

    }
}
