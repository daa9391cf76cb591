/*
 * Each of the seven sliders is bound to a tmpVozes float preference. Awake fills them from stored
 * values or the def* fallbacks, and clicouReset puts those fallbacks back. Leaving by Escape or
 * the back button saves and loads the "op som" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class cenaOpcoesVozes : MonoBehaviour
{
    public UnityEngine.UI.Slider sliderSaudacoes;
    public UnityEngine.UI.Slider sliderDespedidas;
    public UnityEngine.UI.Slider sliderPassouDoPonto;
    public UnityEngine.UI.Slider sliderVelocidadeAlta;
    public UnityEngine.UI.Slider sliderVelocidadeBaixa;
    public UnityEngine.UI.Slider sliderReclamacoes;
    public UnityEngine.UI.Slider sliderFreadas;
    /// <summary>
    /// These are used both when a key is missing on load and by clicouReset, so a first run shows
    /// Despedidas at 300. Assigning a value outside a slider's range clamps it.
    /// </summary>
    float defSaudacoes = 20;
    float defDespedidas = 300;
    float defPassouDoPonto = 5;
    float defVelocidadeAlta = 25;
    float defVelocidadeBaixa = 25;
    float defReclamacoes = 20;
    float defFreadas = 10;

    // Update is called once per frame
    public void Update()
    {
        // GetKeyUp fires once on release, so one Escape press saves and leaves once.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            clicouVoltar();
        }
    }

    void Awake()
    {
        CarregaOpcoes();
    }

    /// <summary>
    /// Reads each key with its def* value as fallback. The slider's own range and whole-number
    /// setting then shape the value shown.
    /// </summary>
    void CarregaOpcoes()
    {
        sliderSaudacoes.value = CyveviaPrefs.GetFloat("tmpVozesSaudacoes", defSaudacoes);
        sliderDespedidas.value = CyveviaPrefs.GetFloat("tmpVozesDespedidas", defDespedidas);
        sliderPassouDoPonto.value = CyveviaPrefs.GetFloat("tmpVozesPassouDoPonto", defPassouDoPonto);
        sliderVelocidadeAlta.value = CyveviaPrefs.GetFloat("tmpVozesVelocidadeAlta", defVelocidadeAlta);
        sliderVelocidadeBaixa.value = CyveviaPrefs.GetFloat("tmpVozesVelocidadeBaixa", defVelocidadeBaixa);
        sliderReclamacoes.value = CyveviaPrefs.GetFloat("tmpVozesReclamacoes", defReclamacoes);
        sliderFreadas.value = CyveviaPrefs.GetFloat("tmpVozesFreadas", defFreadas);
    }

    /// <summary>
    /// Writes the current slider values, whatever they are, then one Save persists all seven.
    /// </summary>
    void SalvaOpcoes()
    {
        CyveviaPrefs.SetFloat("tmpVozesSaudacoes", sliderSaudacoes.value);
        CyveviaPrefs.SetFloat("tmpVozesDespedidas", sliderDespedidas.value);
        CyveviaPrefs.SetFloat("tmpVozesPassouDoPonto", sliderPassouDoPonto.value);
        CyveviaPrefs.SetFloat("tmpVozesVelocidadeAlta", sliderVelocidadeAlta.value);
        CyveviaPrefs.SetFloat("tmpVozesVelocidadeBaixa", sliderVelocidadeBaixa.value);
        CyveviaPrefs.SetFloat("tmpVozesReclamacoes", sliderReclamacoes.value);
        CyveviaPrefs.SetFloat("tmpVozesFreadas", sliderFreadas.value);
        CyveviaPrefs.Save();
    }

    public void clicouVoltar()
    {
        SalvaOpcoes();
        // Returns by scene name, whereas the sound screen leaves to build index 0.
        SceneManager.LoadScene("op som");
    }

    public void clicouReset()
    {
        sliderSaudacoes.value = defSaudacoes;
        sliderDespedidas.value = defDespedidas;
        sliderPassouDoPonto.value = defPassouDoPonto;
        sliderVelocidadeAlta.value = defVelocidadeAlta;
        sliderVelocidadeBaixa.value = defVelocidadeBaixa;
        sliderReclamacoes.value = defReclamacoes;
        sliderFreadas.value = defFreadas;
        // Reset is written to CyveviaPrefs at once, not only when the screen is left.
        SalvaOpcoes();
    }
}
