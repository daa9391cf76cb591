/*
 * When tocaSomCobrador is called, plays a random clip from sonsCobradorFechouBarulhos through
 * somFonte and leaves it set as the source's clip.
 */
using System;
using UnityEngine;

public class cobradorFala : MonoBehaviour
{
    public AudioSource somFonte;
    public AudioClip[] sonsCobradorFechouBarulhos;
    public AudioClip sonsCobradorFechouCampainha;
    public AudioClip[] sonsCobradorFechouVozesMulher;
    public AudioClip[] sonsCobradorFechouVozesHomem;

    public void tocaSomCobrador()
    {
        try
        {
            Debug.Log("Cobrador bateu o aviso");
            // An empty array makes Range(0, 0) return 0, so indexing throws. The catch swallows
            // that and nothing plays.
            somFonte.clip = sonsCobradorFechouBarulhos[UnityEngine.Random.Range(0, sonsCobradorFechouBarulhos.Length)];
            somFonte.PlayOneShot(somFonte.clip);
        }
        catch
        {

        }
    }
}
