/*
 * Runs the route (entry point) choice screen. Start reads the map chosen earlier from CyveviaPrefs
 * "mapa". It fills the dropdown with a fixed list of entry point names for that map and shows a
 * preview image. Escape returns to the map scene, the arrow keys cycle the dropdown, and Return
 * confirms. Confirming saves the entry point and works out the first tile name for some maps. It
 * can refuse routes that need left doors, then stores the tile and loads the map. Preview and
 * confirm both read the name from textoLinhaEscolhida, not the dropdown index, so that Text must
 * show the chosen option.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using XenStudio.UI;
using UnityEngine.Events;

public class cenaEscolhaLinha : MonoBehaviour
{

    string nomeDoMapa;
    string nomeDoEntryPoint;
    /// <summary>
    /// Keeps "0x0" unless a switch case in SalvaLinhaEVaiproMapa sets it. The switches never reset
    /// it, so a value set by an earlier confirm in this scene stays when no case matches.
    /// </summary>
    string nomeDoPrimeiroTile = "0x0";

    public Dropdown listaEscolhaLinha;
    public Text textoLinhaEscolhida;
    public RawImage imgDemoLinha;

    static Dictionary<string, int> entryPointsCoordsXZ;

    void Update()
    {
        
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Collecting and unloading before the scene change frees preview textures that are no
            // longer referenced.
            System.GC.Collect();
            Resources.UnloadUnusedAssets();
            SceneManager.LoadScene("LOAD3_cenaEscolhaMapa");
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
            SalvaLinhaEVaiproMapa();
        }
    }

    /// <summary>
    /// Moves the selection by indice and wraps at both ends. With 4 options, value 3 and +1 gives
    /// 0, value 0 and -1 gives 3, and value 1 and +1 gives 2. Any exception while setting the value
    /// falls back to option 0.
    /// </summary>
    public void SetasVoltarAvancar(int indice)
    {
        try
        {
            if (listaEscolhaLinha.value == listaEscolhaLinha.options.Count - 1 && indice > 0)
            {
                listaEscolhaLinha.value = 0;
            }
            else if (listaEscolhaLinha.value == 0 && indice < 0)
            {
                listaEscolhaLinha.value = listaEscolhaLinha.options.Count - 1;
            }
            else
            {
                listaEscolhaLinha.value = listaEscolhaLinha.value + indice;
            }
        }
        catch
        {
            listaEscolhaLinha.value = 0;
        }
    }

    // Use this for initialization
    void Start()
    {
       
        nomeDoMapa = CyveviaPrefs.GetString("mapa","MOBILE1_cidade");
        List<string> arquivosComEntryPoint = new List<string>();

        // The three variants of this map share one list.
        if (nomeDoMapa == "MOBILE1_cidade" || nomeDoMapa == "MOBILE1_cidade_low" || nomeDoMapa =="MOBILE1_cidade_obras")
        {
            arquivosComEntryPoint.Add("3207-10 TP");
            arquivosComEntryPoint.Add("3209-10 TP");
            arquivosComEntryPoint.Add("4520-10 TP");
            arquivosComEntryPoint.Add("4520-10 TS");

        }
        else if (nomeDoMapa == "BRT1_elevado" || nomeDoMapa == "BRT1_elevado_low")
        {
            arquivosComEntryPoint.Add("5191-10 TP");
            arquivosComEntryPoint.Add("5191-10 TS");

        }
        else if (nomeDoMapa == "Terminal Shaze")
        {
            arquivosComEntryPoint.Add("5367-10 TP");
            arquivosComEntryPoint.Add("5367-10 TS");
        }
        else if (nomeDoMapa == "Aricanduva")
        {
            // Each name here doubles as the preview image name under "imgsLinhas/Aricanduva/". It
            // must also match a case in the switch in SalvaLinhaEVaiproMapa, or the tile stays at
            // its current value.
            arquivosComEntryPoint.Add("101C-10 TP");
            arquivosComEntryPoint.Add("101C-10 TS");

            arquivosComEntryPoint.Add("1022-10 TP");
            arquivosComEntryPoint.Add("1022-10 TS");

            arquivosComEntryPoint.Add("407B-10 TP");
            arquivosComEntryPoint.Add("407B-10 TS");

            arquivosComEntryPoint.Add("407U-10 TP");
            arquivosComEntryPoint.Add("407U-10 TS");

            arquivosComEntryPoint.Add("123TRO TP");
            arquivosComEntryPoint.Add("123TRO TS");

            arquivosComEntryPoint.Add("767 TP");
            arquivosComEntryPoint.Add("768 TP");

            arquivosComEntryPoint.Add("2027-10 TP");
            arquivosComEntryPoint.Add("2027-10 TS");

            arquivosComEntryPoint.Add("407U-51 TP");
            arquivosComEntryPoint.Add("407U-51 TS");

            arquivosComEntryPoint.Add("127TRO TP");
            arquivosComEntryPoint.Add("127TRO TS");

            arquivosComEntryPoint.Add("880 TP");
            arquivosComEntryPoint.Add("880 TS");

            arquivosComEntryPoint.Add("3207-10 TP");
            arquivosComEntryPoint.Add("3209-10 TP");

            arquivosComEntryPoint.Add("4520-10 TP");
            arquivosComEntryPoint.Add("4520-10 TS");

            arquivosComEntryPoint.Add("5367-10 TP");
            arquivosComEntryPoint.Add("5367-10 TS");

            arquivosComEntryPoint.Add("515W-10 TP");

            arquivosComEntryPoint.Add("575Y-10 TP");
            arquivosComEntryPoint.Add("575Y-10 TS");

            arquivosComEntryPoint.Add("7700-10 TP");
            arquivosComEntryPoint.Add("7700-10 TS");

            arquivosComEntryPoint.Add("7700-51 TP");
            arquivosComEntryPoint.Add("7700-51 TS");

            arquivosComEntryPoint.Add("129I-10 TP");
            arquivosComEntryPoint.Add("129I-10 TS");

            arquivosComEntryPoint.Add("Garagem 1");


        }
        else if (nomeDoMapa == "Test track")
        {

            arquivosComEntryPoint.Add("Test track");
            arquivosComEntryPoint.Add("767 TP");
        }
        else if (nomeDoMapa == "Longeee")
        {

            arquivosComEntryPoint.Add("1");
            arquivosComEntryPoint.Add("2");
        }
        else if (nomeDoMapa == "Nevada")
        {

            arquivosComEntryPoint.Add("1");
            arquivosComEntryPoint.Add("2");
        }
        else if (nomeDoMapa == "Conceito")
        {
            arquivosComEntryPoint.Add("Default");
        }
        else if(nomeDoMapa == "Polo Industrial")
        {
            arquivosComEntryPoint.Add("1 TP");
            arquivosComEntryPoint.Add("1 TS");
            arquivosComEntryPoint.Add("2 TP");
            arquivosComEntryPoint.Add("2 TS");
            arquivosComEntryPoint.Add("3 TP");
            arquivosComEntryPoint.Add("3 TS");
            arquivosComEntryPoint.Add("4 TP");
            arquivosComEntryPoint.Add("4 TS");
            arquivosComEntryPoint.Add("5 TP");
            arquivosComEntryPoint.Add("6 TP");
        }
        else if(nomeDoMapa == "Financial Centre")
        {
            arquivosComEntryPoint.Add("902 TP");
        }
        else if(nomeDoMapa == "Little City")
        {
            arquivosComEntryPoint.Add("320 TP");
        }
        else if(nomeDoMapa == "EuroTown")
        {
            arquivosComEntryPoint.Add("58 TP");
        }
        else if(nomeDoMapa == "New City")
        {
            arquivosComEntryPoint.Add("105 TP");
        }
        else if(nomeDoMapa == "Ilhas Perdidas")
        {
            arquivosComEntryPoint.Add("998 TP");
            arquivosComEntryPoint.Add("999 TP");
        }
        else if(nomeDoMapa == "Curvas Teste 1")
        {
            arquivosComEntryPoint.Add("TREINAMENTO");
        }
        else if(nomeDoMapa == "Curvas Teste 2")
        {
            arquivosComEntryPoint.Add("TREINAMENTO");
        }
        else if(nomeDoMapa == "Curvas Teste 3")
        {
            arquivosComEntryPoint.Add("TREINAMENTO");
        }
        else if(nomeDoMapa == "Sky Track 1")
        {
            arquivosComEntryPoint.Add("TREINAMENTO");
        }
        else if(nomeDoMapa == "Pista da Lagoa")
        {
            arquivosComEntryPoint.Add("TREINAMENTO");
        }
        else if(nomeDoMapa == "Mega City 1")
        {
            arquivosComEntryPoint.Add("780 TP");
        }
        else if(nomeDoMapa == "Teste do Tutorial")
        {
            arquivosComEntryPoint.Add("Garagem");
            arquivosComEntryPoint.Add("1 TP");
        }
        else
        {
            // Maps with no branch, such as the RT28 to RT32 entries or "empty_test_bus_fps"
            // offered by the map scene, get only this one option.
            arquivosComEntryPoint.Add("TREINAMENTO");
        }
        // Clearing first means the dropdown holds only this map's entries.
        listaEscolhaLinha.ClearOptions();
        listaEscolhaLinha.AddOptions(arquivosComEntryPoint);

        // Called here so the first option shows its preview before the user changes anything.
        listaLinhasTrocouAtualizaVisualizacao();
    }
    public void listaLinhasTrocouAtualizaVisualizacao()
    {

        nomeDoEntryPoint = textoLinhaEscolhida.text;
        // For map "Aricanduva" and entry "767 TP" this loads "imgsLinhas/Aricanduva/767 TP". A
        // missing asset gives null, which clears the image, and the catch also clears it.
        string endereco = "imgsLinhas/" + nomeDoMapa + "/" + nomeDoEntryPoint;

        try { imgDemoLinha.texture = Resources.Load(endereco) as Texture; } catch { imgDemoLinha.texture = null; }

        // Unloading here releases the preview texture that the new load replaced.
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    public void SalvaLinhaEVaiproMapa()
    {

        nomeDoEntryPoint = textoLinhaEscolhida.text;

        // An empty caption leaves the previously stored entry point as it was.
        if (nomeDoEntryPoint != string.Empty)
        {
            CyveviaPrefs.SetString("entrypoint", nomeDoEntryPoint);
        }
        // Set to true only for the 4520-10 and 7700 entries of Aricanduva below.
        bool linhaPrecisaPortasEsquerdas = false;

        if (nomeDoMapa.Equals("Aricanduva"))
        {
            switch (nomeDoEntryPoint)
            {
                // Maps each Aricanduva entry to the tile name stored later as
                // "tileQueTemOEntryPoint"; several entries share a tile, e.g. 3207-10 TP, 3209-10
                // TP and 4520-10 TP all use "-7x-6".
                case "101C-10 TP":
                    nomeDoPrimeiroTile = "0x0";
                    break;
                case "101C-10 TS":
                    nomeDoPrimeiroTile = "0x1";
                    break;
                case "1022-10 TP":
                    nomeDoPrimeiroTile = "-1x0";
                    break;
                case "1022-10 TS":
                    nomeDoPrimeiroTile = "0x1";
                    break;
                case "Garagem 1":
                    nomeDoPrimeiroTile = "-1x0";
                    break;
                case "407B-10 TP":
                    nomeDoPrimeiroTile = "0x0";
                    break;
                case "407B-10 TS":
                    nomeDoPrimeiroTile = "0x4";
                    break;
                case "407U-10 TP":
                    nomeDoPrimeiroTile = "-1x0";
                    break;
                case "407U-10 TS":
                    nomeDoPrimeiroTile = "0x4";
                    break;
                case "767 TP":
                    nomeDoPrimeiroTile = "-1x4";
                    break;
                case "768 TP":
                    nomeDoPrimeiroTile = "-1x4";
                    break;
                case "123TRO TP":
                    nomeDoPrimeiroTile = "-1x4";
                    break;
                case "123TRO TS":
                    nomeDoPrimeiroTile = "-1x0";
                    break;
                case "2027-10 TP":
                    nomeDoPrimeiroTile = "0x0";
                    break;
                case "2027-10 TS":
                    nomeDoPrimeiroTile = "-4x0";
                    break;
                case "407U-51 TP":
                    nomeDoPrimeiroTile = "-4x0";
                    break;
                case "407U-51 TS":
                    nomeDoPrimeiroTile = "0x4";
                    break;
                case "127TRO TP":
                    nomeDoPrimeiroTile = "-1x4";
                    break;
                case "127TRO TS":
                    nomeDoPrimeiroTile = "-4x0";
                    break;
                case "880 TP":
                    nomeDoPrimeiroTile = "-3x2";
                    break;
                case "880 TS":
                    nomeDoPrimeiroTile = "-4x0";
                    break;
                case "3207-10 TP":
                    nomeDoPrimeiroTile = "-7x-6";
                    break;
                case "3209-10 TP":
                    nomeDoPrimeiroTile = "-7x-6";
                    break;
                case "4520-10 TP":
                    linhaPrecisaPortasEsquerdas = true;
                    nomeDoPrimeiroTile = "-7x-6";
                    break;
                case "4520-10 TS":
                    linhaPrecisaPortasEsquerdas = true;
                    nomeDoPrimeiroTile = "-7x-2";
                    break;
                case "5367-10 TP":
                    nomeDoPrimeiroTile = "-6x-1";
                    break;
                case "5367-10 TS":
                    nomeDoPrimeiroTile = "-7x-2";
                    break;
                case "515W-10 TP":
                    nomeDoPrimeiroTile = "-6x0";
                    break;
                case "575Y-10 TP":
                    nomeDoPrimeiroTile = "-6x0";
                    break;
                case "575Y-10 TS":
                    nomeDoPrimeiroTile = "-1x0";
                    break;
                case "7700-10 TP":
                    linhaPrecisaPortasEsquerdas = true;
                    nomeDoPrimeiroTile = "-7x-6";
                    break;
                case "7700-10 TS":
                    linhaPrecisaPortasEsquerdas = true;
                    nomeDoPrimeiroTile = "-4x0";
                    break;
                case "7700-51 TP":
                    linhaPrecisaPortasEsquerdas = true;
                    nomeDoPrimeiroTile = "-7x-6";
                    break;
                case "7700-51 TS":
                    linhaPrecisaPortasEsquerdas = true;
                    nomeDoPrimeiroTile = "0x4";
                    break;
                case "129I-10 TP":
                    nomeDoPrimeiroTile = "-2x0";
                    break;
                case "129I-10 TS":
                    nomeDoPrimeiroTile = "-5x0";
                    break;
            }
        }
        else if (nomeDoMapa.Equals("Teste do Tutorial"))
        {
            switch (nomeDoEntryPoint)
            {
                case "Garagem":
                    nomeDoPrimeiroTile = "0x0";
                    break;
                case "1 TP":
                    nomeDoPrimeiroTile = "0x0";
                    break;
            }
        }


        // The left-door check is skipped entirely when "usarModBus" is 1.
        bool usandoModBus = CyveviaPrefs.GetInt("usarModBus",0)==1;
        if (linhaPrecisaPortasEsquerdas && !usandoModBus)
        {
            //mostrar mensagem que o usuario precisa de um bus com portas esquerdas por causa da linha selecionada
            string nomeDoOnibus = CyveviaPrefs.GetString("bus", "pbc");
            // Only these four bus names count as having left doors; the default "pbc" is one of
            // them, so with no stored bus the check passes.
            bool onibusComPortaEsquerda = nomeDoOnibus.Equals("pbc") || nomeDoOnibus.Equals("Mond08") || nomeDoOnibus.Equals("Mi2U11") || nomeDoOnibus.Equals("vip14p");

            if (!onibusComPortaEsquerda)
            {
                // English text is shown only when "idioma" is exactly "en-US", which is also the
                // default; any other value gets the Portuguese message.
                if (CyveviaPrefs.GetString("idioma", "en-US").Equals("en-US"))
                {
                    EasyMessageBox.Show("The selected route needs a bus with left doors! Please choose another route to drive with this bus, or go back and select another bus.", null, null, null, false, null, "OK", null, null, null, null, null, null, null, null, null, false, null, null, null, Buttons.Button1, InAnimationTypes.Popup, null, null, OutAnimationTypes.None, null, MessageLayout.Horizontal, MultipleCallBehaviours.ShowNewInstance, DragTypes.TitleOnly, 0);
                    
                }
                else 
                {
                    EasyMessageBox.Show("A linha escolhida precisa de um ônibus com portas esquerdas! Por favor escolha outra linha para fazer, ou volte e escolha outro ônibus.", null, null, null, false, null, "OK", null, null, null, null, null, null, null, null, null, false, null, null, null, Buttons.Button1, InAnimationTypes.Popup, null, null, OutAnimationTypes.None, null, MessageLayout.Horizontal, MultipleCallBehaviours.ShowNewInstance, DragTypes.TitleOnly, 0);
                    
                }

                // Returns before the tile is saved or the map loads, so the user stays on this
                // screen. The "entrypoint" pref written above has already been changed, though.
                return;
            }

        }

        // The tile is written and the prefs saved before the map load starts, so the map scene can
        // read them.
        CyveviaPrefs.SetString("tileQueTemOEntryPoint", nomeDoPrimeiroTile);
        CyveviaPrefs.Save();
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
        ProtonConstantes.CarregaMapaAgora();


    }
}
