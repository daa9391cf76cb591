/*
 * Turns player input into driving values for the bus and runs the on-screen control panel. Each
 * frame, Update reads the chosen input mode and writes steering, throttle, brake and clutch into
 * the static fields inputVolante, inputAcelerador, inputFreio and inputEmbreagem, which other
 * scripts read. Awake restores sliders and toggles from CyveviaPrefs and applies the saved mode
 * through EscolhaControlesAlterou. SalvaControles writes the same keys back on destroy and when
 * panels change. Button handlers forward to the bus scripts (scriptControlesBus, scriptPortas,
 * scriptMouseOrbit, scriptInputVPP) or open a panel from tdsTelasExtras after TiraPaineisDaTela
 * closes the others. Picking an entry point moves the bus there, either in one frame or, on
 * continuous maps, through a coroutine that swaps tile scenes.
 */
using Cyvevia;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;
using Xefier.Threading.Asynchronous;

public class CyveviaMobileControls : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so other scripts reach the live panel through it and
    /// find null before Awake and after destruction.
    /// </summary>
    public static CyveviaMobileControls instance;

    public GameObject menuCentral;
    public GameObject menuCamLivre;

    public GameObject opcoesTerreno;

    /// <summary>
    /// Cursor position in pixels, read fresh by the mouse mapping each time it runs.
    /// </summary>
    private float mousePosX, mousePosY;

    /// <summary>
    /// Steering and forward amounts produced by the mouse mapping. In mouse mode the positive part
    /// of sentidoAvanca becomes throttle and the negative part becomes brake.
    /// </summary>
    private float sentidoGira, sentidoAvanca;

    /// <summary>
    /// Cursor offset from the screen centre as a fraction of half the screen: -1 at the left or
    /// bottom edge, 0 at the centre, +1 at the right or top edge.
    /// </summary>
    private float porcentagemX, porcentagemY;

    /// <summary>
    /// Half the screen size, found by integer division, so an odd width of 1921 gives 960.
    /// </summary>
    private int tmpLarguraDaTelaMtd, tmpAlturaDaTelaMtd;

    public Text msgNaoColaborador;
    public GameObject objVersaoDeTeste;

    public GameObject canvasEnviroObj;

    /// <summary>
    /// Static so it survives scene changes. Start reads it from the "volume" pref and
    /// SalvaControles writes it back.
    /// </summary>
    public static float volumeConfigurado = 1f;

    /// <summary>
    /// Pedal outputs written by Update for the selected mode, normally in [0, 1]. In the generic
    /// wheel mode inputFreio is multiplied after clamping, so it can go past 1 there.
    /// </summary>
    public static float inputAcelerador, inputFreio, inputEmbreagem;

    /// <summary>
    /// When true, the touch pedal is a slider (sliderAcelerador / sliderFreio) that Update drains
    /// back to zero. When false, the Accelerator and Brake button values are used. Both flags are
    /// loaded in Awake.
    /// </summary>
    bool usarAceleradorProgressivo, usarFreioProgressivo;

    /// <summary>
    /// inputVolante is the steering output in [-1, 1]. In the on-screen arrows mode,
    /// inputVolanteTemp is the target it moves toward; this class only reads inputVolanteTemp.
    /// </summary>
    public static float inputVolante, inputVolanteTemp;
    float xVolanteSetasTemp;

    public static string ehControleCelular = "taAWn";

    /// <summary>
    /// EscolhaControlesAlterou maps saved ids 0–10 onto these values. Id 5 means mouse and id 6
    /// means tecladoNumerico, the reverse of their positions here, so a saved id must not be cast
    /// straight to this enum.
    /// </summary>
    public enum tdsControles
    {
        tilt1, tilt2, volanteNaTela, setasNaTela, teclado, tecladoNumerico, mouse, mouseETeclado, volanteLogitech, volanteThrustmaster, volanteGenerico
    }

    float fValueSetas;
    public bool desativarSensibilidadeSetas;
    public GameObject objMotoristaJogador;

    /// <summary>
    /// Lists entry points, or lines on continuous maps. Option 0 is always the "..." placeholder,
    /// which AlterouDropEntrypoints ignores.
    /// </summary>
    public Dropdown dropEntrypoints;

    /// <summary>
    /// Found by the object name "Entrypoints" in LocalizaEntrypoints. AtivaSoEsseEntrypoint walks
    /// the children listed in entrypointsFilhos.
    /// </summary>
    GameObject rootEntrypointsObj;
    rootEntrypoints scriptEntrypoints;

    /// <summary>
    /// Found by the object name "LISTADELINHAS" on continuous maps. Its tdsAsLinhas and
    /// tdsOsTilesDasLinhas are read as parallel arrays indexed the same way.
    /// </summary>
    GameObject rootListaDeLinhasObj;
    rootListaDeLinhas scriptListaDeLinhas;

    /// <summary>
    /// Loading overlay shown while tiles are swapped. On continuous maps, Awake looks it up by name
    /// if the inspector left it empty.
    /// </summary>
    public GameObject telaAguarde;

    /// <summary>
    /// AlterouDropEntrypoints reads this text as the name of the selected entry point or line.
    /// </summary>
    public Text textoEntrypoint;

    /// <summary>
    /// ativarAoPausar is shown only while paused. desativarAoPausar is hidden while paused and also
    /// while the control settings are open.
    /// </summary>
    public GameObject ativarAoPausar, desativarAoPausar;

    /// <summary>
    /// Renderers switched on or off together by MostraPartesExternas.
    /// </summary>
    public MeshRenderer[] objsOcultarCamF1;

    // Autocenter pro acelerador
    float esperaPraResetarAcelerador;

    /// <summary>
    /// Starts true, so the first TimeScaleRapido call switches to the given speed and the second
    /// call returns to 1.
    /// </summary>
    bool timeScaleTaRapido = true;

    /// <summary>
    /// Interface mode cycled by AtivaDesativaUI: 0 is full opacity, 1 is 15% opacity, 2 is hidden.
    /// Mode 2 also keeps the free camera menu closed and stops the GPS button from showing the map.
    /// </summary>
    int mostrarInterface = 0;
    public bool mostrarBotoesCamLivre = true;

    /// <summary>
    /// Static pause flag flipped by ClicouPausaDespausa. Start resets it to false.
    /// </summary>
    public static bool taPausado = false;

    /// <summary>
    /// Smoothed keyboard steering kept between frames so it can ramp toward full lock and back to
    /// centre.
    /// </summary>
    private float m_steerValue = 0f;

    /// <summary>
    /// Off-screen point (y = -900) where buttons are moved when mobile controls are hidden.
    /// </summary>
    private Vector3 posicaoEscondida;

    // Parametros do busão atual
    public GameObject busaoJogador;
    /// <summary>
    /// The bus-side scripts that most handlers here call. They must be assigned, because most of
    /// those calls are not null-checked.
    /// </summary>
    public MouseOrbitCSHARP scriptMouseOrbit;
    public Cyvevia.CYVEVIAControlesBus scriptControlesBus;
    public CYVEVIACtrlPortasPeds scriptPortas;

    /// <summary>
    /// Door button group toggled by CliqueBotaoPortas and forced closed when the control settings
    /// panel toggles.
    /// </summary>
    public GameObject grupoBotoesPortas;
    public GameObject botaoLigaMotor, botaoDesligaMotor;

    /// <summary>
    /// MostraEscondeBotoesDasPortas shows these per side according to the bus's door counts, up to
    /// three per side.
    /// </summary>
    public GameObject btPortaDir1, btPortaDir2, btPortaDir3;
    public GameObject btPortaEsq1, btPortaEsq2, btPortaEsq3;

    // Grupo de paineis pro preview dos botoes
    public GameObject[] tdsTelasExtras;

    /// <summary>
    /// Panels opened by their buttons after TiraPaineisDaTela has closed the entries of
    /// tdsTelasExtras.
    /// </summary>
    public GameObject grupoBotoesSavegame;
    public GameObject grupoBotoesFuncoesBusao;
    public GameObject grupoBotoesExtras;
    public GameObject grupoBotoesPosicaoBancoMotorista;

    public GameObject grupoBotoesAjusteCor;
    /// <summary>
    /// AjusteCorTestar checks these toggles in order (default, then sky) to pick the ambient
    /// lighting mode. If neither is on, it falls back to the custom mode.
    /// </summary>
    public Toggle tgCorPadrao;
    public Toggle tgCorDoCeu;
    public Toggle tgCorPersonalizada;

    /// <summary>
    /// Static selected input mode. Update's input switch and AlteraControleAgora both branch on it.
    /// </summary>
    public static tdsControles tipoControleEscolhido = tdsControles.tilt1;


    /// <summary>
    /// Numeric form of the selected mode, stored under "tipoControleIdSalvo". It keeps whatever id
    /// was passed, including one that matches no case.
    /// </summary>
    public static int tipoControleIdSalvo = 0;

    /// <summary>
    /// Destination sign index changed by TrocaLetreiro. It is kept at -1 or above and stored in the
    /// "letreiro" pref.
    /// </summary>
    public int idLetreiroAtual = -1;

    /// <summary>
    /// True while the control settings panel is open. It decides whether each mode's options panel
    /// is shown, and it makes the pause button close the panel instead of pausing.
    /// </summary>
    bool ehPraMostrarAjusteControles = false;

    /// <summary>
    /// The manual gear buttons forward to this component and skip the call when it is not assigned.
    /// </summary>
    public VPStandardInputCyvevia scriptInputVPP;

    /// <summary>
    /// Chooses between the D/N/R buttons and the 1–6/N/R manual gear buttons in AtualizaCambios,
    /// and turns on the per-frame highlight in AtualizaBotoesCambioManual.
    /// </summary>
    public bool ehCambioManual = false;

    public GameObject grupoObjetosCambioManual;
    public GameObject btManual1;
    public GameObject btManual2;
    public GameObject btManual3;
    public GameObject btManual4;
    public GameObject btManual5;
    public GameObject btManual6;
    public GameObject btManualR;
    public GameObject btManualN;

    /// <summary>
    /// Highlighted versions of the gear buttons. The one for the current gear replaces its plain
    /// button.
    /// </summary>
    public GameObject btManual1Ativo;
    public GameObject btManual2Ativo;
    public GameObject btManual3Ativo;
    public GameObject btManual4Ativo;
    public GameObject btManual5Ativo;
    public GameObject btManual6Ativo;
    public GameObject btManualRAtivo;
    public GameObject btManualNAtivo;

    public GameObject botaoMarchaD, botaoMarchaN, botaoMarchaR;


    /// <summary>
    /// Progressive pedal sliders. Each podeResetar flag is false while a finger holds its slider,
    /// which stops Update from draining that slider toward zero.
    /// </summary>
    public Slider sliderAcelerador;
    public Slider sliderFreio;
    bool podeResetarAceleradorDinamico = true;
    bool podeResetarFreioDinamico = true;
    float contadorResetaAceleradorDinamico = 0f;
    float contadorResetaFreioDinamico = 0f;

    // Ajustes do tilt
    public Slider sldMaxTiltDeviceAngle;
    /// <summary>
    /// Tilt settings, read every frame by AplicaControleVolanteTilt and written by SalvaControles.
    /// </summary>
    public Slider sldDeadZone;
    public Slider sldLerpSpeed;
    public Slider sldMaxTargetAngle;

    public GameObject objMapaGPS;

    public GameObject objVolante;
    public GameObject objAcelerador;
    public GameObject objFreio;
    public GameObject objAceleradorDinamico;
    public GameObject objFreioDinamico;
    public GameObject objOpcoesVolante;
    public GameObject objDropControles;
    public GameObject objDropControlesSoMobile;
    public GameObject objOpcoesTilt;
    public GameObject objOpcoesSetas;
    public GameObject objOpcoesTeclado;
    public GameObject objCtrlSetaEsq;
    public GameObject objCtrlSetaDir;

    public GameObject objTextoFPS;
    public GameObject objSliderZoom;

    /// <summary>
    /// Drives AudioListener.volume through sliderVolumeAlterou. AtualizaVolume copies the stored
    /// value back into it.
    /// </summary>
    public Slider sliderVolume;

    /// <summary>
    /// Sun rotation and light intensity sliders. Start makes them non-interactive when the sun lamp
    /// is not used.
    /// </summary>
    public Slider objSliderRotSol;
    public Slider objSliderIluminacao;

    /// <summary>
    /// SliderFOVExternoAlterou copies its value into MEPCONTROL.tempFOVexterior.
    /// </summary>
    public Slider sliderFovExterno;
    /// <summary>
    /// This class only loads and saves these two values under the ctrlVolante keys.
    /// </summary>
    public Slider sliderAngulo;
    public Slider veloVolta;

    /// <summary>
    /// Used by AplicaControleVolanteSetas as a smoothing-time factor: higher values make the arrow
    /// steering slower to follow. The toggle bypasses smoothing entirely.
    /// </summary>
    public Slider sensibilidadeSetas;
    public Toggle toggleDesativarSensibilidadeSetas;

    /// <summary>
    /// In keyboard mode, these rates and the toggle are copied into CyveviaInputConstants every
    /// frame before steering is computed.
    /// </summary>
    public Slider sensibilidadeTeclado;
    public Slider sensibilidadeTecladoCenter;
    public Toggle toggleDesativarSensibilidadeTeclado;

    /// <summary>
    /// Directional light used as the sun. usarLampadaSol becomes false in Start when
    /// MEPCONTROL.UsarEnviro() is true, and objSol is then deactivated.
    /// </summary>
    public GameObject objSol;
    bool usarLampadaSol = true;
    /// <summary>
    /// Pref keys shared by Awake (load) and SalvaControles (save), so both sides use the same
    /// names.
    /// </summary>
    const string stringRotSol = "rotacaoSol";
    const string stringIntensidadeIluminacao = "intensidadeIluminacao";

    // Joystick Touch
    public GameObject joystickCameras;
    /// <summary>
    /// Its isOn decides whether choosing an entry point also moves the bus. It is persisted as
    /// "reposicionarOnibus".
    /// </summary>
    public UnityEngine.UI.Toggle tgPodeMoverOBusao;


    /// <summary>
    /// Button images whose alpha AtivaDesativaUI sets for the current interface mode.
    /// </summary>
    public UnityEngine.UI.Image[] botoesDaUI;
    /// <summary>
    /// Fetched from the main camera in OnEnable, which also overwrites any inspector value of
    /// componenteBlur. Both are switched on as a backdrop while paused or while the control
    /// settings are open.
    /// </summary>
    ColorCorrectionCurves componenteColorCorrectionCurves;
    public BlurOptimized componenteBlur;

    // Vars = Terrenos
    public UnityEngine.UI.Toggle uTerrDetalhes;
    /// <summary>
    /// Terrain options UI. Each slider has a matching text label that TerrSliderAlterou refreshes.
    /// </summary>
    public UnityEngine.UI.Toggle uTerrDetalhesPatches;

    public UnityEngine.UI.Slider uTerrPixelError;
    public UnityEngine.UI.Slider uTerrBaseMapDist;
    public UnityEngine.UI.Slider uTerrDetailDist;
    public UnityEngine.UI.Slider uTerrDetailDens;
    public UnityEngine.UI.Slider uTerrTreeDist;
    public UnityEngine.UI.Slider uTerrBillboardStart;
    public UnityEngine.UI.Slider uTerrFadeLenght;
    public UnityEngine.UI.Slider uTerrMaxMeshTrees;

    public UnityEngine.UI.Text tuTerrPixelError;
    public UnityEngine.UI.Text tuTerrBaseMapDist;
    public UnityEngine.UI.Text tuTerrDetailDist;
    public UnityEngine.UI.Text tuTerrDetailDens;
    public UnityEngine.UI.Text tuTerrTreeDist;
    public UnityEngine.UI.Text tuTerrBillboardStart;
    public UnityEngine.UI.Text tuTerrFadeLenght;
    public UnityEngine.UI.Text tuTerrMaxMeshTrees;

    /// <summary>
    /// Static terrain settings that keep their values across scene loads. TerrAplicarESalvar copies
    /// slider values into them and pushes them to the terrains.
    /// </summary>
    public static bool terrDetalhes = true;
    public static bool terrDetalhesPatches = true;
    public static int terrPixelError = 5;
    public static int terrBaseMapDist = 1000;
    public static int terrDetailDist = 80;
    public static float terrDetailDens = 1;
    public static int terrTreeDist = 2000;
    public static int terrBillboardStart = 50;
    public static int terrFadeLenght = 5;
    public static int terrMaxMeshTrees = 50;

    public void TerrOpcoesMostrar()
    {
        // The other extra panels are closed before the terrain panel is shown.
        TiraPaineisDaTela(opcoesTerreno);
        opcoesTerreno.SetActive(true);
    }

    public void TerrSliderAlterou()
    {
        // Labels are refreshed in order inside one try, so a missing reference stops the rest of
        // the labels and logs a single error.
        try
        {
            tuTerrPixelError.text = uTerrPixelError.value.ToString();
            tuTerrBaseMapDist.text = uTerrBaseMapDist.value.ToString();
            tuTerrDetailDist.text = uTerrDetailDist.value.ToString();
            tuTerrDetailDens.text = uTerrDetailDens.value.ToString();
            tuTerrTreeDist.text = uTerrTreeDist.value.ToString();
            tuTerrBillboardStart.text = uTerrBillboardStart.value.ToString();
            tuTerrFadeLenght.text = uTerrFadeLenght.value.ToString();
            tuTerrMaxMeshTrees.text = uTerrMaxMeshTrees.value.ToString();
        }
        catch
        {
            Debug.LogError("deu ruim no slider alterou do terreno");
        }

    }

    public void TerrAplicarESalvar()
    {
        try
        {
            // The casts truncate, so a slider value of 80.7 is stored as 80. Detail density is the
            // only setting kept as a float.
            terrPixelError = (int)uTerrPixelError.value;
            terrBaseMapDist = (int)uTerrBaseMapDist.value;
            terrDetailDist = (int)uTerrDetailDist.value;
            terrDetailDens = uTerrDetailDens.value;
            terrTreeDist = (int)uTerrTreeDist.value;
            terrBillboardStart = (int)uTerrBillboardStart.value;
            terrFadeLenght = (int)uTerrFadeLenght.value;
            terrMaxMeshTrees = (int)uTerrMaxMeshTrees.value;

            // FindObjectsOfType returns active Terrain components only, so these settings reach
            // the terrains present at the moment of the call.
            Terrain[] lstTrr = FindObjectsOfType<Terrain>();


            foreach (Terrain obTrr in lstTrr)
            {
                // Each terrain has its own try, so one failing terrain is logged by name and the
                // loop carries on with the rest.
                try
                {
                    obTrr.heightmapPixelError = terrPixelError;
                    obTrr.basemapDistance = terrBaseMapDist;
                    obTrr.detailObjectDistance = terrDetailDist;
                    obTrr.detailObjectDensity = terrDetailDens;
                    obTrr.treeDistance = terrTreeDist;
                    obTrr.treeBillboardDistance = terrBillboardStart;
                    obTrr.treeCrossFadeLength = terrFadeLenght;
                    obTrr.treeMaximumFullLODCount = terrMaxMeshTrees;
                    // The two bool settings are applied from the static fields as they stand. This
                    // method does not read them from the toggles.
                    obTrr.drawTreesAndFoliage = terrDetalhes;
                    obTrr.collectDetailPatches = terrDetalhesPatches;
                }
                catch
                {
                    Debug.LogError("deu ruim no aplicar num terreno especifico: " + obTrr.gameObject.name);
                }

            }
        }
        catch
        {
            Debug.LogError("deu ruim no aplicar e salvar do terreno");
        }
    }

    public void TerrResetarPadrao()
    {
        try
        {

        }
        catch
        {
            Debug.LogError("deu ruim no resetar do terreno");
        }
    }

    /// <summary>
    /// Flips the message's visibility. AtualizaMsgNaoColaboradores schedules it repeatedly.
    /// </summary>
    void MostraEscondeMsgDemo()
    {
        try
        {
            msgNaoColaborador.gameObject.SetActive(!msgNaoColaborador.gameObject.activeInHierarchy);
        }
        catch { }
    }

    public void DesativaMsgDeTeste()
    {
        try
        {
            objVersaoDeTeste.SetActive(false);
        }
        catch { }
    }

    public void AtualizaMsgNaoColaboradores()
    {
        try
        {
            // The message is shown only when all four conditions hold: the bus is early access,
            // locked buses cannot be used, the mod type is not viaModV1, and the full ad was not
            // watched. Otherwise the text is cleared and hidden.
            if (ProtonConstantes.ehOnibusDeAcessoAntecipado() && !ProtonConstantes.podeUsarOnibusBloqueados() && CarregaBusNoInicio.tipoDeModACarregar != CarregaBusNoInicio.tipoDeModBus.viaModV1 && !carregaAnuncioAwake.viuAnuncioInteiro)
            {
                // The "idioma" pref picks the English list when it is exactly "en-US" (also the
                // default). Any other value gets the Portuguese list.
                if (CyveviaPrefs.GetString("idioma", "en-US").Equals("en-US"))
                {
                    string[] tdsTxt =
                    {
                        "If you like this game, please consider making a payment! This message does not appear for L2 and L3 donors.",
                        "This bus comes first for donors. They help with development costs, so the game can advance much faster. In a few months this text will be removed. Become a donor and remove it now if you like it.",
                        "Donors play without video ads and receive early access to some content, like this bus. Become a donor now to remove this message, or wait some months!",
                        "Proton Bus has its free version, but donors have early accesss to some content, like this bus. Without them this game wouldn't exist at all.",
                        "If you like this project, please become a donor! New buses like this one will come first for donors. There will be different restrictions in the future.",
                        "Instead of making only a paid game, Proton has its free version and there will be a paid one for PC. L3 donors play without this message, and they'll receive the paid version once it is completed."
                    };

                    // The int overload of Random.Range excludes its upper bound, so the index runs
                    // from 0 to 5 for six messages.
                    msgNaoColaborador.text = tdsTxt[Random.Range(0, tdsTxt.Length)];
                }
                else
                {
                    string[] tdsTxt =
                       {
                        "Se você gostar do jogo, considere fazer um pagamento ao projeto. Sendo um colaborador L2 ou L3 esta mensagem será removida.",
                        "Este ônibus veio antecipadamente para os colaboradores. É graças a eles que o game tem progredido rápido! Daqui uns meses a mensagem será removida. Colabore e fique sem ela, se você gostar do jogo.",
                        "Os colaboradores ajudam a bancar partes dos custos de produção do game. Além de remover os vídeos, eles são retribuídos com alguns conteúdos antecipados, caso dos próximos ônibus. Colabore e tire esta mensagem se você gostar do jogo.",
                        "O Proton Bus tem a versão grátis, porém os colaboradores recebem alguns privilégios pois sem eles o jogo não existiria. Torne-se um colaborador para remover esta mensagem, ou aguarde alguns meses.",
                        "Se você gostar muito do jogo, torne-se um colaborador! Jogue sem os vídeos e remova esta mensagem antes do tempo. Gradualmente os ônibus vão ficando grátis. Alguns futuros poderão ter restrições maiores.",
                        "Em vez de fazer um jogo todo pago, o Proton tem a versão grátis e terá a paga para PC futuramente. Os colaboradores L3 jogam sem esta mensagem agora, e receberão a paga quando estiver pronta."
                    };
                    msgNaoColaborador.text = tdsTxt[Random.Range(0, tdsTxt.Length)];
                }
                // The first flip comes after 30 seconds and then one every 60 seconds, so the
                // message alternates between shown and hidden.
                InvokeRepeating("MostraEscondeMsgDemo", 30, 60);
            }
            else
            {
                msgNaoColaborador.text = string.Empty;
                msgNaoColaborador.gameObject.SetActive(false);
            }
        }
        catch { }
    }

    private void Awake()
    {
        // Assigned before anything else, so other scripts that run later in the same frame can
        // reach this component.
        instance = this;
        // Audio starts muted. Neither Awake nor Start sets the listener volume again;
        // AtualizaVolume or the volume slider does.
        AudioListener.volume = 0f;

        // On continuous maps the loading overlay may live in another scene, so it is looked up by
        // name when the inspector reference is empty.
        if (MEPCONTROL.EhMapaContinuo() && !telaAguarde)
        {
            telaAguarde = GameObject.Find("canvasAguardeCarregarBusao");
        }

        posicaoEscondida = new Vector3(0, -900, 0);

        // Carrega configurações de controles
        sldMaxTiltDeviceAngle.value = CyveviaPrefs.GetFloat("ctrlTiltMaxTiltDeviceAngle", 0.9f);
        // The second argument of each GetFloat is the value used when the key has never been
        // saved.
        sldDeadZone.value = CyveviaPrefs.GetFloat("ctrlTiltDeadZone", 0.05f);
        sldLerpSpeed.value = CyveviaPrefs.GetFloat("ctrlTiltLerpSpeed", 3f);
        sldMaxTargetAngle.value = CyveviaPrefs.GetFloat("ctrlTiltMaxTargetAngle", 90f);

        sliderAngulo.value = CyveviaPrefs.GetFloat("ctrlVolanteMaxSteeringAngle", 360f);
        veloVolta.value = CyveviaPrefs.GetFloat("ctrlVolanteWheelReleaseSpeed", 200f);

        sensibilidadeSetas.value = CyveviaPrefs.GetFloat("sensibilidadeSetas", 10f);
        // Booleans are stored as ints, with 1 meaning true and any other value false.
        toggleDesativarSensibilidadeSetas.isOn = (CyveviaPrefs.GetInt("desativarSensibilidadeSetas", 0) == 1);

        sensibilidadeTeclado.value = CyveviaPrefs.GetFloat("sensibilidadeTeclado", 0.25f);
        sensibilidadeTecladoCenter.value = CyveviaPrefs.GetFloat("sensibilidadeTecladoCenter", 0.25f);
        toggleDesativarSensibilidadeTeclado.isOn = (CyveviaPrefs.GetInt("desativarSensibilidadeTeclado", 0) == 1);

        // Config da lampada do sol
        objSliderRotSol.value = CyveviaPrefs.GetFloat(stringRotSol, 90f);
        objSliderIluminacao.value = CyveviaPrefs.GetFloat(stringIntensidadeIluminacao, 0.5f);

        tgPodeMoverOBusao.isOn = (CyveviaPrefs.GetInt("reposicionarOnibus", 1) == 1);

        // These flags must be loaded before EscolhaControlesAlterou below, because
        // AlteraControleAgora reads them to choose between slider pedals and button pedals.
        usarAceleradorProgressivo = (CyveviaPrefs.GetInt("usarAceleradorProgressivo", 0) == 1);
        usarFreioProgressivo = (CyveviaPrefs.GetInt("usarFreioProgressivo", 0) == 1);

        // Applies the saved mode. This also writes the id back to prefs and sets up the on-screen
        // controls for it.
        EscolhaControlesAlterou(CyveviaPrefs.GetInt("tipoControleIdSalvo", 0));

        // With mobile controls hidden, the free camera menu is turned off here, and Update never
        // turns it back on.
        if (MEPCONTROL.esconderControlesMobile)
        {
            try
            {
                menuCamLivre.SetActive(false);
            }
            catch { }
        }
    }

    public void AtualizaCambios()
    {
        // Exactly one button set is visible: the automatic D/N/R buttons or the manual ones. All
        // highlights are cleared, and AtualizaBotoesCambioManual sets them again on the next
        // frame.
        botaoMarchaD.SetActive(!ehCambioManual);
        botaoMarchaN.SetActive(!ehCambioManual);
        botaoMarchaR.SetActive(!ehCambioManual);

        btManual1.SetActive(ehCambioManual);
        btManual2.SetActive(ehCambioManual);
        btManual3.SetActive(ehCambioManual);
        btManual4.SetActive(ehCambioManual);
        btManual5.SetActive(ehCambioManual);
        btManual6.SetActive(ehCambioManual);
        btManualN.SetActive(ehCambioManual);
        btManualR.SetActive(ehCambioManual);

        btManual1Ativo.SetActive(false);
        btManual2Ativo.SetActive(false);
        btManual3Ativo.SetActive(false);
        btManual4Ativo.SetActive(false);
        btManual5Ativo.SetActive(false);
        btManual6Ativo.SetActive(false);
        btManualNAtivo.SetActive(false);
        btManualRAtivo.SetActive(false);
    }

    private void PegaMouseCyvevia()
    {
        // While the general modifier key is held, both outputs are zeroed and the method returns,
        // so mouse driving stops during modifier shortcuts.
        if (MEPCONTROL.apertandoTeclaModificadoraGeral())
        {
            sentidoAvanca = 0f;
            sentidoGira = 0f;
            return;
        }

        tmpLarguraDaTelaMtd = UnityEngine.Screen.width / 2;
        tmpAlturaDaTelaMtd = UnityEngine.Screen.height / 2;

        mousePosX = Input.mousePosition.x;
        mousePosY = Input.mousePosition.y;

        // Example with a 1920-wide screen (half = 960): cursor x 1440 gives -(960 - 1440) / 960 =
        // 0.5, which falls in the middle band, so sentidoGira = 0.25.
        porcentagemX = -1f * (tmpLarguraDaTelaMtd - mousePosX) / tmpLarguraDaTelaMtd;

        // Three gain bands: the inner ±0.1 uses 0.3, the middle band uses 0.5, and beyond ±0.9
        // uses 0.9. So x 1000 gives 0.042 × 0.3 ≈ 0.0125, and x 1900 gives 0.979 × 0.9 ≈ 0.88. The
        // gain jumps at each band edge.
        if (porcentagemX < 0.1 && porcentagemX > -0.1)
        {
            sentidoGira = porcentagemX * 0.3f;
        }
        else if (porcentagemX > 0.9 || porcentagemX < -0.9)
        {
            sentidoGira = porcentagemX * 0.9f;
        }
        else
        {
            sentidoGira = porcentagemX * 0.5f;
        }
        // Clamped because the cursor can sit outside the window, which would push the fraction
        // past ±1.
        sentidoGira = Mathf.Clamp(sentidoGira, -1f, 1f);


        porcentagemY = -1f * (tmpAlturaDaTelaMtd - mousePosY) / tmpAlturaDaTelaMtd;

        if (porcentagemY < 0.1 && porcentagemY > -0.1)
        {
            sentidoAvanca = porcentagemY * 0.3f;
        }
        else if (porcentagemY > 0.9 || porcentagemY < -0.9)
        {
            // In the outer band the 1.5 gain always reaches at least 1.35, so the clamp below
            // turns any Y beyond ±0.9 into full throttle or full brake. The middle band tops out
            // at 0.9 × 0.8 = 0.72.
            sentidoAvanca = porcentagemY * 1.5f;
        }
        else
        {
            sentidoAvanca = porcentagemY * 0.8f;
        }
        sentidoAvanca = Mathf.Clamp(sentidoAvanca, -1f, 1f);
    }

    private void PegaMouseCyvevia2()
    {
        // Same banded mapping as PegaMouseCyvevia, but with no modifier-key check and no clamping,
        // so outer-band Y values reach up to 1.5.
        tmpLarguraDaTelaMtd = UnityEngine.Screen.width / 2;
        tmpAlturaDaTelaMtd = UnityEngine.Screen.height / 2;
        mousePosX = Input.mousePosition.x;
        mousePosY = Input.mousePosition.y;

        porcentagemX = -1f * (tmpLarguraDaTelaMtd - mousePosX) / tmpLarguraDaTelaMtd;
        if (porcentagemX < 0.1 && porcentagemX > -0.1)
        {
            sentidoGira = porcentagemX * 0.3f;
        }
        else if (porcentagemX > 0.9 || porcentagemX < -0.9)
        {
            sentidoGira = porcentagemX * 0.9f;
        }
        else
        {
            sentidoGira = porcentagemX * 0.5f;
        }

        porcentagemY = (-1f * (tmpAlturaDaTelaMtd - mousePosY) / tmpAlturaDaTelaMtd);
        if (porcentagemY < 0.1 && porcentagemY > -0.1)
        {
            sentidoAvanca = porcentagemY * 0.3f;
        }
        else if (porcentagemY > 0.9 || porcentagemY < -0.9)
        {
            sentidoAvanca = porcentagemY * 1.5f;
        }
        else
        {
            sentidoAvanca = porcentagemY * 0.8f;
        }
    }

    void OnDestroy()
    {
        // Settings are saved before instance is cleared, so panel state is kept when the scene is
        // unloaded.
        SalvaControles();

        instance = null;
    }

    public void BotaoCarregarSaves()
    {
        // Single mode replaces every loaded scene with the savegame scene.
        SceneManager.LoadScene("cenaSavegames", LoadSceneMode.Single);
    }

    public void ClicouSaveGame()
    {
        try
        {
            // Other panels close first. The savegame group itself is left alone, so a second press
            // hides it.
            TiraPaineisDaTela(grupoBotoesSavegame);
            grupoBotoesSavegame.SetActive(!grupoBotoesSavegame.activeInHierarchy);
        }
        catch { }
    }

    public void ClicouSalvarSaveGameNum(int id)
    {
        // The save slot file is named by its number plus .txt, and the save is confirmed on screen.
        StartCoroutine(GerenciaSaveGames.SaveSaveGame(id.ToString() + ".txt", mostrarConfirmacao: true));
    }

    public void MostraOcultaControlesEnviro()
    {
        try
        {
            // Unity's bool conversion skips the toggle when the canvas is unassigned or destroyed.
            if (canvasEnviroObj)
            {
                canvasEnviroObj.SetActive(!canvasEnviroObj.activeInHierarchy);
            }
        }
        catch { }
    }

    public void ClicouTrocarCeu()
    {
        // With MEPCONTROL.UsarEnviro() the sky button opens the weather controls. Otherwise
        // MEPCONTROL changes the sky itself.
        if (MEPCONTROL.UsarEnviro())
        {
            MostraOcultaControlesEnviro();
        }
        else
        {
            MEPCONTROL.ClicouTrocaCeu();
        }
    }

    public void ClicouForcarDesembarque()
    {
        // Only passengers tied to this bus's scriptControlesBus, and whose PodeAndarDentroDoBus is
        // false, are told to get off. Each passenger has its own try, so one failure doesn't stop
        // the others.
        Passageiros[] lst = FindObjectsOfType(typeof(Passageiros)) as Passageiros[];
        foreach (Passageiros pax in lst)
        {
            try
            {
                if (pax.scriptDoMeuBusaoQueTou == scriptControlesBus)
                {
                    if (!pax.PodeAndarDentroDoBus)
                    {
                        pax.VaiDescerNoFinalAgora();
                    }
                }
            }
            catch { }
        }
    }

    public void ClicouRecarregarSkin()
    {
        // Reloading runs only when the "usarSkinEmbutida" pref is 0. The collection and
        // UnloadUnusedAssets after it free assets that nothing references any more.
        if (CyveviaPrefs.GetInt("usarSkinEmbutida", 1) == 0)
        {
            try
            {
                busaoJogador.GetComponent<carregaSkin>().AlteraSkinDoBusao();
            }
            catch { }
            System.GC.Collect();

            Resources.UnloadUnusedAssets();
        }

    }



    void AplicaRotacaoSol(float x)
    {
        // Skipped under MEPCONTROL.UsarEnviro(), where the sun lamp is off. Only the X angle is
        // set, so the sun tilts around one axis.
        if (MEPCONTROL.UsarEnviro())
        {
            return;
        }

        try
        {
            objSol.transform.rotation = Quaternion.Euler(x, 0, 0);
        }
        catch { }
    }

    void AplicaIntensidadeIluminacao(float x)
    {
        // The intensity is left alone under MEPCONTROL.UsarEnviro(), at night and while it rains,
        // so the slider cannot override those lighting states.
        if (MEPCONTROL.UsarEnviro())
        {
            return;
        }

        if (MEPCONTROL.EhNoite)
        {
            return;
        }

        if (MEPCONTROL.TahChovendo)
        {
            return;
        }

        try
        {
            objSol.GetComponent<Light>().intensity = x;
            Debug.Log("alterou iluminacao " + objSliderIluminacao.value);
        }
        catch { }
        // Ambient lighting is recomputed after the intensity change. This line runs even if the
        // light lookup above failed.
        DynamicGI.UpdateEnvironment();
    }

    public void MexeuSliderSol()
    {
        AplicaRotacaoSol(objSliderRotSol.value);
    }

    public void MexeuSliderIluminacao()
    {
        AplicaIntensidadeIluminacao(objSliderIluminacao.value);
    }

    // Mostra e esconde grupos de botões extra pra testar layout


    public void TiraTodosPaineisDaTela()
    {
        // Passing null closes every panel in tdsTelasExtras, because no element equals null.
        TiraPaineisDaTela(null);
    }

    public void CliqueBotaoFuncoesDoBusao()
    {
        try
        {
            // TiraPaineisDaTela leaves this group untouched, so the toggle below can still hide it
            // on a second press.
            TiraPaineisDaTela(grupoBotoesFuncoesBusao);
            grupoBotoesFuncoesBusao.SetActive(!grupoBotoesFuncoesBusao.activeInHierarchy);
        }
        catch { }
    }

    public void CliqueBotaoAjusteBancoMotorista()
    {
        try
        {
            TiraPaineisDaTela(grupoBotoesPosicaoBancoMotorista);
            grupoBotoesPosicaoBancoMotorista.SetActive(!grupoBotoesPosicaoBancoMotorista.activeInHierarchy);

            // Opening the driver seat panel also switches to the driver camera, so seat changes
            // can be seen while they are made.
            if (grupoBotoesPosicaoBancoMotorista.activeInHierarchy)
            {
                SetCameraMotorista();
            }
        }
        catch { }
    }

    public void TiraPaineisDaTela(GameObject menosEsse)
    {
        // Panels are compared by reference. The one passed in keeps its current state and every
        // other one is deactivated.
        foreach (GameObject obT in tdsTelasExtras)
        {
            if (obT != menosEsse)
            {
                obT.SetActive(false);
            }
        }
    }
    public void AjusteCorMostrar()
    {
        TiraPaineisDaTela(grupoBotoesAjusteCor);
        grupoBotoesAjusteCor.SetActive(true);
    }

    void AplicaCorPlanaBranca()
    {
        // Flat ambient light with all three colours set to white.
        RenderSettings.ambientMode = AmbientMode.Flat;
        RenderSettings.ambientSkyColor = Color.white;
        RenderSettings.ambientEquatorColor = Color.white;
        RenderSettings.ambientGroundColor = Color.white;
    }

    public void AjusteCorDefault()
    {

        // Only the EnviroSemLuzReal ambient uses flat white light. Every other ambient uses trilight.
        if (MEPCONTROL.tipoAmbiente != MEPCONTROL.TipoDataHoraClima.EnviroSemLuzReal)
        {
            // Like AjusteCorDefault, EnviroSemLuzReal is the only ambient type treated
            // differently. Here it gets skybox-based ambient light instead of flat white.
            RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Trilight;
        }
        else
        {
            AplicaCorPlanaBranca();
        }

        // RenderSettings changes to ambient light are pushed to the environment lighting here.
        DynamicGI.UpdateEnvironment();
    }

    public void AjusteCorBaseadaNoCeu()
    {
        if (MEPCONTROL.tipoAmbiente != MEPCONTROL.TipoDataHoraClima.EnviroSemLuzReal)
        {
            RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Trilight;
        }
        else
        {
            RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Skybox;
        }

        DynamicGI.UpdateEnvironment();

    }

    public void AjusteCorPersonalizada()
    {
        // Flat mode keeps whatever colour RenderSettings currently holds. AjusteCorMudou reapplies
        // it when the colour changes.
        RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
        DynamicGI.UpdateEnvironment();
    }

    public void AjusteCorCancela()
    {
        // Cancel always goes back to the default ambient, whatever the toggles show, and then
        // closes every panel.
        AjusteCorDefault();
        TiraPaineisDaTela(null);
    }
    public void AjusteCorTestar()
    {
        if (tgCorPadrao.isOn)
        {
            AjusteCorDefault();
        }
        else if (tgCorDoCeu.isOn)
        {
            AjusteCorBaseadaNoCeu();
        }
        else
        {
            AjusteCorPersonalizada();
        }
    }

    public void AjusteCorOK()
    {
        // OK applies the toggles' choice the same way the test button does, then closes the
        // panels.
        AjusteCorTestar();
        TiraPaineisDaTela(null);
    }

    public void AjusteCorMudou()
    {
        AjusteCorPersonalizada();
    }

    public void CliqueBotaoExtras()
    {
        try
        {
            TiraPaineisDaTela(grupoBotoesExtras);
            grupoBotoesExtras.SetActive(!grupoBotoesExtras.activeInHierarchy);
        }
        catch { }
        // Settings are saved on every press of the extras button, whether the panel opened or
        // closed.
        SalvaControles();

        // The entry point list is rebuilt only if the bus functions group is active at this point.
        // On continuous maps LocalizaEntrypoints returns at once.
        if (grupoBotoesFuncoesBusao.activeInHierarchy)
        {
            LocalizaEntrypoints();
        }

    }

    public void CliqueBotaoPortas()
    {
        try
        {
            grupoBotoesPortas.SetActive(!grupoBotoesPortas.activeInHierarchy);
        }
        catch { }
    }

    public void sliderVolumeAlterou()
    {
        try
        {
            // The slider value becomes the stored volume and takes effect at once.
            volumeConfigurado = sliderVolume.value;
            AudioListener.volume = volumeConfigurado;
        }
        catch { }
    }

    public void AtualizaVolume()
    {
        try
        {
            // The slider is set first and may fail on its own. The listener volume is applied
            // outside the try so it still changes.
            sliderVolume.value = volumeConfigurado;
        }
        catch { }
        AudioListener.volume = volumeConfigurado;
    }

    // SALVADOR DA PÁTRIA
    public void SalvaControles()
    {
        // Volume
        CyveviaPrefs.SetFloat("volume", volumeConfigurado);

        // Controles
        CyveviaPrefs.SetInt("tipoControleIdSalvo", tipoControleIdSalvo);

        // Tilt SteerHelp
        CyveviaPrefs.SetFloat("ctrlTiltMaxTiltDeviceAngle", sldMaxTiltDeviceAngle.value);
        // SalvaControles writes the keys Awake reads, plus "volume", "mostrarFPS" and
        // "tipoControleIdSalvo". It does not call CyveviaPrefs.SaveNow;
        // AtivaDesativaDropdownControles does that right after calling it.
        CyveviaPrefs.SetFloat("ctrlTiltDeadZone", sldDeadZone.value);
        CyveviaPrefs.SetFloat("ctrlTiltLerpSpeed", sldLerpSpeed.value);
        CyveviaPrefs.SetFloat("ctrlTiltMaxTargetAngle", sldMaxTargetAngle.value);

        // Rotacao do sol
        CyveviaPrefs.SetFloat(stringRotSol, objSliderRotSol.value);
        CyveviaPrefs.SetFloat(stringIntensidadeIluminacao, objSliderIluminacao.value);

        // Angulo volante
        CyveviaPrefs.SetFloat("ctrlVolanteMaxSteeringAngle", sliderAngulo.value);
        CyveviaPrefs.SetFloat("ctrlVolanteWheelReleaseSpeed", veloVolta.value);
        CyveviaPrefs.SetFloat("sensibilidadeSetas", sensibilidadeSetas.value);

        // Toggles are stored as 1 or 0 to match the "== 1" checks in Awake.
        if (toggleDesativarSensibilidadeSetas.isOn)
        {
            CyveviaPrefs.SetInt("desativarSensibilidadeSetas", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("desativarSensibilidadeSetas", 0);
        }

        CyveviaPrefs.SetFloat("sensibilidadeTeclado", sensibilidadeTeclado.value);
        CyveviaPrefs.SetFloat("sensibilidadeTecladoCenter", sensibilidadeTecladoCenter.value);
        if (toggleDesativarSensibilidadeTeclado.isOn)
        {
            CyveviaPrefs.SetInt("desativarSensibilidadeTeclado", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("desativarSensibilidadeTeclado", 0);
        }

        // The FPS flag is saved from MEPCONTROL.mostrarInfo, which ClicouBotaoMostrarEsconderFPS
        // flips.
        if (MEPCONTROL.mostrarInfo)
        {
            CyveviaPrefs.SetInt("mostrarFPS", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("mostrarFPS", 0);
        }

        if (tgPodeMoverOBusao.isOn)
        {
            CyveviaPrefs.SetInt("reposicionarOnibus", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("reposicionarOnibus", 0);
        }



    }

    public void LocalizaEntrypoints()
    {
        // Continuous maps list lines instead, through AtualizaListaDeLinhasNoCombo, so entry
        // points are not listed here.
        if (MEPCONTROL.EhMapaContinuo())
        {
            return;
        }

        try
        {
            // If "Entrypoints" is missing, scriptEntrypoints keeps its earlier value. On the first
            // call that value is null, and the loop below throws after ClearOptions, leaving the
            // dropdown empty.
            rootEntrypointsObj = GameObject.Find("Entrypoints");
            scriptEntrypoints = rootEntrypointsObj.GetComponent<rootEntrypoints>();
        }
        catch { }

        try
        {
            // Mexe no combo
            System.Collections.Generic.List<string> tmpListao = new System.Collections.Generic.List<string>();
            string tmpInserir;

            dropEntrypoints.ClearOptions();

            // The "..." placeholder takes index 0, so real entries start at 1. That is what
            // AlterouDropEntrypoints checks with value > 0.
            tmpInserir = "...";
            tmpListao.Add(tmpInserir);

            foreach (GameObject tmpGO in scriptEntrypoints.entrypointsFilhos)
            {
                tmpInserir = tmpGO.name;
                tmpListao.Add(tmpInserir);
            }
            dropEntrypoints.AddOptions(tmpListao);
            tmpListao.Clear();
        }
        catch { }

    }

    public void Start()
    {
        // The mobile-only part of the controls dropdown is hidden when mobile controls are hidden.
        objDropControlesSoMobile.SetActive(!MEPCONTROL.esconderControlesMobile);

        if (MEPCONTROL.UsarEnviro())
        {
            usarLampadaSol = false;
        }

        try
        {
            // With the sun lamp in use, the saved rotation and intensity are applied. Otherwise
            // the lamp is switched off and its sliders are locked.
            if (usarLampadaSol)
            {
                objSol.SetActive(true);

                AplicaRotacaoSol(objSliderRotSol.value);
                AplicaIntensidadeIluminacao(objSliderIluminacao.value);
                DynamicGI.UpdateEnvironment();
            }
            else
            {
                objSol.SetActive(false);
                objSliderRotSol.interactable = false;
                objSliderIluminacao.interactable = false;
            }
        }
        catch { }

        // The volume is only read into the static field here. The listener stays muted until the
        // volume is applied.
        volumeConfigurado = CyveviaPrefs.GetFloat("volume", 1f);

        taPausado = false;
        // Needs componenteColorCorrectionCurves from OnEnable, which Unity runs before Start.
        // AtivaPausa is outside any try, so without that component on the main camera Start stops
        // here.
        AtivaPausa(taPausado);

        objTextoFPS.SetActive(MEPCONTROL.mostrarInfo);

        // Both dropdown fillers run, and each one returns or does nothing on the wrong map type.
        // Only one ever fills the dropdown.
        LocalizaEntrypoints();

        AtualizaListaDeLinhasNoCombo();
    }

    void AtualizaListaDeLinhasNoCombo()
    {
        // Continuous maps only. The dropdown gets "..." followed by every name in tdsAsLinhas, in
        // the same order the move coroutine indexes them.
        if (MEPCONTROL.EhMapaContinuo())
        {
            try
            {
                rootListaDeLinhasObj = GameObject.Find("LISTADELINHAS");
                scriptListaDeLinhas = rootListaDeLinhasObj.GetComponent<rootListaDeLinhas>();
            }
            catch { }

            try
            {
                // Mexe no combo
                System.Collections.Generic.List<string> tmpListao = new System.Collections.Generic.List<string>();
                string tmpInserir;

                dropEntrypoints.ClearOptions();

                tmpInserir = "...";
                tmpListao.Add(tmpInserir);

                foreach (string tmStr in scriptListaDeLinhas.tdsAsLinhas)
                {
                    tmpInserir = tmStr;
                    tmpListao.Add(tmpInserir);
                }
                dropEntrypoints.AddOptions(tmpListao);
                tmpListao.Clear();
            }
            catch { }
        }
    }

    Transform AtivaSoEsseEntrypoint(string name)
    {
        // Every entry point is deactivated first, so only the match below stays active.
        for (int i = 0; i < scriptEntrypoints.entrypointsFilhos.Length; i++)
        {
            scriptEntrypoints.entrypointsFilhos[i].SetActive(false);
        }

        for (int i = 0; i < scriptEntrypoints.entrypointsFilhos.Length; i++)
        {
            // Names must match exactly. The first match is activated and returned. With no match
            // the method returns null, and the caller's next line throws and is caught.
            if (scriptEntrypoints.entrypointsFilhos[i].name == name)
            {
                scriptEntrypoints.entrypointsFilhos[i].SetActive(true);
                return scriptEntrypoints.entrypointsFilhos[i].transform;
            }
        }
        return null;

    }
    public void MostraTelaEspera(bool ehPraMostrar)
    {
        try
        {
            // A missing overlay is skipped, but the log line below still runs.
            if (telaAguarde != null)
            {
                telaAguarde.SetActive(ehPraMostrar);
            }

            if (ehPraMostrar)
            {
                Debug.LogError("Aguarde, vai carregar o bus...");
            }
            else
            {
                Debug.LogError("Busão carregado");
            }
        }
        catch { }
    }

    public void DestroiTodosOsPassageirosDoBusaoAtual()
    {
        try
        {
            // Only active Passageiros under the bus hierarchy are returned, and each is told it
            // has finished getting off.
            Passageiros[] arrPassageiros = busaoJogador.GetComponentsInChildren<Passageiros>();
            foreach (Passageiros obPassageiro in arrPassageiros)
            {
                obPassageiro.AcabouDeSair();
            }
        }
        catch { }

    }

    private IEnumerator MoveOBusaoNoMapaContinuo(string lugarPraColocar)
    {
        // FloatingOrigin on the main camera stays off from here until the end of the coroutine,
        // while the bus and scenes are moved.
        Camera.main.GetComponent<FloatingOrigin>().enabled = false;
        Debug.Log("Vai mover o continuo pra " + lugarPraColocar);

        // Salva save do entrypoint atual
        CyveviaPrefs.SetString("entrypoint", lugarPraColocar);

        // Descobre tile a partir do entrypoint
        int idTile = -1;
        // The tile comes from counting through tdsAsLinhas until the name matches. For lines
        // ["A","B","C"] and "B", idTile is 1, so tdsOsTilesDasLinhas[1] is used. With no match
        // idTile ends on the last index. With an empty list it stays -1 and the lookup throws.
        foreach (string obEntry in scriptListaDeLinhas.tdsAsLinhas)
        {
            idTile++;
            if (obEntry.Equals(lugarPraColocar))
            {
                break;
            }
        }
        string cenaNovaTile = scriptListaDeLinhas.tdsOsTilesDasLinhas[idTile];

        // Salva tile que é da cena do ponto correspondente
        CyveviaPrefs.SetString("tileQueTemOEntryPoint", cenaNovaTile);

        // Reseta os letreiros
        CyveviaPrefs.SetInt("letreiro", -1);

        // The sign pref was reset to -1 just before this, so the itinerary is rebuilt
        // automatically for the new line.
        busaoJogador.GetComponent<TrocaItinerario>().TrocaItinerarioAutomatico();

        // Agora move e carrega a cena nova, se for_o caso (tile novo)
        bool moverOBusao = tgPodeMoverOBusao.isOn;
        // Everything from here to the GPS refresh runs only when the player allowed the bus to be
        // repositioned. Otherwise only prefs, itinerary, GPS and street lights change.
        if (moverOBusao)
        {
            // Destroi passageiros atuais
            DestroiTodosOsPassageirosDoBusaoAtual();

            // Congela a física
            scriptControlesBus.SetRigidBodiesAsKinematic(true);

            // Desliga scripts que podem dar conflito
            scriptMouseOrbit.enabled = false;
            // Physics is frozen and camera, bus and door scripts are switched off, so nothing
            // drives the bus while it is inactive and being moved.
            scriptControlesBus.enabled = false;
            scriptPortas.enabled = false;

            // Desliga controle do EVP
            try
            {
                busaoJogador.GetComponent<EVP.VehicleController>().enabled = false;
                busaoJogador.GetComponent<EVP.VehicleStandardInputCyvevia>().enabled = false;
            }
            catch { }

            // Desparenta e desativa
            Camera.main.transform.parent = null;
            // The camera is unparented before the bus is deactivated, so the camera stays active.
            busaoJogador.SetActive(false);

            // Testa se é a mesma cena
            if (!GerenciaTiles.ChecaSeJaTaCarregada(cenaNovaTile))
            {
                // Loading visivel
                MostraTelaEspera(true);

                // Destroi todas as cenas atuais de mundo carregadas
                CYVEVIATile[] scriptTilesAtuais = FindObjectsOfType(typeof(CYVEVIATile)) as CYVEVIATile[];

                // Each loaded tile's scene is named map name + "_" + tile object name. Unloads are
                // awaited one at a time before the new tile loads.
                foreach (CYVEVIATile tileAtual in scriptTilesAtuais)
                {
                    Debug.Log("Desativando o tile..." + tileAtual.gameObject.name);
                    AsyncOperation asyncDescarrega = SceneManager.UnloadSceneAsync(GerenciaTiles.nomeDoMapa + "_" + tileAtual.gameObject.name);
                    yield return asyncDescarrega;
                }

                // Carrega tile novo
                try
                {
                    // The tile list is reset so it holds only the new tile.
                    GerenciaTiles.listaDeCenas.Clear();
                    GerenciaTiles.listaDeCenas.Add(cenaNovaTile);
                }
                catch { }

                Debug.LogError("vai carregar a cena nova " + cenaNovaTile);

                // Additive loading keeps the base scene and adds the tile. The next fixed update
                // is awaited so the tile's physics exists before the bus is placed.
                AsyncOperation async = SceneManager.LoadSceneAsync(GerenciaTiles.nomeDoMapa + "_" + cenaNovaTile, LoadSceneMode.Additive);
                yield return async;

                // Espera um fixed update
                yield return new WaitForFixedUpdate();

                // Descarrega loading
                MostraTelaEspera(false);
            }

            // The entry point object must be active and findable by exactly this name once loading
            // is done. GameObject.Find returns null otherwise, and .transform throws, ending the
            // coroutine with the bus still inactive.
            Transform entryPointPraPosicionar = GameObject.Find(lugarPraColocar).transform;
            busaoJogador.transform.position = entryPointPraPosicionar.position;
            busaoJogador.transform.rotation = entryPointPraPosicionar.rotation;

            // Reautoriza os scripts que podem dar mal-entendido
            scriptMouseOrbit.enabled = true;
            scriptControlesBus.enabled = true;
            scriptPortas.enabled = true;

            // Permite controle do EVP
            try
            {
                busaoJogador.GetComponent<EVP.VehicleController>().enabled = true;
                busaoJogador.GetComponent<EVP.VehicleStandardInputCyvevia>().enabled = true;
            }
            catch { }

            // Descongela a física
            yield return new WaitForFixedUpdate();
            // Physics is unfrozen only after one fixed step has passed with the bus at its new
            // pose. AcertaUltimaPosicao then runs before the bus is reactivated.
            scriptControlesBus.SetRigidBodiesAsKinematic(false);
            scriptControlesBus.AcertaUltimaPosicao();
            busaoJogador.SetActive(true);
            // After a move the view goes to the exterior camera.
            scriptMouseOrbit.CameraF3();

            try
            {
                // Tells the car park pool the bus was repositioned, which enables spawning near
                // it.
                CYVEVIACarParkPool.podeSpawnarPertoPqReposicionouOBus = true;
            }
            catch { }
        }

        // Every GPS on the map switches to the current line, whether or not the bus moved.
        rootGPS[] arrGPSs = FindObjectsOfType(typeof(rootGPS)) as rootGPS[];
        foreach (rootGPS obGPS in arrGPSs)
        {
            try
            {
                obGPS.AtivaSoLinhaAtual();
            }
            catch { }
        }
        Async.Run(MEPCONTROL.AtualizaLuzesDaRua);



        // The last step before the final yield: floating origin works again once the bus is
        // settled.
        Camera.main.GetComponent<FloatingOrigin>().enabled = true;
        yield return null;
    }

    public void ClicouCiclarCamerasBotoes()
    {
        scriptMouseOrbit.CamerasBotoesPainelAlterna();
    }

    void ConfiguraNovaLinha(string novoEntrypoint)
    {
        // Continuous maps go through the coroutine, which can load tiles across frames. Other maps
        // do the whole change within this frame, without deactivating the bus and without waiting
        // for fixed updates.
        if (MEPCONTROL.EhMapaContinuo())
        {
            StartCoroutine(MoveOBusaoNoMapaContinuo(novoEntrypoint));
        }
        else
        {
            try
            {
                // Everything after this sits in one try, so a failure at any step (such as a null
                // entry point) skips all later steps.
                Debug.Log(novoEntrypoint);
                CyveviaPrefs.SetString("entrypoint", novoEntrypoint);
                Transform localSelecionado = AtivaSoEsseEntrypoint(novoEntrypoint);
                // AtivaSoEsseEntrypoint already activated it. If it returned null, this line
                // throws and ends the change.
                localSelecionado.gameObject.SetActive(true);

                // acha todos os GPSs do mapa e manda eles ativarem o GPS correto
                rootGPS[] arrGPSs = FindObjectsOfType(typeof(rootGPS)) as rootGPS[];
                foreach (rootGPS obGPS in arrGPSs)
                {
                    try
                    {
                        obGPS.AtivaSoLinhaAtual();
                    }
                    catch { }
                }

                // -1 resets the destination sign before the automatic itinerary runs, as on
                // continuous maps.
                CyveviaPrefs.SetInt("letreiro", -1);

                busaoJogador.GetComponent<TrocaItinerario>().TrocaItinerarioAutomatico();

                bool moverOBusao = tgPodeMoverOBusao.isOn;
                if (moverOBusao)
                {
                    // Destroi passageiros atuais
                    DestroiTodosOsPassageirosDoBusaoAtual();

                    // Congela a física
                    scriptControlesBus.SetRigidBodiesAsKinematic(true);

                    // Desliga scripts que podem dar conflito
                    scriptMouseOrbit.enabled = false;
                    // Same freeze-and-disable order as the continuous path, without the camera
                    // unparenting or the bus deactivation.
                    scriptControlesBus.enabled = false;
                    scriptPortas.enabled = false;

                    // Desliga controle do EVP
                    try
                    {
                        busaoJogador.GetComponent<EVP.VehicleController>().enabled = false;
                        busaoJogador.GetComponent<EVP.VehicleStandardInputCyvevia>().enabled = false;
                    }
                    catch { }

                    busaoJogador.transform.position = localSelecionado.position;
                    busaoJogador.transform.rotation = localSelecionado.rotation;


                    // Reautoriza os scripts que podem dar mal-entendido
                    scriptMouseOrbit.enabled = true;
                    scriptControlesBus.enabled = true;
                    scriptPortas.enabled = true;

                    // Permite controle do EVP
                    try
                    {
                        busaoJogador.GetComponent<EVP.VehicleController>().enabled = true;
                        busaoJogador.GetComponent<EVP.VehicleStandardInputCyvevia>().enabled = true;
                    }
                    catch { }

                    // Descongela a física
                    scriptControlesBus.SetRigidBodiesAsKinematic(false);
                    // Physics is unfrozen right after placement, within the same frame, followed
                    // by AcertaUltimaPosicao.
                    scriptControlesBus.AcertaUltimaPosicao();

                    try
                    {
                        CYVEVIACarParkPool.podeSpawnarPertoPqReposicionouOBus = true;
                    }
                    catch { }
                }
            }
            catch { }
        }

    }


    public void MostraEscondeBotoesDasPortas()
    {
        try
        {
            // Each side shows as many buttons as the bus has doors, up to three. For example, 2
            // right doors show Dir1 and Dir2 and hide Dir3.
            btPortaDir1.SetActive(scriptControlesBus.qtdePortasDireitas >= 1);
            btPortaDir2.SetActive(scriptControlesBus.qtdePortasDireitas >= 2);
            btPortaDir3.SetActive(scriptControlesBus.qtdePortasDireitas >= 3);

            btPortaEsq1.SetActive(scriptControlesBus.qtdePortasEsquerdas >= 1);
            btPortaEsq2.SetActive(scriptControlesBus.qtdePortasEsquerdas >= 2);
            btPortaEsq3.SetActive(scriptControlesBus.qtdePortasEsquerdas >= 3);
        }
        catch { }
    }

    public void AlterouDropEntrypoints()
    {
        // Index 0 is the "..." placeholder, so only real entries trigger a change. The value is
        // then reset to 0, which also lets the same entry be picked again. If this method is the
        // dropdown's change handler, that re-entry sees 0 and does nothing.
        if (dropEntrypoints.value > 0)
        {
            ConfiguraNovaLinha(textoEntrypoint.text);
            dropEntrypoints.value = 0;
        }
    }

    void AjeitaSteeringHelp(bool ehPraCorrigirMais)
    {
        try
        {
            scriptControlesBus.AjeitaSteeringHelp(ehPraCorrigirMais);
        }
        catch { }
    }

    /// <summary>
    /// Touch modes turn steering assist on and show their own steering widget. Keyboard and mouse
    /// modes hide every touch pedal. The three external wheel modes only turn assist off and leave
    /// the on-screen objects as they were. tilt2 has no case here, so choosing it changes nothing
    /// on screen.
    /// </summary>
    public void AlteraControleAgora()
    {
        try
        {
            switch (tipoControleEscolhido)
            {
                case tdsControles.tilt1:
                    AjeitaSteeringHelp(true);
                    objVolante.SetActive(false);
                    objCtrlSetaDir.SetActive(false);
                    objCtrlSetaEsq.SetActive(false);
                    objOpcoesVolante.SetActive(false);
                    // A mode's options panel appears only while the control settings are open.
                    objOpcoesTilt.SetActive(ehPraMostrarAjusteControles);
                    objOpcoesSetas.SetActive(false);
                    objOpcoesTeclado.SetActive(false);

                    // The progressive flags pick which of each pedal pair is shown: the draining
                    // slider or the plain button, never both.
                    if (usarAceleradorProgressivo)
                    {
                        objAceleradorDinamico.SetActive(true);
                        objAcelerador.SetActive(false);
                    }
                    else
                    {
                        objAceleradorDinamico.SetActive(false);
                        objAcelerador.SetActive(true);
                    }

                    if (usarFreioProgressivo)
                    {
                        objFreioDinamico.SetActive(true);
                        objFreio.SetActive(false);
                    }
                    else
                    {
                        objFreioDinamico.SetActive(false);
                        objFreio.SetActive(true);
                    }

                    break;

                case tdsControles.volanteNaTela:
                    AjeitaSteeringHelp(true);
                    objVolante.SetActive(true);
                    objCtrlSetaDir.SetActive(false);
                    objCtrlSetaEsq.SetActive(false);
                    objOpcoesSetas.SetActive(false);
                    objOpcoesVolante.SetActive(ehPraMostrarAjusteControles);
                    objOpcoesTilt.SetActive(false);
                    objOpcoesTeclado.SetActive(false);

                    if (usarAceleradorProgressivo)
                    {
                        objAceleradorDinamico.SetActive(true);
                        objAcelerador.SetActive(false);
                    }
                    else
                    {
                        objAceleradorDinamico.SetActive(false);
                        objAcelerador.SetActive(true);
                    }

                    if (usarFreioProgressivo)
                    {
                        objFreioDinamico.SetActive(true);
                        objFreio.SetActive(false);
                    }
                    else
                    {
                        objFreioDinamico.SetActive(false);
                        objFreio.SetActive(true);
                    }

                    break;


                case tdsControles.setasNaTela:
                    AjeitaSteeringHelp(true);
                    objVolante.SetActive(false);
                    objCtrlSetaDir.SetActive(true);
                    objCtrlSetaEsq.SetActive(true);
                    objOpcoesSetas.SetActive(ehPraMostrarAjusteControles);
                    objOpcoesVolante.SetActive(false);
                    objOpcoesTilt.SetActive(false);
                    objOpcoesTeclado.SetActive(false);

                    if (usarAceleradorProgressivo)
                    {
                        objAceleradorDinamico.SetActive(true);
                        objAcelerador.SetActive(false);
                    }
                    else
                    {
                        objAceleradorDinamico.SetActive(false);
                        objAcelerador.SetActive(true);
                    }

                    if (usarFreioProgressivo)
                    {
                        objFreioDinamico.SetActive(true);
                        objFreio.SetActive(false);
                    }
                    else
                    {
                        objFreioDinamico.SetActive(false);
                        objFreio.SetActive(true);
                    }

                    break;

                case tdsControles.teclado:
                    AjeitaSteeringHelp(true);
                    objVolante.SetActive(false);
                    objCtrlSetaDir.SetActive(false);
                    objCtrlSetaEsq.SetActive(false);
                    objOpcoesSetas.SetActive(false);
                    objOpcoesVolante.SetActive(false);
                    objOpcoesTilt.SetActive(false);
                    objOpcoesTeclado.SetActive(ehPraMostrarAjusteControles);

                    objAceleradorDinamico.SetActive(false);
                    objFreioDinamico.SetActive(false);
                    objAcelerador.SetActive(false);
                    objFreio.SetActive(false);
                    break;

                case tdsControles.tecladoNumerico:
                    AjeitaSteeringHelp(true);
                    objVolante.SetActive(false);
                    objCtrlSetaDir.SetActive(false);
                    objCtrlSetaEsq.SetActive(false);
                    objOpcoesSetas.SetActive(false);
                    objOpcoesVolante.SetActive(false);
                    objOpcoesTilt.SetActive(false);
                    objOpcoesTeclado.SetActive(false);

                    objAceleradorDinamico.SetActive(false);
                    objFreioDinamico.SetActive(false);
                    objAcelerador.SetActive(false);
                    objFreio.SetActive(false);
                    break;

                case tdsControles.mouse:
                    AjeitaSteeringHelp(true);
                    objVolante.SetActive(false);
                    objCtrlSetaDir.SetActive(false);
                    objCtrlSetaEsq.SetActive(false);
                    objOpcoesSetas.SetActive(false);
                    objOpcoesVolante.SetActive(false);
                    objOpcoesTilt.SetActive(false);
                    objOpcoesTeclado.SetActive(false);
                    objAceleradorDinamico.SetActive(false);
                    objFreioDinamico.SetActive(false);
                    objAcelerador.SetActive(false);
                    objFreio.SetActive(false);
                    break;

                case tdsControles.mouseETeclado:
                    AjeitaSteeringHelp(true);
                    objVolante.SetActive(false);
                    objCtrlSetaDir.SetActive(false);
                    objCtrlSetaEsq.SetActive(false);
                    objOpcoesSetas.SetActive(false);
                    objOpcoesVolante.SetActive(false);
                    objOpcoesTilt.SetActive(false);
                    objOpcoesTeclado.SetActive(false);
                    objAceleradorDinamico.SetActive(false);
                    objFreioDinamico.SetActive(false);
                    objAcelerador.SetActive(false);
                    objFreio.SetActive(false);
                    break;

                case tdsControles.volanteGenerico:
                    AjeitaSteeringHelp(false);

                    break;

                case tdsControles.volanteLogitech:
                    AjeitaSteeringHelp(false);

                    break;

                case tdsControles.volanteThrustmaster:
                    AjeitaSteeringHelp(false);

                    break;
            }
        }
        catch { }
    }

    /// <summary>
    /// Example: id 5 selects mouse and id 6 selects tecladoNumerico. An id outside 0–10 leaves the
    /// mode unchanged but is still stored and saved.
    /// </summary>
    public void EscolhaControlesAlterou(int numInternoDoControle)
    {
        tipoControleIdSalvo = numInternoDoControle;
        switch (tipoControleIdSalvo)
        {
            case 0:
                tipoControleEscolhido = tdsControles.tilt1;
                break;

            case 1:
                tipoControleEscolhido = tdsControles.tilt2;
                break;

            case 2:
                tipoControleEscolhido = tdsControles.volanteNaTela;
                break;

            case 3:
                tipoControleEscolhido = tdsControles.setasNaTela;
                break;

            case 4:
                tipoControleEscolhido = tdsControles.teclado;
                break;

            case 5:
                tipoControleEscolhido = tdsControles.mouse;
                break;

            case 6:
                tipoControleEscolhido = tdsControles.tecladoNumerico;
                break;

            case 7:
                tipoControleEscolhido = tdsControles.mouseETeclado;
                break;

            case 8:
                tipoControleEscolhido = tdsControles.volanteLogitech;
                break;

            case 9:
                tipoControleEscolhido = tdsControles.volanteThrustmaster;
                break;

            case 10:
                tipoControleEscolhido = tdsControles.volanteGenerico;
                break;
        }
        // The id is saved at once and the screen is reconfigured, so Awake's restore writes the
        // same value straight back.
        CyveviaPrefs.SetInt("tipoControleIdSalvo", tipoControleIdSalvo);
        AlteraControleAgora();
    }

    public void AtivaDesativaDropdownControles()
    {
        try
        {
            // Opening the settings hides the camera joystick and the controls that hide on pause.
            // It turns on blur and colour correction as a backdrop and closes the door buttons.
            // Closing reverses all of that except the door buttons.
            ehPraMostrarAjusteControles = !ehPraMostrarAjusteControles;
            objDropControles.SetActive(ehPraMostrarAjusteControles);
            joystickCameras.SetActive(!ehPraMostrarAjusteControles);
            desativarAoPausar.SetActive(!ehPraMostrarAjusteControles);

            componenteColorCorrectionCurves.enabled = ehPraMostrarAjusteControles;
            componenteBlur.enabled = ehPraMostrarAjusteControles;

            grupoBotoesPortas.SetActive(false);

            TiraPaineisDaTela(objDropControles);
            AlteraControleAgora();
        }
        catch { }
        // Settings are saved and flushed whether or not the toggling above succeeded.
        SalvaControles();
        CyveviaPrefs.SaveNow();
    }

    public void ClicouBotaoMostrarEsconderFPS()
    {
        // Only the live flag and the FPS text change here. SalvaControles stores the flag under
        // "mostrarFPS".
        MEPCONTROL.mostrarInfo = !MEPCONTROL.mostrarInfo;
        objTextoFPS.SetActive(MEPCONTROL.mostrarInfo);
    }


    public void ClicouBotaoMostrarEsconderFPSNovo()
    {
        // Flips the static flag, then asks the FPS display to persist it if one exists.
        FPSDisplayNovo.mostrarFPSNovo = !FPSDisplayNovo.mostrarFPSNovo;
        try
        {
            FPSDisplayNovo.instance.SalvaFPSNovo();
        }
        catch { }
    }


    public void ClicouBotaoMostrarEsconderGPS()
    {
        MEPCONTROL.userQuerGPS = !MEPCONTROL.userQuerGPS;
        // The user's GPS choice is saved at once as 1 or 0. The map is shown or hidden only when
        // the interface is not in hidden mode 2.
        if (MEPCONTROL.userQuerGPS)
        {
            CyveviaPrefs.SetInt("usarGPS", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("usarGPS", 0);
        }
        try
        {
            if (mostrarInterface != 2)
            {
                objMapaGPS.SetActive(MEPCONTROL.userQuerGPS);
            }
        }
        catch { }
    }

    public void ClicouSetarPosInternaComoACamLivre()
    {
        scriptMouseOrbit.ClicouSetarPosInternaComoACamLivre();
    }

    public void ClicouAlternaParentDaCamLivre()
    {
        scriptMouseOrbit.ClicouAlternaParentDaCamLivre();

    }

    public void ClicouReposicionaOBusNoMeioDaTela()
    {
        scriptMouseOrbit.ReposicionaOBusNoMeioDaTela();
    }

    public void AtivaDesativaUI()
    {
        // Cycles 0 → 1 → 2 → 0.
        mostrarInterface++;
        if (mostrarInterface > 2)
        {
            mostrarInterface = 0;
        }

        foreach (Image obB in botoesDaUI)
        {
            try
            {
                Color temp = obB.color;
                switch (mostrarInterface)
                {
                    case 0:
                        // 100%
                        temp.a = 1f;
                        break;
                    case 1:
                        // 15%
                        temp.a = 0.15f;
                        break;
                    default:
                        // 0%
                        temp.a = 0f;
                        break;
                }

                // Hidden mobile controls override the mode: the button is made transparent and
                // moved off-screen, whatever opacity the mode chose.
                if (MEPCONTROL.esconderControlesMobile)
                {
                    temp.a = 0f;
                    obB.gameObject.transform.position = posicaoEscondida;
                }
                obB.color = temp;

            }
            catch { }
        }

        if (MEPCONTROL.esconderControlesMobile)
        {
            objSliderZoom.transform.position = posicaoEscondida;
        }

        // The new FPS display follows the interface mode only when the "mostrarFPSNovo" pref is 1,
        // which is the default. Modes 0 and 1 show it and mode 2 hides it.
        bool usarGuiNovo = (CyveviaPrefs.GetInt("mostrarFPSNovo", 1) == 1);
        bool mostraFPS = false;

        switch (mostrarInterface)
        {
            // Mostra a interface inteira
            case 0:
                // Modes 0 and 1 differ only in button opacity. Both show the FPS text and the GPS
                // map according to the user's settings.
                try
                {
                    objTextoFPS.SetActive(MEPCONTROL.mostrarInfo);
                    mostraFPS = true;
                }
                catch { }
                try
                {
                    objMapaGPS.SetActive(MEPCONTROL.userQuerGPS);
                }
                catch { }
                break;

            // Mostra a interface em baixa opacidade
            case 1:
                try
                {
                    objTextoFPS.SetActive(MEPCONTROL.mostrarInfo);
                    mostraFPS = true;
                }
                catch { }
                try
                {
                    objMapaGPS.SetActive(MEPCONTROL.userQuerGPS);
                }
                catch { }
                break;

            // Hidden mode turns off both the FPS text and the GPS map, whatever the settings say.
            default:
                try
                {
                    objTextoFPS.SetActive(false);
                    mostraFPS = false;
                }
                catch { }
                try
                {
                    objMapaGPS.SetActive(false);
                }
                catch { }
                break;
        }

        if (usarGuiNovo)
        {
            FPSDisplayNovo.mostrarFPSNovo = mostraFPS;
        }

    }

    public void LiberaMoverCameraSim()
    {
        scriptMouseOrbit.podeMoverCamera = true;
    }
    public void LiberaMoverCameraNao()
    {
        scriptMouseOrbit.podeMoverCamera = false;
    }

    public void MostraPartesExternas(bool ehPraMostrar)
    {
        // Each renderer has its own try, so a destroyed entry doesn't stop the rest.
        foreach (MeshRenderer objM in objsOcultarCamF1)
        {
            try
            {
                objM.enabled = ehPraMostrar;
            }
            catch { }
        }
    }

    public void MostraMotorista(bool ehPraMostrar)
    {
        try
        {
            objMotoristaJogador.SetActive(ehPraMostrar);
        }
        catch { }
    }

    public void TimeScaleRapido(int x)
    {
        // Each call flips between normal speed and the given factor. Example: TimeScaleRapido(4)
        // twice sets timeScale to 4, then back to 1.
        timeScaleTaRapido = !timeScaleTaRapido;

        if (timeScaleTaRapido)
        {
            Time.timeScale = 1f;
        }
        else
        {
            Time.timeScale = x;
        }
    }

    void TrocaLetreiro(int i)
    {
        // The index is never lowered below -1, and it has no upper bound here.
        idLetreiroAtual += i;
        if (idLetreiroAtual < -1)
        {
            idLetreiroAtual = -1;
        }

        // Cria pasta dos destinos internos
        try
        {
            // Only indices 0 to 9 get a folder, created at persistentDataPath/dest/<index> when it
            // is missing. For example, stepping up from -1 creates dest/0.
            if (idLetreiroAtual > -1 && idLetreiroAtual < 10)
            {
                string tmpCaminho = Application.persistentDataPath + "/dest/" + idLetreiroAtual.ToString();

                if (!System.IO.Directory.Exists(tmpCaminho))
                {
                    System.IO.Directory.CreateDirectory(tmpCaminho);
                }
            }
        }
        catch { }

        try
        {
            // If the itinerary update throws, the index goes back to -1, but the pref keeps the
            // value written just before.
            CyveviaPrefs.SetInt("letreiro", idLetreiroAtual);
            busaoJogador.GetComponent<TrocaItinerario>().TrocaItinerarioAutomatico();
        }
        catch { idLetreiroAtual = -1; }
    }
    public void TrocaLetreiroAcima()
    {
        TrocaLetreiro(1);
    }
    public void TrocaLetreiroAbaixo()
    {
        TrocaLetreiro(-1);
    }

    public void GiraCameraEsquerda()
    {
        // tecla 4 numérico
        ClicouSeta(4);
    }
    public void GiraCameraDireita()
    {
        // tecla 6 numérico
        ClicouSeta(6);
    }

    public void SetFovInterno()
    {
        // Sets the field of view from MEPCONTROL's stored interior value; SetFovExterno below does
        // the same with the exterior value.
        Camera.main.fieldOfView = MEPCONTROL.tempFOVinterior;
    }

    public void SetFovExterno()
    {
        Camera.main.fieldOfView = MEPCONTROL.tempFOVexterior;
    }

    public void SetCameraMotorista()
    {
        scriptMouseOrbit.CameraF1();
    }

    public void SliderFOVExternoAlterou()
    {
        try
        {
            // The new field of view is stored, then the view switches to the exterior camera and
            // applies it, so the change is seen at once.
            MEPCONTROL.tempFOVexterior = sliderFovExterno.value;
            scriptMouseOrbit.CameraF3();
            SetFovExterno();
        }
        catch { }
    }

    public void ResetCameraInternaAgora()
    {
        // Resets to the driver view only from the interior or panel-button cameras. Other cameras
        // ignore the reset key.
        if (MouseOrbitCSHARP.MEP_SelCamera == MouseOrbitCSHARP.TipoCamera.camInterna || MouseOrbitCSHARP.MEP_SelCamera == MouseOrbitCSHARP.TipoCamera.camBotoesPainel)
        {
            scriptMouseOrbit.CameraF1();
        }
    }

    public void TrocaCameras()
    {
        // Cycles interior → salon → exterior. Every other camera, including free camera, goes back
        // to interior.
        if (MouseOrbitCSHARP.MEP_SelCamera == MouseOrbitCSHARP.TipoCamera.camInterna)
        {
            scriptMouseOrbit.CameraF2();
        }
        else if (MouseOrbitCSHARP.MEP_SelCamera == MouseOrbitCSHARP.TipoCamera.camSalao)
        {
            scriptMouseOrbit.CameraF3();
        }
        else
        {
            scriptMouseOrbit.CameraF1();
        }
    }

    public void ToqueLimpadores()
    {
        scriptControlesBus.ClicouLimpadores();
    }

    public void ToqueSetaDireita()
    {
        scriptControlesBus.ClicouSetaDireita();
    }

    public void ToqueSetaEsquerda()
    {
        scriptControlesBus.ClicouSetaEsquerda();
    }

    public void TocaFreioDeMao()
    {
        scriptControlesBus.ClicouFreioDeMao();
    }

    public void TocaPortaDir1()
    {
        scriptPortas.AbreFechaPortaDir1();
    }

    public void TocaPortaDir2()
    {
        scriptPortas.AbreFechaPortaDir2();
    }

    public void TocaPortaDir3()
    {
        scriptPortas.AbreFechaPortaDir3();
    }

    public void TocaPortaDir4()
    {
        scriptPortas.AbreFechaPortaDir4();
    }

    public void TocaPortaEsq1()
    {
        scriptPortas.AbreFechaPortaEsq1();
    }

    public void TocaPortaEsq2()
    {
        scriptPortas.AbreFechaPortaEsq2();
    }

    public void TocaPortaEsq3()
    {
        scriptPortas.AbreFechaPortaEsq3();
    }

    public void TocaPortaEsq4()
    {
        scriptPortas.AbreFechaPortaEsq4();
    }

    public void TocaMarchaN()
    {
        scriptControlesBus.ClicouMarchaN();
    }

    public void TocaMarchaD()
    {
        scriptControlesBus.ClicouMarchaD();
    }

    public void TocaMarchaR()
    {
        scriptControlesBus.ClicouMarchaR();
    }

    public void TocaMarchaManual1()
    {
        if (scriptInputVPP != null)
            scriptInputVPP.TocaMarcha1();
    }

    public void TocaMarchaManual2()
    {
        if (scriptInputVPP != null)
            scriptInputVPP.TocaMarcha2();
    }

    public void TocaMarchaManual3()
    {
        if (scriptInputVPP != null)
            scriptInputVPP.TocaMarcha3();
    }

    public void TocaMarchaManual4()
    {
        if (scriptInputVPP != null)
            scriptInputVPP.TocaMarcha4();
    }

    public void TocaMarchaManual5()
    {
        if (scriptInputVPP != null)
            scriptInputVPP.TocaMarcha5();
    }

    public void TocaMarchaManual6()
    {
        if (scriptInputVPP != null)
            scriptInputVPP.TocaMarcha6();
    }

    public void TocaMarchaManualN()
    {
        if (scriptInputVPP != null)
            scriptInputVPP.TocaMarchaN();
    }

    public void TocaMarchaManualR()
    {
        if (scriptInputVPP != null)
            scriptInputVPP.TocaMarchaR();
    }

    public void TocaFarolBaixo()
    {
        scriptControlesBus.ClicouFarolBaixo();
    }

    public void TocaFarolAlto()
    {
        scriptControlesBus.ClicouFarolAlto();
    }

    public void TocaPiscaAlerta()
    {
        scriptControlesBus.ClicouPiscaAlerta();
    }

    public void TocaArCondicionado()
    {
        scriptControlesBus.ClicouArCondicionadoVentilador();
    }

    public void TocaJanelasPassageiros()
    {
        // One button opens both rear and front passenger windows.
        scriptControlesBus.ClicouAbrirJanelasAWBK();
        scriptControlesBus.ClicouAbrirJanelasAWFR();
    }

    public void TocaJanelasMotorista()
    {
        scriptControlesBus.ClicouAbrirJanelasAWD();
    }

    public void TocaTampoesTeto()
    {
        scriptControlesBus.ClicouAbrirTampoesAEM1();
    }

    public void TocaParasol()
    {
        scriptControlesBus.ClicouAbrirParasolASU();

    }
    public void TocaLuzesInternas()
    {
        // One button toggles all three interior light circuits.
        scriptControlesBus.ClicouLuzInterna1();
        scriptControlesBus.ClicouLuzInterna2();
        scriptControlesBus.ClicouLuzInterna3();

    }

    public void TocaLigaDesligaOnibus()
    {
        scriptControlesBus.ClicouLigaDesligaOnibus();
    }

    private void OnEnable()
    {
        // Re-fetched on every enable from whichever camera is main at that moment. AtivaPausa and
        // AtivaDesativaDropdownControles use both components.
        componenteColorCorrectionCurves = Camera.main.GetComponent<ColorCorrectionCurves>();
        componenteBlur = Camera.main.GetComponent<BlurOptimized>();
    }

    public void BotaoHome()
    {
        // Build index 0, loaded in Single mode, so every current scene is replaced.
        SceneManager.LoadScene(0, LoadSceneMode.Single);
    }

    public void BotaoSair()
    {
        GerenciaTiles.contadorCenasCarregando++;
        Application.Quit();
    }

    private void AplicaControleVolanteTilt()
    {
        // Steering comes from the sideways component of the normalized device acceleration, which
        // lies in [-1, 1].
        float targetSteerAngle = Input.acceleration.normalized.x;
        float maxTiltDeviceAngle = sldMaxTiltDeviceAngle.value;
        float deadZone = sldDeadZone.value;
        float deviation = 3;
        float lerpSpeed = sldLerpSpeed.value;
        float wheelAngle = 0;
        float maxTargetAngle = sldMaxTargetAngle.value;



        // Example with the defaults (max 0.9, dead zone 0.05, lerp 3) and a tilt of 0.5: after the
        // clamp it stays 0.5.
        targetSteerAngle = Mathf.Clamp(targetSteerAngle, -maxTiltDeviceAngle, maxTiltDeviceAngle);
        // Continuing: (0.5 - 0.05) / (0.9 - 0.05) ≈ 0.529. Tilts inside the dead zone give 0.
        float val = Mathf.Clamp(Mathf.Abs(targetSteerAngle) - deadZone, 0, maxTiltDeviceAngle) / (maxTiltDeviceAngle - deadZone);
        // The cube softens small tilts: 0.529³ ≈ 0.148, and × 0.9 ≈ 0.134.
        float targetWheelAngle = Mathf.Pow(val, deviation) * maxTiltDeviceAngle;
        // Since |targetSteerAngle| is at most the maximum after the clamp, this ratio always
        // clamps to ±1 and only restores the sign. A tilt of 0 gives +1 times 0.
        targetWheelAngle = Mathf.Clamp(maxTiltDeviceAngle / targetSteerAngle, -1, 1) * targetWheelAngle;

        // wheelAngle starts at 0 on every call, so this takes a fraction lerpSpeed × deltaTime of
        // the target. At 60 fps that is 3 × 0.0167 ≈ 0.05, so 0.134 × 0.05 ≈ 0.0067.
        wheelAngle = Mathf.Lerp(wheelAngle, targetWheelAngle, lerpSpeed * Time.deltaTime);

        // This scales back to the device range, then by maxTargetAngle. The result is cut to [-1,
        // 1] below because the vehicle input expects a normalized steer. Example: 0.006 / 0.9 × 90
        // ≈ 0.6.
        inputVolante = (wheelAngle / maxTiltDeviceAngle) * maxTargetAngle;

        if (inputVolante > 1f)
        {
            inputVolante = 1f;
        }
        else if (inputVolante < -1f)
        {
            inputVolante = -1f;
        }
    }

    private void AplicaControleVolanteVolante()
    {
        // The on-screen wheel's angle is used directly and capped at ±1.
        inputVolante = SteeringWheel.angle;

        if (inputVolante > 1f)
        {
            inputVolante = 1f;
        }
        else if (inputVolante < -1f)
        {
            inputVolante = -1f;
        }
    }

    private void AplicaControleVolanteSetas()
    {
        // With sensitivity turned off the arrows set the steering directly. Otherwise SmoothDamp
        // moves toward the target with a fresh zero velocity each frame and a smoothing time of
        // slider × deltaTime. Example: 10 × 0.0167 ≈ 0.17 s.
        if (toggleDesativarSensibilidadeSetas.isOn)
        {
            inputVolante = inputVolanteTemp;
        }
        else
        {
            float zero = 0f;
            inputVolante = Mathf.SmoothDamp(inputVolante, inputVolanteTemp, ref zero, sensibilidadeSetas.value * Time.deltaTime);
        }
    }

    private void AplicaAceleradorFreioMobile()
    {
        // In slider mode the throttle is the slider position, and Update drains it once it is
        // released.
        if (usarAceleradorProgressivo)
        {
            inputAcelerador = sliderAcelerador.value;
        }
        else
        {
            inputAcelerador = Accelerator.acceleration;
        }

        if (usarFreioProgressivo)
        {
            inputFreio = sliderFreio.value;
        }
        else
        {
            // Brake counts as fully pressed only when Brake.brake is exactly -1. Any other value
            // gives 0.
            if (Brake.brake == -1f)
            {
                inputFreio = 1f;
            }
            else
            {
                inputFreio = 0f;
            }
        }
    }

    public void ClicouSeta(int direcao)
    {
        // In free camera the direction moves the camera instead of rotating it.
        if (MouseOrbitCSHARP.MEP_SelCamera == MouseOrbitCSHARP.TipoCamera.camExternaLivre)
        {
            scriptMouseOrbit.MoveCameraLivre(direcao);
            return;
        }

        // Codes follow the numeric keypad: 4 left, 6 right, 8 up, 2 down. Other values do nothing.
        switch (direcao)
        {
            case 4:
                scriptMouseOrbit.RotacionaPraEsquerda();
                break;

            case 6:
                scriptMouseOrbit.RotacionaPraDireita();
                break;

            case 8:
                scriptMouseOrbit.RotacionaPraCima();
                break;

            case 2:
                scriptMouseOrbit.RotacionaPraBaixo();
                break;

        }
    }

    public void ClicouFreeCameraLivre()
    {
        // ClicouFreioDeMao toggles, so it is called only when the handbrake is off. Entering free
        // camera always leaves the handbrake on.
        if (!scriptControlesBus.freioDeMaoAtivado)
        {
            scriptControlesBus.ClicouFreioDeMao();
        }

        // Exterior parts and the driver are shown because free camera looks at the bus from
        // outside.
        MostraPartesExternas(true);
        MostraMotorista(true);
        scriptMouseOrbit.CameraF4();
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame: sync the free camera menu, drain the released pedal sliders, then, only
        // while game input is allowed, handle one shortcut, read the clutch, compute the inputs
        // for the mode, apply the speed limiter and refresh the gear buttons. Alt+S is checked
        // last, outside the input gate.
        if (!MEPCONTROL.esconderControlesMobile)
        {
            // The free camera menu follows the active camera, except that hidden interface mode 2
            // keeps it closed.
            mostrarBotoesCamLivre = (MouseOrbitCSHARP.MEP_SelCamera == MouseOrbitCSHARP.TipoCamera.camExternaLivre);
            if (mostrarInterface == 2)
            {
                mostrarBotoesCamLivre = false;
            }

            if (mostrarBotoesCamLivre)
            {
                if (!menuCamLivre.activeInHierarchy)
                {
                    try
                    {
                        menuCamLivre.SetActive(true);
                    }
                    catch { }
                }
            }
            else
            {
                if (menuCamLivre.activeInHierarchy)
                {
                    try
                    {
                        menuCamLivre.SetActive(false);
                    }
                    catch { }
                }
            }
        }



        // Fazendo reset do pedal dos controles que tem
        if (tipoControleEscolhido == CyveviaMobileControls.tdsControles.tilt1 || tipoControleEscolhido == CyveviaMobileControls.tdsControles.tilt2 ||
            tipoControleEscolhido == CyveviaMobileControls.tdsControles.volanteNaTela || tipoControleEscolhido == CyveviaMobileControls.tdsControles.setasNaTela)
        {
            // acelerador
            if (usarAceleradorProgressivo)
            {
                // A released slider drains at 5 per second, so full throttle returns to zero in
                // 0.2 s. Holding it stops the drain.
                if (podeResetarAceleradorDinamico)
                {
                    sliderAcelerador.value = Mathf.Clamp01(sliderAcelerador.value - (Time.deltaTime * 5f));
                }
                else
                {
                    contadorResetaAceleradorDinamico = 0f;
                }
            }

            if (usarFreioProgressivo)
            {
                if (podeResetarFreioDinamico)
                {
                    sliderFreio.value = Mathf.Clamp01(sliderFreio.value - (Time.deltaTime * 5f));
                }
                else
                {
                    contadorResetaAceleradorDinamico = 0f;
                }
            }
        }

        // When game input is not allowed, none of the inputs below are updated and they keep their
        // last values.
        if (MEPCONTROL.allowGameInput)
        {
            try
            {
                // Horn state from the horn button is passed to the bus every frame.
                scriptControlesBus.TocaBuzina(Buzina.buzinaTocando);
            }
            catch { }

            // The else-if chain handles at most one shortcut per frame, in this order.
            if (Input.GetButtonUp(CyveviaInputConstants.strPause))
            {
                ClicouPausaDespausa();
            }
            else if (Input.GetButtonUp(CyveviaInputConstants.strCamera1))
            {
                TrocaCameras();
            }
            else if (Input.GetButtonUp(CyveviaInputConstants.strCamera2))
            {
                GiraCameraEsquerda();
            }
            else if (Input.GetButtonUp(CyveviaInputConstants.strCamera3))
            {
                GiraCameraDireita();
            }
            else if (Input.GetButtonUp(CyveviaInputConstants.strExtraControls))
            {
                CliqueBotaoExtras();
            }
            else if (MEPCONTROL.apertandoTeclaModificadoraGeral() && Input.GetKeyUp(KeyCode.Space))
            {
                AtivaDesativaUI();
            }

            else if (Input.GetButtonUp(CyveviaInputConstants.strCustomDisplayUp))
            {
                TrocaLetreiroAcima();
            }
            else if (Input.GetButtonUp(CyveviaInputConstants.strCustomDisplayDown))
            {
                TrocaLetreiroAbaixo();
            }
            else if (Input.GetButtonUp(CyveviaInputConstants.strAltKeyAndMouseControl))
            {
                // Swaps between keyboard (id 4) and mouse (id 5) only when one of those two is
                // active. Other modes ignore the key.
                if (tipoControleEscolhido == CyveviaMobileControls.tdsControles.teclado)
                {
                    EscolhaControlesAlterou(5);
                }
                else if (tipoControleEscolhido == CyveviaMobileControls.tdsControles.mouse)
                {
                    EscolhaControlesAlterou(4);
                }
            }
            else if (Input.GetButtonUp(CyveviaInputConstants.strControlSelection))
            {
                AtivaDesativaDropdownControles();
            }
            else if (Input.GetKeyUp(KeyCode.Y))
            {
                if (MEPCONTROL.apertandoTeclaModificadoraGeral())
                {
                    MEPCONTROL.mostrarSystemInfo = !MEPCONTROL.mostrarSystemInfo;
                }
                else
                {
                    ClicouBotaoMostrarEsconderFPS();
                }
            }
            else if (Input.GetButtonUp(CyveviaInputConstants.strWeatherAndClimate))
            {
                MostraOcultaControlesEnviro();
            }
            else if (!MEPCONTROL.apertandoTeclaModificadoraGeral() && Input.GetButtonUp(CyveviaInputConstants.strResetCam))
            {
                ResetCameraInternaAgora();
            }


            // The clutch button sets the clutch first. The generic wheel mode below then
            // overwrites it with its clutch axis.
            if (Input.GetButton(CyveviaInputConstants.strClutch))
            {
                inputEmbreagem = 1f;
            }
            else
            {
                inputEmbreagem = 0f;
            }

            switch (tipoControleEscolhido)
            {
                case tdsControles.tilt1:
                    AplicaControleVolanteTilt();
                    AplicaAceleradorFreioMobile();
                    break;

                case tdsControles.volanteNaTela:
                    AplicaControleVolanteVolante();
                    AplicaAceleradorFreioMobile();
                    break;

                case tdsControles.teclado:
                    // The keyboard settings are published every frame so other input code sees the
                    // slider values.
                    CyveviaInputConstants.usarSensibilidadeTeclado = !toggleDesativarSensibilidadeTeclado.isOn;
                    CyveviaInputConstants.tecladoMovementRate = sensibilidadeTeclado.value;
                    CyveviaInputConstants.tecladoAutoCenterRate = sensibilidadeTecladoCenter.value;

                    // When both turn keys are held, left wins.
                    if (Input.GetButton(CyveviaInputConstants.strKeyLeftTurn))
                    {
                        inputVolante = -1f;
                    }
                    else if (Input.GetButton(CyveviaInputConstants.strKeyRightTurn))
                    {
                        inputVolante = 1f;
                    }
                    else
                    {
                        inputVolante = 0f;
                    }

                    // With rate 0.25, holding right from centre moves 0.25 per second, taking 4 s
                    // to full lock. Mathf.Sign(0) is 1, so pressing left from exactly 0 uses the
                    // combined rate (0.5 per second with both at 0.25), as does any reversal.
                    if (CyveviaInputConstants.usarSensibilidadeTeclado)
                    {
                        if (Mathf.Abs(inputVolante) < 0.01f)
                        {
                            m_steerValue = Mathf.MoveTowards(m_steerValue, 0f, CyveviaInputConstants.tecladoAutoCenterRate * Time.deltaTime);
                        }
                        else if (Mathf.Sign(m_steerValue) == Mathf.Sign(inputVolante))
                        {
                            m_steerValue = Mathf.MoveTowards(m_steerValue, Mathf.Sign(inputVolante), CyveviaInputConstants.tecladoMovementRate * Time.deltaTime);
                        }
                        else
                        {
                            m_steerValue = Mathf.MoveTowards(m_steerValue, Mathf.Sign(inputVolante), (CyveviaInputConstants.tecladoAutoCenterRate + CyveviaInputConstants.tecladoMovementRate) * Time.deltaTime);
                        }

                        inputVolante = m_steerValue;
                    }

                    if (Input.GetButton(CyveviaInputConstants.strKeyThrottle))
                    {
                        inputAcelerador = 1f;
                    }
                    else
                    {
                        inputAcelerador = 0f;
                    }

                    if (Input.GetButton(CyveviaInputConstants.strKeyBrake))
                    {
                        inputFreio = 1f;
                    }
                    else
                    {
                        inputFreio = 0f;
                    }
                    break;

                case tdsControles.tecladoNumerico:

                    // Keypad 8 gives 0.8 throttle, and adding keypad plus raises it to full.
                    if (Input.GetKey(KeyCode.Keypad8))
                    {
                        if (Input.GetKey(KeyCode.KeypadPlus))
                        {
                            inputAcelerador = 1f;
                        }
                        else
                        {
                            inputAcelerador = 0.8f;
                        }
                    }
                    else
                    {
                        inputAcelerador = 0f;
                    }

                    if (Input.GetKey(KeyCode.Keypad2))
                    {
                        inputFreio = 1f;
                    }
                    else
                    {
                        inputFreio = 0f;
                    }

                    // Each frame steps by the fixed time step rather than the frame time, so speed
                    // depends on frame rate. A step of 0.02 at 60 fps moves 1.2 per second. Keypad
                    // 5 steps back toward centre.
                    if (Input.GetKey(KeyCode.Keypad4))
                    {
                        inputVolante -= (1f * Time.fixedDeltaTime);
                        inputVolante = Mathf.Clamp(inputVolante, -1f, 1f);
                    }
                    else if (Input.GetKey(KeyCode.Keypad6))
                    {
                        inputVolante += (1f * Time.fixedDeltaTime);
                        inputVolante = Mathf.Clamp(inputVolante, -1f, 1f);
                    }
                    else if (Input.GetKey(KeyCode.Keypad5))
                    {
                        if (inputVolante > 0f)
                        {
                            inputVolante -= (1f * Time.fixedDeltaTime);
                        }
                        else if (inputVolante < 0f)
                        {
                            inputVolante += (1f * Time.fixedDeltaTime);

                        }

                        if (inputVolante != 0f)
                        {
                            inputVolante = Mathf.Clamp(inputVolante, -1f, 1f);
                        }
                    }

                    inputVolante = Mathf.Clamp(inputVolante, -1f, 1f);
                    break;

                case tdsControles.mouse:
                    if (Input.GetKeyUp(KeyCode.LeftArrow))
                    {
                        GiraCameraEsquerda();
                    }
                    else if (Input.GetKeyUp(KeyCode.RightArrow))
                    {
                        GiraCameraDireita();
                    }

                    // Example: with the cursor at 75% of screen height, porcentagemY is 0.5 and
                    // the middle band gives 0.4 throttle. Below centre, the negative value becomes
                    // brake instead.
                    PegaMouseCyvevia();

                    inputVolante = Mathf.Clamp(sentidoGira, -1f, 1f);
                    inputAcelerador = Mathf.Clamp01(sentidoAvanca);
                    inputFreio = Mathf.Clamp01(-sentidoAvanca);
                    break;

                case tdsControles.mouseETeclado:
                    // The mouse steers while the throttle and brake buttons drive the pedals.
                    PegaMouseCyvevia();

                    inputVolante = Mathf.Clamp(sentidoGira, -1f, 1f);

                    if (Input.GetButton(CyveviaInputConstants.strKeyThrottle))
                    {
                        inputAcelerador = 1f;
                    }
                    else
                    {
                        inputAcelerador = 0f;
                    }

                    if (Input.GetButton(CyveviaInputConstants.strKeyBrake))
                    {
                        inputFreio = 1f;
                    }
                    else
                    {
                        inputFreio = 0f;
                    }
                    break;

                case tdsControles.setasNaTela:
                    AplicaControleVolanteSetas();
                    AplicaAceleradorFreioMobile();
                    break;

                case tdsControles.volanteGenerico:
                    // Axes are clamped to the ranges the vehicle expects before the optional brake
                    // multiplier is applied.
                    inputVolante = Mathf.Clamp(Input.GetAxis(CyveviaInputConstants.strJoySteeringWheel), -1f, 1f);
                    inputAcelerador = Mathf.Clamp01(Input.GetAxis(CyveviaInputConstants.strJoyThrottle));
                    inputFreio = Mathf.Clamp01(Input.GetAxis(CyveviaInputConstants.strJoyBrake));
                    // Reforça o freio se o usuário quer e for Joystick de volante
                    if (MEPCONTROL.multiplicadorFreioVolanteAtivado)
                    {
                        inputFreio *= MEPCONTROL.multiplicadorFreioVolante;
                    }
                    inputEmbreagem = Mathf.Clamp01(Input.GetAxis(CyveviaInputConstants.strJoyClutch));
                    break;

            }







            // Runs after every mode has set its throttle, so above the bus's speed limit throttle
            // is forced to 0 whatever the input.
            try
            {
                if (scriptControlesBus.temLimitadorDeVelocidade)
                {
                    if (scriptControlesBus.speedkmh > scriptControlesBus.speedLimit)
                    {
                        inputAcelerador = 0f;
                    }
                }
            }
            catch { }

            // Keeps the manual gear highlights in step with the bus every frame.
            AtualizaBotoesCambioManual();
        }

        // Alt+S opens the savegame panel even when game input is blocked.
        if (MEPCONTROL.apertandoAlt)
        {
            if (Input.GetKeyUp(KeyCode.S))
            {
                ClicouSaveGame();
            }
        }

    }

    public void DesativaBotoesLigaDesligaMotor()
    {
        try
        {
            botaoLigaMotor.SetActive(false);
            botaoDesligaMotor.SetActive(false);
        }
        catch { }
    }


    void AtualizaBotoesCambioManual()
    {
        try
        {
            // For gears -1 (R), 0 (N) and 1 to 6, the current gear's plain button is hidden and
            // its highlighted version shown, while every other gear shows its plain button. A gear
            // value outside -1 to 6 leaves the buttons as they were.
            if (ehCambioManual)
            {
                switch (scriptControlesBus.busMarchaManual)
                {
                    case -1:
                        btManualR.SetActive(false);
                        btManualN.SetActive(true);
                        btManual1.SetActive(true);
                        btManual2.SetActive(true);
                        btManual3.SetActive(true);
                        btManual4.SetActive(true);
                        btManual5.SetActive(true);
                        btManual6.SetActive(true);

                        btManualRAtivo.SetActive(true);
                        btManualNAtivo.SetActive(false);
                        btManual1Ativo.SetActive(false);
                        btManual2Ativo.SetActive(false);
                        btManual3Ativo.SetActive(false);
                        btManual4Ativo.SetActive(false);
                        btManual5Ativo.SetActive(false);
                        btManual6Ativo.SetActive(false);
                        break;
                    case 0:
                        btManualR.SetActive(true);
                        btManualN.SetActive(false);
                        btManual1.SetActive(true);
                        btManual2.SetActive(true);
                        btManual3.SetActive(true);
                        btManual4.SetActive(true);
                        btManual5.SetActive(true);
                        btManual6.SetActive(true);

                        btManualRAtivo.SetActive(false);
                        btManualNAtivo.SetActive(true);
                        btManual1Ativo.SetActive(false);
                        btManual2Ativo.SetActive(false);
                        btManual3Ativo.SetActive(false);
                        btManual4Ativo.SetActive(false);
                        btManual5Ativo.SetActive(false);
                        btManual6Ativo.SetActive(false);
                        break;
                    case 1:
                        btManualR.SetActive(true);
                        btManualN.SetActive(true);
                        btManual1.SetActive(false);
                        btManual2.SetActive(true);
                        btManual3.SetActive(true);
                        btManual4.SetActive(true);
                        btManual5.SetActive(true);
                        btManual6.SetActive(true);

                        btManualRAtivo.SetActive(false);
                        btManualNAtivo.SetActive(false);
                        btManual1Ativo.SetActive(true);
                        btManual2Ativo.SetActive(false);
                        btManual3Ativo.SetActive(false);
                        btManual4Ativo.SetActive(false);
                        btManual5Ativo.SetActive(false);
                        btManual6Ativo.SetActive(false);
                        break;
                    case 2:
                        btManualR.SetActive(true);
                        btManualN.SetActive(true);
                        btManual1.SetActive(true);
                        btManual2.SetActive(false);
                        btManual3.SetActive(true);
                        btManual4.SetActive(true);
                        btManual5.SetActive(true);
                        btManual6.SetActive(true);

                        btManualRAtivo.SetActive(false);
                        btManualNAtivo.SetActive(false);
                        btManual1Ativo.SetActive(false);
                        btManual2Ativo.SetActive(true);
                        btManual3Ativo.SetActive(false);
                        btManual4Ativo.SetActive(false);
                        btManual5Ativo.SetActive(false);
                        btManual6Ativo.SetActive(false);
                        break;
                    case 3:
                        btManualR.SetActive(true);
                        btManualN.SetActive(true);
                        btManual1.SetActive(true);
                        btManual2.SetActive(true);
                        btManual3.SetActive(false);
                        btManual4.SetActive(true);
                        btManual5.SetActive(true);
                        btManual6.SetActive(true);

                        btManualRAtivo.SetActive(false);
                        btManualNAtivo.SetActive(false);
                        btManual1Ativo.SetActive(false);
                        btManual2Ativo.SetActive(false);
                        btManual3Ativo.SetActive(true);
                        btManual4Ativo.SetActive(false);
                        btManual5Ativo.SetActive(false);
                        btManual6Ativo.SetActive(false);
                        break;
                    case 4:
                        btManualR.SetActive(true);
                        btManualN.SetActive(true);
                        btManual1.SetActive(true);
                        btManual2.SetActive(true);
                        btManual3.SetActive(true);
                        btManual4.SetActive(false);
                        btManual5.SetActive(true);
                        btManual6.SetActive(true);

                        btManualRAtivo.SetActive(false);
                        btManualNAtivo.SetActive(false);
                        btManual1Ativo.SetActive(false);
                        btManual2Ativo.SetActive(false);
                        btManual3Ativo.SetActive(false);
                        btManual4Ativo.SetActive(true);
                        btManual5Ativo.SetActive(false);
                        btManual6Ativo.SetActive(false);
                        break;
                    case 5:
                        btManualR.SetActive(true);
                        btManualN.SetActive(true);
                        btManual1.SetActive(true);
                        btManual2.SetActive(true);
                        btManual3.SetActive(true);
                        btManual4.SetActive(true);
                        btManual5.SetActive(false);
                        btManual6.SetActive(true);

                        btManualRAtivo.SetActive(false);
                        btManualNAtivo.SetActive(false);
                        btManual1Ativo.SetActive(false);
                        btManual2Ativo.SetActive(false);
                        btManual3Ativo.SetActive(false);
                        btManual4Ativo.SetActive(false);
                        btManual5Ativo.SetActive(true);
                        btManual6Ativo.SetActive(false);
                        break;
                    case 6:
                        btManualR.SetActive(true);
                        btManualN.SetActive(true);
                        btManual1.SetActive(true);
                        btManual2.SetActive(true);
                        btManual3.SetActive(true);
                        btManual4.SetActive(true);
                        btManual5.SetActive(true);
                        btManual6.SetActive(false);

                        btManualRAtivo.SetActive(false);
                        btManualNAtivo.SetActive(false);
                        btManual1Ativo.SetActive(false);
                        btManual2Ativo.SetActive(false);
                        btManual3Ativo.SetActive(false);
                        btManual4Ativo.SetActive(false);
                        btManual5Ativo.SetActive(false);
                        btManual6Ativo.SetActive(true);
                        break;
                }
            }
        }
        catch { }
    }

    void AtivaPausa(bool pausar)
    {
        // Colour correction serves as the pause backdrop. A timeScale of 0 stops scaled time and
        // physics until unpaused.
        componenteColorCorrectionCurves.enabled = pausar;
        if (pausar)
        {
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
        }
        ativarAoPausar.SetActive(pausar);
        desativarAoPausar.SetActive(!pausar);
    }

    void ClicouPausaDespausa()
    {
        // The settings panel takes priority: while it is open the pause button only closes it.
        if (ehPraMostrarAjusteControles)
        {
            AtivaDesativaDropdownControles();
            return;
        }

        // An open console is closed instead of toggling the pause.
        if (CyveviaCanvasPC.consoleAtivo)
        {
            CyveviaCanvasPC.consoleAtivo = false;
        }
        else
        {
            taPausado = !taPausado;
            AtivaPausa(taPausado);

            // A collection runs on each pause and unpause.
            System.GC.Collect();
        }
    }

    public void SliderAceleraTocou()
    {
        // Slider touch down and release flip the drain flags Update checks for the progressive
        // pedals.
        podeResetarAceleradorDinamico = false;
    }

    public void SliderAceleraSoltou()
    {
        podeResetarAceleradorDinamico = true;
    }

    public void SliderFreiaTocou()
    {
        podeResetarFreioDinamico = false;
    }

    public void SliderFreiaSoltou()
    {
        podeResetarFreioDinamico = true;
    }


    // Ajuste do banco do motorista no editor

    public void BtAjusteBancoGiroHorizontal(int sentido)
    {
        // Each seat adjustment forwards its direction value to the bus. BtAjusteBancoSalvaPosicao
        // saves the seat, BtAjusteBancoRecarregaUltimoSave reloads it and BtAjusteBancoReset
        // resets it.
        scriptControlesBus.SetBancoGiroHoriozntal(sentido);
    }
    public void BtAjusteBancoGiroVertical(int sentido)
    {
        scriptControlesBus.SetBancoGiroVertical(sentido);
    }
    public void BtAjusteBancoVaiProsLados(int sentido)
    {
        scriptControlesBus.SetBancoLados(sentido);
    }
    public void BtAjusteBancoFOV(int sentido)
    {
        scriptControlesBus.SetBancoAjusteFOV(sentido);
    }
    public void BtAjusteBancoFrenteTras(int sentido)
    {
        scriptControlesBus.SetBancoFrenteTras(sentido);
    }
    public void BtAjusteBancoCimaBaixo(int sentido)
    {
        scriptControlesBus.SetBancoCimaBaixo(sentido);
    }

    public void BtAjusteBancoSalvaPosicao()
    {
        scriptControlesBus.SalvaBancoPosicoes();
    }

    public void BtAjusteBancoTestaPosicao()
    {
        // Testing and closing both just hide the seat panel. The seat keeps its current
        // adjustments either way.
        grupoBotoesPosicaoBancoMotorista.SetActive(false);
    }

    public void BtAjusteBancoFechaTela()
    {
        grupoBotoesPosicaoBancoMotorista.SetActive(false);
    }

    public void BtAjusteBancoRecarregaUltimoSave()
    {
        scriptControlesBus.LoadBancoPosicoes();
    }

    public void BtAjusteBancoReset()
    {
        scriptControlesBus.ResetBancoPosicoes();
    }
}
