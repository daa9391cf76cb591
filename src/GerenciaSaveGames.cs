/*
 * Saves and restores game state as an INI file in persistentDataPath/savegames. It stores the map
 * and entry point, the bus or mod choice and skin taken from CyveviaPrefs, the Player-tagged
 * transform, and the name and position of each non-detail CYVEVIATile. Both methods are
 * coroutines. Loading writes the values back into CyveviaPrefs and GerenciaTiles statics and hands
 * a temporary transform to CarregaBusNoInicio as the entry point. It then loads each saved tile
 * scene additively in order, places it, and marks it as fitted. Save and load keys must match
 * exactly.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Xefier.Threading;
using Xefier.Threading.Asynchronous;
using Cyvevia;
using XenStudio.UI;
using System;
public class GerenciaSaveGames : MonoBehaviour 
{
    //Save Game
    public static Transform transformEntryPointDinamico;
    /// <summary>
    /// Both methods use this one INI section, so every key is written and read under it.
    /// </summary>
    public static  string strSec = "savegame";

   
    /// <summary>
    /// Coroutine; save only works when CYVEVIATile objects exist, i.e. on a continuous map,
    /// otherwise it does nothing but show the message when allowed.
    /// </summary>
    public static IEnumerator SaveSaveGame(string nomeDoSave, bool mostrarConfirmacao = true)
    {
        //A logica eh:
        // 1. Obtem lista de tiles do mapa atual
        // 2. Pega a pos/rot do bus
        // 3. Entrypoint

        CYVEVIATile[] objsTiles = FindObjectsOfType(typeof(CYVEVIATile)) as CYVEVIATile[];
        // True when at least one CYVEVIATile exists, and this alone decides whether anything is
        // saved.
        bool ehMapaContinuo = objsTiles.Length > 0 ? true : false;
        if (!ehMapaContinuo)
        {
            if (mostrarConfirmacao)
            {
                EasyMessageBox.Show("Este recurso funciona só no mapa Aricanduva!");
            }
        }
        else
        {
            // A failure to create the folder is swallowed, and the later file calls may then fail
            // instead.
            string pastaSaveGames = Application.persistentDataPath + "/" + "savegames/";
            try
            { if (!Directory.Exists(pastaSaveGames)) { Directory.CreateDirectory(pastaSaveGames); } }
            catch { }

            // nomeDoSave is appended as given, and loading later finds the file through the
            // "arqSaveGame" pref.
            string arqPraSalvar = pastaSaveGames + nomeDoSave;

            Debug.Log("Vai salvar o savegame: " + arqPraSalvar);

            INIParser ini = new INIParser();
            bool salvouOk = true;
            try
            {
                // Deleting the old file means tile keys from an earlier, longer save cannot remain
                // for the load loop to read past the new tile count.
                if (File.Exists(arqPraSalvar))
                {
                    Debug.Log("Deletando o savegame antigo: " + arqPraSalvar);
                    File.Delete(arqPraSalvar);
                }
            }
            catch { }
            ini.Open(arqPraSalvar);

            // Yields until after the next FixedUpdate before the values and transforms are read.
            yield return new WaitForFixedUpdate();

            try
            {
                ini.WriteValue(strSec, "mapa", CyveviaPrefs.GetString("mapa", "Aricanduva"));
                ini.WriteValue(strSec, "entrypoint", CyveviaPrefs.GetString("entrypoint", "DEFAULT"));

                // Only a stored 1 counts as the mod bus, so any other value takes the built-in
                // branch.
                bool ehOModDeOnibus = CyveviaPrefs.GetInt("usarModBus", 0) == 1 ? true : false;
                ini.WriteValue(strSec, "ehBusMod", ehOModDeOnibus);
                if (ehOModDeOnibus)
                {
                    ini.WriteValue(strSec, "onibusDaPasta", CyveviaPrefs.GetString("onibusDaPasta", "pbc"));
                    ini.WriteValue(strSec, "skinDoMod", CyveviaPrefs.GetString("skinDoMod", "zzz"));
                }
                else
                {
                    bool skinNativa = CyveviaPrefs.GetInt("usarSkinEmbutida", 1) == 1 ? true : false;

                    ini.WriteValue(strSec, "ehSkinNativa", skinNativa);

                    ini.WriteValue(strSec, "bus", CyveviaPrefs.GetString("bus", "pbc"));
                    if (skinNativa)
                        ini.WriteValue(strSec, "skin", CyveviaPrefs.GetString("skin", "branca"));
                    else
                        ini.WriteValue(strSec, "skinDaPasta", CyveviaPrefs.GetString("skinDaPasta", "branca"));
                }

                // Throws when no object has the Player tag, and the catch below then marks the
                // save as failed.
                Transform refBus = GameObject.FindWithTag("Player").transform;
                ini.WriteValue(strSec, "posBusX", refBus.position.x);
                ini.WriteValue(strSec, "posBusY", refBus.position.y);
                ini.WriteValue(strSec, "posBusZ", refBus.position.z);
                // Euler angles are stored in degrees and are fed back into eulerAngles on load.
                ini.WriteValue(strSec, "rotBusX", refBus.eulerAngles.x);
                ini.WriteValue(strSec, "rotBusY", refBus.eulerAngles.y);
                ini.WriteValue(strSec, "rotBusZ", refBus.eulerAngles.z);

                if (ehMapaContinuo)
                {
                    Debug.Log("Eh mapa continuo, salvando cenas carregadas...");
                    int contDeTile = 0;
                    foreach (CYVEVIATile t in objsTiles)
                    {
                        // Detail scenes are skipped, and the counter rises only for saved tiles,
                        // so keys stay gapless: tiles A, detail B, C become tile1=A, tile2=C.
                        if (!t.ehCenaDeDetalhes)
                        {
                            contDeTile++;
                            string entradaDoIni = "tile" + contDeTile.ToString();
                            ini.WriteValue(strSec, entradaDoIni, t.gameObject.name);
                            ini.WriteValue(strSec, entradaDoIni + "_posX", t.transform.position.x);
                            ini.WriteValue(strSec, entradaDoIni + "_posY", t.transform.position.y);
                            ini.WriteValue(strSec, entradaDoIni + "_posZ", t.transform.position.z);
                        }
                    }
        
                }
                else
                {
                    Debug.Log("Nao eh mapa continuo...");
                }
            }
            catch
            {
                salvouOk = false;
                Debug.LogError("Deu ruim ao salvar o savegame: " + arqPraSalvar);
                if(mostrarConfirmacao)
                    EasyMessageBox.Show("Deu ruim ao salvar o savegame:" + "\n" + arqPraSalvar);
            }
            // Close runs in both outcomes, because the catch does not leave the method.
            ini.Close();

            // This log and the success box run only when the catch reported no error.
            if (!salvouOk) yield break;
            Debug.Log("Salvou OK o savegame: " + arqPraSalvar);

            if (mostrarConfirmacao)
                EasyMessageBox.Show("Savegame criado com sucesso!" + "\n" + arqPraSalvar);
        }
    }
    /// <summary>
    /// Coroutine that reads the file named by the "arqSaveGame" pref and applies it. Prefs and
    /// statics are set before any tile scene loads, so code running during those loads sees the
    /// restored choices.
    /// </summary>
    public static IEnumerator LoadSaveGame()
    {
        // A logica eh:
        // Ler o ini
        // Carregar o savegame
        string pastaSaveGames = Application.persistentDataPath + "/" + "savegames/";
        try
        { if (!Directory.Exists(pastaSaveGames)) { Directory.CreateDirectory(pastaSaveGames); } }
        catch { }

        // The file name comes from the "arqSaveGame" pref, with "zzz" used when the pref is
        // missing.
        string arqSavegame = pastaSaveGames + CyveviaPrefs.GetString("arqSaveGame","zzz");

        Debug.Log("Vai carregar o savegame: " + arqSavegame);

        if (!File.Exists(arqSavegame))
        {
            Debug.LogError("Savegame inexistente: " + arqSavegame);
            EasyMessageBox.Show("Savegame inexistente: " + arqSavegame);
            // For a missing file this yields one frame and ends, leaving all prefs and statics
            // untouched.
            yield return null;
        }
        else
        {
            INIParser ini = new INIParser();
            ini.Open(arqSavegame);
            GerenciaTiles.nomeDoMapa = ini.ReadValue(strSec, "mapa", "Aricanduva");
            CyveviaPrefs.SetString("mapa", GerenciaTiles.nomeDoMapa);
            // The load mode is flagged both in the static and in the pref.
            GerenciaTiles.loadSaveGame = true;
            CyveviaPrefs.SetInt("loadSaveGame", 1);
            bool ehBusMod = ini.ReadValue(strSec, "ehBusMod", false);

            if(ehBusMod)
            {
                CyveviaPrefs.SetInt("usarModBus", 1);
                CyveviaPrefs.SetString("onibusDaPasta", ini.ReadValue(strSec, "onibusDaPasta", "pbc"));
                CyveviaPrefs.SetString("skinDoMod", ini.ReadValue(strSec, "skinDoMod", "pbc"));
            }
            else
            {
                CyveviaPrefs.SetInt("usarModBus", 0);
                CyveviaPrefs.SetString("bus", ini.ReadValue(strSec, "bus", "pbc"));
                // A missing ehSkinNativa key is read as true, so the built-in skin branch is used.
                bool skinNativa = ini.ReadValue(strSec, "ehSkinNativa", true);
                if(skinNativa )
                {
                    CyveviaPrefs.SetInt("usarSkinEmbutida", 1);
                    CyveviaPrefs.SetString("skin", ini.ReadValue(strSec, "skin", "branca"));
                }
                else
                {
                    CyveviaPrefs.SetInt("usarSkinEmbutida", 0);
                    CyveviaPrefs.SetString("skinDaPasta", ini.ReadValue(strSec, "skinDaPasta", "branca"));
                }
            }

            CyveviaPrefs.SetString("entrypoint", ini.ReadValue(strSec, "entrypoint", "DEFAULT"));

            // A "posTemp" GameObject is created in the scene, and its transform becomes the bus
            // entry point. Values are read as double and cast to float, and Y is raised by 0.5,
            // e.g. a saved 12.0 becomes 12.5.
            GameObject goT = new GameObject("posTemp");
            goT.transform.position = new Vector3((float)ini.ReadValue(strSec, "posBusX", 0d), (float)ini.ReadValue(strSec, "posBusY", 0d)+0.5f, (float)ini.ReadValue(strSec, "posBusZ", 0d));
            goT.transform.eulerAngles = new Vector3((float)ini.ReadValue(strSec, "rotBusX", 0d),(float) ini.ReadValue(strSec, "rotBusY", 0d), (float)ini.ReadValue(strSec, "rotBusZ", 0d));
            transformEntryPointDinamico = goT.transform;
            CarregaBusNoInicio.entryPointPraPosicionar = transformEntryPointDinamico;
            
            int contador = 0;
            bool podeTentarCarregarCena = true;
            // Reads tile1, tile2 and so on until a key is missing and the "zzz" default comes
            // back. A tile actually named "zzz" would also end the list.
            while(podeTentarCarregarCena)
            {
                contador++;
                string entradaDoIni = "tile" + contador.ToString();
                string cenaDoMomento = ini.ReadValue(strSec, entradaDoIni, "zzz");
                Debug.Log("Vai tentar carregar " + entradaDoIni + ": - "+cenaDoMomento);
                if (cenaDoMomento.Equals("zzz"))
                {
                    Debug.Log("Fim da lista de tiles do savegame, ou eh mapa nao continuo");
                    podeTentarCarregarCena = false;
                }
                else //tenta carregar neah
                {
                    // Carrega a cena ja no MRV
                    GerenciaTiles.contadorCenasCarregando += 1;
                    // The name is listed before loading and removed if the scene object is not
                    // found. contadorCenasCarregando is raised just above and lowered after either
                    // outcome, so the count covers only tiles in progress.
                    GerenciaTiles.listaDeCenas.Add(cenaDoMomento);
                    // The scene name is the map name, "_" and the tile name, e.g. "Aricanduva_"
                    // followed by the saved tile name.
                    AsyncOperation asyncScene = SceneManager.LoadSceneAsync(GerenciaTiles.nomeDoMapa + "_" + cenaDoMomento, LoadSceneMode.Additive);
             
                    // Suspends until the additive load finishes.
                    yield return asyncScene;
                    //Vai procurar o objeto dela, confirma se carregou e posicionar ele nas coordenadas do ini
                    GameObject objCenaCarregada = GameObject.Find(cenaDoMomento);
                    // Looks up the object by the same GameObject name that the save wrote for the
                    // tile.
                    if(objCenaCarregada)
                    {
                        Debug.Log("Carregou ok " + cenaDoMomento);
                        objCenaCarregada.transform.position = new Vector3((float)ini.ReadValue(strSec, entradaDoIni + "_posX", 0d), (float)ini.ReadValue(strSec, entradaDoIni + "_posY", 0d), (float)ini.ReadValue(strSec, entradaDoIni + "_posZ", 0d));
                 
                        // Waits one physics step after moving the tile before marking it fitted.
                        yield return new WaitForFixedUpdate();
                        // This expects the found object to carry a CYVEVIATile, and the error
                        // would be thrown inside this coroutine.
                        objCenaCarregada.GetComponent<CYVEVIATile>().jaEncaixouOTile = true;
                        GerenciaTiles.textoStatusTiles = "Carregou: " + cenaDoMomento;
                    }
                    else
                    {
                        Debug.LogError("Falhou " + cenaDoMomento + " - Nao achou o obj dela!");
                        try
                        {
                            GerenciaTiles.listaDeCenas.Remove(cenaDoMomento);
                        }
                        catch
                        {
                        }
                    }
                    GerenciaTiles.contadorCenasCarregando -= 1;
                }
            }
        
            ini.Close();

            // Set only after every listed tile is handled. Street lights are then updated through
            // Async.Run, and environment lighting is refreshed.
            GerenciaTiles.jaCarregouCenaInicial= true;
            Xefier.Threading.Asynchronous.Async.Run(MEPCONTROL.AtualizaLuzesDaRua);
            DynamicGI.UpdateEnvironment();

            Debug.Log("Carregou o savegame: " + arqSavegame);
        }
    }
}
