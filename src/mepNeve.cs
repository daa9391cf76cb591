/*
 * Keeps a snow particle object positioned yOffset above the main camera every frame. When
 * usarComEnviroAoNevar is set, it shows the particles only while MEPCONTROL.TahNevando is true.
 */
using UnityEngine;

public class mepNeve : MonoBehaviour
{
    public GameObject particulas;
    private Transform targetASeguir;
    public bool usarComEnviroAoNevar;
    public float yOffset = 5;
    public bool deletarAoUsarEnviro = true;

    void Start()
    {
        // Start removes the object when scene particles are off, or when deletarAoUsarEnviro is
        // set and MEPCONTROL.UsarEnviro() is true.
        if (!MEPCONTROL.usarParticulasCenario)
        {
            Destroy(gameObject);
        }

        if (deletarAoUsarEnviro && MEPCONTROL.UsarEnviro())
        {
            Destroy(gameObject);
        }

        targetASeguir = Camera.main.transform;
    }

    void AjeitaPosicao()
    {
        transform.position = new Vector3(targetASeguir.position.x, targetASeguir.position.y + yOffset, targetASeguir.position.z);
    }

    void Update()
	{
        if (usarComEnviroAoNevar)
        {
            if(MEPCONTROL.TahNevando)
            {
                // The activeInHierarchy checks keep SetActive from being called every frame.
                if (!particulas.activeInHierarchy) particulas.SetActive(true);
            }
            else if(!MEPCONTROL.TahNevando)
            {
                if (particulas.activeInHierarchy) particulas.SetActive(false);
            }
            AjeitaPosicao();
        }
        else
        {
            AjeitaPosicao();
        }
    }
}
