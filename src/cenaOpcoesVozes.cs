using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Passenger voice timing sliders, stored as floats under the tmpVozes keys.
/// </summary>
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
    /// These defaults are used when a key was never saved and by the reset button. A Slider clamps
    /// any value outside its min/max.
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
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            clicouVoltar();
        }
    }

    void Awake()
    {
        CarregaOpcoes();
    }

    void CarregaOpcoes()
    {
        sliderSaudacoes.value = MepPrefs.GetFloat("tmpVozesSaudacoes", defSaudacoes);
        sliderDespedidas.value = MepPrefs.GetFloat("tmpVozesDespedidas", defDespedidas);
        sliderPassouDoPonto.value = MepPrefs.GetFloat("tmpVozesPassouDoPonto", defPassouDoPonto);
        sliderVelocidadeAlta.value = MepPrefs.GetFloat("tmpVozesVelocidadeAlta", defVelocidadeAlta);
        sliderVelocidadeBaixa.value = MepPrefs.GetFloat("tmpVozesVelocidadeBaixa", defVelocidadeBaixa);
        sliderReclamacoes.value = MepPrefs.GetFloat("tmpVozesReclamacoes", defReclamacoes);
        sliderFreadas.value = MepPrefs.GetFloat("tmpVozesFreadas", defFreadas);
    }

    void SalvaOpcoes()
    {
        MepPrefs.SetFloat("tmpVozesSaudacoes", sliderSaudacoes.value);
        MepPrefs.SetFloat("tmpVozesDespedidas", sliderDespedidas.value);
        MepPrefs.SetFloat("tmpVozesPassouDoPonto", sliderPassouDoPonto.value);
        MepPrefs.SetFloat("tmpVozesVelocidadeAlta", sliderVelocidadeAlta.value);
        MepPrefs.SetFloat("tmpVozesVelocidadeBaixa", sliderVelocidadeBaixa.value);
        MepPrefs.SetFloat("tmpVozesReclamacoes", sliderReclamacoes.value);
        MepPrefs.SetFloat("tmpVozesFreadas", sliderFreadas.value);
        MepPrefs.Save();
    }

    public void clicouVoltar()
    {
        SalvaOpcoes();
        // Returns to the sound options screen, the scene that opens this one.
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
        // Reset is written to MepPrefs at once, not only when the screen is left.
        SalvaOpcoes();
    }
}
