/*
 * Each toggle pairs with a preference key whose name can differ from the field's, such as
 * opSomCarrosAI with somCarros or opSomBarulhosLataria with somBatecao. SalvaOpcoes runs before
 * each scene change, so the next scene reads the updated values. In the lite version, Awake also
 * hides the desativarNaLite objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Sound options screen. Awake loads every toggle from CyveviaPrefs, and every way out saves them all
/// back as 1 or 0.
/// </summary>
public class cenaOpcoesSom : MonoBehaviour
{
    /// <summary>
    /// Each toggle's key is named twice, once in Awake and once in SalvaOpcoes, so renaming a key
    /// means changing both places.
    /// </summary>
    public UnityEngine.UI.Toggle opSomAmbiente;
    public UnityEngine.UI.Toggle opSomCarrosAI;
    public UnityEngine.UI.Toggle opSomBarulhosLataria;
    public UnityEngine.UI.Toggle opSomParadaSolicitada;
    public UnityEngine.UI.Toggle opSomValidadorCatraca;
    public UnityEngine.UI.Toggle opSomArDoFreio;
    public UnityEngine.UI.Toggle opSomPassMotorista;
    public UnityEngine.UI.Toggle opSomPassEntreSi;
    /// <summary>
    /// These objects are hidden when MEPCONTROL.ehVersaoLite is set. An entry that throws on
    /// SetActive is skipped by the empty catch in Awake.
    /// </summary>
    public GameObject[] desativarNaLite;

    // Update is called once per frame
    public void Update()
    {
        // GetKeyUp fires once on release, so holding Escape saves and leaves only once.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            clicouVoltar();
        }
    }

    public void clicouVoltar()
    {
        SalvaOpcoes();
        // Build index 0 is the first scene in the build settings.
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Stores each toggle as 1 when on and 0 when off, then calls Save once after all eight writes.
    /// </summary>
    void SalvaOpcoes()
    {
        if (opSomAmbiente.isOn)
        {
            CyveviaPrefs.SetInt("somAmbiente", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("somAmbiente", 0);
        }


        if (opSomCarrosAI.isOn)
        {
            CyveviaPrefs.SetInt("somCarros", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("somCarros", 0);
        }


        if (opSomBarulhosLataria.isOn)
        {
            CyveviaPrefs.SetInt("somBatecao", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("somBatecao", 0);
        }

        if (opSomParadaSolicitada.isOn)
        {
            CyveviaPrefs.SetInt("somParadaSolicitada", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("somParadaSolicitada", 0);
        }

        if (opSomValidadorCatraca.isOn)
        {
            CyveviaPrefs.SetInt("somValidadorCatraca", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("somValidadorCatraca", 0);
        }

        if (opSomArDoFreio.isOn)
        {
            CyveviaPrefs.SetInt("somArDoFreio", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("somArDoFreio", 0);
        }

        if (opSomPassMotorista.isOn)
        {
            CyveviaPrefs.SetInt("somPassageirosComMotorista", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("somPassageirosComMotorista", 0);
        }

        if (opSomPassEntreSi.isOn)
        {
            CyveviaPrefs.SetInt("somPassEntreSi", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("somPassEntreSi", 0);
        }

        CyveviaPrefs.Save();

    }

    public void clicouOpcoesVozes()
    {
        SalvaOpcoes();
        // Saves first, so the sound choices are kept while on the voices screen, whose back button
        // loads "op som".
        SceneManager.LoadScene("op vozes");
    }

    void Awake()
    {
        // Any stored value other than 1 turns a toggle off. A missing key uses the default, which
        // is 1 here, so on first run these toggles start on.
        if (CyveviaPrefs.GetInt("somAmbiente", 1) == 1)
        {
            opSomAmbiente.isOn = true;
        }
        else
        {
            opSomAmbiente.isOn = false;
        }

        if (CyveviaPrefs.GetInt("somCarros", 1) == 1)
        {
            opSomCarrosAI.isOn = true;
        }
        else
        {
            opSomCarrosAI.isOn = false;
        }

        if (CyveviaPrefs.GetInt("somBatecao", 1) == 1)
        {
            opSomBarulhosLataria.isOn = true;
        }
        else
        {
            opSomBarulhosLataria.isOn = false;
        }

        if (CyveviaPrefs.GetInt("somParadaSolicitada", 1) == 1)
        {
            opSomParadaSolicitada.isOn = true;
        }
        else
        {
            opSomParadaSolicitada.isOn = false;
        }

        if (CyveviaPrefs.GetInt("somValidadorCatraca", 1) == 1)
        {
            opSomValidadorCatraca.isOn = true;
        }
        else
        {
            opSomValidadorCatraca.isOn = false;
        }

        if (CyveviaPrefs.GetInt("somArDoFreio", 1) == 1)
        {
            opSomArDoFreio.isOn = true;
        }
        else
        {
            opSomArDoFreio.isOn = false;
        }

        if (CyveviaPrefs.GetInt("somPassEntreSi", 1) == 1)
        {
            opSomPassEntreSi.isOn = true;
        }
        else
        {
            opSomPassEntreSi.isOn = false;
        }

        // This one defaults to 0, so it starts off when nothing is stored yet.
        if (CyveviaPrefs.GetInt("somPassageirosComMotorista", 0) == 1)
        {
            opSomPassMotorista.isOn = true;
        }
        else
        {
            opSomPassMotorista.isOn = false;
        }

        // Hiding objects does not change toggle values, so any hidden toggle keeps its loaded
        // value and is still written by SalvaOpcoes.
        if (MEPCONTROL.ehVersaoLite)
        {
            foreach (var elemento in desativarNaLite)
            {
                // An exception from one element is swallowed, so the loop moves on to the rest.
                try
                {
                    elemento.SetActive(false);
                }
                catch
                {

                }
            }
        }
    }
}
