/*
 * The first instance creates the shared static texture and sound dictionaries and survives scene
 * loads. Any later copy empties both dictionaries and destroys itself. ClearCache empties them on
 * demand.
 */
using System.Collections.Generic;
using UnityEngine;

public class DicCacheMods : MonoBehaviour
{
    public static Dictionary<string, Texture2D> dicTex;
    public static Dictionary<string, AudioClip> dicSom;
    public static DicCacheMods instance = null;

    public Material matEspelhoEsq;
    public Material matEspelhoDir;
    public Material matEspelhoMeio;
    public Material matCameraRe;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            dicTex = new Dictionary<string, Texture2D>();
            dicSom = new Dictionary<string, AudioClip>();
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            // The dictionaries are static, so a copy in a newly loaded scene clears the cache the
            // surviving instance holds.
            dicTex.Clear();
            dicSom.Clear();
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// The first Awake must have run, or the dictionaries are still null and Clear throws.
    /// </summary>
    public static void ClearCache()
    {
        dicTex.Clear();
        dicSom.Clear();
    }
}
