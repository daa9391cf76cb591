/*
 * Keeps only the first instance while usarPersistencia is true and destroys later ones; when it is
 * false, every instance stays and instancia is not set.
 */
using UnityEngine;

public class mepPersistente : MonoBehaviour
{
    public static bool usarPersistencia = true;
    public static mepPersistente instancia;
    public CarregaBusNoInicio scriptLoader;

    void Awake()
    {
        if (usarPersistencia)
        {
            if (instancia == null)
            {
                instancia = this;
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
