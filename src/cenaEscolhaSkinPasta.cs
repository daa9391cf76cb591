using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Screen for paint scheme images the player puts in the device folder, or copies in from the
/// gallery.
/// </summary>
public class cenaEscolhaSkinPasta: MonoBehaviour
{
	public static Texture2D load_s01_texture;	
	
	private string nomeDoBus;
	private string pastaDaSkin;
	
	public Dropdown listaEscolhaSkin;
	public Text textoNomeSkin;
	private string nomeArquivoSkin;
	private string caminhoArquivoSkin;
	
	public RawImage imgSkin;
    public string pastaDaSkinNoAparelho;
    public Text txtPastaSkinAparelho;
    private string strBusPraCarregar;
    private GameObject busJogavel;

    public Transform localDoBusaoDemonstracao;

    public OpenGalleryPlugin scriptGaleria;

	// Update is called once per frame
	void Update()
	{   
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
    
    public void clicouPegarDaGaleria()
    {
        scriptGaleria.tipoGaleriaPegarImagem = 0;
        scriptGaleria.objComScriptPasta = this;
        scriptGaleria.OnClickOpenGalleryCamera(false);        
    }

	public void clicouAtualizaSkinsDaPasta()
	{
		// Cleared before refilling because the folder scan appends.
		listaEscolhaSkin.ClearOptions();
		AddSkinsDaPastaNaLista();
		listaSkinsTrocouAtualizaVisualizacao();
	}

    public void clicouAjuda()
    {
        Application.OpenURL("http://maker-help.example/2017/03/bus-repaints.html");
    }

	public void AddSkinsDaPastaNaLista()
	{
        try
        {
            // lê a pasta e joga tudo na listagem
            List<string> items = new List<string>();
            System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(pastaDaSkinNoAparelho);
            // JPG names come first, then PNG names; each group follows the order GetFiles returns.
            System.IO.FileInfo[] info = dir.GetFiles("*.jpg");
            foreach (System.IO.FileInfo f in info)
            {
                items.Add(f.Name);
            }
            info = dir.GetFiles("*.png");
            foreach (System.IO.FileInfo f in info)
            {
                items.Add(f.Name);
            }

            // jogando a lista na listagem do dropdown
            listaEscolhaSkin.AddOptions(items);
        }
        catch
        {
            // se não conseguir atualiza só não faz nada
        }
	}

	// Use this for initialization
	void Start ()
	{
    }

    void Awake()
    {
        //busca o onibus que estava sendo usado
        nomeDoBus = CyveviaPrefs.GetString("bus", "pbc");
		
        //faz a construcao dos caminhos do bloco seguinte
		pastaDaSkin = "onibus/" + nomeDoBus + "/skins/";
		
        // The trailing slash matters, since file names are appended to this path directly.
        pastaDaSkinNoAparelho = Application.persistentDataPath + "/skins/" + nomeDoBus + "/";
        try
        {
            txtPastaSkinAparelho.text = pastaDaSkinNoAparelho;
        }
        catch
        {
        }

        try
        {
            if (!Directory.Exists(pastaDaSkinNoAparelho))
            {
                Directory.CreateDirectory(pastaDaSkinNoAparelho);
            }
        }
        catch
        {
            // não criou o diretorio
        }

        clicouAtualizaSkinsDaPasta();
	}
	
	void OnDestroy()
	{
		load_s01_texture = null;
	}
			
	void puxaSkinDoArquivo()
	{
		try 
		{
			byte[] puxaBytes = File.ReadAllBytes(caminhoArquivoSkin);
			load_s01_texture = null;
			// The 1x1 size is a placeholder; LoadImage resizes the texture to the image it
			// decodes.
			load_s01_texture = new Texture2D (1, 1, TextureFormat.RGB24 , false);
			load_s01_texture.LoadImage(puxaBytes);
            imgSkin.texture = load_s01_texture;           
        }
		catch
		{
			// An unreadable or missing file, including an empty list, leaves a blank preview.
			imgSkin.texture = null;
		}
	}

    public void clicouPuxaSkinDaGaleria()
    {
    }

    /// <summary>
    /// Called back by the gallery plugin with the picked file path; the image is re-encoded as PNG
    /// into the skins folder.
    /// </summary>
    public void escolheuImagemDaGaleria(string filePath)
    {
        Debug.Log("Escolheu o arquivo " + filePath);
        try
        {
            // minha propria imagem
            string nomeImagem = System.DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".png";
            string caminhoNovo = pastaDaSkinNoAparelho + nomeImagem;

            Texture2D imgEscolhida;
            byte[] puxaBytes = File.ReadAllBytes(filePath);
            imgEscolhida = new Texture2D(2, 2);
            imgEscolhida.LoadImage(puxaBytes);

            File.WriteAllBytes(caminhoNovo, imgEscolhida.EncodeToPNG());

            // atualiza lista e mostra na tela			
            clicouAtualizaSkinsDaPasta();
            // Sets the caption directly so the new file is previewed even though the dropdown
            // index stays at whatever the refresh left.
            textoNomeSkin.text = nomeImagem;
            listaSkinsTrocouAtualizaVisualizacao();

        } catch
        {
            // nao conseguiu copiar o arquivo da galeria
        }
    }
	
	public void listaSkinsTrocouAtualizaVisualizacao()
	{
		nomeArquivoSkin = textoNomeSkin.text;
		caminhoArquivoSkin = pastaDaSkinNoAparelho + nomeArquivoSkin;
		puxaSkinDoArquivo();
		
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
            if (listaEscolhaSkin.value == (listaEscolhaSkin.options.Count - 1) && indice > 0)
			{ 
				listaEscolhaSkin.value = 0; //reinicia o indice 
			}
			else
			{
				//se o item atual for 0 e estiver pedindo pra ir pra tras(indice=-1)
				if (listaEscolhaSkin.value == 0 && indice <0) 
				{ 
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
	
	public void SalvaSkinEVaiProMapa()
	{
            nomeArquivoSkin = textoNomeSkin.text;		
            if (nomeArquivoSkin != string.Empty)
                    {
                CyveviaPrefs.SetString("skinDaPasta", nomeArquivoSkin);
                // 0 makes the bus screen open this folder screen next time.
                CyveviaPrefs.SetInt("usarSkinEmbutida", 0);
                    }
            CyveviaPrefs.Save();
		  
           //carrega a proxima cena
           SceneManager.LoadScene("LOAD3_cenaEscolhaMapa");
	}

     public void clicouCenaSkinEmbutida()
     {
		//carrega a proxima cena
		   SceneManager.LoadScene("LOAD2_cenaEscolhaSkin");
	   }
    
    IEnumerator CarregaBusAgora()
    {
        strBusPraCarregar = (CyveviaPrefs.GetString("bus", "pbc"));
        // The bus scene name must equal the saved bus name and its root object's name, which is
        // looked up right after loading.
        AsyncOperation async = SceneManager.LoadSceneAsync(strBusPraCarregar, LoadSceneMode.Additive);
  	    yield return async;
        busJogavel = GameObject.Find(strBusPraCarregar);

        // dá uma limpada nos scripts de animação e cambio e coloca na raiz o onibus
        try
        {
            try
            {
                // Driving, audio and physics components are removed so the loaded bus stays still
                // as a preview.
                Destroy(GameObject.Find("meshF1"));
                Destroy(busJogavel.GetComponent<EVP.VehicleAudioMep>());
                Destroy(busJogavel.GetComponent<Cyvevia.CYVEVIAControlesBus>());
                Destroy(busJogavel.GetComponent<CYVEVIACtrlPortasPeds>());
                Destroy(busJogavel.GetComponent<EVP.VehicleController>());
                Destroy(busJogavel.GetComponent<EVP.VehicleStandardInputMep>());
                Destroy(busJogavel.GetComponent<Rigidbody>());
            }
            catch
            {
                // nao conseguiu remover os componentes
            }
            
            if (busJogavel)
            {
                busJogavel.transform.SetParent(localDoBusaoDemonstracao);
                busJogavel.transform.position = localDoBusaoDemonstracao.position;
                busJogavel.transform.rotation = localDoBusaoDemonstracao.rotation;

                // The bus is parented to the preview spot before the spin component is added to
                // it.
                localDoBusaoDemonstracao.gameObject.AddComponent<rodaBusDemo>();                                
            }

        } catch
        {
            // deu erro na criação da nave
        }

        yield return null;
    }    
}
