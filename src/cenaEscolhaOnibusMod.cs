using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Screen that lists bus mod .ini files from the mods folder and saves the chosen file name for the
/// mod skin screen.
/// </summary>
public class cenaEscolhaOnibusMod: MonoBehaviour
{
	
	public static Texture2D load_s01_texture;
	
	private string pastaDosMods;
	public Dropdown listaEscolhaBus;
	public Text textoNomeBus;
	private string caminhoCompletoDoMod;
	private string nomeDoMod;
	
	public RawImage imgVisualizacao;
			
	public Toggle usarCambioManual;
    public Toggle usarEmbreagem;
    public Toggle carregarConsoleDebug;

    public Text txtPasta;

    // Update is called once per frame
    void Update()
	{   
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
                        SalvaBusModEVaiPraSkin();
                    }
                }
            }
		}
	}
	
	public void clicouAtualizaListaDaPasta()
	{
		// Options are cleared first because AddBusDaPastaNaLista appends, and refreshing twice
		// would duplicate entries.
		listaEscolhaBus.ClearOptions();
		AddBusDaPastaNaLista();
		listaTrocouAtualizaVisualizacao();
	}

    public void clicouAjuda()
    {
        Application.OpenURL("http://vehicle-addons.example/");
    }

	public void AddBusDaPastaNaLista()
	{
        try
        {
            // lê a pasta e joga tudo na listagem
            List<string> items = new List<string>();
            System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(pastaDosMods);
            // Only top level .ini files are listed, and only the file name with its extension is
            // kept.
            System.IO.FileInfo[] info = dir.GetFiles("*.ini");
            foreach (System.IO.FileInfo f in info)
            {
                items.Add(f.Name);
            }

            // jogando a lista na listagem do dropdown
            listaEscolhaBus.AddOptions(items);
        }
        catch
        {
            // se não conseguir atualiza não faz nada
        }
	}
	
	void Awake()
	{
		usarCambioManual.isOn = (CyveviaPrefs.GetInt("usarCambioManual", 0) == 1);
        usarEmbreagem.isOn = (CyveviaPrefs.GetInt("usarEmbreagem", 0) == 1);
        carregarConsoleDebug.isOn = (CyveviaPrefs.GetInt("carregarConsoleDebug", 0) == 1);

        // The clutch toggle is forced off and hidden, so the saved clutch value is always 0.
        usarEmbreagem.isOn = false;
        usarEmbreagem.gameObject.SetActive(false);


        // The folder must exist before the list is read; if creation fails the list stays empty.
        pastaDosMods = ProtonPaths.pastaModsBuses;

        try
        {
            txtPasta.text = pastaDosMods;
        }
        catch
        {
        }

        try
        {
            if (!Directory.Exists(pastaDosMods))
            {
                Directory.CreateDirectory(pastaDosMods);
            }
        }
        catch
        {
            // não criou o diretorio
        }

		clicouAtualizaListaDaPasta();
	}
	
	void OnDestroy()
	{
		load_s01_texture = null;
	}
			
	void puxaImgVisualizacao()
	{
    }
	
	public void listaTrocouAtualizaVisualizacao()
	{
		nomeDoMod = textoNomeBus.text;
        // Plain concatenation, so pastaDosMods must end with a separator for this path to be
        // valid.
        caminhoCompletoDoMod = pastaDosMods + nomeDoMod;
		puxaImgVisualizacao();
		
		GC.Collect();
		Resources.UnloadUnusedAssets();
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
				if (listaEscolhaBus.value == 0 && indice <0) 
				{ 
					listaEscolhaBus.value = (listaEscolhaBus.options.Count - 1); //reinicia o indice 
				}
				else {listaEscolhaBus.value = (listaEscolhaBus.value + indice);}
			}
		} 
		catch 
		{
			//em ultimo caso forca voltar o valor pro primeiro
			listaEscolhaBus.value = 0;
		}
	}
	
	/// <summary>
	/// Salva o bus selecionado para ser carregado na tela 3
	/// </summary>
	public void SalvaBusModEVaiPraSkin()
	{
		CyveviaPrefs.SetInt("loadSaveGame", 0);
        Debug.Log(nomeDoMod);

        // An empty caption (no mods found) leaves usarModBus unchanged, so a previous mod choice
        // could still apply.
        nomeDoMod = textoNomeBus.text;
        if (nomeDoMod != string.Empty)
        {
            CyveviaPrefs.SetString("onibusDaPasta", nomeDoMod);
            CyveviaPrefs.SetInt("usarModBus", 1);
        }

        if (usarCambioManual.isOn)
        { CyveviaPrefs.SetInt("usarCambioManual", 1); }
        else
        { CyveviaPrefs.SetInt("usarCambioManual", 0); }
        if (usarEmbreagem.isOn)
        { CyveviaPrefs.SetInt("usarEmbreagem", 1); }
        else
        { CyveviaPrefs.SetInt("usarEmbreagem", 0); }
        if (carregarConsoleDebug.isOn)
        { CyveviaPrefs.SetInt("carregarConsoleDebug", 1); }
        else
        { CyveviaPrefs.SetInt("carregarConsoleDebug", 0); }

        CyveviaPrefs.Save();
		
		//carrega a proxima cena
		SceneManager.LoadScene("LOAD2_cenaEscolhaSkinMod");
	}
}
