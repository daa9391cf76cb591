using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Screen where the player picks a built-in bus and driving options; the choice is saved to
/// CyveviaPrefs for the paint scheme screen.
/// </summary>
public class cenaEscolhaOnibus : MonoBehaviour
{
    private string nomeDoBus;

    public Text textoDaListaBus;

    public Dropdown listaEscolhaBus;

    public RawImage imgDoBus;

    public Toggle usarVersaoLite;

    public Toggle usarCambioManual;

    public Toggle usarEmbreagem;

    public Toggle usarPlacas;

    public Toggle usarCobrador;

    public GameObject[] avisosBusoesBloqueados;

    void Awake()
    {
        // usando esse
        List<string> itemsDaListaBuses = new List<string>();

        // Dev buses go first, so they take the lowest dropdown indices and shift every other bus
        // down by three.
        if (MEPCONTROL.usarOnibusDev)
        {
            itemsDaListaBuses.Add("Mi3UDA");
            itemsDaListaBuses.Add("MiBRTUDA");
            itemsDaListaBuses.Add("JPickup");
        }

        // The lite build offers only two buses; both names must also exist as resources under
        // imgsBus for the preview to show.
        if (MEPCONTROL.ehVersaoLite)
        {
            itemsDaListaBuses.Add("pbc");
            itemsDaListaBuses.Add("t14");
        }
        else
        {
            itemsDaListaBuses.Add("pbc");
            itemsDaListaBuses.Add("vip2");
            itemsDaListaBuses.Add("Mi2U11");
            itemsDaListaBuses.Add("t07");
            itemsDaListaBuses.Add("riob58");
            itemsDaListaBuses.Add("urplus");
            itemsDaListaBuses.Add("Mond08");
            itemsDaListaBuses.Add("t14");
            itemsDaListaBuses.Add("vip4");
            itemsDaListaBuses.Add("tgv");
            itemsDaListaBuses.Add("Mi2M");
            itemsDaListaBuses.Add("MiBRTS");
            itemsDaListaBuses.Add("vip14p");
            itemsDaListaBuses.Add("vip12p");
        }

        // jogando a lista na listagem do dropdown
        listaEscolhaBus.AddOptions(itemsDaListaBuses);

        // The lite option defaults to on when nothing has been saved yet, unlike the other
        // toggles, which default to off.
        usarVersaoLite.isOn = CyveviaPrefs.GetInt("otimizarF1", 1) == 1;

        usarCambioManual.isOn = (CyveviaPrefs.GetInt("usarCambioManual", 0) == 1);
        usarEmbreagem.isOn = (CyveviaPrefs.GetInt("usarEmbreagem", 0) == 1);
        usarCobrador.isOn = (CyveviaPrefs.GetInt("usarCobrador", 0) == 1);
        usarPlacas.isOn = (CyveviaPrefs.GetInt("usarPlacas", 0) == 1);

        // The clutch toggle is always forced off and hidden after loading, so any saved value is
        // overridden and the saved clutch setting always ends up 0.
        usarEmbreagem.isOn = false;
        usarEmbreagem.gameObject.SetActive(false);


        // The warnings about locked buses are hidden for players allowed to use them and in the
        // lite build.
        if (ProtonConstantes.podeUsarOnibusBloqueados() || MEPCONTROL.ehVersaoLite)
        {
            foreach (GameObject avisoObj in avisosBusoesBloqueados)
            {
                avisoObj.SetActive(false);
            }
        }
    }

    public void botaoPatrocinar()
    {
        ProtonConstantes.clicouBotaoColaborar();
    }

    // Use this for initialization
    void Start()
    {
        try
        {
            // The saved index is from the last visit; if the list is now shorter, for example
            // after switching to lite, the dropdown may clamp it or throw, and the throw is
            // ignored.
            listaEscolhaBus.value = CyveviaPrefs.GetInt("listaOnibusItem", 0);
        }
        catch
        {            //Se nao conseguir puxar o item mais antigo escolhido faz nada
        }

        //Atualiza a imagem do onibus escolhido
        AtualizaImagemDoBus();
    }

    public void ClicouPaginaArtista3D()
    {

        // Buses with no case here, such as t14 in lite or the dev buses, open nothing.
        switch (nomeDoBus)
        {
            case "pbc":
                Application.OpenURL("https://maker-page.example/");
                break;
            case "Mi2U11":
                Application.OpenURL("https://maker-page.example/");
                break;
            case "riob58":
                Application.OpenURL("https://artist-b.example/");
                break;
            case "t07":
                Application.OpenURL("http://artist-c.example/");
                break;
            case "vip2":
                Application.OpenURL("http://artist-d.example/");
                break;
            case "urplus":
                Application.OpenURL("http://artist-d.example/");
                break;
            case "Mond08":
                Application.OpenURL("https://maker-page.example/");
                break;
            case "t14":
                Application.OpenURL("http://artist-d.example/");
                break;
            case "vip4":
                Application.OpenURL("https://maker-page.example/");
                break;
            case "senmidi":
                Application.OpenURL("http://artist-c.example/");
                break;
            case "tgv":
                Application.OpenURL("https://maker-page.example/");
                break;
            case "Mi2M":
                Application.OpenURL("https://maker-page.example/");
                break;
            case "MiBRTS":
                Application.OpenURL("http://artist-e.example/");
                break;
            case "vip12p":
                Application.OpenURL("http://artist-d.example/");
                break;
            case "vip14p":
                Application.OpenURL("http://artist-d.example/");
                break;
        }
    }

    /// <summary>
    /// Rotaciona o valor do dropdown para o lado informado
    /// </summary>
    /// <param name="indice">
    /// -1 para esquerda
    /// 1 para direita
    /// </param>
    public void SetasVoltarAvancar(int indice)
    {
        // Wraps the index at both ends: with 14 options, right from 13 goes to 0 and left from 0
        // goes to 13.
        try
        {
            //Se o valor for o ultimo item da listagem e tiver recebido o indice = +1
            if (listaEscolhaBus.value == (listaEscolhaBus.options.Count - 1) && indice > 0)
            {
                listaEscolhaBus.value = 0; //reinicia o indice
            }
            else
            {
                //se o item atual for 0 e estiver pedindo pra ir pra tras(indice=-1)
                if (listaEscolhaBus.value == 0 && indice < 0)
                {
                    listaEscolhaBus.value = listaEscolhaBus.options.Count - 1; //reinicia o indice
                }
                else
                {
                    listaEscolhaBus.value = (listaEscolhaBus.value + indice);
                }
            }
        }
        catch
        {
            // Any failure, such as an empty list, falls back to the first option.
            listaEscolhaBus.value = 0;
        }
    }

    /// <summary>
    /// Escuta teclado usado em pc
    /// </summary>
    void Update()
    {
        // Escape is also the Android back key; it goes back to scene 0 after freeing assets.
        if (Input.GetKeyUp(KeyCode.Escape)) //Botao voltar do android
        {
            //limpa a memoria
            GC.Collect();
            Resources.UnloadUnusedAssets();

            //carrega a proxima cena
            SceneManager.LoadScene(0);
        }
        else
        {
            if (Input.GetKeyUp(KeyCode.LeftArrow))
            {
                SetasVoltarAvancar(-1);
            }
            else
            {
                if (Input.GetKeyUp(KeyCode.RightArrow))
                {
                    SetasVoltarAvancar(1);
                }
                else
                {
                    if (Input.GetKeyUp(KeyCode.Return))
                    {
                        SalvaOnibusEVaiPraSkin();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Salva o bus selecionado para ser carregado na tela 3
    /// </summary>
    void OnDestroy()
    {
        // Runs on every scene exit, including back, so the last highlighted index is remembered
        // even if nothing was confirmed.
        try
        {
            //Memoriza a ultima listagem usada
            CyveviaPrefs.SetInt("listaOnibusItem", listaEscolhaBus.value);
        }
        catch
        {
            // nao conseguiu memorizar item de listagem, nao faz nada
        }
    }

    /// <summary>
    /// Faz um backup do item que esta na posicao da lista atual e altera o objeto principal
    /// </summary>

    public void AtualizaImagemDoBus()
    {
        //Faz backup da ultima posicao para acesso a instancia do id
        nomeDoBus = textoDaListaBus.text;

        //Altera texturas conforme o valor na listagem
        string caminhoDaImg = "imgsBus/" + nomeDoBus;

        try
        {
            // Resources.Load returns null when no asset exists at the path, so a missing image
            // leaves a blank preview rather than throwing.
            imgDoBus.texture = Resources.Load(caminhoDaImg) as Texture;
        }
        catch
        {
            imgDoBus.texture = null;
        }

        GC.Collect();
        Resources.UnloadUnusedAssets();
    }


    public void SalvaOnibusEVaiPraSkin()
    {
        CyveviaPrefs.SetInt("loadSaveGame", 0);
        // Picking a built-in bus clears the mod flag set by the mod screen.
        CyveviaPrefs.SetInt("usarModBus", 0);

        nomeDoBus = textoDaListaBus.text;
        // An empty caption keeps the previously saved bus.
        if (nomeDoBus != string.Empty)
        {
            CyveviaPrefs.SetString("bus", nomeDoBus);
        }

        if (usarVersaoLite.isOn)
        { CyveviaPrefs.SetInt("otimizarF1", 1); }
        else
        { CyveviaPrefs.SetInt("otimizarF1", 0); }

        CyveviaPrefs.SetInt("usarCambioManual", ((usarCambioManual.isOn) ? 1 : 0));
        CyveviaPrefs.SetInt("usarEmbreagem", ((usarEmbreagem.isOn) ? 1 : 0));
        CyveviaPrefs.SetInt("usarCobrador", ((usarCobrador.isOn) ? 1 : 0));
        CyveviaPrefs.SetInt("usarPlacas", ((usarPlacas.isOn) ? 1 : 0));

        // Save must run before the scene change so the next screen reads the new values.
        CyveviaPrefs.Save();

        //carrega a proxima cena

        if (CyveviaPrefs.GetInt("usarSkinEmbutida", 1) == 1)
        {
            SceneManager.LoadScene("LOAD2_cenaEscolhaSkin");
        }
        else
        {
            SceneManager.LoadScene("LOAD2_cenaEscolhaSkinPasta");
        }
    }
}
