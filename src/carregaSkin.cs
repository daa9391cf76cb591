/*
 * Puts a bus texture on two sets of renderers. Start reads the bus name and skin choices from
 * CyveviaPrefs, builds a Resources path and a file path in persistentDataPath, then calls
 * AlteraSkinDoBusao. That method picks one of two sources from a stored flag. A second renderer
 * set gets a "t1_"-prefixed texture when usarTrailer1 is set. Each apply step also picks a shader
 * from MEPCONTROL.usarReflexos. Start must run before any public method, because it fills the
 * shaders and paths those methods use.
 */
using System;
using UnityEngine;


public class carregaSkin : MonoBehaviour
{
    /// <summary>
    /// Renderers that receive the main texture; pecasPraMudarSkinT1 is only used when usarTrailer1
    /// is true.
    /// </summary>
    public Renderer[] pecasPraMudarSkin;
    public Renderer[] pecasPraMudarSkinT1;
    public bool usarTrailer1;

    private string nomeDoOnibus;
    private string nomeDaTextura;
    private string caminhoDaTexturaCompleta;
    private string caminhoDaTexturaCompletaT1;
    private string pastaDaSkinNoAparelho;
    private string arquivoDaSkinNoAparelho;
    private string caminhoArquivoSkinDaPasta;
    private string caminhoArquivoSkinDaPastaT1;
    private Shader shaderStandard;
    private Shader shaderLegacy;
    
    // Use this for initialization
    void Start () {
        // Both shaders are looked up once here and reused by all three apply methods.
        shaderStandard = Shader.Find("Standard");
        shaderLegacy = Shader.Find("Diffuse");

        nomeDoOnibus = CyveviaPrefs.GetString("bus","pbc");
        nomeDaTextura = CyveviaPrefs.GetString("skin", "default");
        // With bus "pbc" and skin "default" this gives "onibus/pbc/skins/default", a Resources
        // path without a file extension.
        caminhoDaTexturaCompleta = "onibus/" + nomeDoOnibus + "/skins/" + nomeDaTextura;
        if (usarTrailer1) {
            // Same folder with a "t1_" prefix on the name, e.g. "onibus/pbc/skins/t1_default".
            caminhoDaTexturaCompletaT1 = "onibus/" + nomeDoOnibus + "/skins/t1_" + nomeDaTextura;
        }

        arquivoDaSkinNoAparelho = CyveviaPrefs.GetString("skinDaPasta", String.Empty);
        pastaDaSkinNoAparelho = Application.persistentDataPath + "/skins/" + nomeDoOnibus + "/";
        // With bus "pbc" and stored file "x.png" this becomes persistentDataPath +
        // "/skins/pbc/x.png"; the trailer file sits beside it as "t1_x.png".
        caminhoArquivoSkinDaPasta = pastaDaSkinNoAparelho + arquivoDaSkinNoAparelho;
        if (usarTrailer1) {
            caminhoArquivoSkinDaPastaT1 = pastaDaSkinNoAparelho + "t1_" + arquivoDaSkinNoAparelho;
        }


        AlteraSkinDoBusao();


    }

    public void AlteraSkinDoBusao()
    {
        // The flag defaults to 1, so the built-in texture is used unless the stored value is
        // something other than 1; any such value takes the file route.
        if (CyveviaPrefs.GetInt("usarSkinEmbutida", 1) == 1)
        {
            AlteraSkinEmbutida();
        }
        else
        {
            AlteraSkinDaPasta();
        }
    }

    void AlteraSkinDaPasta()
    {
        byte[] bytes;
        Texture2D texturaNova;
        bytes = System.IO.File.ReadAllBytes(caminhoArquivoSkinDaPasta);
        // The 1x1 size is only a placeholder; LoadImage resizes the texture to the decoded image.
        texturaNova = new Texture2D(1, 1, TextureFormat.RGB24, false);
        // A file that does not decode leaves the renderers as they are.
        if (texturaNova.LoadImage(bytes)) {
            for (int i = 0; i < pecasPraMudarSkin.Length; i++)
            {
                // An exception on one renderer, such as an empty array slot, is swallowed so the
                // remaining renderers are still updated.
                try
                {
                    pecasPraMudarSkin[i].material.mainTexture = null;
                    pecasPraMudarSkin[i].material.mainTexture = texturaNova;

                    // With reflections on, the Standard shader is used with metallic 0 and
                    // glossiness 1; otherwise the legacy Diffuse shader is used.
                    if (MEPCONTROL.usarReflexos)
                    {
                        pecasPraMudarSkin[i].material.shader = shaderStandard;
                        pecasPraMudarSkin[i].material.EnableKeyword("_Metallic");
                        pecasPraMudarSkin[i].material.EnableKeyword("_Glossiness");
                        pecasPraMudarSkin[i].material.SetFloat("_Metallic", 0);
                        pecasPraMudarSkin[i].material.SetFloat("_Glossiness", 1);
                    }
                    else
                    {
                        pecasPraMudarSkin[i].material.shader = shaderLegacy;
                    }
                }
                catch
                {

                }
            }
        }

        // The trailer step runs whether or not the main image decoded.
        if (usarTrailer1) {
            byte[] bytesT1;
            Texture2D texturaNovaT1;
            bytesT1 = System.IO.File.ReadAllBytes(caminhoArquivoSkinDaPastaT1);
            texturaNovaT1 = new Texture2D(1, 1, TextureFormat.RGB24, false);
            if (texturaNovaT1.LoadImage(bytesT1)) {
                for (int i = 0; i < pecasPraMudarSkinT1.Length; i++) {
                    try {
                        pecasPraMudarSkinT1[i].material.mainTexture = null;
                        pecasPraMudarSkinT1[i].material.mainTexture = texturaNovaT1;

                        if (MEPCONTROL.usarReflexos) {
                            pecasPraMudarSkinT1[i].material.shader = shaderStandard;
                            pecasPraMudarSkinT1[i].material.EnableKeyword("_Metallic");
                            pecasPraMudarSkinT1[i].material.EnableKeyword("_Glossiness");
                            pecasPraMudarSkinT1[i].material.SetFloat("_Metallic", 0);
                            pecasPraMudarSkinT1[i].material.SetFloat("_Glossiness", 1);
                        }
                        else {

                            pecasPraMudarSkinT1[i].material.shader = shaderLegacy;
                        }
                    }
                    catch {

                    }
                }
            }
        }
    }

    void AlteraSkinEmbutida() {
        // Resources.Load returns null when no asset exists at the path, and "as Texture" gives
        // null for other asset types, so the loop is skipped and the renderers keep their current
        // texture.
        Texture texturaNova = Resources.Load(caminhoDaTexturaCompleta) as Texture;
        if (texturaNova) {
            for (int i = 0; i < pecasPraMudarSkin.Length; i++) {
                try {
                    pecasPraMudarSkin[i].material.mainTexture = null;
                    pecasPraMudarSkin[i].material.mainTexture = texturaNova;
                    if (MEPCONTROL.usarReflexos) {
                        pecasPraMudarSkin[i].material.shader = shaderStandard;
                        pecasPraMudarSkin[i].material.EnableKeyword("_Metallic");
                        pecasPraMudarSkin[i].material.EnableKeyword("_Glossiness");
                        pecasPraMudarSkin[i].material.SetFloat("_Metallic", 0);
                        pecasPraMudarSkin[i].material.SetFloat("_Glossiness", 1);
                    }
                    else {

                        pecasPraMudarSkin[i].material.shader = shaderLegacy;
                    }
                }
                catch {

                }
            }
        }

        if (usarTrailer1) {
            // The trailer texture is handled the same way, with its own null check.
            Texture texturaNovaT1 = Resources.Load(caminhoDaTexturaCompletaT1) as Texture;
            if (texturaNovaT1) {
                for (int i = 0; i < pecasPraMudarSkinT1.Length; i++) {
                    try {
                        pecasPraMudarSkinT1[i].material.mainTexture = null;
                        pecasPraMudarSkinT1[i].material.mainTexture = texturaNovaT1;
                        if (MEPCONTROL.usarReflexos) {
                            pecasPraMudarSkinT1[i].material.shader = shaderStandard;
                            pecasPraMudarSkinT1[i].material.EnableKeyword("_Metallic");
                            pecasPraMudarSkinT1[i].material.EnableKeyword("_Glossiness");
                            pecasPraMudarSkinT1[i].material.SetFloat("_Metallic", 0);
                            pecasPraMudarSkinT1[i].material.SetFloat("_Glossiness", 1);
                        }
                        else {

                            pecasPraMudarSkinT1[i].material.shader = shaderLegacy;
                        }
                    }
                    catch {

                    }
                }
            }
        }
    }

    /// <summary>
    /// Always uses the Standard shader, whatever the reflections flag says, and sets no metallic or
    /// glossiness values; a null texture changes nothing.
    /// </summary>
    public void AlteraSkinDemonstracao(Texture texturaDemo) {
        if (texturaDemo) {
            for (int i = 0; i < pecasPraMudarSkin.Length; i++) {
                try {
                    pecasPraMudarSkin[i].material.mainTexture = null;
                    pecasPraMudarSkin[i].material.mainTexture = texturaDemo;
                    pecasPraMudarSkin[i].material.shader = shaderStandard;
                }
                catch {

                }
            }
        }
    }
}
