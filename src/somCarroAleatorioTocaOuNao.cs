/*
 * Each time the object is enabled, it rolls whether its AudioSource plays on a loop or is disabled
 * and stopped.
 */
using UnityEngine;

/// <summary>Toca as buzinas de rua</summary>
public class somCarroAleatorioTocaOuNao : MonoBehaviour
{
    AudioSource meuSom;
    public float chanceEm100 = 5;

    void OnEnable()
    {
        try
        {
            if (meuSom == null)
                meuSom = GetComponent<AudioSource>();
            bool tocaMesmo = false;
            // chanceEm100 is a percentage: with 5, a roll from 0 to 100 passes about 5 times in
            // 100, and a value of 100 or more always passes.
            tocaMesmo = Random.Range(0f, 100f) <= chanceEm100;
            meuSom.enabled = tocaMesmo;
            if (tocaMesmo)
            {
                meuSom.loop = true;
                meuSom.Play();
            }
            else
            {
                meuSom.Stop();
            }
        }
        catch
        {
            // so pra nao dar erro 
        }
    }
}
