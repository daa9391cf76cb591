/*
 * Loads image files from per-map folders under the persistent data path into the texture arrays of
 * each skin group. It then asks every TrocaSkin_AI in the scene that has not applied a skin yet to
 * apply the map skin. Awake stores the singleton, reads two options, and runs the loading only
 * when usarModsDeSkinsNoTrafego is on. PegaTodasAsImgsDaPasta lists a folder's image files and
 * CarregaTodasEssasImagens turns that list into textures, so a group's array is replaced only when
 * its folder yields files.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

public class MepSkinManager : MonoBehaviour
{
    public static MepSkinManager instance = null;
    [System.Serializable]
    public class skinsDoBusao
    {
        public Texture[] skinsPBC;
        public Texture[] skinsVIP14portas;
    }

    public static bool usarSkinsDoMapa;
    public static bool usarModsDeSkinsNoTrafego;
    public skinsDoBusao[] grupoDeSkins;

    void Awake()
    {
        instance = this;

        // Each option is true only when the stored int equals 1; with 1 as the fallback, an unset
        // key turns both on.
        usarSkinsDoMapa = CyveviaPrefs.GetInt("usarSkinsDoMapa", 1) == 1;
        usarModsDeSkinsNoTrafego = CyveviaPrefs.GetInt("usarModsDeSkinsNoTrafego", 1) == 1;

        if (usarModsDeSkinsNoTrafego) CarregaSkinsDosMods();
    }

    void OnDestroy()
    {
        // Clears the static flag so it does not stay true after this manager is gone;
        // usarModsDeSkinsNoTrafego is left as it is.
        usarSkinsDoMapa = false;
    }

    public List<string> PegaTodasAsImgsDaPasta(string caminho)
    {
        List<string> arquivos = new List<string>();

        DirectoryInfo dir = new DirectoryInfo(caminho);
        if (!dir.Exists)
        {
            try
            {
                Debug.Log("Tentando criar a pasta " + caminho);
                dir.Create();
            }
            catch
            {

            }
        }
        // All .jpg paths come before all .png paths in the returned list.
        FileInfo[] jpg = dir.GetFiles("*.jpg");

        foreach (var item in jpg)
        {
            arquivos.Add(item.FullName);
        }

        FileInfo[] png = dir.GetFiles("*.png");

        foreach (var item in png)
        {
            arquivos.Add(item.FullName);
        }

        return arquivos;
    }

    Texture[] CarregaTodasEssasImagens(List<string> arquivosPraCarregar)
    {
        List<Texture> texturas = new List<Texture>();

        foreach (var item in arquivosPraCarregar)
        {
            // A file whose read throws is logged and left out, so the returned array can be
            // shorter than the list.
            try
            {
                var fileData = System.IO.File.ReadAllBytes(item);
                Texture2D tex = null;
                tex = new Texture2D(1, 1, TextureFormat.RGB24, false);
                tex.LoadImage(fileData);
                texturas.Add(tex);
            }
            catch
            {
                Debug.LogError("Falhou carregar a skin " + item);
            }
        }

        return texturas.ToArray();
    }

    void CarregaSkinsDosMods()
    {
        //carrega as skins do mapa atual

        string nomeMapa = CyveviaPrefs.GetString("mapa", "Aricanduva");

        try
        {
            for (int i = 0; i < grupoDeSkins.Length; i++)
            {
                // Example: map Aricanduva, group 0 reads
                // persistentDataPath/skinsAI/Aricanduva/0/pbc; an empty folder keeps the textures
                // set in the inspector.
                List<string> pastaPbc = PegaTodasAsImgsDaPasta(Application.persistentDataPath + "/skinsAI/" + nomeMapa + "/" + i.ToString() + "/pbc");
                if (pastaPbc.Count > 0) grupoDeSkins[i].skinsPBC = CarregaTodasEssasImagens(pastaPbc);
            }

            //uma vez que foi adicionada skins adiciona em todos os bus!!!

            try
            {
                var scriptsDeTrocaDeSkin = FindObjectsOfType(typeof(TrocaSkin_AI));
                foreach (TrocaSkin_AI item in scriptsDeTrocaDeSkin)
                {
                    try
                    {
                        // Each script is wrapped on its own, so one that throws is logged with its
                        // object and the rest still get their skin.
                        if (!item.jaAplicouSkin) item.AlteraSkinDoMapa();
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogException(e, item);
                    }
                }
            }
            catch
            {

            }
        }
        catch
        {
            Debug.LogError("falhou mods de skin no carregamento");
        }
    }
}
