using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The compatibility notice that New Game opens while pref mostrarAvisoDeCompatibilidade is 1. Its
/// button stores 0, so the notice shows once, and goes on to the bus choice.
/// </summary>
public class cenaAvisoCompatibilidade : MonoBehaviour
{
    public void clicouContinuar()
    {
        CyveviaPrefs.SetInt("mostrarAvisoDeCompatibilidade", 0);
        CyveviaPrefs.Save();
        SceneManager.LoadScene("LOAD1_cenaEscolhaOnibus");
    }
}
