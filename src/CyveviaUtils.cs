using UnityEngine;
using System.Linq;
using System;
using System.IO;

public class CyveviaUtils : MonoBehaviour {

	/// <summary>
	/// Running total of megabytes read from disk for textures; cache hits add nothing.
	/// </summary>
	public static float qtdeMBTexturasExternas = 0;

    public static float ConvertBytesToMegabytes(float bytes)
    {
        // E.g. 2,097,152 bytes gives 2 MB.
        return (bytes / 1024f) / 1024f;
    }

    public static float ConvertKilobytesToMegabytes(float kilobytes)
    {
        return (kilobytes / 1024f);
    }

    public static AudioClip CarregaSom(string pathSom)
    {

        AudioClip r = null;

        try
        {
            if (File.Exists(pathSom))
            {

                Debug.Log("Vai carregar som: " + pathSom);

                bool jaTemNaMemo = false;
                // The key is the exact path string, so two spellings of one file load and cache
                // twice.
                jaTemNaMemo = DicCacheMods.dicSom.ContainsKey(pathSom);

                if (jaTemNaMemo)
                {
                    //pega do cache
                    r = DicCacheMods.dicSom[pathSom];
                    Debug.Log("Som reutilizado: " + pathSom);
                }
                else
                {

                    r = RuntimeAudioClipLoader.Manager.Load(pathSom, false, false, false);

                    //insere som no cache
                    DicCacheMods.dicSom.Add(pathSom, r);
                    Debug.Log("Som carregado: " + pathSom);
                }
            }
            else
            {
                Debug.LogError("Som inexistente: " + pathSom);
            }

        }
        catch
        {
            // Any exception logs and returns null; a missing file also returns null.
            Debug.LogError("Falhou carregamento do som: " + pathSom);
            r = null;
        }

        return r;
    }

	public static Texture2D CarregaTextura(string pathTextura){

		Texture2D textura = null;

		try{
			if (File.Exists (pathTextura)) {

				Debug.Log ("Vai carregar textura: " + pathTextura);
				Debug.Log ("Memória de textura antes: " + qtdeMBTexturasExternas.ToString () + " MB");

				bool jaTemNaMemo = false;
				jaTemNaMemo = DicCacheMods.dicTex.ContainsKey (pathTextura);

				if (jaTemNaMemo) {
					//pega do cache
					textura = DicCacheMods.dicTex[pathTextura];
					Debug.Log ("Imagem reutilizada: " + pathTextura);
				} else {

					byte[] bytes = File.ReadAllBytes (pathTextura);

					// Counts file size on disk, not decoded texture memory.
					qtdeMBTexturasExternas += ConvertBytesToMegabytes(bytes.Length);

					// The 1×1 placeholder is resized by LoadImage to the decoded image.
					textura = new Texture2D (1, 1, TextureFormat.RGB24, false);
					textura.LoadImage (bytes);

					//insere imagem no cache
					DicCacheMods.dicTex.Add (pathTextura, textura);
					Debug.Log ("Imagem carregada: " + pathTextura);
				}



				Debug.Log ("Memória de textura agora: " + qtdeMBTexturasExternas.ToString () + " MB");

			}else{
				Debug.LogError("Imagem inexistente: " + pathTextura);
			}

		}catch{
			Debug.LogError("Falhou carregamento da textura: " + pathTextura);
			textura = null;
		}

		return textura;
	}

	/// <summary>
	/// E.g. input 10, output 0, sensibilidade 5 and a 0.02 s frame give 1.
	/// </summary>
	public static float LowPassFloat(float input, float output, float sensibilidade){
		// Each call moves the output toward the input by sensibilidade per second of frame time.
		return output + sensibilidade * (input - output) * Time.deltaTime;
	}

	public static Vector3 lowPassFilter(Vector3 targetValue, ref Vector3 intermediateValueBuf, float factor, bool init){
		// Seeding the buffer makes the first output equal the target.
		if (init) {
			intermediateValueBuf = targetValue;
		}
		Vector3 result = new Vector3();
		// E.g. target 10, buffer 0 and factor 0.2 give 2, then 3.6 on the next call; factor 1
		// returns the target unchanged.
		result.x = targetValue.x * factor + intermediateValueBuf.x * (1.0f - factor);
		result.y = targetValue.y * factor + intermediateValueBuf.y * (1.0f - factor);
		result.z = targetValue.z * factor + intermediateValueBuf.z * (1.0f - factor);
		intermediateValueBuf = result;
		return result;
	}
	
	public static string StringFold(string input, Func<char, string> proc) {
		// Maps each character to a string and joins the results in order.
		return string.Concat(input.Select(proc).ToArray());
	}
	
	public static string FoldProc(char input) 
	{
		if (input >= 128)
			return string.Format("\\u{0:x4}", (int) input);
		return input.ToString();
	}
	
	public static string EscapeToAscii(string input) 
	{
		return StringFold(input, FoldProc);
	}

}
