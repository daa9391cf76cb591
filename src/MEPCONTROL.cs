/*
 * Reads saved preferences once in Awake into static flags that other code reads, and applies the
 * camera's far plane, rendering path, screen resolution and optional map prefabs. Start then sets
 * sun, ambient light and skybox from the night, rain and sky-index flags, and schedules the
 * repeating jobs: memory cleanup, street clock text and dynamic view distance. Update refreshes
 * modifier-key, console and traffic-audio flags each frame. Awake must run before Start because
 * DiaOuNoite depends on tipoAmbiente, EhNoite, TahChovendo and the sky indices loaded there. The
 * static fields persist across scene loads, and OnDestroy restores the saved initial resolution.
 */
using System;
using System.IO;
using Leguar.DotMatrix;
using UnityEngine;
using UnityEngine.Rendering;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// One instance is expected per scene, exposed through the static instance field; it must sit on
/// the same GameObject as the Camera, since Awake takes cameraAtual from
/// GetComponent&lt;Camera&gt;().
/// </summary>
public class MEPCONTROL : MonoBehaviour
{
  public static bool usarOnibusDev;
  public static bool gerarModCodificado;
  public static bool esconderControlesMobile;
  /// <summary>
  /// Set in Awake and cleared in OnDestroy, so it is null between scenes.
  /// </summary>
  public static MEPCONTROL instance;
  /// <summary>
  /// While this or GerenciaTiles.contadorCenasCarregando is nonzero, both cleanup jobs skip their
  /// work.
  /// </summary>
  public static int contadorCenasCarregandoNaoTiled;
  public CyveviaMobileControls scriptMepMobileCtrls;
  public static Light tempLight;
  /// <summary>
  /// Copy of the starting temperature chosen in Start.
  /// </summary>
  private float temperaturaExternaStart;
  public static bool apertandoShift;
  public static bool apertandoCtrl;
  public static bool apertandoAlt;
  public static bool usarCobrador;
  public static bool usarPlacas;
  public static bool usarArvores3D;
  /// <summary>
  /// Read from the saved int "usarEfeitos" by a plain cast, so the stored number must match the
  /// enum order.
  /// </summary>
  public static MEPCONTROL.tiposEfeitos usarEfeitos;
  public static bool usarAO;
  public static bool usarReflexos;
  public static bool usarReflexosSSR;
  public bool usarAntialiasing;
  public static bool usarFog;
  public static bool usarXFrameAccelerator;
  public static bool janelaMotoristaJogadorAberta;
  public static bool audioTrafegoAlto;
  public static bool espelhosMaisQualidade;
  public static int indexCeu;
  public static int indexCeuNoite;
  public static int indexCeuChuva;
  /// <summary>
  /// Static and filled only while still 0, so it keeps the resolution seen at the first Awake even
  /// after later scenes scale the screen down.
  /// </summary>
  public static int resolucaoInicialW;
  public static int resolucaoInicialH;
  public static bool ehCameraInterna;
  public static bool interacaoComCliquesDoMouse;
  public GameObject objetoDaChuva;
  public Camera cameraAtual;
  public static Transform transformCamera;
  public static bool mostrarInfo;
  public static bool mostrarSystemInfo;
  public static bool EhNoite;
  public static bool usarChuvaPesada;
  public static bool userQuerChuva;
  public static bool TahChovendo;
  public static bool TahNevando;
  public static bool jogarTempoLocal;
  public Light lampadaSol;
  public Light lampadaLua;
  public static bool multiplicadorFreioVolanteAtivado;
  public static MEPCONTROL.TipoDataHoraClima tipoAmbiente;
  /// <summary>
  /// Original sun colour, captured in Start before DiaOuNoite runs, so the day branch can restore
  /// it after a night scene has painted the sun with the moon's colour.
  /// </summary>
  private Color corLampadaSol;
  public static int tipoAntiAliasing;
  public static bool usarSombras;
  public static bool usarSombrasDeNoite;
  private float distDaSombraQdIniciou;
  public Transform entryPoint;
  public static bool usarBusLite;
  public static bool usarBusManual;
  public static bool usarVPPAutomatico;
  public static bool usarEmbreagem;
  public static string pastaScreenshots;
  public bool usarCorAmbienteBaseadaNoCeu;
  public const string strNightlights = "Nightlights";
  public const string strNightlightsRealLights = "RealNightlights";
  private bool alternarHoraETemperatura;
  private int indiceSky = -1;
  /// <summary>
  /// Bounds and threshold for DistanciaVisivelDinamica; Awake resets them and widens them around
  /// the saved view distance.
  /// </summary>
  public float distanciaDinamicaMinDist = 150f;
  public float distanciaDinamicaMaxDist = 500f;
  public int distanciaDinamicaMinFPS = 20;
  private bool animarRelogiosDeRua = true;
  public static bool ehVersaoLite = true;
  public static bool allowGameInput = true;
  public static string sSufixoArquivoC1 = ".protonbus.c1";
  public static bool permitirDeferred = true;
  public static float temperaturaExterna = 25f;
  public static bool usarParticulasJogador = true;
  public static bool usarParticulasCenario = true;
  public static float distLuzRealPraAtivar = 300f;
  public static float distLuzRealPraAtivarSobras = 150f;
  public static float distLuzFakePraAtivar = 700f;
  public static string vCPUType = "Nyucvpu";
  public static bool suavizarAceleracao = true;
  public static float porcentagemPassageiros = 10f;
  public static bool otimizarEspelhos = true;
  public static float defaultFOVinterior = 60f;
  public static float defaultFOVexterior = 52f;
  public static float tempFOVinterior = 60f;
  public static float tempFOVexterior = 52f;
  /// <summary>
  /// Inclusive upper bounds for the sky indices; ClicouTrocaCeu wraps to 0 past them, so day cycles
  /// through 18 indices (0 to 17), night 3 and rain 5.
  /// </summary>
  public static int maxIndexCeu = 17;
  public static int maxIndexCeuNoite = 2;
  public static int maxIndexCeuChuva = 4;
  public static bool iniciarComBusLigadoEngatado = true;
  public static bool usarESC = true;
  public static bool usarASR = true;
  public static bool usarTCS = true;
  public static bool usarABS = true;
  public static bool usarSteeringHelp = true;
  public static float distanciaVisivel = 150f;
  public static bool otimizarLuzesDistantes = true;
  public static bool usarDistanciaDinamica = true;
  public static bool userQuerGPS = true;
  public static bool molharAsfalto = true;
  public static int TipoChuva = 1;
  public static string ativarAguaDesktop = "Ods";
  public static float multiplicadorFreioVolante = 1f;
  public static string strLigaDesligaLuz = "LigaDesligaLuz";
  public static bool usarLuzLeveNoBusao = true;

  /// <summary>
  /// Relies on Nenhum being the first enum member (value 0); any other effect type counts as in
  /// use.
  /// </summary>
  public static bool TahUsandoEfeitos() => MEPCONTROL.usarEfeitos > MEPCONTROL.tiposEfeitos.Nenhum;

  /// <summary>
  /// Searches the whole scene on every call, so a map counts as continuous exactly when a
  /// GerenciaTiles component exists.
  /// </summary>
  public static bool EhMapaContinuo() => UnityEngine.Object.FindObjectOfType(typeof (GerenciaTiles)) != null;

  public static bool UsarEnviro() => MEPCONTROL.tipoAmbiente == MEPCONTROL.TipoDataHoraClima.EnviroComLuzReal || MEPCONTROL.tipoAmbiente == MEPCONTROL.TipoDataHoraClima.EnviroSemLuzReal;

  public static bool TemLuzReal() => MEPCONTROL.tipoAmbiente == MEPCONTROL.TipoDataHoraClima.EnviroComLuzReal;

  public static bool TemCeuEstatico() => MEPCONTROL.tipoAmbiente == MEPCONTROL.TipoDataHoraClima.SimplesStaticSkybox;

  public static bool apertandoTeclaModificadoraGeral() => MEPCONTROL.apertandoAlt || MEPCONTROL.apertandoShift || MEPCONTROL.apertandoCtrl;

  /// <summary>
  /// With any Enviro mode the sun light is destroyed and ambient is left on Custom; only the
  /// static-skybox mode sets sun, ambient colours and skybox here. Night takes precedence over
  /// rain.
  /// </summary>
  public void DiaOuNoite()
  {
    if (MEPCONTROL.tipoAmbiente != MEPCONTROL.TipoDataHoraClima.SimplesStaticSkybox)
    {
      RenderSettings.ambientMode = AmbientMode.Custom;
      try
      {
        // The empty catch absorbs the case where lampadaSol is not assigned.
        UnityEngine.Object.Destroy(this.lampadaSol.gameObject);
      }
      catch
      {
      }
    }
    else
    {
      try
      {
        if (MEPCONTROL.EhNoite)
        {
          // Night reuses the sun light with the moon's colour at half intensity and no shadows,
          // instead of enabling lampadaLua.
          this.lampadaSol.color = this.lampadaLua.color;
          this.lampadaSol.shadows = LightShadows.None;
          this.lampadaSol.intensity = 0.5f;
          RenderSettings.ambientMode = AmbientMode.Trilight;
          RenderSettings.ambientSkyColor = new Color(0.2446105f, 0.2363213f, 0.3455882f);
          RenderSettings.ambientGroundColor = new Color(0.3737682f, 0.3394248f, 0.6323529f);
          RenderSettings.ambientEquatorColor = new Color(0.3088235f, 0.3088235f, 0.3088235f);
          MEPCONTROL.TrocaCeuAgoraNoite(MEPCONTROL.indexCeuNoite);
        }
        else
        {
          this.lampadaSol.color = this.corLampadaSol;
          // Shadows are switched back on only through AplicaSombras, so the night branch's
          // LightShadows.None is undone on the next day call according to usarSombras.
          this.AplicaSombras();
          if (MEPCONTROL.TahChovendo)
            MEPCONTROL.TrocaCeuAgoraChuva(MEPCONTROL.indexCeuChuva);
          else
            MEPCONTROL.TrocaCeuAgoraDia(MEPCONTROL.indexCeu);
          // Skybox ambient is chosen when the "graficosMaisSimples" preference is 0; otherwise
          // fixed trilight colours are used, with a dimmer sun when raining.
          if (this.usarCorAmbienteBaseadaNoCeu)
          {
            RenderSettings.ambientMode = AmbientMode.Skybox;
          }
          else
          {
            if (MEPCONTROL.TahChovendo)
            {
              this.lampadaSol.intensity = 0.5f;
              RenderSettings.ambientMode = AmbientMode.Trilight;
              RenderSettings.ambientSkyColor = new Color(0.2869269f, 0.4786547f, 0.6397059f);
              RenderSettings.ambientEquatorColor = new Color(0.3044088f, 0.2980104f, 0.3823529f);
              RenderSettings.ambientGroundColor = new Color(0.2673551f, 0.2878937f, 0.3161765f);
            }
            else
            {
              RenderSettings.ambientMode = AmbientMode.Trilight;
              RenderSettings.ambientSkyColor = new Color(0.5865052f, 0.7193189f, 0.8308824f);
              RenderSettings.ambientEquatorColor = new Color(0.8455882f, 0.7706344f, 0.7025843f);
              RenderSettings.ambientGroundColor = new Color(0.375f, 0.375f, 0.375f);
            }
          }
        }
      }
      catch
      {
      }
      // Recomputes environment lighting so the new ambient mode, colours and skybox take effect.
      DynamicGI.UpdateEnvironment();
    }
  }

  /// <summary>
  /// Clearing the skybox and unloading unused assets first lets the previous sky material be
  /// released before the next is loaded from Resources under imgsSkyBoxDia/&lt;idCeu&gt;. If
  /// loading throws, index 0 is loaded instead.
  /// </summary>
  private static void TrocaCeuAgoraDia(int idCeu)
  {
    if (!MEPCONTROL.TemCeuEstatico())
      return;
    try
    {
      RenderSettings.skybox = null;
      Resources.UnloadUnusedAssets();
      RenderSettings.skybox = (Resources.Load("imgsSkyBoxDia/" + (object) idCeu) as Material);
    }
    catch
    {
      Resources.UnloadUnusedAssets();
      RenderSettings.skybox = (Resources.Load("imgsSkyBoxDia/0") as Material);
    }
    // Persists the static index, which every caller in this class passes as idCeu.
    CyveviaPrefs.SetInt("indexCeu", MEPCONTROL.indexCeu);
    DynamicGI.UpdateEnvironment();
  }

  /// <summary>
  /// Same sequence as TrocaCeuAgoraDia, using the imgsSkyBoxNoite folder and the "indexCeuNoite"
  /// key.
  /// </summary>
  private static void TrocaCeuAgoraNoite(int idCeu)
  {
    if (!MEPCONTROL.TemCeuEstatico())
      return;
    try
    {
      RenderSettings.skybox = null;
      Resources.UnloadUnusedAssets();
      RenderSettings.skybox = (Resources.Load("imgsSkyBoxNoite/" + (object) idCeu) as Material);
    }
    catch
    {
      Resources.UnloadUnusedAssets();
      RenderSettings.skybox = (Resources.Load("imgsSkyBoxNoite/0") as Material);
    }
    CyveviaPrefs.SetInt("indexCeuNoite", MEPCONTROL.indexCeuNoite);
    DynamicGI.UpdateEnvironment();
  }

  /// <summary>
  /// Same sequence as TrocaCeuAgoraDia, using the imgsSkyBoxDiaChuva folder and the "indexCeuChuva"
  /// key.
  /// </summary>
  private static void TrocaCeuAgoraChuva(int idCeu)
  {
    if (!MEPCONTROL.TemCeuEstatico())
      return;
    try
    {
      RenderSettings.skybox = null;
      Resources.UnloadUnusedAssets();
      RenderSettings.skybox = (Resources.Load("imgsSkyBoxDiaChuva/" + (object) idCeu) as Material);
    }
    catch
    {
      Resources.UnloadUnusedAssets();
      RenderSettings.skybox = (Resources.Load("imgsSkyBoxDiaChuva/0") as Material);
    }
    CyveviaPrefs.SetInt("indexCeuChuva", MEPCONTROL.indexCeuChuva);
    DynamicGI.UpdateEnvironment();
  }

  /// <summary>
  /// Advances the index of whichever sky set is active, with night checked before rain, and wraps
  /// it. Example: indexCeuChuva 4 becomes 5, which exceeds maxIndexCeuChuva 4, so it wraps to 0 and
  /// rain sky 0 is loaded and saved.
  /// </summary>
  public static void ClicouTrocaCeu()
  {
    if (!MEPCONTROL.TemCeuEstatico())
      return;
    if (MEPCONTROL.EhNoite)
    {
      ++MEPCONTROL.indexCeuNoite;
      if (MEPCONTROL.indexCeuNoite > MEPCONTROL.maxIndexCeuNoite)
        MEPCONTROL.indexCeuNoite = 0;
      MEPCONTROL.TrocaCeuAgoraNoite(MEPCONTROL.indexCeuNoite);
    }
    else if (MEPCONTROL.TahChovendo)
    {
      ++MEPCONTROL.indexCeuChuva;
      if (MEPCONTROL.indexCeuChuva > MEPCONTROL.maxIndexCeuChuva)
        MEPCONTROL.indexCeuChuva = 0;
      MEPCONTROL.TrocaCeuAgoraChuva(MEPCONTROL.indexCeuChuva);
    }
    else
    {
      ++MEPCONTROL.indexCeu;
      if (MEPCONTROL.indexCeu > MEPCONTROL.maxIndexCeu)
        MEPCONTROL.indexCeu = 0;
      MEPCONTROL.TrocaCeuAgoraDia(MEPCONTROL.indexCeu);
    }
  }

  /// <summary>
  /// Runs after Awake has loaded the preferences, so DiaOuNoite sees the saved night, rain and sky
  /// settings.
  /// </summary>
  private void Start()
  {
    try
    {
      this.corLampadaSol = this.lampadaSol.color;
    }
    catch
    {
    }
    this.distDaSombraQdIniciou = QualitySettings.shadowDistance;
    MEPCONTROL.pastaScreenshots = Application.persistentDataPath + "/screenshots";
    if (!Directory.Exists(MEPCONTROL.pastaScreenshots))
      Directory.CreateDirectory(MEPCONTROL.pastaScreenshots);
    this.DiaOuNoite();
    // Garbage collection runs every 2 s; asset unloading first runs at 59 s and then every 29 s.
    this.InvokeRepeating("RodaLimpeza", 2f, 2f);
    this.InvokeRepeating("RodaLimpeza2", 59f, 29f);
    // -1 is Unity's SleepTimeout.NeverSleep, keeping the device screen on.
    Screen.sleepTimeout = -1;
    if (MEPCONTROL.UsarEnviro())
      this.InvokeRepeating("VeSeTaChovendoEnviro", 0.0f, 10f);
    else
      this.CancelInvoke("VeSeTaChovendoEnviro");
    // Random.Range with ints excludes the maximum, so rain gives 18 to 21, night 18 to 24 and
    // clear day 21 to 30 degrees.
    MEPCONTROL.temperaturaExterna = !MEPCONTROL.TahChovendo ? (!MEPCONTROL.EhNoite ? (float) UnityEngine.Random.Range(21, 31) : (float) UnityEngine.Random.Range(18, 25)) : (float) UnityEngine.Random.Range(18, 22);
    this.temperaturaExternaStart = MEPCONTROL.temperaturaExterna;
    if (this.animarRelogiosDeRua)
      this.InvokeRepeating("AtualizaRelogiosDeRua", 1f, 3f);
    // Once per second, independent of frame rate.
    this.InvokeRepeating("DistanciaVisivelDinamica", 1f, 1f);
  }

  private void AtivaDesativaChuva() => this.objetoDaChuva.SetActive(!this.objetoDaChuva.active);

  /// <summary>
  /// The modifier flags are cached once per frame so other code can query them, for example through
  /// apertandoTeclaModificadoraGeral, without calling Input again.
  /// </summary>
  private void Update()
  {
    MEPCONTROL.apertandoShift = UnityEngine.Input.GetKey(KeyCode.LeftShift) || UnityEngine.Input.GetKey(KeyCode.RightShift);
    MEPCONTROL.apertandoCtrl = UnityEngine.Input.GetKey(KeyCode.LeftControl) || UnityEngine.Input.GetKey(KeyCode.RightControl);
    MEPCONTROL.apertandoAlt = UnityEngine.Input.GetKey(KeyCode.LeftAlt) || UnityEngine.Input.GetKey(KeyCode.RightAlt);
    // While the console is open all game input is blocked, including the screenshot button below.
    MEPCONTROL.allowGameInput = !CyveviaCanvasPC.consoleAtivo;
    if (MEPCONTROL.allowGameInput && UnityEngine.Input.GetButtonUp(CyveviaInputConstants.strScreenshot))
      this.CapturaScreenshot();
    // Inside the vehicle, traffic is loud only when the driver's window is open; from any outside
    // camera it is always loud.
    if (MEPCONTROL.ehCameraInterna)
      MEPCONTROL.audioTrafegoAlto = MEPCONTROL.janelaMotoristaJogadorAberta;
    else
      MEPCONTROL.audioTrafegoAlto = true;
  }

  /// <summary>
  /// Eases the far clip plane toward the minimum distance when FPS drops below
  /// distanciaDinamicaMinFPS, otherwise toward the maximum. Because it runs once per second but
  /// lerps by the last frame's deltaTime, each step is small: at 50 FPS (deltaTime 0.02), going
  /// from 150 toward 500 moves 0.02 × 350 = 7 units.
  /// </summary>
  private void DistanciaVisivelDinamica()
  {
    if (!MEPCONTROL.usarDistanciaDinamica)
      return;
    float farClipPlane = this.cameraAtual.farClipPlane;
    this.cameraAtual.farClipPlane = !(FPSDisplayNovo.fps < this.distanciaDinamicaMinFPS) ? Mathf.Lerp(farClipPlane, this.distanciaDinamicaMaxDist, Time.deltaTime) : Mathf.Lerp(farClipPlane, this.distanciaDinamicaMinDist, Time.deltaTime);
  }

  private void VeSeTaChovendoEnviro()
  {
  }

  /// <summary>
  /// Called every 3 s; each call flips between the clock and the temperature, so each is shown for
  /// 3 s at a time on every object tagged "RelogiosDeRua".
  /// </summary>
  private void AtualizaRelogiosDeRua()
  {
    if (!this.animarRelogiosDeRua)
      return;
    try
    {
      this.alternarHoraETemperatura = !this.alternarHoraETemperatura;
      GameObject[] gameObjectsWithTag = GameObject.FindGameObjectsWithTag("RelogiosDeRua");
      TextCommand command = null;
      if (this.alternarHoraETemperatura)
      {
        if (!MEPCONTROL.UsarEnviro())
          command = new TextCommand(DateTime.Now.Hour.ToString("00") + ":" + DateTime.Now.Minute.ToString("00"));
      }
      else
        command = new TextCommand(((int) MEPCONTROL.temperaturaExterna).ToString() + " C");
      foreach (GameObject gameObject in gameObjectsWithTag)
        gameObject.GetComponent<Leguar.DotMatrix.DotMatrix>().GetController().AddCommand(command);
    }
    catch
    {
    }
  }

  /// <summary>
  /// Forces a full garbage collection, skipped while any scene is still loading so it does not add
  /// stalls to loading.
  /// </summary>
  private void RodaLimpeza()
  {
    if (GerenciaTiles.contadorCenasCarregando != 0 || MEPCONTROL.contadorCenasCarregandoNaoTiled != 0)
      return;
    System.GC.Collect();
  }

  private void RodaLimpeza2()
  {
    if (GerenciaTiles.contadorCenasCarregando != 0 || MEPCONTROL.contadorCenasCarregandoNaoTiled != 0)
      return;
    // Also skipped during scene loads, like RodaLimpeza.
    Resources.UnloadUnusedAssets();
  }

  /// <summary>
  /// The file name is a timestamp to the second, so two captures within the same second target the
  /// same file.
  /// </summary>
  public void CapturaScreenshot() => ScreenCapture.CaptureScreenshot(MEPCONTROL.pastaScreenshots + "/" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".png");

  /// <summary>
  /// Builds persistentDataPath/mod/&lt;numero&gt;/modmepbus.ini and hands it, the folder and
  /// entryPoint to the CarregaBusao coroutine, which must be a component on this same GameObject.
  /// </summary>
  public void CarregaModNumero(string numero)
  {
    string pasta = Application.persistentDataPath + "/mod/" + numero + "/";
    string arquivoIni = pasta + "modmepbus.ini";
    this.StartCoroutine(this.GetComponent<CarregaBusao>().CarregaBusaoAgora(arquivoIni, pasta, this.entryPoint));
  }

  /// <summary>
  /// Low-end preset: turns shadows off, clears the traffic, caps cars and pedestrians at 10 each,
  /// cuts the far plane to 200 and disables four image effects. Those effect components must exist
  /// on this GameObject.
  /// </summary>
  public void PCMtoFraco()
  {
    QualitySettings.shadowDistance = 0.0f;
    MEPAI_Traffic_System_Controller.MatarTodosCarros();
    MEPAI_Traffic_System_Controller.maxCars = 10;
    MEPAI_Traffic_System_Controller.currentCars = 0;
    MEPAI_Traffic_System_Controller.maxPeds = 10;
    MEPAI_Traffic_System_Controller.currentPeds = 0;
    // Removes traffic a second time, after the counters have been reset.
    MEPAI_Traffic_System_Controller.MatarTodosCarros();
    this.cameraAtual.farClipPlane = 200f;
    this.GetComponent<Bloom>().enabled = false;
    this.GetComponent<ScreenSpaceAmbientOcclusion>().enabled = false;
    this.GetComponent<Tonemapping>().enabled = false;
    this.GetComponent<Antialiasing>().enabled = false;
  }

  /// <summary>
  /// Soft shadows are used when usarSombras is on, none otherwise; the catch absorbs a missing sun
  /// light.
  /// </summary>
  public void AplicaSombras()
  {
    try
    {
      if (MEPCONTROL.usarSombras)
        this.lampadaSol.shadows = LightShadows.Soft;
      else
        this.lampadaSol.shadows = LightShadows.None;
    }
    catch
    {
    }
  }

  public void AlteraQualidadeSombras()
  {
    // The night-shadow flag always follows the toggled day flag here.
    MEPCONTROL.usarSombras = !MEPCONTROL.usarSombras;
    MEPCONTROL.usarSombrasDeNoite = MEPCONTROL.usarSombras;
    this.AplicaSombras();
  }

  /// <summary>
  /// Switches between scenes 0 and 1; from any other scene index it loads scene 0.
  /// </summary>
  public void AlternaLevel()
  {
    if (Application.loadedLevel == 0)
      Application.LoadLevel(1);
    else
      Application.LoadLevel(0);
  }

  public void SairDoJogo() => Application.Quit();

  public void MostraStatus(string msgPraMostrar, float qtTempoPraMostrar = 10f)
  {
  }

  private void OnDestroy()
  {
    MEPCONTROL.instance = null;
    // Restores the resolution saved on the first Awake, undoing any scaling applied by the
    // "resolucao" preference.
    Screen.SetResolution(MEPCONTROL.resolucaoInicialW, MEPCONTROL.resolucaoInicialH, true);
  }

  private void Awake()
  {
    MEPCONTROL.instance = this;
    MEPCONTROL.transformCamera = Camera.main.transform;
    this.gameObject.AddComponent<carregaAnuncioAwake>();
    // The flag depends only on whether genc1.txt exists in the mods folder, not on its contents.
    MEPCONTROL.gerarModCodificado = File.Exists(ProtonPaths.pastaMods + "/genc1.txt");
    if (MEPCONTROL.gerarModCodificado)
      Debug.Log("Gerar MOD TIPO C1: SIM!");
    this.cameraAtual = this.GetComponent<Camera>();
    MEPCONTROL.otimizarLuzesDistantes = CyveviaPrefs.GetInt("otimizarLuzesDistantes", 1) == 1;
    // Saved distances of 50 or less are raised to 50.
    MEPCONTROL.distanciaVisivel = CyveviaPrefs.GetInt("distanciaVisivel", 150);
    if (MEPCONTROL.distanciaVisivel <= 50.0)
      MEPCONTROL.distanciaVisivel = 50f;
    this.cameraAtual.farClipPlane = MEPCONTROL.distanciaVisivel;
    MEPCONTROL.usarDistanciaDinamica = CyveviaPrefs.GetInt("usarDistanciaDinamica", 1) == 1;
    this.distanciaDinamicaMinFPS = 20;
    this.distanciaDinamicaMinDist = 150f;
    this.distanciaDinamicaMaxDist = 500f;
    // Keeps the saved distance inside the dynamic range: a saved 100 sets the minimum to 90, and a
    // saved 600 sets the maximum to 610.
    if (MEPCONTROL.distanciaVisivel <= this.distanciaDinamicaMinDist)
      this.distanciaDinamicaMinDist = MEPCONTROL.distanciaVisivel - 10f;
    if (MEPCONTROL.distanciaVisivel >= this.distanciaDinamicaMaxDist)
      this.distanciaDinamicaMaxDist = MEPCONTROL.distanciaVisivel + 10f;
    MEPCONTROL.tipoAntiAliasing = CyveviaPrefs.GetInt("tipoAntiAliasing", 1);
    MEPCONTROL.usarEfeitos = (MEPCONTROL.tiposEfeitos) CyveviaPrefs.GetInt("usarEfeitos", 0);
    MEPCONTROL.usarAO = CyveviaPrefs.GetInt("usarAO", 0) == 1;
    MEPCONTROL.otimizarEspelhos = true;
    MEPCONTROL.espelhosMaisQualidade = CyveviaPrefs.GetInt("espelhosMaisQualidade", 0) == 1;
    MEPCONTROL.usarReflexos = CyveviaPrefs.GetInt("usarReflexos", 0) == 1;
    // Night shadows can only be on when shadows in general are on.
    MEPCONTROL.usarSombras = CyveviaPrefs.GetInt("usarSombras", 0) == 1;
    if (MEPCONTROL.usarSombras)
      MEPCONTROL.usarSombrasDeNoite = CyveviaPrefs.GetInt("usarSombrasDeNoite", 0) == 1;
    else
      MEPCONTROL.usarSombrasDeNoite = false;
    this.usarAntialiasing = CyveviaPrefs.GetInt("usarAntialiasing", 0) == 1;
    MEPCONTROL.usarXFrameAccelerator = CyveviaPrefs.GetInt("usarXFrameAccelerator", 0) == 1;
    MEPCONTROL.usarFog = CyveviaPrefs.GetInt("usarFog", 0) == 1;
    MEPCONTROL.EhNoite = CyveviaPrefs.GetInt("jogarANoite", 0) == 1;
    MEPCONTROL.usarArvores3D = CyveviaPrefs.GetInt("arvores3D", 0) == 1;
    MEPCONTROL.usarCobrador = CyveviaPrefs.GetInt("usarCobrador", 0) == 1;
    MEPCONTROL.usarPlacas = CyveviaPrefs.GetInt("usarPlacas", 0) == 1;
    MEPCONTROL.userQuerGPS = CyveviaPrefs.GetInt("usarGPS", 1) == 1;
    MEPCONTROL.usarParticulasJogador = CyveviaPrefs.GetInt("particulasJogador", 1) == 1;
    MEPCONTROL.usarParticulasCenario = MEPCONTROL.usarParticulasJogador;
    MEPCONTROL.jogarTempoLocal = false;
    MEPCONTROL.usarBusLite = CyveviaPrefs.GetInt("otimizarF1", 1) == 1;
    MEPCONTROL.usarBusManual = CyveviaPrefs.GetInt("usarCambioManual", 0) == 1;
    MEPCONTROL.usarVPPAutomatico = CyveviaPrefs.GetInt("usarVPPAutomatico", 1) == 1;
    MEPCONTROL.usarESC = CyveviaPrefs.GetInt("usarESC", 1) == 1;
    MEPCONTROL.usarASR = CyveviaPrefs.GetInt("usarASR", 1) == 1;
    MEPCONTROL.usarTCS = CyveviaPrefs.GetInt("usarTCS", 1) == 1;
    MEPCONTROL.usarABS = CyveviaPrefs.GetInt("usarABS", 1) == 1;
    MEPCONTROL.usarSteeringHelp = CyveviaPrefs.GetInt("usarSteeringHelp", 1) == 1;
    MEPCONTROL.usarEmbreagem = CyveviaPrefs.GetInt("usarEmbreagem", 0) == 1;
    MEPCONTROL.suavizarAceleracao = CyveviaPrefs.GetInt("suavizarAceleracao", 1) == 1;
    MEPCONTROL.iniciarComBusLigadoEngatado = true;
    MEPCONTROL.multiplicadorFreioVolante = CyveviaPrefs.GetFloat("multiplicadorFreioVolante", MEPCONTROL.multiplicadorFreioVolante);
    // The field's initial 1 is the default, so without a saved value the multiplier counts as
    // active.
    MEPCONTROL.multiplicadorFreioVolanteAtivado = MEPCONTROL.multiplicadorFreioVolante >= 1.0;
    MEPCONTROL.mostrarInfo = CyveviaPrefs.GetInt("mostrarFPS", 0) == 1;
    // Stored as a whole percentage and turned into a fraction: the default 100 gives 1.0.
    MEPCONTROL.porcentagemPassageiros = (float) CyveviaPrefs.GetInt("porcentagemPassageiros", 100) * 0.01f;
    // Each stored value 0, 1 and 2 selects the static-skybox mode; any other value leaves
    // tipoAmbiente as it was.
    switch (CyveviaPrefs.GetInt("tipoAmbiente", 0))
    {
      case 0:
        MEPCONTROL.tipoAmbiente = MEPCONTROL.TipoDataHoraClima.SimplesStaticSkybox;
        break;
      case 1:
        MEPCONTROL.tipoAmbiente = MEPCONTROL.TipoDataHoraClima.SimplesStaticSkybox;
        break;
      case 2:
        MEPCONTROL.tipoAmbiente = MEPCONTROL.TipoDataHoraClima.SimplesStaticSkybox;
        break;
    }
    MEPCONTROL.usarLuzLeveNoBusao = !MEPCONTROL.TemLuzReal();
    MEPCONTROL.usarReflexosSSR = false;
    if (MEPCONTROL.usarReflexos && MEPCONTROL.TemLuzReal() && MEPCONTROL.TahUsandoEfeitos())
      MEPCONTROL.usarReflexosSSR = false;
    MEPCONTROL.userQuerChuva = CyveviaPrefs.GetInt("tahChovendo", 0) == 1;
    MEPCONTROL.TahChovendo = MEPCONTROL.userQuerChuva;
    MEPCONTROL.TipoChuva = 1;
    MEPCONTROL.indexCeu = CyveviaPrefs.GetInt("indexCeu", 0);
    MEPCONTROL.indexCeuNoite = CyveviaPrefs.GetInt("indexCeuNoite", 0);
    MEPCONTROL.indexCeuChuva = CyveviaPrefs.GetInt("indexCeuChuva", 0);
    this.usarCorAmbienteBaseadaNoCeu = CyveviaPrefs.GetInt("graficosMaisSimples", 1) == 0;
    // Deferred shading is used only with real lights and permitirDeferred on; every other case
    // renders forward.
    if (MEPCONTROL.TemLuzReal())
    {
      if (MEPCONTROL.permitirDeferred)
        this.cameraAtual.renderingPath = RenderingPath.DeferredShading;
      else
        this.cameraAtual.renderingPath = RenderingPath.Forward;
    }
    else
      this.cameraAtual.renderingPath = RenderingPath.Forward;
    // On maps without GerenciaTiles, one set of street lights is removed now so only the set
    // matching the light mode remains.
    if (!MEPCONTROL.EhMapaContinuo())
      MEPCONTROL.AtualizaLuzesDaRua();
    if (MEPCONTROL.resolucaoInicialW == 0)
    {
      MEPCONTROL.resolucaoInicialW = Screen.currentResolution.width;
      MEPCONTROL.resolucaoInicialH = Screen.currentResolution.height;
    }
    // Option 1 divides by 1.3 (1920×1080 becomes 1476×830 after truncation), option 2 halves and
    // option 3 quarters the initial size. With the frame accelerator on, options 1 to 3 leave the
    // resolution unchanged.
    switch (CyveviaPrefs.GetInt("resolucao", 0))
    {
      case 0:
        Screen.SetResolution(MEPCONTROL.resolucaoInicialW, MEPCONTROL.resolucaoInicialH, true);
        break;
      case 1:
        if (!MEPCONTROL.usarXFrameAccelerator)
        {
          Screen.SetResolution((int) ((float) MEPCONTROL.resolucaoInicialW / 1.3f), (int) ((float) MEPCONTROL.resolucaoInicialH / 1.3f), true);
          break;
        }
        break;
      case 2:
        if (!MEPCONTROL.usarXFrameAccelerator)
        {
          Screen.SetResolution(MEPCONTROL.resolucaoInicialW / 2, MEPCONTROL.resolucaoInicialH / 2, true);
          break;
        }
        break;
      case 3:
        if (!MEPCONTROL.usarXFrameAccelerator)
        {
          Screen.SetResolution(MEPCONTROL.resolucaoInicialW / 4, MEPCONTROL.resolucaoInicialH / 4, true);
          break;
        }
        break;
    }
    // The map name selects the Resources folder objsMapas/<mapa> from which the skin manager and
    // train prefabs are loaded.
    string mapa = CyveviaPrefs.GetString("mapa", "Aricanduva");
    try
    {
      if (CyveviaPrefs.GetInt("usarSkinsDoMapa", 1) == 1)
      {
        Debug.LogError("Carregando skins do mapa...");
        try
        {
          UnityEngine.Object.Instantiate(Resources.Load("objsMapas/" + mapa + "/AISkinManager"));
        }
        catch
        {
        }
      }
      else
      {
        // When map skins are off, the skin manager is told to skip both map skins and skin mods
        // for traffic.
        MepSkinManager.usarSkinsDoMapa = false;
        MepSkinManager.usarModsDeSkinsNoTrafego = false;
      }
    }
    catch
    {
    }
    try
    {
      if (CyveviaPrefs.GetInt("usarTrensDoMapa", 0) == 1)
      {
        Debug.LogError("Carregando trens do mapa...");
        try
        {
          UnityEngine.Object.Instantiate(Resources.Load("objsMapas/" + mapa + "/AITrains"));
        }
        catch
        {
        }
      }
    }
    catch
    {
    }
    try
    {
      this.AplicaEfeitosCamera();
    }
    catch
    {
    }
    try
    {
      this.AtivaXFrameAccelerator();
    }
    catch
    {
    }
  }

  /// <summary>
  /// Adds an XFrameManager to the camera that downsamples adaptively to half resolution, aiming at
  /// 25 FPS, with its own antialias setting of 2; camera MSAA is turned off first.
  /// </summary>
  private void AtivaXFrameAccelerator()
  {
    if (!MEPCONTROL.usarXFrameAccelerator)
      return;
    this.cameraAtual.allowMSAA = false;
    try
    {
      XFrameEffect.XFrameManager xframeManager = this.cameraAtual.gameObject.AddComponent<XFrameEffect.XFrameManager>();
      xframeManager.method = XFrameEffect.XFRAME_DOWNSAMPLING_METHOD.AdaptativeDownsampling;
      xframeManager.targetFPS = 25;
      xframeManager.downsampling = 0.5f;
      xframeManager.staticCameraDownsampling = 0.5f;
      xframeManager.manageShadows = false;
      xframeManager.reducePixelLights = false;
      xframeManager.antialias = 2;
    }
    catch
    {
    }
  }

  private void AplicaEfeitosCamera()
  {
  }

  /// <summary>
  /// Destroys every object tagged "Nightlights"; the real-light counterpart below uses
  /// "RealNightlights".
  /// </summary>
  public static void DestroiLampadasFakes()
  {
    foreach (GameObject gameObject in GameObject.FindGameObjectsWithTag("Nightlights"))
    {
      try
      {
        UnityEngine.Object.Destroy(gameObject);
      }
      catch
      {
      }
    }
  }

  public static void DestroiLampadasReais()
  {
    foreach (GameObject gameObject in GameObject.FindGameObjectsWithTag("RealNightlights"))
    {
      try
      {
        UnityEngine.Object.Destroy(gameObject);
      }
      catch
      {
      }
    }
  }

  public static void AtualizaLuzesDaRuaEmTempoReal(bool ehPraAtivar)
  {
  }

  /// <summary>
  /// Keeps only the light set that matches the mode: with real lights the fake lamps go, otherwise
  /// the real ones go.
  /// </summary>
  public static void AtualizaLuzesDaRua()
  {
    if (MEPCONTROL.TemLuzReal())
      MEPCONTROL.DestroiLampadasFakes();
    else
      MEPCONTROL.DestroiLampadasReais();
  }

  /// <summary>
  /// Stored as the int preference "tipoAmbiente"; UsarEnviro, TemLuzReal and TemCeuEstatico compare
  /// against these members.
  /// </summary>
  public enum TipoDataHoraClima
  {
    SimplesStaticSkybox,
    EnviroComLuzReal,
    EnviroSemLuzReal,
  }

  /// <summary>
  /// Member order matters: TahUsandoEfeitos treats any value above Nenhum as effects on, and saved
  /// preferences store the numeric value.
  /// </summary>
  public enum tiposEfeitos
  {
    Nenhum,
    PostProcessingV2,
    Beautify,
  }
}
