/*
 * Runs the map choice screen. Start restores three option toggles from CyveviaPrefs, fills the
 * dropdown with map names, and shows a preview. The lite build offers only Aricanduva. Escape goes
 * back to one of two skin scenes, the arrow keys cycle the list, and Return saves the map name and
 * toggle states. It then opens the route scene, which reads "mapa" back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class cenaEscolhaMapa : MonoBehaviour
{

    string nomeDoMapa;

    public Dropdown listaEscolhaMapa;
    public Text txtEscolhaMapa;
    public RawImage imgDemoMapa;
    public Toggle usarDetalhesExtras, usarSkinsDoMapa, usarSkinsPersonalizadas;

    // Use this for initialization
    void Start()
    {
        usarDetalhesExtras.isOn = CyveviaPrefs.GetInt("usarDetalhesExtras1", 0) == 1;
        usarSkinsDoMapa.isOn = CyveviaPrefs.GetInt("usarSkinsDoMapa", 0) == 1;
        usarSkinsPersonalizadas.isOn = CyveviaPrefs.GetInt("usarModsDeSkinsNoTrafego", 0) == 1;
        // Run once after restoring the toggles, so the custom-skins toggle's enabled state matches
        // the restored map-skins toggle.
        tgSkinsMapaAlterou();

        List<string> arquivosComEntryPoint = new List<string>();
        if (MEPCONTROL.ehVersaoLite)
        {
            arquivosComEntryPoint.Add("Aricanduva");
        }
        else
        {
            arquivosComEntryPoint.Add("Aricanduva");
            arquivosComEntryPoint.Add("Polo Industrial");
            arquivosComEntryPoint.Add("Longeee");
            arquivosComEntryPoint.Add("Test track");
            arquivosComEntryPoint.Add("Terminal Shaze");
            arquivosComEntryPoint.Add("MOBILE1_cidade");
            arquivosComEntryPoint.Add("MOBILE1_cidade_obras");
            arquivosComEntryPoint.Add("MOBILE1_cidade_low");
            arquivosComEntryPoint.Add("RT28");
            arquivosComEntryPoint.Add("RT29");
            arquivosComEntryPoint.Add("RT30");
            arquivosComEntryPoint.Add("RT31");
            arquivosComEntryPoint.Add("RT32");
            arquivosComEntryPoint.Add("Curvas Teste 1");
            arquivosComEntryPoint.Add("Curvas Teste 2");
            arquivosComEntryPoint.Add("Curvas Teste 3");
            arquivosComEntryPoint.Add("empty_test_bus_fps");
        }
        // AddOptions appends and there is no ClearOptions call, so these names follow any options
        // the dropdown already holds in the scene.
        listaEscolhaMapa.AddOptions(arquivosComEntryPoint);

        listaMapasAtualizaImagem();
    }

    /// <summary>
    /// Same wrap-around as in the route scene. With 17 options, value 16 and +1 gives 0, and value
    /// 0 and -1 gives 16.
    /// </summary>
    public void SetasVoltarAvancar(int indice)
    {
        try
        {
            if (listaEscolhaMapa.value == listaEscolhaMapa.options.Count - 1 && indice > 0)
            {
                listaEscolhaMapa.value = 0;
            }
            else if (listaEscolhaMapa.value == 0 && indice < 0)
            {
                listaEscolhaMapa.value = listaEscolhaMapa.options.Count - 1;
            }
            else
            {
                listaEscolhaMapa.value = listaEscolhaMapa.value + indice;
            }
        }
        catch
        {
            listaEscolhaMapa.value = 0;
        }
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            System.GC.Collect();
            Resources.UnloadUnusedAssets();
            // The back target depends on the "usarModBus" flag, the same flag the route scene
            // checks.
            if (CyveviaPrefs.GetInt("usarModBus", 0) == 1)
            {
                SceneManager.LoadScene("LOAD2_cenaEscolhaSkinMod");
            }
            else
            {
                SceneManager.LoadScene("LOAD2_cenaEscolhaSkin");
            }
        }
        else if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            SetasVoltarAvancar(-1);
        }
        else if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            SetasVoltarAvancar(1);
        }
        else if (Input.GetKeyUp(KeyCode.Return))
        {
            SalvaMapaEVaiProEntrypoint();
        }
    }

    public void listaMapasAtualizaImagem()
    {
        nomeDoMapa = txtEscolhaMapa.text;
        // For "Aricanduva" this loads "imgsMapas/Aricanduva"; a missing asset leaves the preview
        // empty.
        string endereco = "imgsMapas/" + nomeDoMapa;

        try { imgDemoMapa.texture = Resources.Load(endereco) as Texture; } catch { imgDemoMapa.texture = null; }

        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    public void tgSkinsMapaAlterou()
    {
        // Only enables or disables the custom-skins toggle; its isOn is kept. A checked but
        // disabled toggle still saves 1 under "usarModsDeSkinsNoTrafego".
        usarSkinsPersonalizadas.interactable = usarSkinsDoMapa.isOn;
    }

    public void SalvaMapaEVaiProEntrypoint()
    {
        nomeDoMapa = txtEscolhaMapa.text;

        // An empty caption keeps the previously stored map.
        if (nomeDoMapa != string.Empty)
        {
            CyveviaPrefs.SetString("mapa", nomeDoMapa);
        }

        if (usarDetalhesExtras.isOn)
        {
            CyveviaPrefs.SetInt("usarDetalhesExtras1", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("usarDetalhesExtras1", 0);
        }

        if (usarSkinsDoMapa.isOn)
        {
            CyveviaPrefs.SetInt("usarSkinsDoMapa", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("usarSkinsDoMapa", 0);
        }

        if (usarSkinsPersonalizadas.isOn)
        {
            CyveviaPrefs.SetInt("usarModsDeSkinsNoTrafego", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("usarModsDeSkinsNoTrafego", 0);
        }

        CyveviaPrefs.Save();


        // The route scene reads "mapa" in its Start to pick which entry points to list.
        SceneManager.LoadScene("LOAD4_cenaEscolhaLinha");
    }
}
