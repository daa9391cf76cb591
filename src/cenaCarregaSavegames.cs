/*
 * Loads a numbered savegame. It reads the map name from the file, writes it and the save file name
 * to CyveviaPrefs, and only then starts loading the map.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class cenaCarregaSavegames : MonoBehaviour
{

    public void CarregaSavegame(int id)
    {
        bool deuCerto = false;
        string pastaDosSaves = Application.persistentDataPath + "/" + "savegames/";
        // For id 3 this is persistentDataPath + "/savegames/3.txt"; only the file name "3.txt" is
        // stored later under "arqSaveGame".
        string caminhoArquivoSavegame = pastaDosSaves + id + ".txt";
        if (System.IO.File.Exists(caminhoArquivoSavegame))
        {
            Debug.LogError("Vamos carregar o savegame: " + caminhoArquivoSavegame);

            INIParser ini = new INIParser();
            ini.Open(caminhoArquivoSavegame);
            string mapaDoSave = ini.ReadValue("savegame", "mapa", "zzz");

            if (mapaDoSave.Equals("zzz"))
            {
                Debug.LogError("Mapa inexistente no save: " + caminhoArquivoSavegame);
            }
            else
            {
                CyveviaPrefs.SetString("mapa", mapaDoSave);
                CyveviaPrefs.SetInt("loadSaveGame", 1);
                CyveviaPrefs.SetString("arqSaveGame", id.ToString() + ".txt");
                
                deuCerto = true;
            }

            ini.Close();
        }
        else
        {
            Debug.LogError("Savegame inexistente: " + caminhoArquivoSavegame);
        }

        // The map load happens only after the ini file is closed and the prefs are written, so the
        // loaded scene can read them.
        if (deuCerto)
        {
            ProtonConstantes.CarregaMapaAgora();
        }
    }

    public void ClicouVoltar()
    {
        SceneManager.LoadScene(0, LoadSceneMode.Single);
    }

}
