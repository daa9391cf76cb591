/*
 * Keeps a single root object alive across scene loads and destroys duplicates; DestroiASiMesmo
 * clears the static reference so a later instance can take its place.
 */
using UnityEngine;

public class mepRootPreload : MonoBehaviour
{
    public static mepRootPreload instancia = null;

    void Awake()
    {
        if (instancia == null)
        {
            Debug.Log("Criou rootPreload agora");
            instancia = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Debug.Log("Ignorou novo rootPreload porque ja existe");
            Destroy(gameObject);
        }
    }

    public void DestroiASiMesmo()
    {
        instancia = null;
        Destroy(gameObject);
        Debug.Log("Destruiu rootPreload a pedido");
    }
}
