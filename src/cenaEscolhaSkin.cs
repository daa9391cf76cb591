/*
 * Lets the player pick a built-in paint scheme for the bus named by the "bus" preference, which
 * defaults to "pbc". Start reads that name, builds a fixed list of scheme names for it, fills the
 * dropdown, restores the last index from "listaSkinItem" and shows a preview loaded from
 * Resources. The arrow keys cycle the dropdown through SetasVoltarAvancar. Return or the confirm
 * button runs SalvaSkinEVaiProMapa, which stores the scheme name and opens the map scene, and
 * Escape goes back to the bus scene. OnDestroy writes the dropdown index so the next visit reopens
 * on it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class cenaEscolhaSkin : MonoBehaviour
{
    /// <summary>
    /// Read once in Start from the "bus" preference; it chooses the switch case and is part of both
    /// folder paths.
    /// </summary>
    private string nomeDoBus;
	/// <summary>
	/// Resources-relative folder ending in a slash, e.g. "onibus/pbc/skins/" for "pbc", so
	/// appending a scheme name gives a full Resources path.
	/// </summary>
	private string pastaDaSkin;
	
	public Dropdown listaEscolhaSkin;
	/// <summary>
	/// The dropdown's caption; the preview and save methods read the current scheme name from this
	/// text, not from the options by index.
	/// </summary>
	public Text textoNomeSkin;
	private string nomeArquivoSkin;
    private string caminhoArquivoSkin;

	public RawImage imgSkin;
    /// <summary>
    /// Built in Start from persistentDataPath with no trailing slash; in this scene it is only
    /// written to a text field that is then hidden.
    /// </summary>
    public string pastaDaSkinNoAparelho;
    public Text txtPastaSkinAparelho;

    // Update is called once per frame
    void Update()
	{   
		// Before leaving for the bus scene it forces a collection and unloads unused assets.
		if (Input.GetKeyUp(KeyCode.Escape)) //Botao voltar do android
		{	
			//limpa a memoria
			GC.Collect();
			Resources.UnloadUnusedAssets();
			
			//carrega a proxima cena
			SceneManager.LoadScene("LOAD1_cenaEscolhaOnibus");
		}
		else
		{
            // Only one key is handled per frame, checked in the order Escape, left, right, Return.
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
                        SalvaSkinEVaiProMapa();
                    }
                }
            }
		}
	}
	
	// Use this for initialization
	void Start ()
	{
        //busca o onibus que estava sendo usado
        nomeDoBus = CyveviaPrefs.GetString("bus", "pbc");
		
		//faz a construcao dos caminhos do bloco seguinte
		pastaDaSkin = "onibus/" + nomeDoBus + "/skins/";

        // For "pbc" this is persistentDataPath followed by "/skins/pbc".
        pastaDaSkinNoAparelho = Application.persistentDataPath + "/skins/" + nomeDoBus;

        // The try lets Start go on when the text field is not assigned.
        try
        {
            txtPastaSkinAparelho.text = pastaDaSkinNoAparelho;
            // The path is stored in the text, but the component is disabled so it is not shown.
            txtPastaSkinAparelho.enabled = false;            
        }
        catch
        {
        }
			
		// A bus name with no case below, such as the three that the bus screen adds only when
		// MEPCONTROL.usarOnibusDev is set, leaves this list empty and the dropdown without
		// options.
		List<string> itemsDaListaSkin = new List<string>(); 
		
		//Carrega os itens da listagem de skin em função do onibus escolhido
		switch (nomeDoBus)
		{
			// The order of each list fixes the dropdown index that "listaSkinItem" stores, so
			// inserting or reordering entries changes which scheme a saved index reopens on; each
			// name is also the asset name looked up under the bus's skins folder.
			case "pbc":
				
				itemsDaListaSkin.Add("ARITransAzul"); // 0
				itemsDaListaSkin.Add("ARITransVinho"); // 1
				itemsDaListaSkin.Add("ARITransVerde"); // 2
				itemsDaListaSkin.Add("ARITransLaranja"); // 3
				itemsDaListaSkin.Add("mep azul"); // 4
				itemsDaListaSkin.Add("mep vermelho"); // 5
				itemsDaListaSkin.Add("mep amarelo"); // 6
				itemsDaListaSkin.Add("mep verde"); // 7
				itemsDaListaSkin.Add("magenta"); // 8
				itemsDaListaSkin.Add("ciano"); // 9
				itemsDaListaSkin.Add("faixa vermelha"); // 10
                itemsDaListaSkin.Add("tahoma"); // 11
                itemsDaListaSkin.Add("a2 escolar");
                itemsDaListaSkin.Add("a1");
                itemsDaListaSkin.Add("a2");
                itemsDaListaSkin.Add("a3");
                itemsDaListaSkin.Add("a4");
                itemsDaListaSkin.Add("a5");
                itemsDaListaSkin.Add("a6");
                itemsDaListaSkin.Add("a7");
                itemsDaListaSkin.Add("a8");
                itemsDaListaSkin.Add("abc");
                itemsDaListaSkin.Add("itajai");
                itemsDaListaSkin.Add("merces");
                itemsDaListaSkin.Add("metra");
                itemsDaListaSkin.Add("metra azul");
                itemsDaListaSkin.Add("onicamp");
                itemsDaListaSkin.Add("szczecin");
                itemsDaListaSkin.Add("urubupunga");
                itemsDaListaSkin.Add("vipe");
                itemsDaListaSkin.Add("brt rio");
                itemsDaListaSkin.Add("maua");
                itemsDaListaSkin.Add("manaus");
            break;
			
			case "vip2":
				itemsDaListaSkin.Add("MEPAzul"); // 00
				itemsDaListaSkin.Add("MEPVermelho"); // 01
				itemsDaListaSkin.Add("urubupunga"); // 02
				itemsDaListaSkin.Add("area4"); // 03
				itemsDaListaSkin.Add("area8"); // 04
				itemsDaListaSkin.Add("branco"); // 05
				itemsDaListaSkin.Add("vermelho"); // 06
				itemsDaListaSkin.Add("azul"); // 07
				itemsDaListaSkin.Add("amarelo"); // 08
			break;

			case "Mi2U11":
				itemsDaListaSkin.Add("MEPAzul"); // 00
				itemsDaListaSkin.Add("MEPVerde"); // 01
				itemsDaListaSkin.Add("MEPAmarelo"); // 02
				itemsDaListaSkin.Add("MEPBranco"); // 03
				itemsDaListaSkin.Add("MEPVermelho"); // 04
				itemsDaListaSkin.Add("branco"); // 05
                itemsDaListaSkin.Add("a1");
                itemsDaListaSkin.Add("a2");
                itemsDaListaSkin.Add("a3");
                itemsDaListaSkin.Add("a4");
                itemsDaListaSkin.Add("a5");
                itemsDaListaSkin.Add("a6");
                itemsDaListaSkin.Add("a7");
                itemsDaListaSkin.Add("a8");
            break;

			case "t07":
                itemsDaListaSkin.Add("branco");
				itemsDaListaSkin.Add("mep azul");
				itemsDaListaSkin.Add("mep vermelho");
				itemsDaListaSkin.Add("SBC");
                itemsDaListaSkin.Add("a1");
                itemsDaListaSkin.Add("a2");
                itemsDaListaSkin.Add("a3");
                itemsDaListaSkin.Add("a4");
                itemsDaListaSkin.Add("a5");
                itemsDaListaSkin.Add("a6");
                itemsDaListaSkin.Add("a7");
                itemsDaListaSkin.Add("a8");
            break;
			
			case "riob58":
				itemsDaListaSkin.Add("Faixa Vermelha");
				itemsDaListaSkin.Add("Faixa Verde"); 
				itemsDaListaSkin.Add("Intermunicipal SP");
				itemsDaListaSkin.Add("Bairro a Bairro");
				itemsDaListaSkin.Add("Bonequinhos");
				itemsDaListaSkin.Add("Corredor ABD");
				itemsDaListaSkin.Add("STU Cinza");
				itemsDaListaSkin.Add("STU Faixa Vermelha");
				itemsDaListaSkin.Add("STU Vermelho");
			break;

			case "urplus":
                itemsDaListaSkin.Add("ABD");
                itemsDaListaSkin.Add("Piracicaba");
                itemsDaListaSkin.Add("Recife");
				itemsDaListaSkin.Add("a1");
				itemsDaListaSkin.Add("a2");
				itemsDaListaSkin.Add("a3");
				itemsDaListaSkin.Add("a4");
				itemsDaListaSkin.Add("a5");
				itemsDaListaSkin.Add("a6");
				itemsDaListaSkin.Add("a7");
				itemsDaListaSkin.Add("a8");
			break;

			case "Mond08":
				itemsDaListaSkin.Add("ABD");
                itemsDaListaSkin.Add("ABD2");
                itemsDaListaSkin.Add("Campinas");
				itemsDaListaSkin.Add("a1");
				itemsDaListaSkin.Add("a2");
				itemsDaListaSkin.Add("a3");
				itemsDaListaSkin.Add("a4");
				itemsDaListaSkin.Add("a5");
				itemsDaListaSkin.Add("a6");
				itemsDaListaSkin.Add("a7");
				itemsDaListaSkin.Add("a8");
			break;

			case "t14":
				itemsDaListaSkin.Add("Recife");
                itemsDaListaSkin.Add("Maua");
                itemsDaListaSkin.Add("Porto");
                itemsDaListaSkin.Add("EMTU");
                itemsDaListaSkin.Add("SBC");
                itemsDaListaSkin.Add("Canarinho");
                itemsDaListaSkin.Add("Praia Grande");
                itemsDaListaSkin.Add("Verde");
                itemsDaListaSkin.Add("a6");
                itemsDaListaSkin.Add("branco");
			break;

			case "vip4":
				itemsDaListaSkin.Add("SBC");
				itemsDaListaSkin.Add("Transcol");
				itemsDaListaSkin.Add("Verde");
				itemsDaListaSkin.Add("Rio");
				itemsDaListaSkin.Add("a1");
				itemsDaListaSkin.Add("a2");
				itemsDaListaSkin.Add("a3");
				itemsDaListaSkin.Add("a4");
				itemsDaListaSkin.Add("a5");
				itemsDaListaSkin.Add("a6");
				itemsDaListaSkin.Add("a7");
                itemsDaListaSkin.Add("a8");
                // "SBC" also appears at the top of this list, so two indices show the same preview
                // and save the same name.
                itemsDaListaSkin.Add("SBC"); 
				itemsDaListaSkin.Add("branco");
			break;
			
			case "senmidi":
				itemsDaListaSkin.Add("a4");
				itemsDaListaSkin.Add("branco");	
				itemsDaListaSkin.Add("azul");	
				itemsDaListaSkin.Add("vermelho");	
			break;

			case "tgv":
				itemsDaListaSkin.Add("faixa vermelha");
				itemsDaListaSkin.Add("SBC");
				itemsDaListaSkin.Add("Canarinho");
				itemsDaListaSkin.Add("EPT");
				itemsDaListaSkin.Add("Caieiras");
				itemsDaListaSkin.Add("Himalaia");
				itemsDaListaSkin.Add("Santa Rita");
				itemsDaListaSkin.Add("Porto Alegre");
				itemsDaListaSkin.Add("Sao Roque");
				itemsDaListaSkin.Add("branco");
			break;

			case "Mi2M":
				itemsDaListaSkin.Add("a2");
				itemsDaListaSkin.Add("a3");
				itemsDaListaSkin.Add("a4");
				itemsDaListaSkin.Add("a8");
				itemsDaListaSkin.Add("Chile");
				itemsDaListaSkin.Add("Mairipora");
				itemsDaListaSkin.Add("PE");
				itemsDaListaSkin.Add("Rio");
				itemsDaListaSkin.Add("branco");
			break;

			case "MiBRTS":
				itemsDaListaSkin.Add("Curitiba");
				itemsDaListaSkin.Add("Metropolitano");
				itemsDaListaSkin.Add("MRJ");
				itemsDaListaSkin.Add("Rio");
				itemsDaListaSkin.Add("a1");
				itemsDaListaSkin.Add("a2");
				itemsDaListaSkin.Add("a3");
				itemsDaListaSkin.Add("a4");
				itemsDaListaSkin.Add("a5");
				itemsDaListaSkin.Add("a6");
				itemsDaListaSkin.Add("a7");
                itemsDaListaSkin.Add("a8");
            break;
			
			case "vip12p": 
				itemsDaListaSkin.Add("Bonequinhos"); 
				itemsDaListaSkin.Add("EMTU"); 
				itemsDaListaSkin.Add("Campos"); 
				itemsDaListaSkin.Add("Ferraz"); 
				itemsDaListaSkin.Add("Sao Silvestre"); 
				itemsDaListaSkin.Add("SBC"); 
				itemsDaListaSkin.Add("Urubu"); 
				itemsDaListaSkin.Add("Jacarei"); 
				itemsDaListaSkin.Add("Osasco"); 
				itemsDaListaSkin.Add("Perimetral"); 
                itemsDaListaSkin.Add("a1");
                itemsDaListaSkin.Add("a2");
                itemsDaListaSkin.Add("a4");
                itemsDaListaSkin.Add("a5");
            break;

			case "vip14p": 
				itemsDaListaSkin.Add("a1"); 
                itemsDaListaSkin.Add("a2");
                itemsDaListaSkin.Add("a3");
                itemsDaListaSkin.Add("a4");
                itemsDaListaSkin.Add("a5");
                itemsDaListaSkin.Add("a6");
                itemsDaListaSkin.Add("a7");
                itemsDaListaSkin.Add("a8");
                itemsDaListaSkin.Add("Campinas");
                itemsDaListaSkin.Add("EMTU");
                break;
		}
		
		//Coloca os itens criados na listagem
		listaEscolhaSkin.ClearOptions();
		listaEscolhaSkin.AddOptions(itemsDaListaSkin);
        try           
		    {
		    	// The saved index is one key for all buses, so e.g. index 20 stored while on "pbc"
		    	// is applied here to the nine-item "vip2" list as well.
		    	listaEscolhaSkin.value = CyveviaPrefs.GetInt("listaSkinItem", 0);
		    }
				
		    catch
		    	{    //Se nao conseguir puxar o item mais antigo escolhido faz nada
				} 

		//Atualiza a imagem da skin escolhida
		listaSkinsTrocouAtualizaVisualizacao();
	}
	
	
	/// <summary>
	/// Salva o bus selecionado para ser carregado na tela 3
	/// </summary>
	void OnDestroy()
	{			
		// Runs whenever this scene is unloaded, whether by Escape, the confirm path or the switch
		// to the folder scene, so the index is always remembered.
		try
		  {
			   //Memoriza a ultima listagem usada
			   CyveviaPrefs.SetInt("listaSkinItem", listaEscolhaSkin.value);
		  }
		  catch
		  {
				// nao conseguiu memorizar item de listagem, nao faz nada
		  }
	}
	

	
	
	/// <summary>
	/// Faz um backup do item que esta na posicao da lista atual e altera o objeto principal
	/// </summary>
	
	public void listaSkinsTrocouAtualizaVisualizacao()
	{			
		//Faz backup da ultima posicao para acesso a instancia do id
		nomeArquivoSkin = textoNomeSkin.text;
		// E.g. "onibus/pbc/skins/" plus "magenta" gives "onibus/pbc/skins/magenta", a path without
		// a file extension as Resources.Load expects.
		caminhoArquivoSkin = pastaDaSkin + nomeArquivoSkin;

        try
        {
            // Resources.Load returns null when no asset exists at the path, and the "as Texture"
            // cast gives null for a non-texture asset, so either case leaves the preview blank.
            imgSkin.texture = Resources.Load(caminhoArquivoSkin) as Texture;
        }
        catch
        {
            imgSkin.texture = null;
        }
		
		// Forcing a collection and unloading after each change lets the previous preview texture
		// be released once nothing refers to it.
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
		// Steps by one and wraps at both ends: with nine options, value 8 and +1 gives 0, value 0
		// and -1 gives 8, and value 3 and +1 gives 4.
		try 
		{
            //Se o valor for o ultimo item da listagem e tiver recebido o indice = +1
            if (listaEscolhaSkin.value == (listaEscolhaSkin.options.Count - 1) && indice > 0)
			{ 
				// Wraps forward from the last option to the first.
				listaEscolhaSkin.value = 0; //reinicia o indice 
			}
			else
			{
				//se o item atual for 0 e estiver pedindo pra ir pra tras(indice=-1)
				if (listaEscolhaSkin.value == 0 && indice <0) 
				{ 
					// Wraps backward from the first option to the last, e.g. to 13 for the
					// fourteen-item "vip4" list.
					listaEscolhaSkin.value = (listaEscolhaSkin.options.Count - 1); //reinicia o indice 
				}
				else {listaEscolhaSkin.value = (listaEscolhaSkin.value + indice);}
			}
		} 
		catch 
		{
			//em ultimo caso forca voltar o valor pro primeiro
			listaEscolhaSkin.value = 0;
		}
	}
	
	/// <summary>
	/// Takes the scheme name from the caption at the moment of saving, so it matches what the
	/// preview showed.
	/// </summary>
	public void SalvaSkinEVaiProMapa()
	{
		nomeArquivoSkin = textoNomeSkin.text;		
        // With an empty caption, as when the list is empty, the earlier "skin" and
        // "usarSkinEmbutida" values stay as they were, but prefs are still saved and the map scene
        // still loads.
        if (nomeArquivoSkin != string.Empty)
        {
            CyveviaPrefs.SetString("skin", nomeArquivoSkin);
            // A value of 1 makes the bus screen open this built-in scene next time; the
            // folder-based screen sets 0 so the bus screen opens that one instead.
            CyveviaPrefs.SetInt("usarSkinEmbutida", 1);
        }
		CyveviaPrefs.Save();
		
        //carrega a proxima cena
        SceneManager.LoadScene("LOAD3_cenaEscolhaMapa");
    }

	/// <summary>
	/// Switches to the folder-based scheme screen without saving a scheme; OnDestroy still stores
	/// the current index on the way out.
	/// </summary>
	public void clicouCenaSkinDaPasta()
    {
		//carrega a proxima cena
		SceneManager.LoadScene("LOAD2_cenaEscolhaSkinPasta");
	}
}
