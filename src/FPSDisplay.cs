/*
 * Builds a multi-line debug text on the attached Text component each frame, but only while
 * MEPCONTROL.mostrarInfo is on and the game is not paused. The text holds the smoothed frame time
 * and fps, managed heap size, system RAM and VRAM, bus speed and distances, distance from the
 * floating origin, and the tile loading status. Bus values appear only after other code assigns
 * ctrlBus and sets jaAchouCtrlBus. Any exception while building the text is swallowed, so the
 * previous text stays on screen.
 */
using UnityEngine;
using UnityEngine.UI;


public class FPSDisplay : MonoBehaviour
{
    /// <summary>
    /// Smoothed frame time in seconds, carried between frames.
    /// </summary>
    float deltaTime = 0.0f;
    Text texto; //Texto com info
    private int msec;
    private int fps;
    private string textoTemp = string.Empty;
    public bool jaAchouCtrlBus = false;
    public Cyvevia.CYVEVIAControlesBus ctrlBus;
    string txtVel = string.Empty;
    string txtProfiler = string.Empty;
    string txtDistPercorrida = string.Empty;
    string txtDistPercorridaTotal = string.Empty;

    float distanciaDaOrigem;
    FloatingOrigin scriptFloatingOrigin;

    string txtCarregandoTiles = string.Empty;

    void Awake()
    {
        texto = GetComponent<Text>(); 
        scriptFloatingOrigin = Camera.main.GetComponent<FloatingOrigin>();
    }

    string textoTilesCarregados = string.Empty;
    void AtualizaTextoTiles()
    {
        // Rebuilt from empty on each call, and every name gets ", " after it, including the last
        // one.
        textoTilesCarregados = string.Empty;
        foreach (string i in GerenciaTiles.listaDeCenas)
        {
            textoTilesCarregados += i + ", ";
        }
    }

    private void Update()
    {
        if (MEPCONTROL.mostrarInfo)
        {
            // Returning here leaves the last text unchanged while paused.
            if (CyveviaMobileControls.taPausado)
                return;

            try
            {
                // This is an exponential moving average with weight 0.1, e.g. a stored 0.020 and a
                // 0.030 frame give 0.020 + 0.001 = 0.021.
                deltaTime += (Time.deltaTime - deltaTime) * 0.1f;

                // With 0.021 s this gives 21 ms, and 1/0.021 = 47.6, which is truncated to 47 fps.
                msec = (int)(deltaTime * 1000.0f);
                fps = (int)(1.0f / deltaTime);

                if (jaAchouCtrlBus)
                {
                    txtVel = ((int)ctrlBus.speedkmh).ToString() + " km/h - ";
                    txtDistPercorrida = ((int)ctrlBus.distPercorrida).ToString();
                    txtDistPercorridaTotal = ((int)ctrlBus.distPercorridaTotal).ToString();
                }

                // This is Unity's object test, so it is false when the main camera had no
                // FloatingOrigin, and distanciaDaOrigem then stays 0.
                if (scriptFloatingOrigin)
                {
                    distanciaDaOrigem = scriptFloatingOrigin.distanciaDaOrigem;
                }

                // On a non-continuous map txtCarregandoTiles keeps whatever value it last had.
                if(MEPCONTROL.EhMapaContinuo())
                {
                    if(GerenciaTiles.contadorCenasCarregando > 0)
                    {
                        txtCarregandoTiles = "\nCarregando/descarregando cenário... (" + GerenciaTiles.contadorCenasCarregando.ToString() + ")";
                    }
                    else
                    {
                        txtCarregandoTiles = string.Empty;
                    }
                }

                // The turnstile counts need ctrlBus, so they show only once the bus is found.
                textoTemp = msec.ToString() + "ms " + fps.ToString() + "fps - GC: " + ((int)(System.GC.GetTotalMemory(false) / 1024f) / 1024f).ToString() + " - RAM: " + SystemInfo.systemMemorySize.ToString() + "MB - VRAM: " + SystemInfo.graphicsMemorySize.ToString() + "MB" 
                + "\n" + txtVel + "DO: " + distanciaDaOrigem.ToString() + " - DP: " + txtDistPercorrida + "m - DPT: " + txtDistPercorridaTotal + "m " 
                + (jaAchouCtrlBus ? "\nCatracados agora: " + ctrlBus.qtdeCatracadosSessao.ToString() + " - Neste carro: " + ctrlBus.qtdeCatracadosEsteBusTotal.ToString() + " - Total: " + ctrlBus.qtdeCatracadosGeral.ToString() : "") + txtCarregandoTiles;

                // This local is fixed to true, so the tile list is appended whenever the map is
                // continuous.
                bool mostrarTilesCarregados = true;
                if (mostrarTilesCarregados && MEPCONTROL.EhMapaContinuo())
                {
                    AtualizaTextoTiles();
                    textoTemp += "\n" + textoTilesCarregados + " - " + GerenciaTiles.textoStatusTiles + " Dist render: " + MEPCONTROL.instance.cameraAtual.farClipPlane.ToString();
                }

                texto.text = textoTemp;
            }
            catch { }
        }
    }
}
