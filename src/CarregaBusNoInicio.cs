/*
 * Loads the player's bus when the level starts and again on request, then wires it into the
 * camera, mobile controls and FPS displays and places it at an entry point. Start picks scene or
 * mod loading from preferences and starts the CarregaBusAgora coroutine. That coroutine waits for
 * tiles on continuous maps, builds the bus name, loads the bus, links the shared scripts and
 * finally hides the waiting screen. The load mode and entry point are static and shared; OnDisable
 * clears the entry point. In mod mode, the modifier key plus Return destroys the current bus and
 * runs the same coroutine again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CarregaBusNoInicio : MonoBehaviour {
    public enum tipoDeModBus { viaResourcesFolder, viaScene, viaModV1 }

    /// <summary>
    /// Static, so its value outlives this component; Start sets it to viaModV1 or viaScene, and
    /// Update only allows a reload while it is viaModV1.
    /// </summary>
    public static tipoDeModBus tipoDeModACarregar = tipoDeModBus.viaScene;

    string strBusPraCarregar;   //não usar esse valor antes de rodar o Start()
    string strEntryPointPraUsar;    //não usar esse valor antes de rodar o Start()

    public CyveviaMobileControls mobileControls;
    public FPSDisplay fpsScript;
    public GameObject busJogavel;
    /// <summary>
    /// Static target transform for the bus; OnDisable resets it to null so a later scene does not
    /// keep a destroyed transform.
    /// </summary>
    public static Transform entryPointPraPosicionar;
    MouseOrbitCSHARP scriptMouseOrbit;

    public bool primeiroLoadNaSessao = true;   //vai ser setado como false no RecarregaBusaoAtualAgora()

    /// <summary>
    /// Searches every Transform under the object named "Entrypoints", inactive ones included, and
    /// returns the first with a matching name, or null. If no "Entrypoints" object exists, the call
    /// throws instead of returning null.
    /// </summary>
    Transform PegaEntrypointFilho (string name) {
        GameObject pastaPrincipalDosEntrypoints = GameObject.Find ("Entrypoints");
        foreach(Transform child in pastaPrincipalDosEntrypoints.GetComponentsInChildren(typeof(Transform), true)) {
            if (child.gameObject.name == name) {
                return child;
            }
        }
        return null;
    }

    /// <summary>
    /// Picks heavy or light rain from MEPCONTROL.usarChuvaPesada and loads that prefab from
    /// Resources; any load or instantiate failure is swallowed, so the level continues without
    /// rain.
    /// </summary>
    void InstanciaChuvaAgora (bool instanciarParticulasDaChuva) {
        if (instanciarParticulasDaChuva) {
            try {
                if (MEPCONTROL.usarChuvaPesada) {
                    Instantiate (Resources.Load ("objChuvaPesada", typeof (GameObject)));
                } else {
                    Instantiate (Resources.Load ("objChuvaLeve", typeof (GameObject)));
                }
            } catch { }
        }
    }
    public void InstanciaEnviroSky () {
        if (MEPCONTROL.UsarEnviro ()) {
        } else {
            if (MEPCONTROL.TahChovendo) {
                InstanciaChuvaAgora (true);
            }
        }
    }

    /// <summary>
    /// Sets busJogavel, hooks it up and positions it, and must only run after Start has set the
    /// mode.
    /// </summary>
    public IEnumerator CarregaBusAgora () {
        if (MEPCONTROL.EhMapaContinuo ()) {
            while (!GerenciaTiles.jaCarregouCenaInicial) {
                yield return new WaitForSeconds (0.3f);
            }
        }
        // Builds the final bus name from the stored "bus" value, default "pbc". For example,
        // "Mond08" with usarBusLite becomes "Mond08lite", and "Mi2M" always becomes "Mi2Mlite".
        // With usarBusManual, a name outside the list below, such as "abc", becomes "abcmanual".
        strBusPraCarregar = CyveviaPrefs.GetString ("bus", "pbc");
        if (strBusPraCarregar.Equals ("Mond08") || strBusPraCarregar.Equals ("tgv") || strBusPraCarregar.Equals ("t14")) {
            if (MEPCONTROL.usarBusLite) {
                strBusPraCarregar += "lite";
            }
        }
        if (strBusPraCarregar.Equals ("Mi2M")) {
            strBusPraCarregar += "lite";
        }

        if (MEPCONTROL.usarBusManual
            && !strBusPraCarregar.Equals ("TesteTrem")
            && !strBusPraCarregar.Equals ("Mond08")
            && !strBusPraCarregar.Equals ("Mond08lite")
            && !strBusPraCarregar.Equals ("tgv")
            && !strBusPraCarregar.Equals ("tgvlite")
            && !strBusPraCarregar.Equals ("senmidi")
            && !strBusPraCarregar.Equals ("invisbus_test")
            && !strBusPraCarregar.Equals ("Mi2Mlite")
            && !strBusPraCarregar.Equals ("Mi2M")
            && !strBusPraCarregar.Equals ("MiBRTS")
            && !strBusPraCarregar.Equals ("MiBRTSlite")
            && !strBusPraCarregar.Equals ("vip14p")
            && !strBusPraCarregar.Equals ("vip12p")
            && !strBusPraCarregar.Equals ("pbc")
            && !strBusPraCarregar.Equals ("t14")
            && !strBusPraCarregar.Equals ("pbclite")
            && !strBusPraCarregar.Equals ("t14lite")
            && !strBusPraCarregar.Equals ("vip4")
            ) {
            strBusPraCarregar += "manual";
        }
        strEntryPointPraUsar = CyveviaPrefs.GetString ("entrypoint", "DEFAULT");
        switch (tipoDeModACarregar) {
            case tipoDeModBus.viaResourcesFolder:
            CyveviaMobileControls.instance.DesativaMsgDeTeste();
            break;
            case tipoDeModBus.viaScene:
            // Loads an additive scene named after the bus and then looks up a GameObject with that
            // same name, so the bus scene's object must match its scene name.
            UnityEngine.AsyncOperation async = SceneManager.LoadSceneAsync (strBusPraCarregar, LoadSceneMode.Additive);
            yield return async;
            busJogavel = GameObject.Find (strBusPraCarregar);
            CyveviaMobileControls.instance.DesativaMsgDeTeste();
            break;
            case tipoDeModBus.viaModV1:
            //primeiro tenta carregar o debug console
            try {
                int carregarConsoleDebug = CyveviaPrefs.GetInt("carregarConsoleDebug", 0);
                if (carregarConsoleDebug == 1) {
                    Instantiate(Resources.Load("IngameDebugConsole"));
                }
            } catch { }
            try {
                // Hosts CarregaModBusV1 on a temporary object only for the load call; if the load
                // throws, busJogavel keeps its previous value.
                var novo = new GameObject();
                var scr = novo.AddComponent<CarregaModBusV1>();
                busJogavel = scr.LoadBusModV1(CyveviaPrefs.GetString ("onibusDaPasta", "zzz"), CyveviaPrefs.GetString ("skinDoMod", "zzz"));
                Destroy(novo);
            } catch {

            }
            break;
        }
        // Execution continues after this error, and the first dereference of busJogavel below
        // throws into the outer catch, which logs it.
        if (busJogavel == null) {
            Debug.LogError ("ERRO GRAVE AO CARREGAR O MOD!");
        }
        try {
            scriptMouseOrbit = Camera.main.GetComponent<MouseOrbitCSHARP> ();
            scriptMouseOrbit.Target = busJogavel.transform;
            scriptMouseOrbit.PosicaoCamF1 = GameObject.Find ("CamPos/CabecaMotorista/Motorista").transform;
            scriptMouseOrbit.PosicaoCamF2 = GameObject.Find ("CamPos/Tras").transform;

            Cyvevia.CYVEVIAControlesBus scriptControlesBus = busJogavel.GetComponent<Cyvevia.CYVEVIAControlesBus> ();
            scriptControlesBus.scriptMobileControls = mobileControls;
            fpsScript.ctrlBus = scriptControlesBus;
            fpsScript.jaAchouCtrlBus = true;
            FPSDisplayNovo.ctrlBus = scriptControlesBus;
            FPSDisplayNovo.temCtrlBus = true;
            scriptMouseOrbit.scriptMepControlesBus = scriptControlesBus;

            //chamar essas lin abaixo antes de desativar o outro busao
            try {
                FloatingOrigin fo = FindObjectOfType(typeof(FloatingOrigin)) as FloatingOrigin;
                if (fo) {
                    fo.scriptJogador = scriptControlesBus;
                }
            } catch { }
            //chamar essas lin acima antes de desativar o outro busao

            try {
                // With both preferences at their defaults ("retrovisorMeio" 0, "otimizarF1" 1),
                // the reduced meshes are handed to the camera script; otherwise "meshF1" is
                // destroyed. If either path throws, both mesh references are cleared.
                bool camInterna = CyveviaPrefs.GetInt("retrovisorMeio", 0) == 0;
                bool usarBusReduzido = CyveviaPrefs.GetInt("otimizarF1", 1) == 1 && camInterna;
                if (usarBusReduzido) {
                    scriptMouseOrbit.objBusaoCamF1 = GameObject.Find("meshF1");
                    scriptMouseOrbit.objBusaoCamCompleto = GameObject.Find("meshCompleto");
                } else {
                    Destroy(GameObject.Find("meshF1"));
                }
            } catch {
                scriptMouseOrbit.objBusaoCamF1 = null;
                scriptMouseOrbit.objBusaoCamCompleto = null;
            }

            mobileControls.busaoJogador = busJogavel;
            mobileControls.scriptMouseOrbit = scriptMouseOrbit;
            mobileControls.scriptControlesBus = scriptControlesBus;
            mobileControls.scriptPortas = busJogavel.GetComponent<CYVEVIACtrlPortasPeds> ();
            mobileControls.ehCambioManual = scriptControlesBus.ehCambioManual;
            mobileControls.AtualizaCambios();
            // The standard input component is only wired for manual gearboxes.
            if (scriptControlesBus.ehCambioManual) {
                mobileControls.scriptInputVPP = busJogavel.GetComponent<VPStandardInputCyvevia> ();
            }
            try {
                // Takes the first object tagged "Motorista"; when none exists, the index throws
                // and the driver stays unset.
                mobileControls.objMotoristaJogador = GameObject.FindGameObjectsWithTag ("Motorista") [0];
            } catch { }
            try {
                mobileControls.MostraEscondeBotoesDasPortas ();
            } catch { }
            scriptMouseOrbit.CameraF3 ();
            if (busJogavel) {
                // When loading a save game, no lookup happens and the static entry point keeps its
                // current value. The "DEFAULT" child is used whenever the result is still null.
                if (GerenciaTiles.loadSaveGame) { } else if (MEPCONTROL.EhMapaContinuo ()) {
                    // On tiled maps the entry point is searched globally; a missing name gives
                    // null and falls back to DEFAULT below.
                    GameObject objEntryPoint = GameObject.Find (strEntryPointPraUsar);
                    entryPointPraPosicionar = objEntryPoint ? objEntryPoint.transform : null;
                } else {
                    entryPointPraPosicionar = PegaEntrypointFilho (strEntryPointPraUsar);
                }
                if (!entryPointPraPosicionar) {
                    entryPointPraPosicionar = PegaEntrypointFilho ("DEFAULT");
                }
                if (entryPointPraPosicionar) {
                    Camera.main.GetComponent<MEPCONTROL> ().entryPoint = entryPointPraPosicionar;

                    // Entry points can be inactive, since the search includes inactive children,
                    // so the chosen one is activated before use.
                    entryPointPraPosicionar.gameObject.SetActive (true);
                    busJogavel.transform.position = entryPointPraPosicionar.position;
                    busJogavel.transform.rotation = entryPointPraPosicionar.rotation;
                    // Resets "letreiro" to -1 before asking the bus to pick its itinerary
                    // automatically.
                    CyveviaPrefs.SetInt ("letreiro", -1);
                    busJogavel.SendMessage ("TrocaItinerarioAutomatico");
                    // Only the first load of the session can instantiate rain; reloads set
                    // primeiroLoadNaSessao to false, so no extra rain objects are created.
                    if (primeiroLoadNaSessao) {
                        InstanciaEnviroSky();
                    } else {
                        if (MEPCONTROL.UsarEnviro()) {
                            try {
                            } catch {
                            }
                        }
                    }
                    //ultimo carregamento
                    Debug.Log ("OK, carregou e posicionou o bus!");
                } else {
                    Debug.LogError ("Faltou o entrypoint " + strEntryPointPraUsar);
                }
            } else {
                Debug.LogError ("Faltou o bus pra posicionar");
            }
        } catch (System.Exception e) {
            Debug.Log ("Ops, falhou o carregamento do bus");
            Debug.LogException (e, this);
        }
        // Waits one frame end, then 3 seconds for saved games or 1 second otherwise, before
        // FloatingOrigin is allowed to run.
        yield return new WaitForEndOfFrame();
        //espera 1 segundo pra botar o bus pra andar, bugava no editor do unity em alguns segundos com o bus pára-brisa quebrado
        if (GerenciaTiles.loadSaveGame) {
            yield return new WaitForSeconds(3f);
        } else {
            yield return new WaitForSeconds(1f);
        }
        FloatingOrigin.temQueEsperarNoComeco = false;
        try {
            if (CyveviaMobileControls.instance != null) {
                CyveviaMobileControls.instance.AtualizaMsgNaoColaboradores ();
                CyveviaMobileControls.instance.AtualizaVolume ();
            }
        } catch { }
        if (CyveviaMobileControls.instance != null) {
            // Hides the waiting screen that Start showed.
            CyveviaMobileControls.instance.MostraTelaEspera (false);
        }
        if (audioDemo.instance != null) {
            try {
                audioDemo.TocaDemoAgora ();
            } catch { }
        }
        yield return null;
    }

    void OnDisable() {
        entryPointPraPosicionar = null;
    }

    /// <summary>
    /// Shows the waiting screen, optionally loads the passenger voices, chooses the mod type from
    /// "usarModBus" (1 means viaModV1) and starts the loading coroutine.
    /// </summary>
    void Start () {
        if (CyveviaMobileControls.instance != null) {
            CyveviaMobileControls.instance.MostraTelaEspera (true);
        }
        bool carregarVozes = false;
        carregarVozes = CyveviaPrefs.GetInt ("somPassageirosComMotorista", 0) == 1;
        if (carregarVozes) {
            Debug.Log ("Carregando vozes dos passageiros!");
            Instantiate (Resources.Load ("vozesPassageiros"));
        }
        Debug.LogError ("Mapa usando tiles: " + MEPCONTROL.EhMapaContinuo ());
        if (CyveviaPrefs.GetInt ("usarModBus", 0) == 1) {
            tipoDeModACarregar = tipoDeModBus.viaModV1;
        } else {
            tipoDeModACarregar = tipoDeModBus.viaScene;
        }
        StartCoroutine (CarregaBusAgora());
    }

    private void Update() {
        var modificador = MEPCONTROL.apertandoTeclaModificadoraGeral();
        // Reloading needs the general modifier key held together with Return, and only works for
        // buses loaded as V1 mods.
        if (modificador && Input.GetKeyDown(KeyCode.Return)) {
            if (tipoDeModACarregar == tipoDeModBus.viaModV1) {
                RecarregaBusaoAtualAgora();
            }
        }
    }

    /// <summary>
    /// Holding Shift also clears the mod cache, so the mod is read again instead of reused.
    /// </summary>
    private void RecarregaBusaoAtualAgora() {
        primeiroLoadNaSessao = false;
        if (MEPCONTROL.apertandoShift) {
            DicCacheMods.ClearCache();
        }
        CyveviaMobileControls.instance.ClicouFreeCameraLivre();
        // Detaches the camera first, because destroying the bus would also destroy it if it were
        // still a child.
        Camera.main.transform.SetParent(null);
        CyveviaMobileControls.instance.DestroiTodosOsPassageirosDoBusaoAtual();
        try {
            // DestroyImmediate removes the old bus before the coroutine starts, so its lookups by
            // name, such as "meshF1", cannot find the old bus's objects.
            DestroyImmediate(CyveviaMobileControls.instance.busaoJogador, false);
        } catch { }
        StartCoroutine(CarregaBusAgora());
    }
}
