/*
 * Each physics step records the camera position and its distance from the world origin. A shift is
 * requested only when the map is continuous, start-up waiting is over, no tile scenes are loading
 * and the initial scene has loaded. The player must also be stopped within the distance band. The
 * request is made by handing the position to FloatingOriginMove and raising its podeMover flag.
 * Awake also turns off Physics.autoSyncTransforms.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(Camera))]
public class FloatingOrigin : MonoBehaviour
{
    public static bool temQueEsperarNoComeco = true;
    public Vector3 cameraPosition;
    private bool ativarMovida = true;
    public float distanciaDaOrigem;
    public Cyvevia.CYVEVIAControlesBus scriptJogador;
    private float thresholdParado = 100;
    private float thresholdAndando = 99999;
    // Use this for initialization
    void Awake()
    {
        ativarMovida = true;
        temQueEsperarNoComeco = true;
        Debug.Log("Floating origin ativado: " + ativarMovida);
        Physics.autoSyncTransforms = false;
        Debug.Log("Physics.autoSyncTransforms ativado: " + Physics.autoSyncTransforms);
    }

    void Start()
    {
        // Overrides the true set in Awake, so shifting runs only on maps MEPCONTROL reports as
        // continuous.
        ativarMovida = MEPCONTROL.EhMapaContinuo();
    }

    void FixedUpdate()
    {
        cameraPosition = this.transform.position;
        distanciaDaOrigem = cameraPosition.magnitude;
        if (!ativarMovida)
        {
            return;
        }

        if (temQueEsperarNoComeco) //espera o jogo iniciar.
        {
            return;
        }

        if (GerenciaTiles.contadorCenasCarregando > 0 || !GerenciaTiles.jaCarregouCenaInicial)
        {
            return;
        }

        // Shifts happen only between 100 and 99999 units out. For example, a stopped player at 150
        // triggers one, and at 80 nothing happens.
        if (scriptJogador != null && distanciaDaOrigem < thresholdAndando)
        {
            if (scriptJogador.tahParado && distanciaDaOrigem > thresholdParado)
            {
                EfetuaMovidaAgora();
            }

        }

    }

    void EfetuaMovidaAgora()
    {
        FloatingOriginMove.cameraPosition = cameraPosition;
        FloatingOriginMove.podeMover = true;
    }
}
