/*
 * Chooses the game's interface language when the scene starts and rewrites the entrance-scene
 * button labels into English when that language is active. Awake first settles the language,
 * saving a default picked from the system language the first time, then hands it to
 * AplicaTraducao, which is public so it can also be called later. Only "en-US" changes any label;
 * any other value leaves the texts as they were set in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>Traducao de alguns textos da Cena inicial</summary>
public class CYVEVIACanvasEntrada_Translate : MonoBehaviour {
	public Text jogarANoite, jogarTempoLocal, continuarJogo , carregarSave, iniciarJogo, iniciarJogo2, iniciarJogoMod;
    public Text botaoMods;
    public Text btPatrocine, opcoesSom, opcoesJogo, opcoesGraficas, opcoesExtras, opcoesExtras2;
	public Text opcoesConfigBaixas,opcoesConfigMedias,opcoesConfigAltas,opcoesConfigUltra, opcoesConfigsG1, opcoesConfigsG1Leve,downloadPC, chuva;

    /// <summary>
    /// Holds the language code settled in Awake: "pt-BR" or "en-US" when chosen here, or whatever
    /// was saved earlier under the "idioma" key. It is static, so one value is shared across
    /// instances.
    /// </summary>
    public static string linguagemDoJogo = string.Empty;

    private void Awake()
    {
        string lang = Application.systemLanguage.ToString();
        // The sentinel "vazia" means no language has been saved yet, and that is what triggers the
        // system-language choice below.
        linguagemDoJogo = CyveviaPrefs.GetString("idioma", "vazia");

        if (linguagemDoJogo.Equals("vazia"))
        {
            if (lang.Equals("Portuguese"))
            {
                linguagemDoJogo = "pt-BR";
                CyveviaPrefs.SetString("idioma", linguagemDoJogo);
            }else
            {
                linguagemDoJogo = "en-US";
                CyveviaPrefs.SetString("idioma", linguagemDoJogo);
            }
        }



        // In the lite build this Portuguese label is set first; for English, AplicaTraducao then
        // replaces it with its own lite text.
        if (MEPCONTROL.ehVersaoLite)
        {
            // texto inicial no loja com os dados da nova versao
            btPatrocine.text = "Quer mais ônibus?\nBaixe a versão completa!\njogo-sim.example";
        }

        AplicaTraducao(linguagemDoJogo);
    }

    public void AplicaTraducao(string lang)
    {

        if (lang.Equals("en-US"))
        {
            // A null Text reference makes its assignment throw. The catch swallows the exception,
            // so every label after the failing one keeps its scene text.
            try
            {
                jogarANoite.text = "Play at Night";
                jogarTempoLocal.text = "Local Time";
                continuarJogo.text = "Continue Game...";
                iniciarJogo.text = "New\nGame...";
                carregarSave.text = "Load\nSave...";
                iniciarJogo2.text = "New Game...";
                iniciarJogoMod.text = "Play with\nMod...";
                botaoMods.text = "Mods";
                opcoesSom.text = "Sounds";
                opcoesJogo.text = "Simulation Settings";
                opcoesGraficas.text = "Graphics Settings";
                opcoesExtras.text = "Extras";
                opcoesExtras2.text = "Extras 2";
                opcoesConfigBaixas.text = "Low";
                opcoesConfigMedias.text = "Med";
                opcoesConfigAltas.text = "High";
                opcoesConfigUltra.text = "Ultra";
                chuva.text = "Rain";
                opcoesConfigsG1.text = "Good\nSettings";
                opcoesConfigsG1Leve.text = "Light\nSettings";
                downloadPC.text = "Help and Tutorials Here";

            if (MEPCONTROL.ehVersaoLite)
                {
                    // texto inicial no loja com os dados da nova versao
                    btPatrocine.text = "Want more buses?\nGet the complete version!\njogo-sim.example";
                }
                else
                    btPatrocine.text = "Enjoying this game?\nBecome a sponsor and\nplay it without ads!";
            }
        catch{
                // nao faz nada
            }

        }

    }

}
