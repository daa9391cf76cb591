using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Desktop skin loader: reads one fixed-name file from the skins folder and lets PageUp/PageDown
/// cycle built-in textures.
/// </summary>
public class carregaSkinPC : MonoBehaviour
{

    public Renderer[] pecasPraMudarSkin;
    public Texture[] texturasEmbutidas;
    int texturaEmbutidaAtual;


    string caminhoDaTexturaCompleta;
    public string nomeDaTextura = "millenniumpbc.jpg";

    // Use this for initialization
    IEnumerator Start()
    {
        caminhoDaTexturaCompleta = Application.persistentDataPath + "/skins/" + nomeDaTextura;
        // With no file at this path the renderers keep whatever texture they already have.
        if (System.IO.File.Exists(caminhoDaTexturaCompleta))
        {
            // LoadImageIntoTexture replaces the DXT1 format and 4x4 size with those of the loaded
            // image.
            Texture2D texture = new Texture2D(4, 4, TextureFormat.DXT1, false);

            WWW www = new WWW("file://" + caminhoDaTexturaCompleta);
            // The request is asynchronous: the image is copied only once it has been read.
            yield return www;
            www.LoadImageIntoTexture(texture);

            for (int i = 0; i < pecasPraMudarSkin.Length; i++)
            {
                pecasPraMudarSkin[i].material.mainTexture = texture;
            }


        }

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.PageUp))
        {
            AlteraTexturaEmbutida(+1);
        }
        else if (Input.GetKeyUp(KeyCode.PageDown))
        {
            AlteraTexturaEmbutida(-1);
        }
    }
    
    void AlteraTexturaEmbutida(int maisOuMenos=1)
    {
        texturaEmbutidaAtual += maisOuMenos;
        // Wraps at both ends: past the last goes to 0, before 0 goes to the last texture.
        if (texturaEmbutidaAtual >= texturasEmbutidas.Length)
        {
            texturaEmbutidaAtual = 0;
        }
        else if (texturaEmbutidaAtual < 0)
        {
            texturaEmbutidaAtual = texturasEmbutidas.Length - 1;
        }

        foreach (Renderer rend in pecasPraMudarSkin)
        {
            // An empty texturasEmbutidas makes this index out of range.
            rend.material.mainTexture = texturasEmbutidas[texturaEmbutidaAtual];
        }
    }

    /// <summary>
    /// Returns null when the file does not exist.
    /// </summary>
    public static Texture2D CarregaTextura(string filePath)
    {
        Texture2D tex = null;
        if (System.IO.File.Exists(filePath))
        {
            byte[] fileData = System.IO.File.ReadAllBytes(filePath);
            tex = new Texture2D(2, 2);
            tex.LoadImage(fileData); //..this will auto-resize the texture dimensions.
        }
        return tex;
    }

}
