/*
 * Builds a drivable bus or truck from a mod folder on disk. LoadBusModV1 reads the mod's main INI,
 * instantiates a template prefab chosen by data/template, then opens the skin, model, light,
 * engine, wheel, sound, door and seat INI files one after another through a single INIParser,
 * closing each before the next. Imported meshes are sorted by substrings in their object names
 * into wheels, mirrors, gauges, lit materials, route displays, seat markers and door leaves, and
 * each is handed to the template's control components. Fields such as baseDoBus1, scriptSetupMods,
 * the skin slots and the door-piece lists carry state between the helper methods, so skins must be
 * loaded before models and the name scan must run before doors are built. Missing files and
 * sections mostly fall back to defaults or are skipped rather than stopping the load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Cyvevia;
using VehiclePhysics;
using UnityEngine.SceneManagement;

/// <summary>
/// Works as a loader rather than a per-frame behaviour. Awake caches shaders, and LoadBusModV1 does
/// the building when another script calls it. The fields below hold the intermediate state of the
/// bus being built, so one instance holds the state of the last bus it assembled, including the
/// door-piece lists that the name scan fills.
/// </summary>
public class CarregaModBusV1 : MonoBehaviour {
    /// <summary>
    /// Sound slots for CriaAudioSource. Each member picks which AudioSource field of the bus
    /// controls script receives the newly created source. noiseBumps and articulationOnFloor1 have
    /// no case in that switch, so a source of those types is created and parented but not handed to
    /// the controls script. The first articulation sound is wired up separately through a
    /// triggerSanfona component.
    /// </summary>
    public enum TiposDeSons
    {
        horn = 0,
        hasOpenDoor = 1,
        turnElectricOn = 2,
        turnElectricOff = 3,
        turnEngineOn = 4,
        turnEngineOff = 5,
        reverse = 6,
        genericButtonOn = 7,
        genericButtonOff = 8,
        gearButton = 9,
        parkingBrakeOn = 10,
        parkingBrakeOff = 11,
        genericBeep = 12,
        turnstile = 13,
        ticketMachine = 14,
        beamsButton = 15,
        blinkersButton = 16,
        rightDoor1Open = 17,
        rightDoor1Close = 18,
        rightDoor2Open = 19,
        rightDoor2Close = 20,
        rightDoor3Open = 21,
        rightDoor3Close = 22,
        leftDoor1Open = 23,
        leftDoor1Close = 24,
        leftDoor2Open = 25,
        leftDoor2Close = 26,
        leftDoor3Open = 27,
        leftDoor3Close = 28,
        stopRequest = 29,
        brakePedal = 30,
        brakingWheels = 31,
        noiseBumps = 32,
        noiseExtra = 33,
        peopleTalking = 34,
        airConditioningSlow = 35,
        airConditioningFast = 36,
        blinkers = 37,
        articulationOnFloor1 = 38
    }


    /// <summary>
    /// Light kinds for CriaLuzesDeTexturaPlana. Only the members are compared there, to choose the
    /// template anchor a light quad is parented to; the numeric values themselves are not read
    /// anywhere in this file.
    /// </summary>
    public enum TiposDeLuz
    {
        farolAlto = 0,
        farolBaixo = 1,
        re = 3,
        setaDireita = 4,
        setaEsquerda = 5,
        freio = 6,
        piscaAlerta = 7
    }

    /// <summary>
    /// The bus controls component of the current template. LoadBusModV1 sets it before any sound is
    /// created, because CriaAudioSource writes every new AudioSource into one of its fields and
    /// triggerSanfona receives it as well. Calling those helpers before the assignment would hit a
    /// null reference.
    /// </summary>
    CYVEVIAControlesBus scriptCyveviaControlesBusProsSons;
    /// <summary>
    /// Engine position read from engine_location in the sounds file. The engine start and stop
    /// sounds are placed here unless their own section sets usePosEngine to false.
    /// </summary>
    Vector3 posicaoSomMotorProSom;

    /// <summary>
    /// Assigned from baseDoBus1 only at the very end of a load that got that far, then returned to
    /// the caller.
    /// </summary>
    GameObject busPronto = null;
    /// <summary>
    /// The instantiated template prefab for the bus being built. It is the root under which models,
    /// seat markers, doors, paths and sounds are placed, and its layer is copied onto imported
    /// renderers. It stays null when the template name matches no case, which makes LoadBusModV1
    /// return null.
    /// </summary>
    GameObject baseDoBus1 = null;

    /// <summary>
    /// Parent of the engine sounds and of part-1 named sounds. It is created only when the sounds
    /// file is opened, so CriaAudioSource with part 1 relies on that having happened first.
    /// </summary>
    GameObject objSomManager = null;

    /// <summary>
    /// True for templates with a first trailing section. It gates lookups of rootT1Tech's rigidbody
    /// and vehicle controller, the T1 mass and collider, and the T1 seat groups.
    /// </summary>
    bool ehArticulado = false;

    /// <summary>
    /// True only for the biarticulated template; it gates the second trailing section in the same
    /// way as ehArticulado gates the first.
    /// </summary>
    bool ehBiarticulado = false;

    /// <summary>
    /// Component on the template that exposes its named anchor transforms (wheels, lights, mirrors,
    /// cameras, trailing roots). It is taken from the same prefab instance that sets baseDoBus1, so
    /// the two always belong to the same bus.
    /// </summary>
    SetupModsCyveviaBus scriptSetupMods;

    /// <summary>
    /// Absolute paths built in LoadBusModV1. The textures folder ends with a slash so picture names
    /// from INI sections can be appended directly, and each Filetx field is that folder plus a
    /// specialTextures name.
    /// </summary>
    string filestexturesFolder,
           FiletxCockpitOn,
           FileCockpitBackgroundOn,
           FiletxPointersOn,
           FiletxExternalOn,
           FiletxInternalOn,
           FiletxStopRequestOn,
           FiletxPassengerOn;

    /// <summary>
    /// Metallic and glossiness applied to every emissive material that the name scan creates for
    /// gauges, panel lamps and exterior lights.
    /// </summary>
    float floatMetallic = 0.1f,
          floatGlossiness = 0.1f;

    /// <summary>
    /// zzz is the default for missing path keys. Appended to a folder it gives a path that
    /// File.Exists rejects unless a file of that name exists, so an absent key behaves like an
    /// absent file. sEmissionShader is the shader keyword turned on for the lit materials.
    /// </summary>
    string zzz = "zzz",
           sEmissionShader = "_EMISSION",
           sMetallicGloss = "_METALLICGLOSSMAP";

    /// <summary>
    /// Cached in Awake. AjeitaShadersMateriais uses the transparent and self-illuminated shaders,
    /// and the name scan uses the Standard shader for gauge needles and lit lamp materials.
    /// </summary>
    Shader shaderDiffuse,
           shaderTransparentDiffuse,
           shaderStandard,
           shaderEmissive;

    /// <summary>
    /// Ackerman pivot positions read from the engine file for the front body and the two trailing
    /// sections, then copied onto the template's Ackerman transforms in ConfiguraMotorAgora.
    /// </summary>
    Vector3 posAckerman1 = Vector3.zero,
            posAckerman2 = Vector3.zero,
            posAckerman3 = Vector3.zero;


    /// <summary>
    /// Door-leaf pieces found by name during the model scan, one list per door and leaf: 1R1 feeds
    /// leaf 1 of right door 1, 1R2 its leaf 2. CriaEConfiguraPorta later reparents each list under
    /// a pivot for that leaf, so the scan must run before the doors are built.
    /// </summary>
    List<Transform> listaPortas1R1 = new List<Transform>();
    List<Transform> listaPortas1R2 = new List<Transform>();
    List<Transform> listaPortas2R1 = new List<Transform>();
    List<Transform> listaPortas2R2 = new List<Transform>();
    List<Transform> listaPortas3R1 = new List<Transform>();
    List<Transform> listaPortas3R2 = new List<Transform>();

    /// <summary>
    /// Left-side lists, filled from 1L1 to 3L2 or _ldoor_ names and consumed by the L1 to L3 cases
    /// of CriaEConfiguraPorta.
    /// </summary>
    List<Transform> listaPortas1L1 = new List<Transform>();
    List<Transform> listaPortas1L2 = new List<Transform>();
    List<Transform> listaPortas2L1 = new List<Transform>();
    List<Transform> listaPortas2L2 = new List<Transform>();
    List<Transform> listaPortas3L1 = new List<Transform>();
    List<Transform> listaPortas3L2 = new List<Transform>();

    /// <summary>
    /// Flags for the ten skin slots. Each is set only when its texture loaded, and AjeitaSkin skips
    /// a slot whose flag is false, so those meshes keep the texture they were imported with. Slot 0
    /// holds the tenth skin, skin010.
    /// </summary>
    bool temSk1 = false,
         temSk2 = false,
         temSk3 = false,
         temSk4 = false,
         temSk5 = false,
         temSk6 = false,
         temSk7 = false,
         temSk8 = false,
         temSk9 = false,
         temSk0 = false;

    /// <summary>
    /// Skin textures for the slots above, filled by CarregaSkinAgora from the skin INI before any
    /// model is imported.
    /// </summary>
    Texture2D sk1,
               sk2,
               sk3,
               sk4,
               sk5,
               sk6,
               sk7,
               sk8,
               sk9,
               sk0;

    Texture2D txCockpitOn,
              txPointersOn,
              txExternalOn,
              txInternalOn,
              txStopRequestOn,
              txPassengerOn;

    /// <summary>
    /// Looks the shaders up by name once, before LoadBusModV1 runs. Shader.Find returns null for a
    /// shader that is not available in the build.
    /// </summary>
    void Awake()
    {
        //pega os shaders
        shaderDiffuse = Shader.Find("Diffuse");
        shaderTransparentDiffuse = Shader.Find("Transparent/Diffuse");
        shaderStandard = Shader.Find("Standard");
        shaderEmissive = Shader.Find("Self-Illumin/Diffuse");
    }


    static Dictionary<string, int> eh;

    /// <summary>
    /// Creates one GameObject with an AudioSource for a named sound and hands the source to the
    /// matching field of the controls script. Nothing is created and null is returned when the file
    /// does not exist or CarregaSom gives no clip. parteDoBus 1 parents it to objSomManager, 2 and
    /// 3 to the first and second trailing roots; any other value leaves it unparented, so pos is
    /// then a world position. The source is set never to play on awake.
    /// </summary>
    GameObject CriaAudioSource(string arquivo, TiposDeSons tipo, int parteDoBus, Vector3 pos, bool isLoop, float volume, float pitch, float minDist, float maxDist, float spatialBlend)
    {
        GameObject retorno = null;
        if (File.Exists(arquivo))
        {
            AudioClip current = CyveviaUtils.CarregaSom(arquivo);

            if (current != null)
            {
                retorno = new GameObject();
                switch (parteDoBus)
                {
                    case 1:
                        retorno.transform.SetParent(objSomManager.transform);
                        break;
                    case 2:
                        retorno.transform.SetParent(scriptSetupMods.rootT1Tech);
                        break;
                    case 3:
                        retorno.transform.SetParent(scriptSetupMods.rootT2Tech);
                        break;
                }

                // Set after parenting, so pos is relative to the chosen section root; for example
                // pos (0, 1, -5) with part 2 is 5 units behind the first trailing root's origin.
                retorno.transform.localPosition = pos;

                AudioSource aSource = retorno.AddComponent<AudioSource>();
                aSource.playOnAwake = false;
                aSource.loop = isLoop;
                aSource.clip = current;

                aSource.minDistance = minDist;
                aSource.maxDistance = maxDist;
                aSource.spatialBlend = spatialBlend;

                aSource.volume = volume;
                aSource.pitch = pitch;

                // Routes the source by type. With no matching case the GameObject and source still
                // exist and are returned, but only the caller holds a reference to them.
                switch (tipo)
                {
                    case TiposDeSons.horn:
                        this.scriptCyveviaControlesBusProsSons.ASsomBuzina = aSource;
                        break;
                    case TiposDeSons.hasOpenDoor:
                        this.scriptCyveviaControlesBusProsSons.ASsomPortaAberta = aSource;
                        // The open-door warning also stores its configured volume as a separate
                        // value in the controls script, besides the volume on the source.
                        this.scriptCyveviaControlesBusProsSons.somPortaAbertaVolume = volume;
                        break;
                    case TiposDeSons.turnElectricOn:
                        this.scriptCyveviaControlesBusProsSons.ASsomLigandoEletrica = aSource;
                        break;
                    case TiposDeSons.turnElectricOff:
                        this.scriptCyveviaControlesBusProsSons.ASsomDesligandoEletrica = aSource;
                        break;
                    case TiposDeSons.turnEngineOn:
                        this.scriptCyveviaControlesBusProsSons.ASsomLigandoMotor = aSource;
                        break;
                    case TiposDeSons.turnEngineOff:
                        this.scriptCyveviaControlesBusProsSons.ASsomDesligandoMotor = aSource;
                        break;
                    case TiposDeSons.reverse:
                        this.scriptCyveviaControlesBusProsSons.ASsomDeRe = aSource;
                        break;
                    case TiposDeSons.genericButtonOn:
                        this.scriptCyveviaControlesBusProsSons.ASsomLigaBotaoGenerico = aSource;
                        break;
                    case TiposDeSons.genericButtonOff:
                        this.scriptCyveviaControlesBusProsSons.ASsomDesligaBotaoGenerico = aSource;
                        break;
                    case TiposDeSons.gearButton:
                        this.scriptCyveviaControlesBusProsSons.ASsomLigaBotaoDeMarcha = aSource;
                        break;
                    case TiposDeSons.parkingBrakeOn:
                        this.scriptCyveviaControlesBusProsSons.ASsomFreioDeMaoLigando = aSource;
                        break;
                    case TiposDeSons.parkingBrakeOff:
                        this.scriptCyveviaControlesBusProsSons.ASsomFreioDeMaoDesLigando = aSource;
                        break;
                    case TiposDeSons.genericBeep:
                        this.scriptCyveviaControlesBusProsSons.ASsomBeepGenerico = aSource;
                        break;
                    case TiposDeSons.turnstile:
                        this.scriptCyveviaControlesBusProsSons.ASsomCatraca = aSource;
                        break;
                    case TiposDeSons.ticketMachine:
                        this.scriptCyveviaControlesBusProsSons.ASsomValidador = aSource;
                        break;
                    case TiposDeSons.beamsButton:
                        this.scriptCyveviaControlesBusProsSons.ASsomBotoesFaroisESetas = aSource;
                        break;
                    case TiposDeSons.blinkersButton:
                        this.scriptCyveviaControlesBusProsSons.ASsomBotaoSetas = aSource;
                        break;
                    case TiposDeSons.blinkers:
                        this.scriptCyveviaControlesBusProsSons.ASsomDasSetas = aSource;
                        break;
                    case TiposDeSons.rightDoor1Open:
                        this.scriptCyveviaControlesBusProsSons.ASsomPorta1Abre = aSource;
                        break;
                    case TiposDeSons.rightDoor1Close:
                        this.scriptCyveviaControlesBusProsSons.ASsomPorta1Fecha = aSource;
                        break;
                    case TiposDeSons.rightDoor2Open:
                        this.scriptCyveviaControlesBusProsSons.ASsomPorta2Abre = aSource;
                        break;
                    case TiposDeSons.rightDoor2Close:
                        this.scriptCyveviaControlesBusProsSons.ASsomPorta2Fecha = aSource;
                        break;
                    case TiposDeSons.rightDoor3Open:
                        this.scriptCyveviaControlesBusProsSons.ASsomPorta3Abre = aSource;
                        break;
                    case TiposDeSons.rightDoor3Close:
                        this.scriptCyveviaControlesBusProsSons.ASsomPorta3Fecha = aSource;
                        break;
                    case TiposDeSons.leftDoor1Open:
                        this.scriptCyveviaControlesBusProsSons.ASsomPortaEsq1Abre = aSource;
                        break;
                    case TiposDeSons.leftDoor1Close:
                        this.scriptCyveviaControlesBusProsSons.ASsomPortaEsq1Fecha = aSource;
                        break;
                    case TiposDeSons.leftDoor2Open:
                        this.scriptCyveviaControlesBusProsSons.ASsomPortaEsq2Abre = aSource;
                        break;
                    case TiposDeSons.leftDoor2Close:
                        this.scriptCyveviaControlesBusProsSons.ASsomPortaEsq2Fecha = aSource;
                        break;
                    case TiposDeSons.leftDoor3Open:
                        this.scriptCyveviaControlesBusProsSons.ASsomPortaEsq3Abre = aSource;
                        break;
                    case TiposDeSons.leftDoor3Close:
                        this.scriptCyveviaControlesBusProsSons.ASsomPortaEsq3Fecha = aSource;
                        break;
                    case TiposDeSons.stopRequest:
                        this.scriptCyveviaControlesBusProsSons.ASsomCampainha = aSource;
                        break;
                    case TiposDeSons.brakePedal:
                        this.scriptCyveviaControlesBusProsSons.ASsomFreioPisada = aSource;
                        break;
                    case TiposDeSons.brakingWheels:
                        this.scriptCyveviaControlesBusProsSons.ASsomFreioRaspando = aSource;
                        break;
                    case TiposDeSons.noiseExtra:
                        this.scriptCyveviaControlesBusProsSons.ASsomBarulhosCarroceria2 = aSource;
                        // Extra body noise raises a presence flag next to its source, so the
                        // controls script can tell the optional sound exists.
                        this.scriptCyveviaControlesBusProsSons.temSomBarulhosCarroceria2 = true;
                        break;
                    case TiposDeSons.peopleTalking:
                        this.scriptCyveviaControlesBusProsSons.ASsomPassageirosConversando = aSource;
                        break;
                    case TiposDeSons.airConditioningSlow:
                        this.scriptCyveviaControlesBusProsSons.ASsomArCondicionado1 = aSource;
                        // Either air-conditioning speed sets the same temArCondicionado flag;
                        // defining only one speed still marks the bus as having air conditioning.
                        this.scriptCyveviaControlesBusProsSons.temArCondicionado = true;
                        break;
                    case TiposDeSons.airConditioningFast:
                        this.scriptCyveviaControlesBusProsSons.ASsomArCondicionado2 = aSource;
                        this.scriptCyveviaControlesBusProsSons.temArCondicionado = true;
                        break;
                }
            }
        }


        // Null when nothing was created. Among the callers in this file only the
        // articulationOnFloor1 branch uses the returned object.
        return retorno;
    }

    /// <summary>
    /// Loads one image file into a skin slot. The 1x1 texture is only a holder; LoadImage replaces
    /// its size with the image's own. Any exception resets the slot to null and its flag to false,
    /// so AjeitaSkin leaves those meshes alone. The caller has already checked File.Exists, and
    /// this check repeats it.
    /// </summary>
    void CarregaSkinAgora(ref Texture2D textura, ref bool boolDaTextura, string nomeArquivo)
    {
        try
        {
            if (File.Exists(nomeArquivo))
            {
                byte[] filedata = File.ReadAllBytes(nomeArquivo);
                textura = new Texture2D(1, 1, TextureFormat.RGB24, false);
                textura.LoadImage(filedata);
                boolDaTextura = true;
                Debug.Log("Skin carregada: " + textura.name + " - " + nomeArquivo);
            }
        }
        catch
        {
            textura = null;
            boolDaTextura = false;
        }

    }

    /// <summary>
    /// Applies one wheel section from the wheels file to a wheel collider and moves the visual
    /// wheel parent to the same local position, so mesh and collider start aligned. Only the x of
    /// the collider centre is configurable, defaulting to -0.107. Missing keys use the defaults
    /// shown; an exception stops the remaining assignments and is swallowed, leaving the prefab's
    /// values for those properties.
    /// </summary>
    void ConfiguraRoda(ref VPWheelCollider w, ref INIParser i, string key, Transform transfPaidaRoda)
    {
        try
        {
            Vector3 vpos = Vector3.zero;

            vpos.x = (float)i.ReadValue(key, "posX", -1.0);
            vpos.y = (float)i.ReadValue(key, "posY", 3.0);
            vpos.z = (float)i.ReadValue(key, "posZ", 0.5);

            w.transform.localPosition = vpos;

            transfPaidaRoda.localPosition = vpos;

            w.mass = (float)i.ReadValue(key, "mass", 20.0);
            w.radius = (float)i.ReadValue(key, "radius", 0.5);



            Vector3 vcenter = Vector3.zero;
            vcenter.x = (float)i.ReadValue(key, "wcenterx", -0.107);

            w.center = vcenter;

            w.suspensionDistance = (float)i.ReadValue(key, "suspensionDistance", 0.2f);
            w.suspensionAnchor = (float)i.ReadValue(key, "suspensionAnchor", 1.0);
            w.springRate = (float)i.ReadValue(key, "springRate", 9250.0);
            w.damperRate = (float)i.ReadValue(key, "damperRate", 925.0);
            w.groundPenetration = (float)i.ReadValue(key, "groundPenetration", 0.02f);
        }
        catch
        {
        }

    }

    /// <summary>
    /// Reads sizeX, sizeY and sizeZ of a section, used for box collider sizes. Missing keys give 0
    /// on that axis and any exception gives a zero vector.
    /// </summary>
    public Vector3 LeTamanhoVector3(ref INIParser i, string section)
    {
        try
        {
            return new Vector3((float)i.ReadValue(section, "sizeX", 0.0), (float)i.ReadValue(section, "sizeY", 0.0), (float)i.ReadValue(section, "sizeZ", 0.0));
        }
        catch
        {
            return Vector3.zero;
        }
    }

    /// <summary>
    /// With none of the keys present, every channel, alpha included, becomes 230 / 255, about
    /// 0.902.
    /// </summary>
    public Color LeCorRGB(ref INIParser ini, string secao)
    {
        // The keys hold 0-255 values, as the defaults show; a Color takes 0-1.
        return new Color((float)ini.ReadValue(secao, "colorR", 230.0), (float)ini.ReadValue(secao, "colorG", 230.0), (float)ini.ReadValue(secao, "colorB", 230.0), (float)ini.ReadValue(secao, "colorA", 230.0)) / 255f;
    }

    /// <summary>
    /// Reads posX, posY and posZ of a section as a local position. Nearly every placement in this
    /// file goes through it, so a missing section or key puts the object at its parent's origin on
    /// that axis; an exception also yields zero.
    /// </summary>
    public Vector3 LePosicaoVector3(ref INIParser i, string section)
    {
        try
        {
            return new Vector3((float)i.ReadValue(section, "posX", 0.0), (float)i.ReadValue(section, "posY", 0.0), (float)i.ReadValue(section, "posZ", 0.0));
        }
        catch
        {
            return Vector3.zero;
        }
    }
    /// <summary>
    /// Reads rotX, rotY and rotZ as Euler angles in degrees, zero when absent. Callers assign the
    /// result to localEulerAngles or eulerAngles.
    /// </summary>
    public Vector3 LeRotacaoVector3(ref INIParser i, string section)
    {
        try
        {
            return new Vector3((float)i.ReadValue(section, "rotX", 0.0), (float)i.ReadValue(section, "rotY", 0.0), (float)i.ReadValue(section, "rotZ", 0.0));
        }
        catch
        {
            return Vector3.zero;
        }
    }

    /// <summary>
    /// Reads scaleX, scaleY and scaleZ with 1 as the per-axis default, so an absent key leaves that
    /// axis unscaled; scaleX = 2 alone gives (2, 1, 1).
    /// </summary>
    public Vector3 LeScaleVector3(ref INIParser i, string section)
    {
        try
        {
            return new Vector3((float)i.ReadValue(section, "scaleX", 1.0), (float)i.ReadValue(section, "scaleY", 1.0), (float)i.ReadValue(section, "scaleZ", 1.0));
        }
        catch
        {
            return Vector3.zero;
        }
    }

    public Quaternion LeQuaternion(ref INIParser i, string section, Quaternion startQuaternion)
    {
        try
        {
            return new Quaternion((float)i.ReadValue(section, "rotX", 0.0), (float)i.ReadValue(section, "rotY", 0.0), (float)i.ReadValue(section, "rotZ", 0.0), startQuaternion.w);
        }
        catch
        {
            return startQuaternion;
        }
    }

    /// <summary>
    /// Adjusts every MeshRenderer under an imported model by name tag. All of them get the
    /// template's layer; ZTR or _transparent_ switches each material to the transparent diffuse
    /// shader; TAC or _emissive_ to the self-illuminated one; _ref001_ replaces the material with a
    /// copy of the Resources matRefSkin material that keeps the old main texture. A name carrying
    /// both shader tags gets both changes, the emissive one last.
    /// </summary>
    public void AjeitaShadersMateriais(ref GameObject modelo)
    {
        try
        {
            MeshRenderer[] renderers = modelo.transform.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer r in renderers)
            {
                // Copying the template's layer keeps imported meshes on the same layer as the bus
                // they are built into.
                r.gameObject.layer = this.baseDoBus1.layer;

                if (r.gameObject.name.Contains("ZTR") || r.gameObject.name.Contains("_transparent_"))
                {
                    // Renderer.materials hands back this renderer's own material instances, so the
                    // shader swap does not reach other renderers that shared the imported
                    // material.
                    foreach (Material m in r.materials)
                    {
                        m.shader = shaderTransparentDiffuse;
                    }
                }

                if (r.gameObject.name.Contains("TAC") || r.gameObject.name.Contains("_emissive_"))
                {
                    foreach (Material m in r.materials)
                    {
                        m.shader = shaderEmissive;
                    }
                }

                if (r.gameObject.name.Contains("_ref001_"))
                { // espelhos
                    try
                    {
                        // The old main texture is read before the material is replaced, so the
                        // reflective copy shows the same painted texture.
                        Texture mt = r.GetComponent<MeshRenderer>().material.mainTexture;
                        // Instantiate gives this renderer its own copy, so SetFloat does not alter
                        // the material asset loaded from Resources. If the resource is missing,
                        // Instantiate throws and the catch leaves the renderer unchanged.
                        Material m = UnityEngine.Object.Instantiate((Material)Resources.Load("acessoriosRT/matRefSkin"));
                        m.SetFloat("_Metallic", 0.09f);
                        m.SetFloat("_Glossiness", 0.30f);
                        m.mainTexture = mt;
                        r.material = m;
                    }
                    catch
                    {

                    }
                }

            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Replaces the main texture of every material on renderers whose names carry a skin tag: SK1
    /// or _skin001_ for slot 1, up to SK9 or _skin009_, and SK0 or _skin010_ for the tenth slot.
    /// Slots whose flag is false are skipped. It runs on each model as it is imported, so the skins
    /// must already be loaded. A name with two tags takes the texture of the slot tested later.
    /// </summary>
    public void AjeitaSkin(ref GameObject modelo)
    {
        try
        {
            MeshRenderer[] renderers = modelo.transform.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer r in renderers)
            {
                if (temSk1)
                {
                    if (r.gameObject.name.Contains("SK1") || r.gameObject.name.Contains("_skin001_"))
                    {
                        foreach (Material m in r.materials)
                        {
                            m.mainTexture = sk1;
                        }
                    }
                }

                if (temSk2)
                {
                    if (r.gameObject.name.Contains("SK2") || r.gameObject.name.Contains("_skin002_"))
                    {
                        foreach (Material m in r.materials)
                        {
                            m.mainTexture = sk2;
                        }
                    }
                }

                if (temSk3)
                {
                    if (r.gameObject.name.Contains("SK3") || r.gameObject.name.Contains("_skin003_"))
                    {
                        foreach (Material m in r.materials)
                        {
                            m.mainTexture = sk3;
                        }
                    }
                }

                if (temSk4)
                {
                    if (r.gameObject.name.Contains("SK4") || r.gameObject.name.Contains("_skin004_"))
                    {
                        foreach (Material m in r.materials)
                        {
                            m.mainTexture = sk4;
                        }
                    }
                }

                if (temSk5)
                {
                    if (r.gameObject.name.Contains("SK5") || r.gameObject.name.Contains("_skin005_"))
                    {
                        foreach (Material m in r.materials)
                        {
                            m.mainTexture = sk5;
                        }
                    }
                }

                if (temSk6)
                {
                    if (r.gameObject.name.Contains("SK6") || r.gameObject.name.Contains("_skin006_"))
                    {
                        foreach (Material m in r.materials)
                        {
                            m.mainTexture = sk6;
                        }
                    }
                }

                if (temSk7)
                {
                    if (r.gameObject.name.Contains("SK7") || r.gameObject.name.Contains("_skin007_"))
                    {
                        foreach (Material m in r.materials)
                        {
                            m.mainTexture = sk7;
                        }
                    }
                }

                if (temSk8)
                {
                    if (r.gameObject.name.Contains("SK8") || r.gameObject.name.Contains("_skin008_"))
                    {
                        foreach (Material m in r.materials)
                        {
                            m.mainTexture = sk8;
                        }
                    }
                }

                if (temSk9)
                {
                    if (r.gameObject.name.Contains("SK9") || r.gameObject.name.Contains("_skin009_"))
                    {
                        foreach (Material m in r.materials)
                        {
                            m.mainTexture = sk9;
                        }
                    }
                }


                // The tenth slot is tagged SK0 or _skin010_ and uses the sk0 fields rather than an
                // sk10 pair.
                if (temSk0)
                {
                    if (r.gameObject.name.Contains("SK0") || r.gameObject.name.Contains("_skin010_"))
                    {
                        foreach (Material m in r.materials)
                        {
                            m.mainTexture = sk0;
                        }
                    }
                }

            }
        }
        catch
        {
        }
    }

    void carregaEConfiguraAudioOLD(string arquivo, Vector3 posicao, AudioClip ondeColocar, AudioSource aSource = null, float minDist = 1, float maxDist = 50)
    {
        AudioClip clip = CyveviaUtils.CarregaSom(arquivo);
        if (aSource != null && clip != null)
        {
            aSource.minDistance = minDist;
            aSource.maxDistance = maxDist;
            aSource.clip = clip;
            aSource.transform.localPosition = posicao;
        }
    }

    /// <summary>
    /// Configures a point light that already exists on the template. A missing section disables the
    /// light's object, so the light stays off unless the lights file describes it. The light's
    /// parent is moved rather than the light itself; range and intensity default to 5 and 1, and
    /// shadows are always turned off.
    /// </summary>
    void ConfiguraPointLight(ref INIParser ini, string secao, Transform parentesco, Light luz)
    {
        if (!ini.IsSectionExists(secao))
        {
            try
            {
                luz.gameObject.SetActive(false);
            }
            catch
            {

            }
            return;
        }

        try
        {
            parentesco.transform.localPosition = LePosicaoVector3(ref ini, secao);
            luz.range = (float)ini.ReadValue(secao, "range", 5.0);
            luz.intensity = (float)ini.ReadValue(secao, "intensity", 1.0);
            luz.shadows = LightShadows.None;
        }
        catch
        {

        }
    }

    Light CriaPointLight(ref INIParser ini, string secao, Transform parentesco)
    {
        if (!ini.IsSectionExists(secao))
        {
            return null;
        }

        Light Light = null;
        GameObject go1 = new GameObject();
        try
        {
            go1.transform.SetParent(parentesco);
            go1.transform.localPosition = LePosicaoVector3(ref ini, secao);
            Light = go1.AddComponent<Light>();
            Light.range = (float)ini.ReadValue(secao, "range", 5.0);
            Light.intensity = (float)ini.ReadValue(secao, "intensity", 1.0);
            Light.shadows = LightShadows.None;
            Light.cullingMask = this.scriptCyveviaControlesBusProsSons.layerMaskLuzesDoBusao;
            Light.color = LeCorRGB(ref ini, secao);
        }
        catch
        {
            UnityEngine.Object.Destroy(go1);
        }
        return Light;
    }

    /// <summary>
    /// Creates flat light quads for numbered sections nome1, nome2 and so on until the first
    /// missing section; for example right_blinker_1 and right_blinker_2 present with
    /// right_blinker_3 absent gives two quads. Each quad is an instance of the Resources QuadLuzes
    /// prefab, parented to the template anchor for its light type and section, then placed, rotated
    /// and scaled from the section.
    /// </summary>
    void CriaLuzesDeTexturaPlana(ref INIParser ini, string nome, TiposDeLuz tipo)
    {
        try
        {
            bool sair = false;


            int contLuzes = 1;
            while (!sair)
            {
                string nomeDaSecao = nome + contLuzes.ToString();
                try
                {

                    if (ini.IsSectionExists(nomeDaSecao))
                    {

                        GameObject quad = UnityEngine.Object.Instantiate(Resources.Load("acessoriosRT/QuadLuzes")) as GameObject;

                        try
                        {
                            // articulated_part picks the section: 1, the default, the front body;
                            // 2 the first trailing anchor; 3 the second. Any other value leaves
                            // the quad where Instantiate put it, at the scene root.
                            int quaisPartesPossui = ini.ReadValue(nomeDaSecao, "articulated_part", 1);
                            switch (tipo)
                            {
                                case TiposDeLuz.farolAlto:
                                    switch (quaisPartesPossui)
                                    {
                                        case 1:
                                            quad.transform.SetParent(scriptSetupMods.parentFarolAlto);
                                            break;
                                        case 2:
                                            quad.transform.SetParent(scriptSetupMods.parentFarolAltoT1);
                                            break;
                                        case 3:
                                            quad.transform.SetParent(scriptSetupMods.parentFarolAltoT2);
                                            break;
                                    }
                                    break;
                                case TiposDeLuz.farolBaixo:
                                    switch (quaisPartesPossui)
                                    {
                                        case 1:
                                            quad.transform.SetParent(scriptSetupMods.parentFarolBaixo);
                                            break;
                                        case 2:
                                            quad.transform.SetParent(scriptSetupMods.parentFarolBaixoT1);
                                            break;
                                        case 3:
                                            quad.transform.SetParent(scriptSetupMods.parentFarolBaixoT2);
                                            break;
                                    }
                                    break;
                                case TiposDeLuz.re:
                                    switch (quaisPartesPossui)
                                    {
                                        case 1:
                                            quad.transform.SetParent(scriptSetupMods.parentRe);
                                            break;
                                        case 2:
                                            quad.transform.SetParent(scriptSetupMods.parentReT1);
                                            break;
                                        case 3:
                                            quad.transform.SetParent(scriptSetupMods.parentReT2);
                                            break;
                                    }
                                    break;
                                case TiposDeLuz.setaDireita:
                                    switch (quaisPartesPossui)
                                    {
                                        case 1:
                                            quad.transform.SetParent(scriptSetupMods.parentSetaDireita);
                                            break;
                                        case 2:
                                            quad.transform.SetParent(scriptSetupMods.parentSetaDireitaT1);
                                            break;
                                        case 3:
                                            quad.transform.SetParent(scriptSetupMods.parentSetaDireitaT2);
                                            break;
                                    }
                                    break;
                                case TiposDeLuz.setaEsquerda:
                                    switch (quaisPartesPossui)
                                    {
                                        case 1:
                                            quad.transform.SetParent(scriptSetupMods.parentSetaEsquerda);
                                            break;
                                        case 2:
                                            quad.transform.SetParent(scriptSetupMods.parentSetaEsquerdaT1);
                                            break;
                                        case 3:
                                            quad.transform.SetParent(scriptSetupMods.parentSetaEsquerdaT2);
                                            break;
                                    }
                                    break;
                                case TiposDeLuz.freio:
                                    switch (quaisPartesPossui)
                                    {
                                        case 1:
                                            quad.transform.SetParent(scriptSetupMods.parentFreio);
                                            break;
                                        case 2:
                                            quad.transform.SetParent(scriptSetupMods.parentFreioT1);
                                            break;
                                        case 3:
                                            quad.transform.SetParent(scriptSetupMods.parentFreioT2);
                                            break;
                                    }
                                    break;
                                // Hazard quads always go to the single parentPiscaAlerta anchor,
                                // whatever articulated_part says.
                                case TiposDeLuz.piscaAlerta:
                                    quad.transform.SetParent(scriptSetupMods.parentPiscaAlerta);
                                    break;
                            }

                            // Set after parenting, so position, rotation and scale are local to
                            // the chosen anchor.
                            quad.transform.localPosition = LePosicaoVector3(ref ini, nomeDaSecao);
                            quad.transform.localEulerAngles = LeRotacaoVector3(ref ini, nomeDaSecao);
                            quad.transform.localScale = LeScaleVector3(ref ini, nomeDaSecao);



                            // Aplica imagem customizada, se já existir um arquivo solto na pasta
                            string filetexturecur = filestexturesFolder + ini.ReadValue(nomeDaSecao, "picture", zzz);

                            // With no picture key the path ends in zzz, and the quad keeps the
                            // prefab's own texture unless a file by that name exists.
                            if (File.Exists(filetexturecur))
                            {
                                quad.GetComponent<MeshRenderer>().material.mainTexture = CyveviaUtils.CarregaTextura(filetexturecur);
                            }

                        }
                        catch
                        {
                            // A failure while setting up a quad destroys it, but the counter still
                            // advances below, so later numbered sections are still read.
                            UnityEngine.Object.Destroy(quad);
                        }

                        contLuzes = contLuzes + 1;
                    }
                    else
                    {
                        sair = true;
                    }
                }
                catch
                {
                    // An exception from the section lookup itself ends the scan for this prefix.
                    sair = true;
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Copies engine, clutch, gearbox, steering, brake and differential settings from an already
    /// opened engine INI onto one vehicle controller, and the speed limiter onto the bus controls
    /// script. LoadBusModV1 calls it for the front body and again, with the same open file, for
    /// each trailing controller, so they all receive the same values. MEPCONTROL.usarBusManual
    /// chooses which gearbox section is read; the caller opened the matching manual or automatic
    /// file.
    /// </summary>
    void ConfiguraMotorAgora(VPVehicleController scriptVPPtemp, ref INIParser ini)
    {
        // use_limit of 1 turns the limiter on; max_speed defaults to 60 and is stored even when
        // the limiter is off.
        bool usaLimitador = ini.ReadValue("speed_limit", "use_limit", 0) == 1;
        this.scriptCyveviaControlesBusProsSons.temLimitadorDeVelocidade = usaLimitador;
        this.scriptCyveviaControlesBusProsSons.speedLimit = (float)ini.ReadValue("speed_limit", "max_speed", 60.0);

        //motor
        scriptVPPtemp.engine.idleRpm = (float)ini.ReadValue("engine", "idle_rpm", 800.0);
        scriptVPPtemp.engine.idleRpmTorque = (float)ini.ReadValue("engine", "idle_rpm_torque", 100.0);
        scriptVPPtemp.engine.idleRpmCurveBias = (float)ini.ReadValue("engine", "idle_rpm_curve_bias", 0.3f);
        scriptVPPtemp.engine.peakRpm = (float)ini.ReadValue("engine", "peak_rpm", 2200.0);
        scriptVPPtemp.engine.peakRpmTorque = (float)ini.ReadValue("engine", "peak_rpm_torque", 900.0);
        scriptVPPtemp.engine.peakRpmCurveBias = (float)ini.ReadValue("engine", "peak_rpm_curve_bias", 0.02f);
        scriptVPPtemp.engine.maxRpm = (float)ini.ReadValue("engine", "max_rpm", 3010.0);
        scriptVPPtemp.engine.inertia = (float)ini.ReadValue("engine", "inertia", 2.0);
        scriptVPPtemp.engine.frictionTorque = (float)ini.ReadValue("engine", "friction_torque", 50.0);
        scriptVPPtemp.engine.rotationalFriction = (float)ini.ReadValue("engine", "rotational_friction", 0.67f);
        scriptVPPtemp.engine.viscousFriction = (float)ini.ReadValue("engine", "viscous_friction", 0.05f);
        // Integer flags in the INI count as true only when equal to 1; use_rpm_limiter and
        // can_stall default to on, so a value of 0 or 2 switches them off.
        scriptVPPtemp.engine.rpmLimiter = ini.ReadValue("engine", "use_rpm_limiter", 1) == 1;
        scriptVPPtemp.engine.rpmLimiterMax = (float)ini.ReadValue("engine", "rpm_limiter_trigger", 6000.0);
        scriptVPPtemp.engine.rpmLimiterCutoffTime = (float)ini.ReadValue("engine", "rpm_limiter_cuttof_time", 0.075f);

        // idle_control 0 selects passive and 1, the default, active idle control; any other value
        // leaves the controller's current setting.
        switch (ini.ReadValue("engine", "idle_control", 1))
        {
            case 0:
                scriptVPPtemp.engine.idleControl = VehiclePhysics.Engine.IdleControlType.Passive;
                break;
            case 1:
                scriptVPPtemp.engine.idleControl = VehiclePhysics.Engine.IdleControlType.Active;
                break;
        }

        scriptVPPtemp.engine.maxIdleThrottle = (float)ini.ReadValue("engine", "max_idle_throttle", 1.0);
        scriptVPPtemp.engine.canStall = ini.ReadValue("engine", "can_stall", 1) == 1;
        scriptVPPtemp.engine.stallBias = (float)ini.ReadValue("engine", "stall_sensitivity", 0.301f);
        scriptVPPtemp.engine.stalledFrictionTorque = (float)ini.ReadValue("engine", "stalled_friction_torque", 1000.0);
        scriptVPPtemp.engine.starterMotorBias = (float)ini.ReadValue("engine", "starter_effectiveness", 1.0);
        scriptVPPtemp.engine.maxFuelPerRev = (float)ini.ReadValue("engine", "max_fuel_per_rev", 0.7f);

        //embreagem
        scriptVPPtemp.clutch.lockRpm = (float)ini.ReadValue("clutch_torque_converter", "lock_rpm", 2000.0);
        scriptVPPtemp.clutch.lockRatioBias = (float)ini.ReadValue("clutch_torque_converter", "lock_ratio_bias", 0.1f);
        scriptVPPtemp.clutch.maxTorqueTransfer = (float)ini.ReadValue("clutch_disk_friction", "max_torque_transfer", 950.0);

        // Gearbox and clutch type come from the global MEPCONTROL settings, not from the INI: a
        // manual box gets disk friction only when the clutch option is also on, and every other
        // combination uses a torque converter.
        if (MEPCONTROL.usarBusManual)
        {
            scriptVPPtemp.gearbox.type = VehiclePhysics.Gearbox.Type.Manual;
            if (MEPCONTROL.usarEmbreagem)
            {
                scriptVPPtemp.clutch.type = VehiclePhysics.Engine.ClutchType.DiskFriction;
            }
            else
            {
                scriptVPPtemp.clutch.type = VehiclePhysics.Engine.ClutchType.TorqueConverter;
            }
        }
        else
        {
            scriptVPPtemp.gearbox.type = VehiclePhysics.Gearbox.Type.Automatic;
            scriptVPPtemp.clutch.type = VehiclePhysics.Engine.ClutchType.TorqueConverter;
        }

        //cambio
        try
        {
            if (MEPCONTROL.usarBusManual)
            {
                // Ratios are read from fwd_ratio_1 up to fwd_ratio_N, where N is
                // num_forward_ratios, 6 by default. A missing ratio key becomes 1.0, so
                // num_forward_ratios = 3 with only fwd_ratio_1 = 6.5 gives {6.5, 1, 1}. Reverse is
                // always a single ratio.
                int qtdeMarchas = ini.ReadValue("manual_gearbox", "num_forward_ratios", 6);
                List<float> relacoes = new List<float>();
                for (int m = 0; m < qtdeMarchas; m++)
                {
                    relacoes.Add((float)ini.ReadValue("manual_gearbox", "fwd_ratio_" + (m + 1).ToString(), 1.0));
                }
                scriptVPPtemp.gearbox.forwardGearRatios = relacoes.ToArray();

                float[] re = new float[1];
                re[0] = (float)ini.ReadValue("manual_gearbox", "reverse_ratio", -6.27f);
                scriptVPPtemp.gearbox.reverseGearRatios = re;
                scriptVPPtemp.gearbox.manualShiftTime = (float)ini.ReadValue("manual_gearbox", "gear_change_time", 0.5);
            }
            else
            {
                // The automatic box defaults to 4 ratios and, besides them, reads the transition
                // time, shift interval, down and up shift rpm, start gear and the minimum speed
                // for second gear.
                int qtdeMarchas = ini.ReadValue("automatic_gearbox", "num_forward_ratios", 4);
                List<float> relacoes = new List<float>();
                for (int m = 0; m < qtdeMarchas; m++)
                {
                    relacoes.Add((float)ini.ReadValue("automatic_gearbox", "fwd_ratio_" + (m + 1).ToString(), 1.0));
                }
                scriptVPPtemp.gearbox.forwardGearRatios = relacoes.ToArray();

                float[] re = new float[1];
                re[0] = (float)ini.ReadValue("automatic_gearbox", "reverse_ratio", -5.2f);
                scriptVPPtemp.gearbox.reverseGearRatios = re;
                scriptVPPtemp.gearbox.automaticTransitionTime = (float)ini.ReadValue("automatic_gearbox", "gear_transition_time", 0.5);
                scriptVPPtemp.gearbox.automaticShiftInterval = (float)ini.ReadValue("automatic_gearbox", "gear_change_time", 1.0);
                scriptVPPtemp.gearbox.automaticGearDownRevs = (float)ini.ReadValue("automatic_gearbox", "gear_down_rpm", 1200.0);
                scriptVPPtemp.gearbox.automaticGearUpRevs = (float)ini.ReadValue("automatic_gearbox", "gear_up_rpm", 2500.0);
                scriptVPPtemp.gearbox.automaticStartGear = ini.ReadValue("automatic_gearbox", "start_gear", 1);
                scriptVPPtemp.gearbox.auto2ndGearMinSpeed = ini.ReadValue("automatic_gearbox", "next_gear_min_speed", 3);
            }
        }
        catch
        {

        }

        //direcao
        scriptVPPtemp.steering.maxSteerAngle = (float)ini.ReadValue("steering", "max_steer_angle", 35.0);
        scriptVPPtemp.steering.toeAngle = (float)ini.ReadValue("steering", "toe_angle", 0.0);
        scriptVPPtemp.steering.ackerman = ini.ReadValue("steering", "use_ackerman", 1) == 1;

        // The front Ackerman position is applied without a guard. The trailing ones sit in try
        // blocks, so a template whose AckermanT1 or AckermanT2 reference is missing skips that
        // assignment instead of aborting the rest of the engine setup.
        posAckerman1 = LePosicaoVector3(ref ini, "pos_ackerman");
        scriptSetupMods.Ackerman.localPosition = posAckerman1;

        try
        {
            posAckerman2 = LePosicaoVector3(ref ini, "pos_ackerman_2");
            scriptSetupMods.AckermanT1.localPosition = posAckerman2;
        }
        catch
        {

        }

        try
        {
            posAckerman3 = LePosicaoVector3(ref ini, "pos_ackerman_3");
            scriptSetupMods.AckermanT2.localPosition = posAckerman3;
        }
        catch
        {

        }

        //freios
        scriptVPPtemp.brakes.maxBrakeTorque = (float)ini.ReadValue("brakes", "max_brake_torque", 20000.0);
        scriptVPPtemp.brakes.brakeBias = (float)ini.ReadValue("brakes", "brake_bias", 0.7f);
        scriptVPPtemp.brakes.handbrakeTorque = (float)ini.ReadValue("brakes", "handbrake_torque", 10000.0);
        scriptVPPtemp.brakes.handbrakeAxle = (float)ini.ReadValue("brakes", "handbrake_axle", 0.0);

        //diferencial
        string tipoDiferencial = ini.ReadValue("differential", "type", "viscous");
        scriptVPPtemp.differential.gearRatio = (float)ini.ReadValue("differential", "gearRatio", 4.5);

        switch (tipoDiferencial)
        {
            case "viscous":
                scriptVPPtemp.differential.type = VehiclePhysics.Differential.Type.Viscous;
                scriptVPPtemp.differential.preload = (float)ini.ReadValue("differential", "preload", 0.0);
                scriptVPPtemp.differential.powerStiffness = (float)ini.ReadValue("differential", "powerStiffness", 0.2f);
                scriptVPPtemp.differential.coastStiffness = (float)ini.ReadValue("differential", "coastStiffness", 0.2f);
                break;
            case "clutch_pack":
                scriptVPPtemp.differential.type = VehiclePhysics.Differential.Type.ClutchPack;
                scriptVPPtemp.differential.clutchPreload = (float)ini.ReadValue("differential", "clutchPreload", 50.0);
                scriptVPPtemp.differential.clutchPackFriction = (float)ini.ReadValue("differential", "clutchPackFriction", 0.4f);
                scriptVPPtemp.differential.powerAngle = (float)ini.ReadValue("differential", "powerAngle", 45.0);
                scriptVPPtemp.differential.coastAngle = (float)ini.ReadValue("differential", "coastAngle", 80.0);
                break;
            case "torque_bias":
                scriptVPPtemp.differential.type = VehiclePhysics.Differential.Type.TorqueBias;
                scriptVPPtemp.differential.torquePreload = (float)ini.ReadValue("differential", "torquePreload", 0.0);
                scriptVPPtemp.differential.powerRatio = (float)ini.ReadValue("differential", "powerRatio", 5.0);
                scriptVPPtemp.differential.coastRatio = (float)ini.ReadValue("differential", "coastRatio", 5.0);
                break;
            case "locked":
                scriptVPPtemp.differential.type = VehiclePhysics.Differential.Type.Locked;
                break;
            case "open":
                scriptVPPtemp.differential.type = VehiclePhysics.Differential.Type.Open;
                break;
        }
    }


    /// <summary>
    /// Builds and returns the bus for mod file idDoBus, with arqSkinDaPasta naming the skin INI
    /// inside the mod's skins folder. It returns null when the mod file is missing (after reloading
    /// scene 0), when the template name is unknown, or when a 3D model fails to import. One
    /// INIParser is reused, opening and closing each config file in turn, and later steps depend on
    /// earlier ones: skins before models, models before the name scan, the scan before doors, and
    /// the controls script before sounds.
    /// </summary>
    public GameObject LoadBusModV1(string idDoBus, string arqSkinDaPasta)
    {

        // idDoBus is the mod INI's name relative to the buses mods folder, appended directly to
        // that path.
        string textfile = ProtonPaths.pastaModsBuses + idDoBus;

        if (!File.Exists(textfile))
        {
            Debug.LogError("MOD INEXISTENTE! " + textfile);
            // A missing mod sends the game back to scene 0; null is still returned to the caller.
            SceneManager.LoadScene(0);
            return null;
        }

        INIParser ini = new INIParser();

        ini.Open(textfile);

        // Every file path here is baseDir plus a name from the main INI. An absent key gives
        // baseDir + zzz, which the File.Exists checks further down treat as absent. busTemplate's
        // initial value is overwritten from data/template a few lines below.
        string baseDir = ProtonPaths.pastaMods + "/buses/" + ini.ReadValue("config", "baseDir", zzz) + "/",
               busName = ini.ReadValue("mod", "name", zzz),
               filemotor1_auto = baseDir + ini.ReadValue("config", "engine1auto", zzz),
               filemotor1_manual = baseDir + ini.ReadValue("config", "engine1manual", zzz),
               filelights1 = baseDir + ini.ReadValue("config", "lights1", zzz),
               filewheels1 = baseDir + ini.ReadValue("config", "wheels1", zzz),
               filewheels2 = baseDir + ini.ReadValue("config", "wheels2", zzz),
               filewheels3 = baseDir + ini.ReadValue("config", "wheels3", zzz),
               filesounds1 = baseDir + ini.ReadValue("config", "sounds1", zzz),
               filesounds2 = baseDir + ini.ReadValue("config", "sounds2", zzz),
               filesounds3 = baseDir + ini.ReadValue("config", "sounds3", zzz),
               filemodel1 = baseDir + ini.ReadValue("config", "models1", zzz),
               filemodel2 = baseDir + ini.ReadValue("config", "models2", zzz),
               filemodel3 = baseDir + ini.ReadValue("config", "models3", zzz),
               fileseats1 = baseDir + ini.ReadValue("config", "seats1", zzz),
               fileseats2 = baseDir + ini.ReadValue("config", "seats2", zzz),
               fileseats3 = baseDir + ini.ReadValue("config", "seats3s", zzz),
               filerightdoor1 = baseDir + ini.ReadValue("doors", "rightdoor1", zzz),
               filerightdoor2 = baseDir + ini.ReadValue("doors", "rightdoor2", zzz),
               filerightdoor3 = baseDir + ini.ReadValue("doors", "rightdoor3", zzz),
               fileleftdoor1 = baseDir + ini.ReadValue("doors", "leftdoor1", zzz),
               fileleftdoor2 = baseDir + ini.ReadValue("doors", "leftdoor2", zzz),
               fileleftdoor3 = baseDir + ini.ReadValue("doors", "leftdoor3", zzz),
               filemodScriptMain1 = baseDir + ini.ReadValue("config", "scriptMain1", zzz),
               busTemplate = "4x2";

        // True when that seat file is absent. Only the first flag is used: when seats1 is missing,
        // seat markers come from _sit_ and _stand_ pieces in the models instead.
        bool ehPadraoOutDoorS1 = !File.Exists(fileseats1),
             ehPadraoOutDoorS2 = !File.Exists(fileseats2),
             ehPadraoOutDoorS3 = !File.Exists(fileseats3);


        // Both folders default to skins and textures under baseDir; skinToLoad is the per-skin INI
        // chosen by the caller.
        string fileskin = baseDir + ini.ReadValue("folders", "skins", "skins") + "/",
               skinToLoad = fileskin + arqSkinDaPasta;

        // Stored in a field because CriaLuzesDeTexturaPlana also builds picture paths from it
        // after this method has moved on.
        filestexturesFolder = baseDir + ini.ReadValue("folders", "textures", "textures") + "/";

        busTemplate = ini.ReadValue("data", "template", "4x2");

        // Masses per section, each defaulting to 14500; mass2 and mass3 are applied only when that
        // trailing section's rigidbody is found.
        float mass1 = (float)ini.ReadValue("data", "mass1", 14500.0f);
        float mass2 = (float)ini.ReadValue("data", "mass2", 14500.0f);
        float mass3 = (float)ini.ReadValue("data", "mass3", 14500.0f);

        // Exhaust smoke is on unless posSmoke1 sets enabled to something other than 1; its
        // position and rotation are read now and applied once the models are loaded.
        Vector3 smokePosition = LePosicaoVector3(ref ini, "posSmoke1");
        Vector3 smokeRotation = LeRotacaoVector3(ref ini, "posSmoke1");
        bool temPosSmoke = ini.ReadValue("posSmoke1", "enabled", 1) == 1;

        // The turnstile position is used only when pathTurnstile1_1 sets enabled to true, which
        // defaults to false; otherwise the controls script's turnstile reference is cleared.
        Vector3 catPosition = LePosicaoVector3(ref ini, "pathTurnstile1_1");
        bool temPosCat = ini.ReadValue("pathTurnstile1_1", "enabled", false);

        // Joint anchors and centres of mass are read for all three sections; the trailing values
        // only take effect on templates that have the matching joints and transforms.
        Vector3 jointTPosition = LePosicaoVector3(ref ini, "posJoint1");
        Vector3 joint2TPosition = LePosicaoVector3(ref ini, "posJoint2");
        Vector3 centerOfMassPos1 = LePosicaoVector3(ref ini, "posCenterOfMass1");
        Vector3 centerOfMassPos2 = LePosicaoVector3(ref ini, "posCenterOfMass2");
        Vector3 centerOfMassPos3 = LePosicaoVector3(ref ini, "posCenterOfMass3");

        Vector3 mirrorPosE = LePosicaoVector3(ref ini, "leftMirror");
        Vector3 mirrorPosD = LePosicaoVector3(ref ini, "rightMirror");
        Vector3 mirrorPosC = LePosicaoVector3(ref ini, "middleMirror");
        Vector3 posDriverHead = LePosicaoVector3(ref ini, "posDriverHead");
        Vector3 posPassCam = LePosicaoVector3(ref ini, "posPassengerCam1");
        Vector3 posDriverHumanoid = LePosicaoVector3(ref ini, "posDriverHumanoid");

        // The humanoid at posTicketTakerHumanoid is created only when that section sets enabled to
        // 1; its position and rotation are read regardless.
        bool temCobrador = ini.ReadValue("posTicketTakerHumanoid", "enabled", 0) == 1;
        Vector3 posTicketTaker = LePosicaoVector3(ref ini, "posTicketTakerHumanoid");
        Vector3 rotTicketTaker = LeRotacaoVector3(ref ini, "posTicketTakerHumanoid");

        // Box collider centres come from posX/Y/Z of collision1 to collision3 and their sizes from
        // sizeX/Y/Z of the same sections, so a missing section gives a zero-size box at the
        // section origin.
        Vector3 colliderCar = LePosicaoVector3(ref ini, "collision1");
        Vector3 colliderChasisT1 = LePosicaoVector3(ref ini, "collision2");
        Vector3 colliderChasisT2 = LePosicaoVector3(ref ini, "collision3");

        Vector3 colliderCarSize = LeTamanhoVector3(ref ini, "collision1");
        Vector3 colliderChasisT1Size = LeTamanhoVector3(ref ini, "collision2");
        Vector3 colliderChasisT2Size = LeTamanhoVector3(ref ini, "collision3");

        // Only paths at this point; the lit-state textures are loaded after the wheels, and
        // CarregaTextura receives the zzz path for any key that is missing.
        FiletxCockpitOn = filestexturesFolder + ini.ReadValue("specialTextures", "cockpitLightsOn", zzz);
        FileCockpitBackgroundOn = filestexturesFolder + ini.ReadValue("specialTextures", "cockpitBackgroundOn", zzz);
        FiletxPointersOn = filestexturesFolder + ini.ReadValue("specialTextures", "pointersLightsOn", zzz);
        FiletxExternalOn = filestexturesFolder + ini.ReadValue("specialTextures", "externalLightsOn", zzz);
        FiletxInternalOn = filestexturesFolder + ini.ReadValue("specialTextures", "internalLightsOn", zzz);
        FiletxStopRequestOn = filestexturesFolder + ini.ReadValue("specialTextures", "stopRequestLightsOn", zzz);
        FiletxPassengerOn = filestexturesFolder + ini.ReadValue("specialTextures", "passengerLightsOn", zzz);

        // Set by the templates whose use depends on ProtonConstantes.podeUsarOnibusBloqueados
        // below.
        bool buscaMapaAlturaFolhaPorta = false;

        // The template chooses the prefab and whether the bus has one or two trailing sections.
        // The 8x2, articulated and truck templates also set buscaMapaAlturaFolhaPorta, which gates
        // loading further down. If the name matches no case, baseDoBus1 is not assigned here.
        switch (busTemplate)
        {
            // The plain rigid templates leave both section flags false, so no trailing rigidbody,
            // controller, collider or seat group is looked up.
            case "4x2":
                this.baseDoBus1 = UnityEngine.Object.Instantiate(Resources.Load("baseBusMod4x2", typeof(GameObject))) as GameObject;
                this.scriptSetupMods = this.baseDoBus1.GetComponent<SetupModsCyveviaBus>();

                ehArticulado = false;
                ehBiarticulado = false;
                break;

            case "4x2_forward":
                this.baseDoBus1 = UnityEngine.Object.Instantiate(Resources.Load("baseBusMod4x2forwarddrive", typeof(GameObject))) as GameObject;
                this.scriptSetupMods = this.baseDoBus1.GetComponent<SetupModsCyveviaBus>();

                ehArticulado = false;
                ehBiarticulado = false;
                break;

            case "4x4":
                this.baseDoBus1 = UnityEngine.Object.Instantiate(Resources.Load("baseBusMod4x4", typeof(GameObject))) as GameObject;
                this.scriptSetupMods = this.baseDoBus1.GetComponent<SetupModsCyveviaBus>();


                ehArticulado = false;
                ehBiarticulado = false;
                break;

            case "6x2":
                this.baseDoBus1 = UnityEngine.Object.Instantiate(Resources.Load("baseBusMod6x2", typeof(GameObject))) as GameObject;
                this.scriptSetupMods = this.baseDoBus1.GetComponent<SetupModsCyveviaBus>();


                ehArticulado = false;
                ehBiarticulado = false;
                break;

            case "6x2_nodirectional":
                this.baseDoBus1 = UnityEngine.Object.Instantiate(Resources.Load("baseBusMod6x2semdirecional", typeof(GameObject))) as GameObject;
                this.scriptSetupMods = this.baseDoBus1.GetComponent<SetupModsCyveviaBus>();


                ehArticulado = false;
                ehBiarticulado = false;
                break;

            // The 8x2 templates stay single-section but are still among the restricted ones.
            case "8x2":
                this.baseDoBus1 = UnityEngine.Object.Instantiate(Resources.Load("baseBusMod8x2", typeof(GameObject))) as GameObject;
                this.scriptSetupMods = this.baseDoBus1.GetComponent<SetupModsCyveviaBus>();


                ehArticulado = false;
                ehBiarticulado = false;

                buscaMapaAlturaFolhaPorta = true;
                break;

            case "8x2_nodirectional":
                this.baseDoBus1 = UnityEngine.Object.Instantiate(Resources.Load("baseBusMod8x2semdirecional", typeof(GameObject))) as GameObject;
                this.scriptSetupMods = this.baseDoBus1.GetComponent<SetupModsCyveviaBus>();


                ehArticulado = false;
                ehBiarticulado = false;

                buscaMapaAlturaFolhaPorta = true;
                break;

            // The articulated and truck templates all set ehArticulado, so their first trailing
            // root, rigidbody and controller are looked up later; only biarticulated also sets
            // ehBiarticulado.
            case "articulated_puller":
                this.baseDoBus1 = UnityEngine.Object.Instantiate(Resources.Load("baseBusModArticPuller", typeof(GameObject))) as GameObject;
                this.scriptSetupMods = this.baseDoBus1.GetComponent<SetupModsCyveviaBus>();


                ehArticulado = true;
                ehBiarticulado = false;

                buscaMapaAlturaFolhaPorta = true;
                break;

            case "articulated_pusher":
                this.baseDoBus1 = UnityEngine.Object.Instantiate(Resources.Load("baseBusModArticPusher", typeof(GameObject))) as GameObject;
                this.scriptSetupMods = this.baseDoBus1.GetComponent<SetupModsCyveviaBus>();


                ehArticulado = true;
                ehBiarticulado = false;

                buscaMapaAlturaFolhaPorta = true;

                break;

            case "articulated_pusher_double":
                this.baseDoBus1 = UnityEngine.Object.Instantiate(Resources.Load("baseBusModArticUDA", typeof(GameObject))) as GameObject;
                this.scriptSetupMods = this.baseDoBus1.GetComponent<SetupModsCyveviaBus>();


                ehArticulado = true;
                ehBiarticulado = false;

                buscaMapaAlturaFolhaPorta = true;
                break;

            // The only template with two trailing sections; it enables every T2 lookup, aero
            // surface group 3 and the second collider.
            case "biarticulated":
                this.baseDoBus1 = UnityEngine.Object.Instantiate(Resources.Load("baseBusModBiartic", typeof(GameObject))) as GameObject;
                this.scriptSetupMods = this.baseDoBus1.GetComponent<SetupModsCyveviaBus>();


                ehArticulado = true;
                ehBiarticulado = true;

                buscaMapaAlturaFolhaPorta = true;
                break;

            case "truck_4x2_2":
                this.baseDoBus1 = UnityEngine.Object.Instantiate(Resources.Load("baseBusModCarreta4x2_2eixost1", typeof(GameObject))) as GameObject;
                this.scriptSetupMods = this.baseDoBus1.GetComponent<SetupModsCyveviaBus>();


                ehArticulado = true;
                ehBiarticulado = false;

                buscaMapaAlturaFolhaPorta = true;
                break;

            case "truck_4x2_3":
                this.baseDoBus1 = UnityEngine.Object.Instantiate(Resources.Load("baseBusModCarreta4x2_3eixost1", typeof(GameObject))) as GameObject;
                this.scriptSetupMods = this.baseDoBus1.GetComponent<SetupModsCyveviaBus>();


                ehArticulado = true;
                ehBiarticulado = false;

                buscaMapaAlturaFolhaPorta = true;
                break;

            case "truck_6x2_2":
                this.baseDoBus1 = UnityEngine.Object.Instantiate(Resources.Load("baseBusModCarreta6x2_2eixost1", typeof(GameObject))) as GameObject;
                this.scriptSetupMods = this.baseDoBus1.GetComponent<SetupModsCyveviaBus>();


                ehArticulado = true;
                ehBiarticulado = false;

                buscaMapaAlturaFolhaPorta = true;
                break;

            case "truck_6x2_3":
                this.baseDoBus1 = UnityEngine.Object.Instantiate(Resources.Load("baseBusModCarreta6x2_3eixost1", typeof(GameObject))) as GameObject;
                this.scriptSetupMods = this.baseDoBus1.GetComponent<SetupModsCyveviaBus>();

                ehArticulado = true;
                ehBiarticulado = false;

                buscaMapaAlturaFolhaPorta = true;
                break;

            case "truck_6x4_2":
                this.baseDoBus1 = UnityEngine.Object.Instantiate(Resources.Load("baseBusModCarreta6x4_2eixost1", typeof(GameObject))) as GameObject;
                this.scriptSetupMods = this.baseDoBus1.GetComponent<SetupModsCyveviaBus>();


                ehArticulado = true;
                ehBiarticulado = false;

                buscaMapaAlturaFolhaPorta = true;
                break;

            case "truck_6x4_3":
                this.baseDoBus1 = UnityEngine.Object.Instantiate(Resources.Load("baseBusModCarreta6x4_3eixost1", typeof(GameObject))) as GameObject;
                this.scriptSetupMods = this.baseDoBus1.GetComponent<SetupModsCyveviaBus>();


                ehArticulado = true;
                ehBiarticulado = false;

                buscaMapaAlturaFolhaPorta = true;

                break;
        }

        // podeCarregarModsArticulados is evaluated for every template, but it only matters when
        // buscaMapaAlturaFolhaPorta was set by the switch above.
        bool podeCarregarModsArticulados = ProtonConstantes.podeUsarOnibusBloqueados();
        bool podeCarregar = false;

        // The other templates always load. The 8x2, articulated and truck templates load only when
        // podeUsarOnibusBloqueados allows it.
        if (podeCarregarModsArticulados || !buscaMapaAlturaFolhaPorta)
        {
            podeCarregar = true;
        }

        if (buscaMapaAlturaFolhaPorta)
        {
            if (podeCarregarModsArticulados)
            {
                Debug.Log("Vai carregar mod de articulado: OK");
                podeCarregar = true;
            }
            else
            {
                Debug.Log("MOD DE ARTICULADO NAO DISPONIVEL, recurso extra apenas para colaboradores!");

                try
                {

                }
                catch
                {
                    Debug.LogError("ERRO AO ATIVAR O DEMO PRETO E BRANCO!");
                    this.baseDoBus1 = null;
                }

                podeCarregar = false;
            }
        }

        // Both branches hide the test message; the only difference is that a restricted template
        // without permission also instantiates the audioDemo resource. The build continues past
        // this point in either case.
        if (podeCarregar)
        {
            CyveviaMobileControls.instance.DesativaMsgDeTeste();
        }
        else
        {
            CyveviaMobileControls.instance.DesativaMsgDeTeste();
            Instantiate(Resources.Load("audioDemo"));
        }

        // Reached when busTemplate matched no case above, so there is no prefab to build on.
        if (this.baseDoBus1 == null)
        {
            Debug.LogError("Nao achou a base do bus na pasta resources!");
            return null;
        }


        // The root object takes the mod file id as its name.
        this.baseDoBus1.name = idDoBus;

        //variaveis

        Cyvevia.CYVEVIAControlesBus scriptCYVEVIA = this.baseDoBus1.GetComponent<Cyvevia.CYVEVIAControlesBus>();
        // Stored in the field before any sound helper runs, because CriaAudioSource writes into
        // it.
        scriptCyveviaControlesBusProsSons = scriptCYVEVIA;

        CYVEVIACtrlPortasPeds scriptCYVEVIAPortaPeds = this.baseDoBus1.GetComponent<CYVEVIACtrlPortasPeds>();

        Rigidbody rbd = this.baseDoBus1.GetComponent<Rigidbody>();
        Rigidbody rbT1 = null;

        // The trailing rigidbodies stay null for templates without those sections; the aero
        // surfaces and the mass code below accept or test that.
        if (ehArticulado)
        {
            try
            {
                rbT1 = this.scriptSetupMods.rootT1Tech.gameObject.GetComponent<Rigidbody>();
            }
            catch
            {

            }
        }

        Rigidbody rbT2 = null;

        if (ehBiarticulado)
        {
            try
            {
                rbT2 = this.scriptSetupMods.rootT2Tech.gameObject.GetComponent<Rigidbody>();
            }
            catch
            {

            }
        }

        scriptCYVEVIA.ehMod = true;

        // Imported models are parented under the controls script's mesh root rather than directly
        // under the template root.
        Transform meshRoot = scriptCYVEVIA.meshRootPrasCamadas.transform;

        // Aerodynamic surfaces come from aeroSurface1_1, aeroSurface1_2 and so on until the first
        // missing section. Each adds a CyveviaVPAeroSurface acting on the front rigidbody, with
        // drag 0.1 and downforce 0.4 by default.
        bool sairAeroMod = false;
        int contAeros = 0;

        while (!sairAeroMod)
        {
            contAeros++;
            string nomeDaSessao = "aeroSurface1_" + contAeros.ToString();

            try
            {
                if (ini.IsSectionExists(nomeDaSessao))
                {
                    GameObject aero = new GameObject();
                    aero.name = nomeDaSessao;
                    aero.transform.SetParent(this.baseDoBus1.transform);
                    aero.transform.localPosition = LePosicaoVector3(ref ini, nomeDaSessao);
                    CyveviaVPAeroSurface cyveviaAero = aero.AddComponent<CyveviaVPAeroSurface>();
                    cyveviaAero.rb = rbd;
                    cyveviaAero.dragCoefficient = (float)ini.ReadValue(nomeDaSessao, "drag", 0.1f);
                    cyveviaAero.downforceCoefficient = (float)ini.ReadValue(nomeDaSessao, "downforce", 0.4f);
                }
                else
                {
                    sairAeroMod = true;
                }
            }
            catch
            {
                sairAeroMod = true;
            }
        }

        // Same scheme for aeroSurface2_N on the first trailing root and its rigidbody, which is
        // null when the template is not articulated.
        bool sairAeroMod2 = false;
        int contAeros2 = 0;

        while (!sairAeroMod2)
        {
            contAeros2++;
            string nomeDaSessao = "aeroSurface2_" + contAeros2.ToString();

            try
            {
                if (ini.IsSectionExists(nomeDaSessao))
                {
                    GameObject aero = new GameObject();
                    aero.name = nomeDaSessao;
                    aero.transform.SetParent(this.scriptSetupMods.rootT1Tech);
                    aero.transform.localPosition = LePosicaoVector3(ref ini, nomeDaSessao);
                    CyveviaVPAeroSurface cyveviaAero = aero.AddComponent<CyveviaVPAeroSurface>();
                    cyveviaAero.rb = rbT1;
                    cyveviaAero.dragCoefficient = (float)ini.ReadValue(nomeDaSessao, "drag", 0.1f);
                    cyveviaAero.downforceCoefficient = (float)ini.ReadValue(nomeDaSessao, "downforce", 0.4f);
                }
                else
                {
                    sairAeroMod2 = true;
                }
            }
            catch
            {
                sairAeroMod2 = true;
            }
        }

        // And for aeroSurface3_N on the second trailing root, using the rigidbody that only
        // biarticulated templates provide.
        bool sairAeroMod3 = false;
        int contAeros3 = 0;

        while (!sairAeroMod3)
        {
            contAeros3++;
            string nomeDaSessao = "aeroSurface3_" + contAeros3.ToString();

            try
            {
                if (ini.IsSectionExists(nomeDaSessao))
                {
                    GameObject aero = new GameObject();
                    aero.name = nomeDaSessao;
                    aero.transform.SetParent(this.scriptSetupMods.rootT2Tech);
                    aero.transform.localPosition = LePosicaoVector3(ref ini, nomeDaSessao);
                    CyveviaVPAeroSurface cyveviaAero = aero.AddComponent<CyveviaVPAeroSurface>();
                    cyveviaAero.rb = rbT2;
                    cyveviaAero.dragCoefficient = (float)ini.ReadValue(nomeDaSessao, "drag", 0.1f);
                    cyveviaAero.downforceCoefficient = (float)ini.ReadValue(nomeDaSessao, "downforce", 0.4f);
                }
                else
                {
                    sairAeroMod3 = true;
                }
            }
            catch
            {
                sairAeroMod3 = true;
            }
        }


        // The complaint speeds are the last values read from the main INI; closing it frees the
        // shared parser for the skin file.
        scriptCYVEVIA.maxSpeedToComplain = (float)ini.ReadValue("extras", "maxSpeedToComplain", 70.0);
        scriptCYVEVIA.minSpeedToComplain = (float)ini.ReadValue("extras", "minSpeedToComplain", 20.0);
        ini.Close();

        // / skins
        try
        {
            Debug.Log("Tentando carregar skins: " + skinToLoad);

            // A missing skin INI leaves every slot empty, so the models keep their own textures.
            if (File.Exists(skinToLoad))
            {
                Debug.Log("Carregando skins: " + skinToLoad);

                ini.Open(skinToLoad);

                // skin001 to skin009 fill slots 1 to 9 and skin010 fills slot 0; each value is a
                // file name inside the skins folder.
                string filetexture = fileskin + ini.ReadValue("skin", "skin001", zzz);

                if (File.Exists(filetexture))
                {
                    CarregaSkinAgora(ref sk1, ref temSk1, filetexture);
                }

                filetexture = fileskin + ini.ReadValue("skin", "skin002", zzz);
                if (File.Exists(filetexture))
                {
                    CarregaSkinAgora(ref sk2, ref temSk2, filetexture);
                }

                filetexture = fileskin + ini.ReadValue("skin", "skin003", zzz);
                if (File.Exists(filetexture))
                {
                    CarregaSkinAgora(ref sk3, ref temSk3, filetexture);
                }

                filetexture = fileskin + ini.ReadValue("skin", "skin004", zzz);
                if (File.Exists(filetexture))
                {
                    CarregaSkinAgora(ref sk4, ref temSk4, filetexture);
                }

                filetexture = fileskin + ini.ReadValue("skin", "skin005", zzz);
                if (File.Exists(filetexture))
                {
                    CarregaSkinAgora(ref sk5, ref temSk5, filetexture);
                }

                filetexture = fileskin + ini.ReadValue("skin", "skin006", zzz);
                if (File.Exists(filetexture))
                {
                    CarregaSkinAgora(ref sk6, ref temSk6, filetexture);
                }

                filetexture = fileskin + ini.ReadValue("skin", "skin007", zzz);
                if (File.Exists(filetexture))
                {
                    CarregaSkinAgora(ref sk7, ref temSk7, filetexture);
                }

                filetexture = fileskin + ini.ReadValue("skin", "skin008", zzz);
                if (File.Exists(filetexture))
                {
                    CarregaSkinAgora(ref sk8, ref temSk8, filetexture);
                }

                filetexture = fileskin + ini.ReadValue("skin", "skin009", zzz);
                if (File.Exists(filetexture))
                {
                    CarregaSkinAgora(ref sk9, ref temSk9, filetexture);
                }

                filetexture = fileskin + ini.ReadValue("skin", "skin010", zzz);
                if (File.Exists(filetexture))
                {
                    CarregaSkinAgora(ref sk0, ref temSk0, filetexture);
                }
                ini.Close();
            }

        }
        catch
        {
            // An exception while loading skins closes the parser so the models file can be opened
            // next; slots already loaded stay loaded.
            ini.Close();
        }

        ////fim do carregamento de skins

        //modelo 3d

        Vector3 steering_w_pos = Vector3.zero,
                steering_wr = Vector3.zero;

        bool steering_wrx = false,
             steering_wry = false,
             steering_wrz = false;

        Vector3 speed_pos = Vector3.zero,
                speed_rot = Vector3.zero;

        // Needle defaults: full scale maps to 230 degrees at 120 for speed and at 3010 for rpm,
        // unless the speed or rpm section of the models file sets maxAngle and maxValue.
        float speed_maxangle = 230.0f, speed_maxvalue = 120.0f;

        Vector3 rpm_pos = Vector3.zero,
                rpm_rot = Vector3.zero;

        float rpm_maxangle = 230.0f, rpm_maxvalue = 3010.0f;

        if (File.Exists(filemodel1))
        {
            ini.Open(filemodel1);

            // The 3DS importer takes texture files from the mod's textures folder.
            _3DSReader.TexturePath = filestexturesFolder;

            bool saida1 = false;
            int i = 1;

            // Imports model1, model2 and so on from part1_3ds. If model1 itself is missing nothing
            // is imported, and the bus is built without a body mesh.
            while (!saida1)
            {
                string key1 = "model" + i.ToString();

                string filemodel1_1 = baseDir + ini.ReadValue("part1_3ds", key1, "zzz");

                Debug.Log("Carregar 3ds: " + filemodel1_1);

                if (File.Exists(filemodel1_1))
                {
                    GameObject temp1 = null;

                    bool soCarrega = false;
                    // A path containing MEPCONTROL.sSufixoArquivoC1 is imported with Import3DS_C1;
                    // any other path uses Import3DS.
                    soCarrega = filemodel1_1.Contains(MEPCONTROL.sSufixoArquivoC1);

                    // When MEPCONTROL.gerarModCodificado is set, each plain model is also passed
                    // to SalvaModeloC1 before import; a failure there is ignored and the import
                    // still runs.
                    if(!soCarrega && MEPCONTROL.gerarModCodificado)
                    {
                        try
                        {
                            _3DSReader.SalvaModeloC1(filemodel1_1);
                        }
                        catch
                        {

                        }
                    }

                    try
                    {
                        if (soCarrega)
                        {
                            temp1 = _3DSReader.Import3DS_C1(filemodel1_1);
                        }
                        else
                        {
                            temp1 = _3DSReader.Import3DS(filemodel1_1);
                        }
                    }
                    catch (Exception Ex)
                    {
                        Debug.LogError("DEU RUIM AO CARREGAR O 3D: " + filemodel1_1 + " " + Ex.ToString());
                        temp1 = null;
                    }

                    // A single model that fails to import aborts the whole bus load with null; the
                    // models file is closed and the half-built bus removed.
                    if (temp1 == null)
                    {
                        Debug.LogError("Nao carregou o modelo!");
                        ini.Close();
                        UnityEngine.Object.Destroy(this.baseDoBus1);
                        return null;
                    }

                    // Each model goes under the mesh root, takes the mod name and the template's
                    // layer, and is placed from modelN_posX/Y/Z with no rotation.
                    temp1.transform.SetParent(meshRoot);
                    temp1.name = busName;
                    temp1.layer = this.baseDoBus1.layer;

                    Vector3 posicao = Vector3.zero;

                    posicao.x = (float)ini.ReadValue("part1_3ds", key1 + "_posX", 0.0);
                    posicao.y = (float)ini.ReadValue("part1_3ds", key1 + "_posY", 0.0);
                    posicao.z = (float)ini.ReadValue("part1_3ds", key1 + "_posZ", 0.0);
                    temp1.transform.localPosition = posicao;
                    temp1.transform.localRotation = Quaternion.identity;


                    // Shaders first, then skins, so a _ref001_ mirror material created by the
                    // first call can still receive a skin texture when its name also has a skin
                    // tag.
                    AjeitaShadersMateriais(ref temp1);
                    AjeitaSkin(ref temp1);
                    // The loop stops as soon as the next numbered model file is missing, so a gap
                    // in the numbering ends the import even if later models exist.
                    i = i + 1;

                    string filemodel1_2 = baseDir + ini.ReadValue("part1_3ds", "model" + i.ToString(), "zzz");
                    if (!File.Exists(filemodel1_2))
                    {
                        saida1 = true;
                    }
                }
                else
                {
                    saida1 = true;
                }
            }

            steering_w_pos = LePosicaoVector3(ref ini, "steering_wheel");
            steering_wr = LeRotacaoVector3(ref ini, "steering_wheel");

            steering_wrx = ini.ReadValue("steering_wheel", "rotate_on_X", 0) == 1;
            steering_wry = ini.ReadValue("steering_wheel", "rotate_on_Y", 0) == 1;
            steering_wrz = ini.ReadValue("steering_wheel", "rotate_on_Z", 0) == 1;

            // totalTurningAngle falls back to the controls script's current value when the key is
            // absent.
            scriptCYVEVIA.maxGrausGiroVolante = (float)ini.ReadValue("steering_wheel", "totalTurningAngle", scriptCYVEVIA.maxGrausGiroVolante);

            speed_pos = LePosicaoVector3(ref ini, "speed");
            speed_rot = LeRotacaoVector3(ref ini, "speed");

            speed_maxangle = (float)ini.ReadValue("speed", "maxAngle", speed_maxangle);
            speed_maxvalue = (float)ini.ReadValue("speed", "maxValue", speed_maxvalue);

            rpm_pos = LePosicaoVector3(ref ini, "rpm");
            rpm_rot = LeRotacaoVector3(ref ini, "rpm");

            rpm_maxangle = (float)ini.ReadValue("rpm", "maxAngle", rpm_maxangle);
            rpm_maxvalue = (float)ini.ReadValue("rpm", "maxValue", rpm_maxvalue);

            // Steering wheel and gauge data come from this same models file, so without it they
            // keep the defaults declared above.
            ini.Close();
        }

        // Applied now that the template exists. Disabling also destroys the controls script's
        // exhaust smoke object and turns its animation off.
        if (temPosSmoke)
        {
            scriptSetupMods.smokeParticles.localPosition = smokePosition;
            // Rotation goes to eulerAngles, a world-space rotation, while the position above is
            // local.
            scriptSetupMods.smokeParticles.eulerAngles = smokeRotation;
        }
        else
        {
            scriptSetupMods.smokeParticles.gameObject.SetActive(false);
            try
            {
                UnityEngine.Object.Destroy(scriptCYVEVIA.fumacaEscapamento.gameObject);
            }
            catch
            {

            }
            scriptCYVEVIA.animarFumacaEscapamento = false;
        }

        if (temPosCat)
        {
            scriptCYVEVIA.posCatraca.localPosition = catPosition;
        }
        else
        {
            scriptCYVEVIA.posCatraca = null;
        }

        // The front centre of mass is set directly; the trailing ones are in try blocks so
        // templates without those transforms skip them.
        scriptSetupMods.CoM.localPosition = centerOfMassPos1;

        try
        {
            scriptSetupMods.CoMT1.localPosition = centerOfMassPos2;
        }
        catch
        {
        }


        try
        {
            scriptSetupMods.CoMT2.localPosition = centerOfMassPos3;
        }
        catch
        {
        }


        try
        {
            // Joint anchors are set only when the template has those joints.
            if (scriptSetupMods.jointT1 != null)
            {
                scriptSetupMods.jointT1.anchor = jointTPosition;
            }
        }
        catch
        {
        }


        try
        {
            if (scriptSetupMods.jointT2 != null)
            {
                scriptSetupMods.jointT2.anchor = joint2TPosition;
            }
        }
        catch
        {
        }

        // Mirror cameras, driver head and passenger camera are placed at the positions read from
        // the main INI earlier.
        scriptSetupMods.camLeftMirror.localPosition = mirrorPosE;
        scriptSetupMods.camRightMirror.localPosition = mirrorPosD;
        scriptSetupMods.camMiddleMirror.localPosition = mirrorPosC;
        scriptSetupMods.posDriverHead.localPosition = posDriverHead;

        try
        {
            // Gives the driver head its own 1 kg rigidbody, hinged to the bus body with a spring
            // of 20 and a damper of 1 pulling it back to angle 0, so the head can move relative to
            // the body and settle back. The null checks cover AddComponent returning null; any
            // exception skips the rest.
            Rigidbody r_g_body = scriptSetupMods.posDriverHead.gameObject.AddComponent<Rigidbody>();
            if (r_g_body)
            {
                r_g_body.isKinematic = false;
                r_g_body.useGravity = true;
                r_g_body.mass = 1.0f;
                r_g_body.drag = 0.0f;
                r_g_body.angularDrag = 0.05f;
            }
            HingeJoint h_joint = scriptSetupMods.posDriverHead.gameObject.AddComponent<HingeJoint>();
            if (h_joint)
            {
                h_joint.connectedBody = scriptCYVEVIA.corpoRigido;
                h_joint.anchor = Vector3.zero;
                h_joint.axis = new Vector3(5.0f, 1.0f, 0.0f);
                h_joint.useSpring = true;
                JointSpring jSpr;
                jSpr = new JointSpring();
                jSpr.spring = 20.0f;
                jSpr.damper = 1.0f;
                jSpr.targetPosition = 0.0f;
                h_joint.spring = jSpr;
            }
        }
        catch
        {
        }

        scriptSetupMods.posPassengerCam.localPosition = posPassCam;
        scriptSetupMods.posDriverHumanoid.localPosition = posDriverHumanoid;
        scriptCYVEVIA.temCobrador = temCobrador;
        // Only when enabled is the ticket-taker anchor placed and InstanciaCobrador called.
        if (scriptCYVEVIA.temCobrador)
        {
            scriptSetupMods.posTicketTakerHumanoid.localPosition = posTicketTaker;
            scriptSetupMods.posTicketTakerHumanoid.eulerAngles = rotTicketTaker;
            scriptCYVEVIA.posCobrador = scriptSetupMods.posTicketTakerHumanoid;
            scriptCYVEVIA.InstanciaCobrador();
        }


        // The lights file is optional; without it no flat light quads are created and the
        // template's interior lights keep their prefab settings.
        if (File.Exists(filelights1))
        {
            ini.Open(filelights1);
            // blinking_speed defaults to 0.8 and becomes the controls script's blinker interval.
            scriptCYVEVIA.intervaloDasSetas = (float)ini.ReadValue("lights_settings", "blinking_speed", 0.8f);

            scriptSetupMods.posProjectorFarolAlto.localPosition = LePosicaoVector3(ref ini, "high_beam_projector");
            scriptSetupMods.posProjectorFarolBaixo.localPosition = LePosicaoVector3(ref ini, "low_beam_projector");

            // Each call scans its own numbered prefix, e.g. right_blinker_1, right_blinker_2 and
            // so on.
            CriaLuzesDeTexturaPlana(ref ini, "right_blinker_", TiposDeLuz.setaDireita);
            CriaLuzesDeTexturaPlana(ref ini, "left_blinker_", TiposDeLuz.setaEsquerda);
            CriaLuzesDeTexturaPlana(ref ini, "reverse_", TiposDeLuz.re);
            CriaLuzesDeTexturaPlana(ref ini, "low_beam_", TiposDeLuz.farolBaixo);
            CriaLuzesDeTexturaPlana(ref ini, "high_beam_", TiposDeLuz.farolAlto);
            CriaLuzesDeTexturaPlana(ref ini, "brake_", TiposDeLuz.freio);

            // Interior lights whose sections are missing from the file are disabled by
            // ConfiguraPointLight.
            ConfiguraPointLight(ref ini, "interior_light_1", scriptSetupMods.parentLuzInterna1, scriptSetupMods.luzInterna1);
            ConfiguraPointLight(ref ini, "interior_light_2", scriptSetupMods.parentLuzInterna2, scriptSetupMods.luzInterna2);
            ConfiguraPointLight(ref ini, "interior_light_3", scriptSetupMods.parentLuzInterna3, scriptSetupMods.luzInterna3);
            ConfiguraPointLight(ref ini, "interior_lights_combined", scriptSetupMods.parentLuzUnicaMobile, scriptSetupMods.luzInternaUnicaMobile);

            ini.Close();
        }

        // The trailing controllers are fetched so ConfiguraMotorAgora can be applied to them as
        // well.
        VPVehicleController scriptVP = this.baseDoBus1.GetComponent<VPVehicleController>();

        VPVehicleController scriptVPt1 = null;

        if (ehArticulado)
        {
            try
            {
                scriptVPt1 = this.scriptSetupMods.rootT1Tech.gameObject.GetComponent<VPVehicleController>();
            }
            catch
            {

            }
        }

        VPVehicleController scriptVPt2 = null;

        if (ehBiarticulado)
        {
            try
            {
                scriptVPt2 = this.scriptSetupMods.rootT2Tech.gameObject.GetComponent<VPVehicleController>();
            }
            catch
            {

            }
        }


        // Front body mass and box collider come from mass1 and collision1.
        rbd.mass = mass1;
        BoxCollider rbdBc = this.baseDoBus1.GetComponent<BoxCollider>();
        rbdBc.center = colliderCar;
        rbdBc.size = colliderCarSize;

        if (ehArticulado)
        {
            try
            {
                if (rbT1 != null)
                {
                    rbT1.mass = mass2;
                    BoxCollider rbT1Bc = this.scriptSetupMods.rootT1Tech.gameObject.GetComponent<BoxCollider>();
                    rbT1Bc.center = colliderChasisT1;
                    rbT1Bc.size = colliderChasisT1Size;
                }
            }
            catch
            {

            }
        }

        if (ehBiarticulado)
        {
            try
            {
                if (rbT2 != null)
                {
                    rbT2.mass = mass3;
                    BoxCollider rbT2Bc = this.scriptSetupMods.rootT2Tech.gameObject.GetComponent<BoxCollider>();
                    rbT2Bc.center = colliderChasisT2;
                    rbT2Bc.size = colliderChasisT2Size;
                }
            }
            catch
            {

            }
        }




        // True only when the engine file for the current gearbox mode exists and opened; otherwise
        // every controller keeps the template's engine settings.
        bool carregaMotorOk = false;


        try
        {
            if (MEPCONTROL.usarBusManual)
            {
                if (File.Exists(filemotor1_manual))
                {
                    ini.Open(filemotor1_manual);
                    scriptCYVEVIA.ehCambioManual = true;
                    carregaMotorOk = true;
                }
            }
            else
            {
                if (File.Exists(filemotor1_auto))
                {
                    ini.Open(filemotor1_auto);
                    scriptCYVEVIA.ehCambioManual = false;
                    carregaMotorOk = true;
                }
            }

        }
        catch
        {
            carregaMotorOk = false;
        }


        //COMECA CONFIGURACAO DO MOTOR ORIGINAL AQUI
        if (carregaMotorOk)
        {
            Debug.Log("vai configurar o motor...");
            // The same open engine file is applied to the front controller and then to each
            // trailing one that was found, and closed only afterwards.
            ConfiguraMotorAgora(scriptVP, ref ini);

            if (ehArticulado)
            {
                if (scriptVPt1 != null)
                {
                    ConfiguraMotorAgora(scriptVPt1, ref ini);
                }
            }

            if (ehBiarticulado)
            {
                if (scriptVPt2 != null)
                {
                    ConfiguraMotorAgora(scriptVPt2, ref ini);
                }
            }

            ini.Close();
        }

        //fim configuracao do carregamento do INI

        //comeca o carregamento das rodas
        if (File.Exists(filewheels1))
        {
            ini.Open(filewheels1);

            // The wheel sections read depend on the template: 4 for the 4x2 and 4x4 types; 6 for
            // 6x2 and the two-section articulated types; 8 for 8x2, pusher_double, biarticulated
            // and truck_4x2_2; 10 for truck_4x2_3, truck_6x2_2 and truck_6x4_2; 12 for the _3
            // trucks. A template missing from every branch configures no wheels.
            if (busTemplate == "4x2" || busTemplate == "4x2_forward" || busTemplate == "4x4")
            {
                ConfiguraRoda(ref scriptSetupMods.clLeftWheel1, ref ini, "leftwheel1", scriptSetupMods.parentLeftWheel1);
                ConfiguraRoda(ref scriptSetupMods.clLeftWheel2, ref ini, "leftwheel2", scriptSetupMods.parentLeftWheel2);
                ConfiguraRoda(ref scriptSetupMods.clRightWheel1, ref ini, "rightwheel1", scriptSetupMods.parentRightWheel1);
                ConfiguraRoda(ref scriptSetupMods.clRightWheel2, ref ini, "rightwheel2", scriptSetupMods.parentRightWheel2);
            }
            else if (busTemplate == "6x2" || busTemplate == "6x2_nodirectional" || busTemplate == "articulated_puller"
                || busTemplate == "articulated_pusher")
            {
                ConfiguraRoda(ref scriptSetupMods.clLeftWheel1, ref ini, "leftwheel1", scriptSetupMods.parentLeftWheel1);
                ConfiguraRoda(ref scriptSetupMods.clLeftWheel2, ref ini, "leftwheel2", scriptSetupMods.parentLeftWheel2);
                ConfiguraRoda(ref scriptSetupMods.clLeftWheel3, ref ini, "leftwheel3", scriptSetupMods.parentLeftWheel3);
                ConfiguraRoda(ref scriptSetupMods.clRightWheel1, ref ini, "rightwheel1", scriptSetupMods.parentRightWheel1);
                ConfiguraRoda(ref scriptSetupMods.clRightWheel2, ref ini, "rightwheel2", scriptSetupMods.parentRightWheel2);
                ConfiguraRoda(ref scriptSetupMods.clRightWheel3, ref ini, "rightwheel3", scriptSetupMods.parentRightWheel3);
            }
            else if (busTemplate == "8x2" || busTemplate == "8x2_nodirectional"
                || busTemplate == "articulated_pusher_double" || busTemplate == "biarticulated"
                || busTemplate == "truck_4x2_2")
            {
                ConfiguraRoda(ref scriptSetupMods.clLeftWheel1, ref ini, "leftwheel1", scriptSetupMods.parentLeftWheel1);
                ConfiguraRoda(ref scriptSetupMods.clLeftWheel2, ref ini, "leftwheel2", scriptSetupMods.parentLeftWheel2);
                ConfiguraRoda(ref scriptSetupMods.clLeftWheel3, ref ini, "leftwheel3", scriptSetupMods.parentLeftWheel3);
                ConfiguraRoda(ref scriptSetupMods.clLeftWheel4, ref ini, "leftwheel4", scriptSetupMods.parentLeftWheel4);
                ConfiguraRoda(ref scriptSetupMods.clRightWheel1, ref ini, "rightwheel1", scriptSetupMods.parentRightWheel1);
                ConfiguraRoda(ref scriptSetupMods.clRightWheel2, ref ini, "rightwheel2", scriptSetupMods.parentRightWheel2);
                ConfiguraRoda(ref scriptSetupMods.clRightWheel3, ref ini, "rightwheel3", scriptSetupMods.parentRightWheel3);
                ConfiguraRoda(ref scriptSetupMods.clRightWheel4, ref ini, "rightwheel4", scriptSetupMods.parentRightWheel4);
            }
            else if (busTemplate == "truck_4x2_3" || busTemplate == "truck_6x2_2" || busTemplate == "truck_6x4_2")
            {
                ConfiguraRoda(ref scriptSetupMods.clLeftWheel1, ref ini, "leftwheel1", scriptSetupMods.parentLeftWheel1);
                ConfiguraRoda(ref scriptSetupMods.clLeftWheel2, ref ini, "leftwheel2", scriptSetupMods.parentLeftWheel2);
                ConfiguraRoda(ref scriptSetupMods.clLeftWheel3, ref ini, "leftwheel3", scriptSetupMods.parentLeftWheel3);
                ConfiguraRoda(ref scriptSetupMods.clLeftWheel4, ref ini, "leftwheel4", scriptSetupMods.parentLeftWheel4);
                ConfiguraRoda(ref scriptSetupMods.clLeftWheel5, ref ini, "leftwheel5", scriptSetupMods.parentLeftWheel5);
                ConfiguraRoda(ref scriptSetupMods.clRightWheel1, ref ini, "rightwheel1", scriptSetupMods.parentRightWheel1);
                ConfiguraRoda(ref scriptSetupMods.clRightWheel2, ref ini, "rightwheel2", scriptSetupMods.parentRightWheel2);
                ConfiguraRoda(ref scriptSetupMods.clRightWheel3, ref ini, "rightwheel3", scriptSetupMods.parentRightWheel3);
                ConfiguraRoda(ref scriptSetupMods.clRightWheel4, ref ini, "rightwheel4", scriptSetupMods.parentRightWheel4);
                ConfiguraRoda(ref scriptSetupMods.clRightWheel5, ref ini, "rightwheel5", scriptSetupMods.parentRightWheel5);
            }
            else if (busTemplate == "truck_6x2_3" || busTemplate == "truck_6x4_3")
            {
                ConfiguraRoda(ref scriptSetupMods.clLeftWheel1, ref ini, "leftwheel1", scriptSetupMods.parentLeftWheel1);
                ConfiguraRoda(ref scriptSetupMods.clLeftWheel2, ref ini, "leftwheel2", scriptSetupMods.parentLeftWheel2);
                ConfiguraRoda(ref scriptSetupMods.clLeftWheel3, ref ini, "leftwheel3", scriptSetupMods.parentLeftWheel3);
                ConfiguraRoda(ref scriptSetupMods.clLeftWheel4, ref ini, "leftwheel4", scriptSetupMods.parentLeftWheel4);
                ConfiguraRoda(ref scriptSetupMods.clLeftWheel5, ref ini, "leftwheel5", scriptSetupMods.parentLeftWheel5);
                ConfiguraRoda(ref scriptSetupMods.clLeftWheel6, ref ini, "leftwheel6", scriptSetupMods.parentLeftWheel6);

                ConfiguraRoda(ref scriptSetupMods.clRightWheel1, ref ini, "rightwheel1", scriptSetupMods.parentRightWheel1);
                ConfiguraRoda(ref scriptSetupMods.clRightWheel2, ref ini, "rightwheel2", scriptSetupMods.parentRightWheel2);
                ConfiguraRoda(ref scriptSetupMods.clRightWheel3, ref ini, "rightwheel3", scriptSetupMods.parentRightWheel3);
                ConfiguraRoda(ref scriptSetupMods.clRightWheel4, ref ini, "rightwheel4", scriptSetupMods.parentRightWheel4);
                ConfiguraRoda(ref scriptSetupMods.clRightWheel5, ref ini, "rightwheel5", scriptSetupMods.parentRightWheel5);
                ConfiguraRoda(ref scriptSetupMods.clRightWheel6, ref ini, "rightwheel6", scriptSetupMods.parentRightWheel6);
            }
            ini.Close();
        }



        // Lit cockpit textures are loaded now; a missing background falls back to the lit panel
        // texture itself.
        scriptCYVEVIA.imgPainelAceso = CyveviaUtils.CarregaTextura(FiletxCockpitOn);
        scriptCYVEVIA.imgFundoPainelAceso = CyveviaUtils.CarregaTextura(FileCockpitBackgroundOn);

        try
        {
            if (scriptCYVEVIA.imgFundoPainelAceso == null)
            {
                scriptCYVEVIA.imgFundoPainelAceso = scriptCYVEVIA.imgPainelAceso;
            }
        }
        catch
        {

        }
        // The remaining lit textures are stored on the controls script as they are; a missing file
        // path is passed to CarregaTextura all the same.
        scriptCYVEVIA.imgPonteirosAcesos = CyveviaUtils.CarregaTextura(FiletxPointersOn);
        scriptCYVEVIA.texLanternasExtAcesas = CyveviaUtils.CarregaTextura(FiletxExternalOn);
        scriptCYVEVIA.imgInteriorAceso = CyveviaUtils.CarregaTextura(FiletxInternalOn);
        scriptCYVEVIA.imgParadaSolicitadaAcesa = CyveviaUtils.CarregaTextura(FiletxStopRequestOn);
        scriptCYVEVIA.texLampadasAcesa = CyveviaUtils.CarregaTextura(FiletxPassengerOn);

        // The route display component; the name scan below fills its renderer arrays.
        TrocaItinerario scriptTrocaItinerario = this.baseDoBus1.GetComponent<TrocaItinerario>();

        //carrega os sons do MOD
        try
        {
            // Sounds are optional; without the file no engine sound manager is created and none of
            // the named sounds below are made.
            if (File.Exists(filesounds1))
            {
                ini.Open(filesounds1);

                objSomManager = new GameObject();
                objSomManager.name = "SomMotorManager";
                objSomManager.transform.SetParent(this.baseDoBus1.transform);
                objSomManager.transform.localPosition = Vector3.zero;
                objSomManager.transform.localRotation = Quaternion.identity;

                // The engine sound manager sits on a new child at the bus origin and is registered
                // with the controls script; max_rpm, 3000 by default, is its rpm limit.
                CyveviaSomMotorManager sm = objSomManager.AddComponent<CyveviaSomMotorManager>();
                sm.maxRPMLimit = (float)ini.ReadValue("sound_manager", "max_rpm", 3000.0);
                scriptCYVEVIA.scriptRES = sm;
                scriptCYVEVIA.useRealisticSoundScript = true;

                Vector3 motor1Pos = LePosicaoVector3(ref ini, "engine_location");
                posicaoSomMotorProSom = motor1Pos;

                //carrega os sons


                try
                {
                    bool sairSons = false;
                    int contadorSons = 0;

                    // Engine sounds come from sound1, sound2 and so on until the first missing
                    // section. A section whose file does not exist is skipped, but the numbering
                    // continues.
                    while (!sairSons)
                    {
                        contadorSons++;
                        string nomeDaSessao = "sound" + contadorSons.ToString();

                        try
                        {

                            if (ini.IsSectionExists(nomeDaSessao))
                            {
                                string fileSound = baseDir + ini.ReadValue(nomeDaSessao, "file", "zzz");
                                if (File.Exists(fileSound))
                                {
                                    GameObject sou = new GameObject();
                                    sou.name = nomeDaSessao;

                                    // articulated_part again picks the section root; usePosEngine,
                                    // true by default, places the sound at engine_location instead
                                    // of the section's own position.
                                    int articulatedPartGo = ini.ReadValue(nomeDaSessao, "articulated_part", 1);
                                    switch (articulatedPartGo)
                                    {
                                        case 1:
                                            sou.transform.SetParent(objSomManager.transform);
                                            break;
                                        case 2:
                                            sou.transform.SetParent(this.scriptSetupMods.rootT1Tech);
                                            break;
                                        case 3:
                                            sou.transform.SetParent(this.scriptSetupMods.rootT2Tech);
                                            break;
                                    }


                                    bool usePosEngine = ini.ReadValue(nomeDaSessao, "usePosEngine", true);

                                    if (usePosEngine)
                                    {
                                        sou.transform.localPosition = motor1Pos;
                                    }
                                    else
                                    {
                                        sou.transform.localPosition = LePosicaoVector3(ref ini, nomeDaSessao);
                                    }

                                    sou.transform.localRotation = Quaternion.identity;

                                    MepSomMotor ssm = sou.AddComponent<MepSomMotor>();
                                    ssm.somMng = sm;
                                    ssm.onClip = CyveviaUtils.CarregaSom(fileSound);

                                    // whenToPlay chooses which cameras hear the sound; an unknown
                                    // value keeps the component's default.
                                    switch (ini.ReadValue(nomeDaSessao, "whenToPlay", "allCams"))
                                    {
                                        case "allCams":
                                            ssm.typeCam = MepSomMotor.whenToPlay.allCams;
                                            break;
                                        case "driverCam":
                                            ssm.typeCam = MepSomMotor.whenToPlay.driverCam;
                                            break;
                                        case "passengerCam":
                                            ssm.typeCam = MepSomMotor.whenToPlay.passengerCam;
                                            break;
                                        case "externalCam":
                                            ssm.typeCam = MepSomMotor.whenToPlay.externalCam;
                                            break;
                                        case "internalCam":
                                            ssm.typeCam = MepSomMotor.whenToPlay.internalCam;
                                            break;
                                    }

                                    ssm.useLowPassFilterOn = ini.ReadValue(nomeDaSessao, "useLowPassFilter", 0) == 1;
                                    ssm.lowPassFilterCutoffOn = (float)ini.ReadValue(nomeDaSessao, "lowPassFilterCuttoff", 5000.0);

                                    ssm.onPitchMultiplier = (float)ini.ReadValue(nomeDaSessao, "pitchMultiplier", 1.0);
                                    ssm.volMultiplier = (float)ini.ReadValue(nomeDaSessao, "volumeMultiplier", 1.0);
                                    ssm.onMinDist = (float)ini.ReadValue(nomeDaSessao, "minDist", 1.0);
                                    ssm.onMaxDist = (float)ini.ReadValue(nomeDaSessao, "maxDist", 100.0);
                                    ssm.dopplerAmount = (float)ini.ReadValue(nomeDaSessao, "spatialBlend", 0.5);

                                    // Role flags count as on only when the key equals 1.
                                    ssm.isIdle = ini.ReadValue(nomeDaSessao, "is_idle", 0) == 1;
                                    ssm.isRetarder = ini.ReadValue(nomeDaSessao, "is_retarder", 0) == 1;
                                    ssm.isTransmission = ini.ReadValue(nomeDaSessao, "is_transmission", 0) == 1;
                                    ssm.isOptionalTurbo = ini.ReadValue(nomeDaSessao, "is_turbo", 0) == 1;

                                    // Transmission pitch and volume bounds are read only for
                                    // sounds flagged as transmission.
                                    if (ssm.isTransmission)
                                    {
                                        ssm.transmissionMinPitch = (float)ini.ReadValue(nomeDaSessao, "transmissionMinPitch", 0.2f);
                                        ssm.transmissionMaxPitch = (float)ini.ReadValue(nomeDaSessao, "transmissionMaxPitch", 1.1f);
                                        ssm.transmissionMinVolume = (float)ini.ReadValue(nomeDaSessao, "transmissionMinVolume", 0.1f);
                                        ssm.transmissionMaxVolume = (float)ini.ReadValue(nomeDaSessao, "transmissionMaxVolume", 0.2f);
                                    }

                                    ssm.playOnlyWhenAccelerating = ini.ReadValue(nomeDaSessao, "playOnlyWhenAccelerating", 0) == 1;

                                    ssm.playOnlyOnSelectedGears = ini.ReadValue(nomeDaSessao, "playOnlyOnSelectedGears", 0) == 1;

                                    // The gear range is read only when the sound is limited to
                                    // selected gears; it defaults to gears 1 to 3.
                                    if(ssm.playOnlyOnSelectedGears)
                                    {
                                        ssm.minGearToPlay = ini.ReadValue(nomeDaSessao, "minGearToPlay", 1);
                                        ssm.maxGearToPlay = ini.ReadValue(nomeDaSessao, "maxGearToPlay", 3);
                                    }


                                    // Fallback used when building a curve throws: a straight line
                                    // from (0, 0) to (1, 1).
                                    AnimationCurve curvaDefaultVolume = new AnimationCurve(
                                                            new Keyframe(0.0f, 0.0f),
                                                            new Keyframe(1.0f, 1.0f));

                                    //carrega curva de volume
                                    try
                                    {

                                        // Points come from v1x/v1y, v2x/v2y and so on; a missing
                                        // key reads as -999, and the loop stops at the first index
                                        // where both coordinates are below -1. For example v1x=0,
                                        // v1y=0.2, v2x=1, v2y=1 and no v3 keys give a two-key
                                        // curve.
                                        AnimationCurve volumeCurve = new AnimationCurve();

                                        bool sairPontos = false;
                                        int contPontos = 0;
                                        while (!sairPontos)
                                        {
                                            try
                                            {
                                                contPontos++;
                                                float x = (float)ini.ReadValue(nomeDaSessao, "v" + contPontos.ToString() + "x", -999.0);
                                                float y = (float)ini.ReadValue(nomeDaSessao, "v" + contPontos.ToString() + "y", -999.0);
                                                if (x >= -1 || y >= -1)
                                                {
                                                    volumeCurve.AddKey(x, y);
                                                }
                                                else
                                                {
                                                    sairPontos = true;
                                                }

                                            }
                                            catch
                                            {
                                                sairPontos = true;
                                            }

                                        }

                                        ssm.volCurve = volumeCurve;
                                    }
                                    catch
                                    {
                                        Debug.LogError("Aplicando curva default ao volume do som " + nomeDaSessao);
                                        ssm.volCurve = curvaDefaultVolume;
                                    }

                                    //carrega curva do pitch
                                    try
                                    {

                                        // The pitch curve uses the same scheme with p1x/p1y,
                                        // p2x/p2y and so on.
                                        AnimationCurve pitchCurve = new AnimationCurve();

                                        bool sairPontos = false;
                                        int contPontos = 0;
                                        while (!sairPontos)
                                        {
                                            try
                                            {
                                                contPontos++;
                                                float x = (float)ini.ReadValue(nomeDaSessao, "p" + contPontos.ToString() + "x", -999.0);
                                                float y = (float)ini.ReadValue(nomeDaSessao, "p" + contPontos.ToString() + "y", -999.0);
                                                if (x >= -1 || y >= -1)
                                                {
                                                    pitchCurve.AddKey(x, y);
                                                }
                                                else
                                                {
                                                    sairPontos = true;
                                                }

                                            }
                                            catch
                                            {
                                                sairPontos = true;
                                            }

                                        }

                                        ssm.pitchCurve = pitchCurve;
                                    }
                                    catch
                                    {
                                        Debug.LogError("Aplicando curva default ao pitch do som " + nomeDaSessao);
                                        // The pitch fallback reuses the same linear 0-to-1 curve
                                        // as the volume.
                                        ssm.pitchCurve = curvaDefaultVolume;
                                    }

                                    //fim carregamento curva do pitch



                                }
                            }
                            else
                            {
                                sairSons = true;
                            }

                        }
                        catch
                        {
                            // An exception in any numbered sound ends the engine-sound scan.
                            sairSons = true;
                            Debug.LogError("Deu ruim no carregamento dos sons!");
                        }

                    }
                }
                catch
                {
                }

                // Named sounds follow. Each reads file, articulated_part (1), position, volume and
                // pitch (1), minDist (1), maxDist (100) and spatialBlend (0.5) from the section of
                // the same name. The horn is created looping.
                if (ini.IsSectionExists("horn"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("horn", "file", "zzz"), TiposDeSons.horn, ini.ReadValue("horn", "articulated_part", 1), LePosicaoVector3(ref ini, "horn"), true, (float)ini.ReadValue("horn", "volume", 1.0), (float)ini.ReadValue("horn", "pitch", 1.0), (float)ini.ReadValue("horn", "minDist", 1.0), (float)ini.ReadValue("horn", "maxDist", 100.0), (float)ini.ReadValue("horn", "spatialBlend", 0.5));
                }

                // The open-door warning is looping as well.
                if (ini.IsSectionExists("hasOpenDoor"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("hasOpenDoor", "file", "zzz"), TiposDeSons.hasOpenDoor, ini.ReadValue("hasOpenDoor", "articulated_part", 1), LePosicaoVector3(ref ini, "hasOpenDoor"), true, (float)ini.ReadValue("hasOpenDoor", "volume", 1.0), (float)ini.ReadValue("hasOpenDoor", "pitch", 1.0), (float)ini.ReadValue("hasOpenDoor", "minDist", 1.0), (float)ini.ReadValue("hasOpenDoor", "maxDist", 100.0), (float)ini.ReadValue("hasOpenDoor", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("turnElectricOn"))
                {
                    // Electric switch sounds are one-shots.
                    CriaAudioSource(baseDir + ini.ReadValue("turnElectricOn", "file", "zzz"), TiposDeSons.turnElectricOn, ini.ReadValue("turnElectricOn", "articulated_part", 1), LePosicaoVector3(ref ini, "turnElectricOn"), false, (float)ini.ReadValue("turnElectricOn", "volume", 1.0), (float)ini.ReadValue("turnElectricOn", "pitch", 1.0), (float)ini.ReadValue("turnElectricOn", "minDist", 1.0), (float)ini.ReadValue("turnElectricOn", "maxDist", 100.0), (float)ini.ReadValue("turnElectricOn", "spatialBlend", 0.5));
                }


                if (ini.IsSectionExists("turnElectricOff"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("turnElectricOff", "file", "zzz"), TiposDeSons.turnElectricOff, ini.ReadValue("turnElectricOff", "articulated_part", 1), LePosicaoVector3(ref ini, "turnElectricOff"), false, (float)ini.ReadValue("turnElectricOff", "volume", 1.0), (float)ini.ReadValue("turnElectricOff", "pitch", 1.0), (float)ini.ReadValue("turnElectricOff", "minDist", 1.0), (float)ini.ReadValue("turnElectricOff", "maxDist", 100.0), (float)ini.ReadValue("turnElectricOff", "spatialBlend", 0.5));
                }


                if (ini.IsSectionExists("turnEngineOn"))
                {
                    // Engine start and stop sounds sit at the engine position unless usePosEngine
                    // is false in their own section.
                    Vector3 posEngineOnCalc = posicaoSomMotorProSom;
                    if (!ini.ReadValue("turnEngineOn", "usePosEngine", true))
                    {
                        posEngineOnCalc = LePosicaoVector3(ref ini, "turnEngineOn");
                    }

                    CriaAudioSource(baseDir + ini.ReadValue("turnEngineOn", "file", "zzz"), TiposDeSons.turnEngineOn, ini.ReadValue("turnEngineOn", "articulated_part", 1), posEngineOnCalc, false, (float)ini.ReadValue("turnEngineOn", "volume", 1.0), (float)ini.ReadValue("turnEngineOn", "pitch", 1.0), (float)ini.ReadValue("turnEngineOn", "minDist", 1.0), (float)ini.ReadValue("turnEngineOn", "maxDist", 100.0), (float)ini.ReadValue("turnEngineOn", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("turnEngineOff"))
                {
                    Vector3 posEngineOffCalc = posicaoSomMotorProSom;
                    if (!ini.ReadValue("turnEngineOff", "usePosEngine", true))
                    {
                        posEngineOffCalc = LePosicaoVector3(ref ini, "turnEngineOff");
                    }

                    CriaAudioSource(baseDir + ini.ReadValue("turnEngineOff", "file", "zzz"), TiposDeSons.turnEngineOff, ini.ReadValue("turnEngineOff", "articulated_part", 1), posEngineOffCalc, false, (float)ini.ReadValue("turnEngineOff", "volume", 1.0), (float)ini.ReadValue("turnEngineOff", "pitch", 1.0), (float)ini.ReadValue("turnEngineOff", "minDist", 1.0), (float)ini.ReadValue("turnEngineOff", "maxDist", 100.0), (float)ini.ReadValue("turnEngineOff", "spatialBlend", 0.5));
                }

                // The reverse warning loops.
                if (ini.IsSectionExists("reverse"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("reverse", "file", "zzz"), TiposDeSons.reverse, ini.ReadValue("reverse", "articulated_part", 1), LePosicaoVector3(ref ini, "reverse"), true, (float)ini.ReadValue("reverse", "volume", 1.0), (float)ini.ReadValue("reverse", "pitch", 1.0), (float)ini.ReadValue("reverse", "minDist", 1.0), (float)ini.ReadValue("reverse", "maxDist", 100.0), (float)ini.ReadValue("reverse", "spatialBlend", 0.5));
                }

                // Button, gear, parking-brake, beep, turnstile and ticket-machine sounds are
                // one-shots.
                if (ini.IsSectionExists("genericButtonOn"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("genericButtonOn", "file", "zzz"), TiposDeSons.genericButtonOn, ini.ReadValue("genericButtonOn", "articulated_part", 1), LePosicaoVector3(ref ini, "genericButtonOn"), false, (float)ini.ReadValue("genericButtonOn", "volume", 1.0), (float)ini.ReadValue("genericButtonOn", "pitch", 1.0), (float)ini.ReadValue("genericButtonOn", "minDist", 1.0), (float)ini.ReadValue("genericButtonOn", "maxDist", 100.0), (float)ini.ReadValue("genericButtonOn", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("genericButtonOff"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("genericButtonOff", "file", "zzz"), TiposDeSons.genericButtonOff, ini.ReadValue("genericButtonOff", "articulated_part", 1), LePosicaoVector3(ref ini, "genericButtonOff"), false, (float)ini.ReadValue("genericButtonOff", "volume", 1.0), (float)ini.ReadValue("genericButtonOff", "pitch", 1.0), (float)ini.ReadValue("genericButtonOff", "minDist", 1.0), (float)ini.ReadValue("genericButtonOff", "maxDist", 100.0), (float)ini.ReadValue("genericButtonOff", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("gearButton"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("gearButton", "file", "zzz"), TiposDeSons.gearButton, ini.ReadValue("gearButton", "articulated_part", 1), LePosicaoVector3(ref ini, "gearButton"), false, (float)ini.ReadValue("gearButton", "volume", 1.0), (float)ini.ReadValue("gearButton", "pitch", 1.0), (float)ini.ReadValue("gearButton", "minDist", 1.0), (float)ini.ReadValue("gearButton", "maxDist", 100.0), (float)ini.ReadValue("gearButton", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("parkingBrakeOn"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("parkingBrakeOn", "file", "zzz"), TiposDeSons.parkingBrakeOn, ini.ReadValue("parkingBrakeOn", "articulated_part", 1), LePosicaoVector3(ref ini, "parkingBrakeOn"), false, (float)ini.ReadValue("parkingBrakeOn", "volume", 1.0), (float)ini.ReadValue("parkingBrakeOn", "pitch", 1.0), (float)ini.ReadValue("parkingBrakeOn", "minDist", 1.0), (float)ini.ReadValue("parkingBrakeOn", "maxDist", 100.0), (float)ini.ReadValue("parkingBrakeOn", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("parkingBrakeOff"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("parkingBrakeOff", "file", "zzz"), TiposDeSons.parkingBrakeOff, ini.ReadValue("parkingBrakeOff", "articulated_part", 1), LePosicaoVector3(ref ini, "parkingBrakeOff"), false, (float)ini.ReadValue("parkingBrakeOff", "volume", 1.0), (float)ini.ReadValue("parkingBrakeOff", "pitch", 1.0), (float)ini.ReadValue("parkingBrakeOff", "minDist", 1.0), (float)ini.ReadValue("parkingBrakeOff", "maxDist", 100.0), (float)ini.ReadValue("parkingBrakeOff", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("genericBeep"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("genericBeep", "file", "zzz"), TiposDeSons.genericBeep, ini.ReadValue("genericBeep", "articulated_part", 1), LePosicaoVector3(ref ini, "genericBeep"), false, (float)ini.ReadValue("genericBeep", "volume", 1.0), (float)ini.ReadValue("genericBeep", "pitch", 1.0), (float)ini.ReadValue("genericBeep", "minDist", 1.0), (float)ini.ReadValue("genericBeep", "maxDist", 100.0), (float)ini.ReadValue("genericBeep", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("turnstile"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("turnstile", "file", "zzz"), TiposDeSons.turnstile, ini.ReadValue("turnstile", "articulated_part", 1), LePosicaoVector3(ref ini, "turnstile"), false, (float)ini.ReadValue("turnstile", "volume", 1.0), (float)ini.ReadValue("turnstile", "pitch", 1.0), (float)ini.ReadValue("turnstile", "minDist", 1.0), (float)ini.ReadValue("turnstile", "maxDist", 100.0), (float)ini.ReadValue("turnstile", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("ticketMachine"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("ticketMachine", "file", "zzz"), TiposDeSons.ticketMachine, ini.ReadValue("ticketMachine", "articulated_part", 1), LePosicaoVector3(ref ini, "ticketMachine"), false, (float)ini.ReadValue("ticketMachine", "volume", 1.0), (float)ini.ReadValue("ticketMachine", "pitch", 1.0), (float)ini.ReadValue("ticketMachine", "minDist", 1.0), (float)ini.ReadValue("ticketMachine", "maxDist", 100.0), (float)ini.ReadValue("ticketMachine", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("beamsButton"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("beamsButton", "file", "zzz"), TiposDeSons.beamsButton, ini.ReadValue("beamsButton", "articulated_part", 1), LePosicaoVector3(ref ini, "beamsButton"), false, (float)ini.ReadValue("beamsButton", "volume", 1.0), (float)ini.ReadValue("beamsButton", "pitch", 1.0), (float)ini.ReadValue("beamsButton", "minDist", 1.0), (float)ini.ReadValue("beamsButton", "maxDist", 100.0), (float)ini.ReadValue("beamsButton", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("blinkersButton"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("blinkersButton", "file", "zzz"), TiposDeSons.blinkersButton, ini.ReadValue("blinkersButton", "articulated_part", 1), LePosicaoVector3(ref ini, "blinkersButton"), false, (float)ini.ReadValue("blinkersButton", "volume", 1.0), (float)ini.ReadValue("blinkersButton", "pitch", 1.0), (float)ini.ReadValue("blinkersButton", "minDist", 1.0), (float)ini.ReadValue("blinkersButton", "maxDist", 100.0), (float)ini.ReadValue("blinkersButton", "spatialBlend", 0.5));
                }

                // Door open and close sounds are one-shots, one pair per door and side.
                if (ini.IsSectionExists("leftDoor1Open"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("leftDoor1Open", "file", "zzz"), TiposDeSons.leftDoor1Open, ini.ReadValue("leftDoor1Open", "articulated_part", 1), LePosicaoVector3(ref ini, "leftDoor1Open"), false, (float)ini.ReadValue("leftDoor1Open", "volume", 1.0), (float)ini.ReadValue("leftDoor1Open", "pitch", 1.0), (float)ini.ReadValue("leftDoor1Open", "minDist", 1.0), (float)ini.ReadValue("leftDoor1Open", "maxDist", 100.0), (float)ini.ReadValue("leftDoor1Open", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("leftDoor1Close"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("leftDoor1Close", "file", "zzz"), TiposDeSons.leftDoor1Close, ini.ReadValue("leftDoor1Close", "articulated_part", 1), LePosicaoVector3(ref ini, "leftDoor1Close"), false, (float)ini.ReadValue("leftDoor1Close", "volume", 1.0), (float)ini.ReadValue("leftDoor1Close", "pitch", 1.0), (float)ini.ReadValue("leftDoor1Close", "minDist", 1.0), (float)ini.ReadValue("leftDoor1Close", "maxDist", 100.0), (float)ini.ReadValue("leftDoor1Close", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("leftDoor2Open"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("leftDoor2Open", "file", "zzz"), TiposDeSons.leftDoor2Open, ini.ReadValue("leftDoor2Open", "articulated_part", 1), LePosicaoVector3(ref ini, "leftDoor2Open"), false, (float)ini.ReadValue("leftDoor2Open", "volume", 1.0), (float)ini.ReadValue("leftDoor2Open", "pitch", 1.0), (float)ini.ReadValue("leftDoor2Open", "minDist", 1.0), (float)ini.ReadValue("leftDoor2Open", "maxDist", 100.0), (float)ini.ReadValue("leftDoor2Open", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("leftDoor2Close"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("leftDoor2Close", "file", "zzz"), TiposDeSons.leftDoor2Close, ini.ReadValue("leftDoor2Close", "articulated_part", 1), LePosicaoVector3(ref ini, "leftDoor2Close"), false, (float)ini.ReadValue("leftDoor2Close", "volume", 1.0), (float)ini.ReadValue("leftDoor2Close", "pitch", 1.0), (float)ini.ReadValue("leftDoor2Close", "minDist", 1.0), (float)ini.ReadValue("leftDoor2Close", "maxDist", 100.0), (float)ini.ReadValue("leftDoor2Close", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("leftDoor3Open"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("leftDoor3Open", "file", "zzz"), TiposDeSons.leftDoor3Open, ini.ReadValue("leftDoor3Open", "articulated_part", 1), LePosicaoVector3(ref ini, "leftDoor3Open"), false, (float)ini.ReadValue("leftDoor3Open", "volume", 1.0), (float)ini.ReadValue("leftDoor3Open", "pitch", 1.0), (float)ini.ReadValue("leftDoor3Open", "minDist", 1.0), (float)ini.ReadValue("leftDoor3Open", "maxDist", 100.0), (float)ini.ReadValue("leftDoor3Open", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("leftDoor3Close"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("leftDoor3Close", "file", "zzz"), TiposDeSons.leftDoor3Close, ini.ReadValue("leftDoor3Close", "articulated_part", 1), LePosicaoVector3(ref ini, "leftDoor3Close"), false, (float)ini.ReadValue("leftDoor3Close", "volume", 1.0), (float)ini.ReadValue("leftDoor3Close", "pitch", 1.0), (float)ini.ReadValue("leftDoor3Close", "minDist", 1.0), (float)ini.ReadValue("leftDoor3Close", "maxDist", 100.0), (float)ini.ReadValue("leftDoor3Close", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("rightDoor1Open"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("rightDoor1Open", "file", "zzz"), TiposDeSons.rightDoor1Open, ini.ReadValue("rightDoor1Open", "articulated_part", 1), LePosicaoVector3(ref ini, "rightDoor1Open"), false, (float)ini.ReadValue("rightDoor1Open", "volume", 1.0), (float)ini.ReadValue("rightDoor1Open", "pitch", 1.0), (float)ini.ReadValue("rightDoor1Open", "minDist", 1.0), (float)ini.ReadValue("rightDoor1Open", "maxDist", 100.0), (float)ini.ReadValue("rightDoor1Open", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("rightDoor1Close"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("rightDoor1Close", "file", "zzz"), TiposDeSons.rightDoor1Close, ini.ReadValue("rightDoor1Close", "articulated_part", 1), LePosicaoVector3(ref ini, "rightDoor1Close"), false, (float)ini.ReadValue("rightDoor1Close", "volume", 1.0), (float)ini.ReadValue("rightDoor1Close", "pitch", 1.0), (float)ini.ReadValue("rightDoor1Close", "minDist", 1.0), (float)ini.ReadValue("rightDoor1Close", "maxDist", 100.0), (float)ini.ReadValue("rightDoor1Close", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("rightDoor2Open"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("rightDoor2Open", "file", "zzz"), TiposDeSons.rightDoor2Open, ini.ReadValue("rightDoor2Open", "articulated_part", 1), LePosicaoVector3(ref ini, "rightDoor2Open"), false, (float)ini.ReadValue("rightDoor2Open", "volume", 1.0), (float)ini.ReadValue("rightDoor2Open", "pitch", 1.0), (float)ini.ReadValue("rightDoor2Open", "minDist", 1.0), (float)ini.ReadValue("rightDoor2Open", "maxDist", 100.0), (float)ini.ReadValue("rightDoor2Open", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("rightDoor2Close"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("rightDoor2Close", "file", "zzz"), TiposDeSons.rightDoor2Close, ini.ReadValue("rightDoor2Close", "articulated_part", 1), LePosicaoVector3(ref ini, "rightDoor2Close"), false, (float)ini.ReadValue("rightDoor2Close", "volume", 1.0), (float)ini.ReadValue("rightDoor2Close", "pitch", 1.0), (float)ini.ReadValue("rightDoor2Close", "minDist", 1.0), (float)ini.ReadValue("rightDoor2Close", "maxDist", 100.0), (float)ini.ReadValue("rightDoor2Close", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("rightDoor3Open"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("rightDoor3Open", "file", "zzz"), TiposDeSons.rightDoor3Open, ini.ReadValue("rightDoor3Open", "articulated_part", 1), LePosicaoVector3(ref ini, "rightDoor3Open"), false, (float)ini.ReadValue("rightDoor3Open", "volume", 1.0), (float)ini.ReadValue("rightDoor3Open", "pitch", 1.0), (float)ini.ReadValue("rightDoor3Open", "minDist", 1.0), (float)ini.ReadValue("rightDoor3Open", "maxDist", 100.0), (float)ini.ReadValue("rightDoor3Open", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("rightDoor3Close"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("rightDoor3Close", "file", "zzz"), TiposDeSons.rightDoor3Close, ini.ReadValue("rightDoor3Close", "articulated_part", 1), LePosicaoVector3(ref ini, "rightDoor3Close"), false, (float)ini.ReadValue("rightDoor3Close", "volume", 1.0), (float)ini.ReadValue("rightDoor3Close", "pitch", 1.0), (float)ini.ReadValue("rightDoor3Close", "minDist", 1.0), (float)ini.ReadValue("rightDoor3Close", "maxDist", 100.0), (float)ini.ReadValue("rightDoor3Close", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("stopRequest"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("stopRequest", "file", "zzz"), TiposDeSons.stopRequest, ini.ReadValue("stopRequest", "articulated_part", 1), LePosicaoVector3(ref ini, "stopRequest"), false, (float)ini.ReadValue("stopRequest", "volume", 1.0), (float)ini.ReadValue("stopRequest", "pitch", 1.0), (float)ini.ReadValue("stopRequest", "minDist", 1.0), (float)ini.ReadValue("stopRequest", "maxDist", 100.0), (float)ini.ReadValue("stopRequest", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("brakePedal"))
                {
                    // The single brake-pedal source is created first, so it exists whether or not
                    // the random set below loads.
                    CriaAudioSource(baseDir + ini.ReadValue("brakePedal", "file", "zzz"), TiposDeSons.brakePedal, ini.ReadValue("brakePedal", "articulated_part", 1), LePosicaoVector3(ref ini, "brakePedal"), false, (float)ini.ReadValue("brakePedal", "volume", 1.0), (float)ini.ReadValue("brakePedal", "pitch", 1.0), (float)ini.ReadValue("brakePedal", "minDist", 1.0), (float)ini.ReadValue("brakePedal", "maxDist", 100.0), (float)ini.ReadValue("brakePedal", "spatialBlend", 0.5));

                    //verificando se deve usar sons aleatorios
                    bool usaMultiSomFreoPisada = ini.ReadValue("brakePedal", "use_random_file", 0) == 1;
                    scriptCYVEVIA.usarMultiSomFreoPisada = usaMultiSomFreoPisada;
                    // With use_random_file, every wav, mp3 and ogg in the folder is loaded. If
                    // none loads, or the folder is missing, the feature is switched back off so
                    // the single clip is used instead.
                    if (usaMultiSomFreoPisada)
                    {
                        List<AudioClip> listaDeAudioClips = new List<AudioClip>();
                        // random_file_dir is relative to baseDir; a failure on one file only skips
                        // that file.
                        DirectoryInfo diInfo = new DirectoryInfo(baseDir + ini.ReadValue("brakePedal", "random_file_dir", zzz));

                        var files = diInfo.Exists ? diInfo.GetFiles("*.wav") : new FileInfo[0];

                        foreach (FileInfo f in files)
                        {
                            try
                            {
                                listaDeAudioClips.Add(CyveviaUtils.CarregaSom((f.FullName)));
                            }
                            catch
                            {

                            }
                        }

                        files = diInfo.Exists ? diInfo.GetFiles("*.mp3") : new FileInfo[0];

                        foreach (FileInfo f in files)
                        {
                            try
                            {
                                listaDeAudioClips.Add(CyveviaUtils.CarregaSom((f.FullName)));
                            }
                            catch
                            {

                            }
                        }

                        files = diInfo.Exists ? diInfo.GetFiles("*.ogg") : new FileInfo[0];

                        foreach (FileInfo f in files)
                        {
                            try
                            {
                                listaDeAudioClips.Add(CyveviaUtils.CarregaSom((f.FullName)));
                            }
                            catch
                            {

                            }
                        }

                        if (listaDeAudioClips.Count > 0)
                        {
                            scriptCYVEVIA.multiSomFreioPisada = listaDeAudioClips.ToArray();
                        }
                        else
                        {
                            scriptCYVEVIA.usarMultiSomFreoPisada = false;
                        }
                    }
                }


                // Looping ambient sounds: wheel braking, extra body noise, passenger talk and both
                // air-conditioning speeds.
                if (ini.IsSectionExists("brakingWheels"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("brakingWheels", "file", "zzz"), TiposDeSons.brakingWheels, ini.ReadValue("brakingWheels", "articulated_part", 1), LePosicaoVector3(ref ini, "brakingWheels"), true, (float)ini.ReadValue("brakingWheels", "volume", 1.0), (float)ini.ReadValue("brakingWheels", "pitch", 1.0), (float)ini.ReadValue("brakingWheels", "minDist", 1.0), (float)ini.ReadValue("brakingWheels", "maxDist", 100.0), (float)ini.ReadValue("brakingWheels", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("noiseExtra"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("noiseExtra", "file", "zzz"), TiposDeSons.noiseExtra, ini.ReadValue("noiseExtra", "articulated_part", 1), LePosicaoVector3(ref ini, "noiseExtra"), true, (float)ini.ReadValue("noiseExtra", "volume", 1.0), (float)ini.ReadValue("noiseExtra", "pitch", 1.0), (float)ini.ReadValue("noiseExtra", "minDist", 1.0), (float)ini.ReadValue("noiseExtra", "maxDist", 100.0), (float)ini.ReadValue("noiseExtra", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("peopleTalking"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("peopleTalking", "file", "zzz"), TiposDeSons.peopleTalking, ini.ReadValue("peopleTalking", "articulated_part", 1), LePosicaoVector3(ref ini, "peopleTalking"), true, (float)ini.ReadValue("peopleTalking", "volume", 1.0), (float)ini.ReadValue("peopleTalking", "pitch", 1.0), (float)ini.ReadValue("peopleTalking", "minDist", 1.0), (float)ini.ReadValue("peopleTalking", "maxDist", 100.0), (float)ini.ReadValue("peopleTalking", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("airConditioningSlow"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("airConditioningSlow", "file", "zzz"), TiposDeSons.airConditioningSlow, ini.ReadValue("airConditioningSlow", "articulated_part", 1), LePosicaoVector3(ref ini, "airConditioningSlow"), true, (float)ini.ReadValue("airConditioningSlow", "volume", 1.0), (float)ini.ReadValue("airConditioningSlow", "pitch", 1.0), (float)ini.ReadValue("airConditioningSlow", "minDist", 1.0), (float)ini.ReadValue("airConditioningSlow", "maxDist", 100.0), (float)ini.ReadValue("airConditioningSlow", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("airConditioningFast"))
                {
                    CriaAudioSource(baseDir + ini.ReadValue("airConditioningFast", "file", "zzz"), TiposDeSons.airConditioningFast, ini.ReadValue("airConditioningFast", "articulated_part", 1), LePosicaoVector3(ref ini, "airConditioningFast"), true, (float)ini.ReadValue("airConditioningFast", "volume", 1.0), (float)ini.ReadValue("airConditioningFast", "pitch", 1.0), (float)ini.ReadValue("airConditioningFast", "minDist", 1.0), (float)ini.ReadValue("airConditioningFast", "maxDist", 100.0), (float)ini.ReadValue("airConditioningFast", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("blinkers"))
                {
                    // The blinker tick is a one-shot.
                    CriaAudioSource(baseDir + ini.ReadValue("blinkers", "file", "zzz"), TiposDeSons.blinkers, ini.ReadValue("blinkers", "articulated_part", 1), LePosicaoVector3(ref ini, "blinkers"), false, (float)ini.ReadValue("blinkers", "volume", 1.0), (float)ini.ReadValue("blinkers", "pitch", 1.0), (float)ini.ReadValue("blinkers", "minDist", 1.0), (float)ini.ReadValue("blinkers", "maxDist", 100.0), (float)ini.ReadValue("blinkers", "spatialBlend", 0.5));
                }

                if (ini.IsSectionExists("articulationOnFloor1"))
                {
                    try
                    {
                        // The articulation scrape sound is created looping, then given a
                        // triggerSanfona with its AudioSource, the controls script and the ground
                        // distance dist_ground_scratch, 0.15 by default.
                        GameObject articulationOnFloor1 = CriaAudioSource(baseDir + ini.ReadValue("articulationOnFloor1", "file", "zzz"), TiposDeSons.articulationOnFloor1, ini.ReadValue("articulationOnFloor1", "articulated_part", 1), LePosicaoVector3(ref ini, "articulationOnFloor1"), true, (float)ini.ReadValue("articulationOnFloor1", "volume", 1.0), (float)ini.ReadValue("articulationOnFloor1", "pitch", 1.0), (float)ini.ReadValue("articulationOnFloor1", "minDist", 1.0), (float)ini.ReadValue("articulationOnFloor1", "maxDist", 100.0), (float)ini.ReadValue("articulationOnFloor1", "spatialBlend", 0.5));

                        if (articulationOnFloor1 != null)
                        {
                            // Inactive while it is added, so its Awake runs only once it has its AudioSource.
                            articulationOnFloor1.SetActive(false);
                            triggerSanfona aj1 = articulationOnFloor1.AddComponent<triggerSanfona>();
                            aj1.ASsomSanfonaRaspando = articulationOnFloor1.GetComponent<AudioSource>();
                            aj1.scriptCyveviaCtrlBus = this.scriptCyveviaControlesBusProsSons;
                            aj1.dist = (float)ini.ReadValue("articulationOnFloor1", "dist_ground_scratch", 0.15f);
                            articulationOnFloor1.SetActive(true);
                        }
                    }
                    catch
                    {
                        Debug.LogError("Erro ao criar o som da sanfona raspando");
                    }


                }

                if (ini.IsSectionExists("articulationOnFloor2"))
                {
                    // The second articulation sound is created with the same sound type, which
                    // CriaAudioSource hands to no controls field, and no trigger component is
                    // added to it.
                    CriaAudioSource(baseDir + ini.ReadValue("articulationOnFloor2", "file", "zzz"), TiposDeSons.articulationOnFloor1, ini.ReadValue("articulationOnFloor2", "articulated_part", 1), LePosicaoVector3(ref ini, "articulationOnFloor2"), true, (float)ini.ReadValue("articulationOnFloor2", "volume", 1.0), (float)ini.ReadValue("articulationOnFloor2", "pitch", 1.0), (float)ini.ReadValue("articulationOnFloor2", "minDist", 1.0), (float)ini.ReadValue("articulationOnFloor2", "maxDist", 100.0), (float)ini.ReadValue("articulationOnFloor2", "spatialBlend", 0.5));
                }

                ini.Close();
            }
        }
        catch
        {
        }

        //fim carrega os sons do MOD


        //remonta os lugares sentados e remove as camadas no modo do playmobil
        bool carregaMDFPortDoors = false;

        // The flag above is false, so this scan of every object under the bus runs.
        if (!carregaMDFPortDoors)
        {
            // Seat markers collected from the models; they are passed to the passenger script
            // after the scan.
            List<Transform> lugaresSentados = new List<Transform>();
            List<Transform> firstPedsToDisable = new List<Transform>();

            // Groups for seated and standing markers under the front body. The T1 and T2 variables
            // start as these same groups and get their own groups only for the sections the
            // template has.
            GameObject posSentados1 = new GameObject("posSentados");
            Transform ssentados = posSentados1.transform;
            ssentados.SetParent(this.baseDoBus1.transform);
            ssentados.localEulerAngles = Vector3.zero;
            ssentados.localPosition = Vector3.zero;

            GameObject posEmPe1 = new GameObject("posEmPe");
            Transform sEmPe = posEmPe1.transform;
            sEmPe.SetParent(this.baseDoBus1.transform);
            sEmPe.localEulerAngles = Vector3.zero;
            sEmPe.localPosition = Vector3.zero;

            GameObject posSentados1T1 = posSentados1;
            Transform ssentadosT1 = ssentados;

            GameObject posEmPe1T1 = posEmPe1;
            Transform sEmPeT1 = sEmPe;

            GameObject posSentados1T2 = posSentados1;
            Transform ssentadosT2 = ssentados;

            GameObject posEmPe1T2 = posEmPe1;
            Transform sEmPeT2 = sEmPe;

            if (ehArticulado)
            {
                posSentados1T1 = new GameObject("posSentadosT1");
                ssentadosT1 = posSentados1T1.transform;
                ssentadosT1.SetParent(this.scriptSetupMods.rootT1Tech);
                ssentadosT1.localEulerAngles = Vector3.zero;
                ssentadosT1.localPosition = Vector3.zero;

                posEmPe1T1 = new GameObject("posEmPeT1");
                sEmPeT1 = posEmPe1T1.transform;
                sEmPeT1.SetParent(this.scriptSetupMods.rootT1Tech);
                sEmPeT1.localEulerAngles = Vector3.zero;
                sEmPeT1.localPosition = Vector3.zero;
            }

            if (ehBiarticulado)
            {
                posSentados1T2 = new GameObject("posSentadosT2");
                ssentadosT2 = posSentados1T2.transform;
                ssentadosT2.SetParent(this.scriptSetupMods.rootT2Tech);
                ssentadosT2.localEulerAngles = Vector3.zero;
                ssentadosT2.localPosition = Vector3.zero;

                posEmPe1T2 = new GameObject("posEmPeT2");
                sEmPeT2 = posEmPe1T2.transform;
                sEmPeT2.SetParent(this.scriptSetupMods.rootT2Tech);
                sEmPeT2.localEulerAngles = Vector3.zero;
                sEmPeT2.localPosition = Vector3.zero;
            }

            // The child list is captured once before the loop, so reparenting pieces during the
            // scan neither skips nor revisits any. Each piece is tested against every tag
            // independently, so one name can trigger several of the rules below.
            Transform[] bodyComponents = this.baseDoBus1.GetComponentsInChildren<Transform>();
            //carimba coisinha em cada coisa
            foreach (Transform peca in bodyComponents)
            {
                try
                {
                    // _t1_ and _t2_ pieces move under the first and second trailing mesh roots, so
                    // they follow those sections.
                    if (peca.gameObject.name.Contains("_t1_"))
                    {
                        peca.SetParent(this.scriptSetupMods.rootT1Meshes);
                    }
                }
                catch
                {
                    Debug.LogError("Falhou ao associar a peca a parte de tras 2! Esta usando template do articulado?");
                }

                try
                {
                    if (peca.gameObject.name.Contains("_t2_"))
                    {
                        peca.SetParent(this.scriptSetupMods.rootT2Meshes);
                    }
                }
                catch
                {
                    Debug.LogError("Falhou ao associar a peca a parte de tras 3! Esta usando template do biarticulado?");
                }

                // Model-supplied seat markers are used only when seats1 does not exist.
                if (ehPadraoOutDoorS1)
                {
                    try
                    {
                        if (peca.name.Contains("_sit_") || peca.name.Contains("_stand_"))
                        {
                            // Rotation tags set a yaw of 180, 90 or -90 degrees; without one the
                            // piece keeps its rotation.
                            if (peca.name.Contains("_rot180_"))
                            {
                                peca.localEulerAngles = new Vector3(0f, 180f, 0f);
                            }
                            else if (peca.name.Contains("_rot90_"))
                            {
                                peca.localEulerAngles = new Vector3(0f, 90f, 0f);
                            }
                            else if (peca.name.Contains("_rot-90_"))
                            {
                                peca.localEulerAngles = new Vector3(0f, -90f, 0f);
                            }

                            // _before_ marks a place before the turnstile; _sit_ makes it a seat,
                            // and a piece with only _stand_ becomes a standing place.
                            lugarNoBusao lugar = peca.gameObject.AddComponent<lugarNoBusao>();

                            lugar.ehAntesDaCatraca = peca.name.Contains("_before_");

                            bool sentado = peca.name.Contains("_sit_");
                            lugar.ehSentado = sentado;

                            if (sentado)
                            {
                                // A _t1_ seat goes to the first trailing group only on articulated
                                // templates and a _t2_ seat to the second only on biarticulated
                                // ones; otherwise it joins the front group.
                                if (peca.name.Contains("_t1_") && this.ehArticulado)
                                {
                                    peca.SetParent(ssentadosT1);
                                }
                                else if (peca.name.Contains("_t2_") && this.ehBiarticulado)
                                {
                                    peca.SetParent(ssentadosT2);
                                }
                                else
                                {
                                    peca.SetParent(ssentados);
                                }

                                lugaresSentados.Add(peca);

                                try
                                {
                                    // The placeholder mesh is hidden and its transform moved to
                                    // the centre of its mesh bounds in the new group's space, so
                                    // only the marker position is used.
                                    peca.GetComponent<MeshRenderer>().enabled = false;
                                    peca.localPosition = peca.GetComponent<MeshFilter>().sharedMesh.bounds.center;
                                }
                                catch
                                {

                                }

                            }
                            else
                            {
                                if (peca.name.Contains("_t1_") && this.ehArticulado)
                                {
                                    peca.SetParent(sEmPeT1);
                                }
                                else if (peca.name.Contains("_t2_") && this.ehBiarticulado)
                                {
                                    peca.SetParent(sEmPeT2);
                                }
                                else
                                {
                                    peca.SetParent(sEmPe);
                                }

                                // Standing markers go to their own list, which replaces the
                                // passenger script's standing array after the scan.
                                firstPedsToDisable.Add(peca);

                                try
                                {
                                    peca.GetComponent<MeshRenderer>().enabled = false;
                                    peca.localPosition = peca.GetComponent<MeshFilter>().sharedMesh.bounds.center;

                                }
                                catch
                                {

                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                }

                try
                {
                    // Wheel meshes tagged WL1 to WL6, WR1 to WR6 or _wheel_ names go under the
                    // matching wheel parent so they follow the wheel collider, and move to layer
                    // 0. _wheel_rl_ is left wheel 2 and _wheel_rl5_ left wheel 6; the right side
                    // mirrors this with _wheel_fr_ and _wheel_rr.
                    if (peca.name.Contains("WL1"))
                    {
                        peca.SetParent(scriptSetupMods.parentLeftWheel1);
                        peca.gameObject.layer = 0;
                    }
                    if (peca.name.Contains("_wheel_fl_"))
                    {
                        peca.SetParent(scriptSetupMods.parentLeftWheel1);
                        peca.gameObject.layer = 0;
                    }
                }
                catch
                {
                }


                try
                {
                    if (peca.name.Contains("WL2"))
                    {
                        peca.SetParent(scriptSetupMods.parentLeftWheel2);
                        peca.gameObject.layer = 0;
                    }
                    if (peca.name.Contains("_wheel_rl_"))
                    {
                        peca.SetParent(scriptSetupMods.parentLeftWheel2);
                        peca.gameObject.layer = 0;
                    }
                }
                catch
                {
                }


                try
                {
                    if (peca.name.Contains("WL3"))
                    {
                        peca.SetParent(scriptSetupMods.parentLeftWheel3);
                        peca.gameObject.layer = 0;
                    }
                    if (peca.name.Contains("_wheel_rl2_"))
                    {
                        peca.SetParent(scriptSetupMods.parentLeftWheel3);
                        peca.gameObject.layer = 0;
                    }
                }
                catch
                {
                }


                try
                {
                    if (peca.name.Contains("WL4"))
                    {
                        peca.SetParent(scriptSetupMods.parentLeftWheel4);
                        peca.gameObject.layer = 0;
                    }
                    if (peca.name.Contains("_wheel_rl3_"))
                    {
                        peca.SetParent(scriptSetupMods.parentLeftWheel4);
                        peca.gameObject.layer = 0;
                    }
                }
                catch
                {
                }


                try
                {
                    if (peca.name.Contains("WL5"))
                    {
                        peca.SetParent(scriptSetupMods.parentLeftWheel5);
                        peca.gameObject.layer = 0;
                    }
                    if (peca.name.Contains("_wheel_rl4_"))
                    {
                        peca.SetParent(scriptSetupMods.parentLeftWheel5);
                        peca.gameObject.layer = 0;
                    }
                }
                catch
                {
                }


                try
                {
                    if (peca.name.Contains("WL6"))
                    {
                        peca.SetParent(scriptSetupMods.parentLeftWheel6);
                        peca.gameObject.layer = 0;
                    }
                    if (peca.name.Contains("_wheel_rl5_"))
                    {
                        peca.SetParent(scriptSetupMods.parentLeftWheel6);
                        peca.gameObject.layer = 0;
                    }
                }
                catch
                {
                }


                try
                {
                    if (peca.name.Contains("WR1"))
                    {
                        peca.SetParent(scriptSetupMods.parentRightWheel1);
                        peca.gameObject.layer = 0;
                    }
                    if (peca.name.Contains("_wheel_fr_"))
                    {
                        peca.SetParent(scriptSetupMods.parentRightWheel1);
                        peca.gameObject.layer = 0;
                    }
                }
                catch
                {
                }


                try
                {
                    if (peca.name.Contains("WR2"))
                    {
                        peca.SetParent(scriptSetupMods.parentRightWheel2);
                        peca.gameObject.layer = 0;
                    }
                    if (peca.name.Contains("_wheel_rr_"))
                    {
                        peca.SetParent(scriptSetupMods.parentRightWheel2);
                        peca.gameObject.layer = 0;
                    }
                }
                catch
                {
                }


                try
                {
                    if (peca.name.Contains("WR3"))
                    {
                        peca.SetParent(scriptSetupMods.parentRightWheel3);
                        peca.gameObject.layer = 0;
                    }
                    if (peca.name.Contains("_wheel_rr2_"))
                    {
                        peca.SetParent(scriptSetupMods.parentRightWheel3);
                        peca.gameObject.layer = 0;
                    }
                }
                catch
                {
                }


                try
                {
                    if (peca.name.Contains("WR4"))
                    {
                        peca.SetParent(scriptSetupMods.parentRightWheel4);
                        peca.gameObject.layer = 0;
                    }
                    if (peca.name.Contains("_wheel_rr3_"))
                    {
                        peca.SetParent(scriptSetupMods.parentRightWheel4);
                        peca.gameObject.layer = 0;
                    }
                }
                catch
                {
                }


                try
                {
                    if (peca.name.Contains("WR5"))
                    {
                        peca.SetParent(scriptSetupMods.parentRightWheel5);
                        peca.gameObject.layer = 0;
                    }
                    if (peca.name.Contains("_wheel_rr4_"))
                    {
                        peca.SetParent(scriptSetupMods.parentRightWheel5);
                        peca.gameObject.layer = 0;
                    }
                }
                catch
                {
                }


                try
                {
                    if (peca.name.Contains("WR6"))
                    {
                        peca.SetParent(scriptSetupMods.parentRightWheel6);
                        peca.gameObject.layer = 0;
                    }
                    if (peca.name.Contains("_wheel_rr5_"))
                    {
                        peca.SetParent(scriptSetupMods.parentRightWheel6);
                        peca.gameObject.layer = 0;
                    }
                }
                catch
                {
                }


                //---------------- ESPELHOS

                try
                {
                    // Mirror meshes take the shared left, right and middle mirror materials from
                    // DicCacheMods.
                    if (peca.name.Contains("MIR1") || peca.name.Contains("_mirror1_"))
                    {
                        peca.transform.GetComponent<MeshRenderer>().material = DicCacheMods.instance.matEspelhoEsq;
                    }
                }
                catch
                {
                }


                try
                {
                    if (peca.name.Contains("MIR2") || peca.name.Contains("_mirror2_"))
                    {
                        peca.transform.GetComponent<MeshRenderer>().material = DicCacheMods.instance.matEspelhoDir;
                    }
                }
                catch
                {
                }


                try
                {
                    if (peca.name.Contains("MIR3") || peca.name.Contains("_mirror3_"))
                    {
                        peca.transform.GetComponent<MeshRenderer>().material = DicCacheMods.instance.matEspelhoMeio;
                    }
                }
                catch
                {
                }


                //volante
                try
                {
                    // The steering wheel gets two pivots: Volante at the configured position, and
                    // VolanteQueGira under it with identity rotation, whose transform the controls
                    // script receives. SetParent keeps world pose, so rotating Volante after the
                    // mesh is attached turns the mesh with it.
                    if (peca.name.Contains("ASTH") || peca.name.Contains("_steering_wheel_"))
                    {
                        GameObject steering_wheel_bale = new GameObject();
                        steering_wheel_bale.transform.SetParent(baseDoBus1.transform);
                        steering_wheel_bale.name = "Volante";
                        steering_wheel_bale.transform.localPosition = steering_w_pos;
                        peca.SetParent(steering_wheel_bale.transform);
                        steering_wheel_bale.transform.localEulerAngles = steering_wr;
                        GameObject steering_wheel_bale2 = new GameObject();
                        steering_wheel_bale2.transform.SetParent(baseDoBus1.transform);
                        steering_wheel_bale2.name = "VolanteQueGira";
                        steering_wheel_bale2.transform.SetParent(steering_wheel_bale.transform);
                        steering_wheel_bale2.transform.localPosition = Vector3.zero;
                        steering_wheel_bale2.transform.localRotation = Quaternion.identity;
                        peca.SetParent(steering_wheel_bale2.transform);
                        scriptCYVEVIA.pecaVolante = steering_wheel_bale2;
                        scriptCYVEVIA.transformVolante = steering_wheel_bale2.transform;
                    }
                }
                catch
                {
                }


                //PNSPD
                try
                {
                    // The speed needle gets the same two-pivot setup at speed_pos, and the
                    // controls script receives the inner pivot together with the maximum angle and
                    // value.
                    if (peca.name.Contains("PNSPD") || peca.name.Contains("_speed_"))
                    {
                        try
                        {
                            // Renderer.material returns this renderer's own copy, which is
                            // switched to Standard with emission on and the shared metallic and
                            // glossiness, then stored on the controls script. If several pieces
                            // carry the same tag, the last one scanned is the one stored.
                            Material mP = peca.GetComponent<Renderer>().material;
                            mP.shader = shaderStandard;
                            mP.EnableKeyword(sEmissionShader);
                            mP.SetFloat("_Metallic", this.floatMetallic);
                            mP.SetFloat("_Glossiness", this.floatGlossiness);
                            scriptCYVEVIA.MApntVelocidade = mP;
                        }
                        catch
                        {
                        }
                        GameObject speed_needle_bale = new GameObject();
                        speed_needle_bale.transform.SetParent(baseDoBus1.transform);
                        speed_needle_bale.name = "PntSpeed";
                        speed_needle_bale.transform.localPosition = speed_pos;
                        peca.SetParent(speed_needle_bale.transform);
                        speed_needle_bale.transform.localEulerAngles = speed_rot;
                        GameObject speed_needle_bale2 = new GameObject();
                        speed_needle_bale2.transform.SetParent(baseDoBus1.transform);
                        speed_needle_bale2.name = "PntSpeedQueGira";
                        speed_needle_bale2.transform.SetParent(speed_needle_bale.transform);
                        speed_needle_bale2.transform.localPosition = Vector3.zero;
                        speed_needle_bale2.transform.localRotation = Quaternion.identity;
                        peca.SetParent(speed_needle_bale2.transform);
                        scriptCYVEVIA.usarPNSPD = true;
                        scriptCYVEVIA.PNSPDtransformPonteiroVelocidade = speed_needle_bale2.transform;
                        scriptCYVEVIA.PNSPDmaxAnguloPonteiro = speed_maxangle;
                        scriptCYVEVIA.speedkmhMax = speed_maxvalue;
                    }
                }
                catch
                {
                }


                //----------------------------  PNRPM
                try
                {
                    // The rpm needle mirrors the speed needle, using rpm_pos, rpm_rot and the rpm
                    // maxima.
                    if (peca.name.Contains("PNRPM") || peca.name.Contains("_rpm_"))
                    {
                        try
                        {
                            Material mLE = peca.GetComponent<Renderer>().material;
                            mLE.shader = shaderStandard;
                            mLE.EnableKeyword(sEmissionShader);
                            mLE.SetFloat("_Metallic", this.floatMetallic);
                            mLE.SetFloat("_Glossiness", this.floatGlossiness);
                            scriptCYVEVIA.MApntRPM = mLE;
                        }
                        catch
                        {
                        }
                        GameObject rpm_needle_bale = new GameObject();
                        rpm_needle_bale.transform.SetParent(baseDoBus1.transform);
                        rpm_needle_bale.name = "PntRPM";
                        rpm_needle_bale.transform.localPosition = rpm_pos;
                        peca.SetParent(rpm_needle_bale.transform);
                        rpm_needle_bale.transform.localEulerAngles = rpm_rot;
                        GameObject rpm_needle_bale2 = new GameObject();
                        rpm_needle_bale2.transform.SetParent(baseDoBus1.transform);
                        rpm_needle_bale2.name = "PntRPMQueGira";
                        rpm_needle_bale2.transform.SetParent(rpm_needle_bale.transform);
                        rpm_needle_bale2.transform.localPosition = Vector3.zero;
                        rpm_needle_bale2.transform.localRotation = Quaternion.identity;
                        peca.SetParent(rpm_needle_bale2.transform);
                        scriptCYVEVIA.usarPNRPM = true;
                        scriptCYVEVIA.PNRPMtransformPonteiroRPM = rpm_needle_bale2.transform;
                        scriptCYVEVIA.PNRPMmaxAnguloPonteiro = rpm_maxangle;
                        scriptCYVEVIA.PNRPMmaxRPM = rpm_maxvalue;
                    }
                }
                catch
                {
                }


                //---------------------------   PAINEL
                try
                {
                    // CLP or _cockpit_panel_ is the instrument panel material the controls script
                    // lights up.
                    if (peca.name.Contains("CLP") || peca.name.Contains("_cockpit_panel_"))
                    {
                        try
                        {
                            Material mCLP = peca.GetComponent<Renderer>().material;
                            mCLP.shader = shaderStandard;
                            mCLP.EnableKeyword(sEmissionShader);
                            mCLP.SetFloat("_Metallic", this.floatMetallic);
                            mCLP.SetFloat("_Glossiness", this.floatGlossiness);
                            scriptCYVEVIA.MAtexPainelAceso = mCLP;
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }


                //SETAS
                try
                {
                    // Cockpit lamps follow: combined blinkers, right and left blinkers, battery,
                    // handbrake, low and high beam, stop request and brake, each with its own
                    // controls field.
                    if (peca.name.Contains("CBC") || peca.name.Contains("_cockpit_blinkers_combined_"))
                    {
                        try
                        {
                            Material mCBC = peca.GetComponent<Renderer>().material;
                            mCBC.shader = shaderStandard;
                            mCBC.EnableKeyword(sEmissionShader);
                            mCBC.SetFloat("_Metallic", this.floatMetallic);
                            mCBC.SetFloat("_Glossiness", this.floatGlossiness);
                            scriptCYVEVIA.MAtexPaiSetas = mCBC;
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
                    if (peca.name.Contains("CBR") || peca.name.Contains("_cockpit_right_blinker_"))
                    {
                        try
                        {
                            Material mCBR = peca.GetComponent<Renderer>().material;
                            mCBR.shader = shaderStandard;
                            mCBR.EnableKeyword(sEmissionShader);
                            mCBR.SetFloat("_Metallic", this.floatMetallic);
                            mCBR.SetFloat("_Glossiness", this.floatGlossiness);
                            scriptCYVEVIA.MAtexPaiSetasD = mCBR;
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
                    if (peca.name.Contains("CBL") || peca.name.Contains("_cockpit_left_blinker_"))
                    {
                        try
                        {
                            Material mCBL = peca.GetComponent<Renderer>().material;
                            mCBL.shader = shaderStandard;
                            mCBL.EnableKeyword(sEmissionShader);
                            mCBL.SetFloat("_Metallic", this.floatMetallic);
                            mCBL.SetFloat("_Glossiness", this.floatGlossiness);
                            scriptCYVEVIA.MAtexPaiSetasE = mCBL;
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }


                //BATERIA
                try
                {
                    if (peca.name.Contains("CBA") || peca.name.Contains("_cockpit_battery_"))
                    {
                        try
                        {
                            Material mCBA = peca.GetComponent<Renderer>().material;
                            mCBA.shader = shaderStandard;
                            mCBA.EnableKeyword(sEmissionShader);
                            mCBA.SetFloat("_Metallic", this.floatMetallic);
                            mCBA.SetFloat("_Glossiness", this.floatGlossiness);
                            scriptCYVEVIA.MAtexPaiBateria = mCBA;
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }


                //luz freio mao
                try
                {
                    if (peca.name.Contains("CHK") || peca.name.Contains("_cockpit_handbrake_"))
                    {
                        try
                        {
                            Material mCHK = peca.GetComponent<Renderer>().material;
                            mCHK.shader = shaderStandard;
                            mCHK.EnableKeyword(sEmissionShader);
                            mCHK.SetFloat("_Metallic", this.floatMetallic);
                            mCHK.SetFloat("_Glossiness", this.floatGlossiness);
                            scriptCYVEVIA.MAtexPaiFreioMaoLuz = mCHK;
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }


                //LUZ BAIXA
                try
                {
                    if (peca.name.Contains("CLB") || peca.name.Contains("_cockpit_low_beam_"))
                    {
                        try
                        {
                            Material mCLB = peca.GetComponent<Renderer>().material;
                            mCLB.shader = shaderStandard;
                            mCLB.EnableKeyword(sEmissionShader);
                            mCLB.SetFloat("_Metallic", this.floatMetallic);
                            mCLB.SetFloat("_Glossiness", this.floatGlossiness);
                            scriptCYVEVIA.MAtexPaiFarolBaixo = mCLB;
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }


                //LUZ ALTA
                try
                {
                    if (peca.name.Contains("CHB") || peca.name.Contains("_cockpit_high_beam_"))
                    {
                        try
                        {
                            Material mCHB = peca.GetComponent<Renderer>().material;
                            mCHB.shader = shaderStandard;
                            mCHB.EnableKeyword(sEmissionShader);
                            mCHB.SetFloat("_Metallic", this.floatMetallic);
                            mCHB.SetFloat("_Glossiness", this.floatGlossiness);
                            scriptCYVEVIA.MAtexPaiFarolAlto = mCHB;
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }


                //STOPREQUEST
                try
                {
                    if (peca.name.Contains("CSR") || peca.name.Contains("_cockpit_stop_request_"))
                    {
                        try
                        {
                            Material mCSRq = peca.GetComponent<Renderer>().material;
                            mCSRq.shader = shaderStandard;
                            mCSRq.EnableKeyword(sEmissionShader);
                            mCSRq.SetFloat("_Metallic", this.floatMetallic);
                            mCSRq.SetFloat("_Glossiness", this.floatGlossiness);
                            scriptCYVEVIA.MAtexPaiParadaSolicitada = mCSRq;
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }


                //LUZ DO FREIO
                try
                {
                    if (peca.name.Contains("CBK") || peca.name.Contains("_cockpit_brake_"))
                    {
                        try
                        {
                            Material mCBK = peca.GetComponent<Renderer>().material;
                            mCBK.shader = shaderStandard;
                            mCBK.EnableKeyword(sEmissionShader);
                            mCBK.SetFloat("_Metallic", this.floatMetallic);
                            mCBK.SetFloat("_Glossiness", this.floatGlossiness);
                            scriptCYVEVIA.MAtexPaiFreio = mCBK;
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }


                //Conteudo aceso do MOD
                try
                {
                    // From here on, exterior lit parts are split by _t1_: a piece with that tag
                    // feeds the T1 slot and every other piece the front slot, a _t2_ piece
                    // included.
                    if (peca.name.Contains("LEC") || peca.name.Contains("_tex_external_lights_"))
                    {
                        try
                        {
                            Material mLEC = peca.GetComponent<Renderer>().material;
                            mLEC.shader = shaderStandard;
                            mLEC.EnableKeyword(sEmissionShader);
                            mLEC.SetFloat("_Metallic", this.floatMetallic);
                            mLEC.SetFloat("_Glossiness", this.floatGlossiness);
                            if (peca.gameObject.name.Contains("_t1_"))
                            {
                                scriptCYVEVIA.MAtexLanternasAcesasT1 = mLEC;
                            }
                            else
                            {
                                scriptCYVEVIA.MAtexLanternasAcesas = mLEC;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }




                // LIC or _tex_electric_ is the material for parts lit while the bus's electrics
                // are on.
                try
                {
                    if (peca.name.Contains("LIC") || peca.name.Contains("_tex_electric_"))
                    {
                        try
                        {
                            Material mLIC = peca.GetComponent<Renderer>().material;
                            mLIC.shader = shaderStandard;
                            mLIC.EnableKeyword(sEmissionShader);
                            mLIC.SetFloat("_Metallic", this.floatMetallic);
                            mLIC.SetFloat("_Glossiness", this.floatGlossiness);

                            if (peca.gameObject.name.Contains("_t1_"))
                            {
                                scriptCYVEVIA.MAtexObjetosAcesosBusaoLigadoT1 = mLIC;
                            }
                            else
                            {
                                scriptCYVEVIA.MAtexObjetosAcesosBusaoLigado = mLIC;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }




                //LUZ ALTA
                try
                {
                    if (peca.name.Contains("LEH") || peca.name.Contains("_tex_high_beam_"))
                    {
                        try
                        {
                            Material mLEH = peca.GetComponent<Renderer>().material;
                            mLEH.shader = shaderStandard;
                            mLEH.EnableKeyword(sEmissionShader);
                            mLEH.SetFloat("_Metallic", this.floatMetallic);
                            mLEH.SetFloat("_Glossiness", this.floatGlossiness);

                            if (peca.gameObject.name.Contains("_t1_"))
                            {
                                scriptCYVEVIA.MAtexObjLuzFarolAltoT1 = mLEH;
                            }
                            else
                            {
                                scriptCYVEVIA.MAtexObjLuzFarolAlto = mLEH;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }


                //LUZ BAIXA
                try
                {
                    if (peca.name.Contains("LEL") || peca.name.Contains("_tex_low_beam_"))
                    {
                        try
                        {
                            Material mLEL = peca.GetComponent<Renderer>().material;
                            mLEL.shader = shaderStandard;
                            mLEL.EnableKeyword(sEmissionShader);
                            mLEL.SetFloat("_Metallic", this.floatMetallic);
                            mLEL.SetFloat("_Glossiness", this.floatGlossiness);
                            if (peca.gameObject.name.Contains("_t1_"))
                            {
                                scriptCYVEVIA.MAtexObjLuzFarolBaixoT1 = mLEL;
                            }
                            else
                            {
                                scriptCYVEVIA.MAtexObjLuzFarolBaixo = mLEL;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }


                //lados
                //SETA DIREITA

                try
                {
                    // Blinker, reverse and both brake lamp materials use the same _t1_ split.
                    if (peca.name.Contains("LRB") || peca.name.Contains("_tex_right_blinker_"))
                    {
                        try
                        {
                            Material mLRB = peca.GetComponent<Renderer>().material;
                            mLRB.shader = shaderStandard;
                            mLRB.EnableKeyword(sEmissionShader);
                            mLRB.SetFloat("_Metallic", this.floatMetallic);
                            mLRB.SetFloat("_Glossiness", this.floatGlossiness);
                            if (peca.gameObject.name.Contains("_t1_"))
                            {
                                scriptCYVEVIA.MAtexObjSetasDT1 = mLRB;
                            }
                            else
                            {
                                scriptCYVEVIA.MAtexObjSetasD = mLRB;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }


                //SETA ESQUERDA
                try
                {
                    if (peca.name.Contains("LLB") || peca.name.Contains("_tex_left_blinker_"))
                    {
                        try
                        {
                            Material mLLB = peca.GetComponent<Renderer>().material;
                            mLLB.shader = shaderStandard;
                            mLLB.EnableKeyword(sEmissionShader);
                            mLLB.SetFloat("_Metallic", this.floatMetallic);
                            mLLB.SetFloat("_Glossiness", this.floatGlossiness);
                            if (peca.gameObject.name.Contains("_t1_"))
                            {
                                scriptCYVEVIA.MAtexObjSetasET1 = mLLB;
                            }
                            else
                            {
                                scriptCYVEVIA.MAtexObjSetasE = mLLB;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }


                //LUZ DE RE
                try
                {
                    if (peca.name.Contains("LRE") || peca.name.Contains("_tex_reverse_"))
                    {
                        try
                        {
                            Material mLRE = peca.GetComponent<Renderer>().material;
                            mLRE.shader = shaderStandard;
                            mLRE.EnableKeyword(sEmissionShader);
                            mLRE.SetFloat("_Metallic", this.floatMetallic);
                            mLRE.SetFloat("_Glossiness", this.floatGlossiness);

                            if (peca.gameObject.name.Contains("_t1_"))
                            {
                                scriptCYVEVIA.MAtexObjSetasReT1 = mLRE;
                            }
                            else
                            {
                                scriptCYVEVIA.MAtexObjSetasRe = mLRE;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }


                //FREIO
                try
                {
                    if (peca.name.Contains("LBR") || peca.name.Contains("_tex_brake_"))
                    {
                        try
                        {
                            Material mLBR = peca.GetComponent<Renderer>().material;
                            mLBR.shader = shaderStandard;
                            mLBR.EnableKeyword(sEmissionShader);
                            mLBR.SetFloat("_Metallic", this.floatMetallic);
                            mLBR.SetFloat("_Glossiness", this.floatGlossiness);
                            if (peca.gameObject.name.Contains("_t1_"))
                            {
                                scriptCYVEVIA.MAtexObjSetasFreioT1 = mLBR;
                            }
                            else
                            {
                                scriptCYVEVIA.MAtexObjSetasFreio = mLBR;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }


                //FREIO 2
                try
                {
                    if (peca.name.Contains("LB2") || peca.name.Contains("_tex_brake2_"))
                    {
                        try
                        {
                            Material mLB2 = peca.GetComponent<Renderer>().material;
                            mLB2.shader = shaderStandard;
                            mLB2.EnableKeyword(sEmissionShader);
                            mLB2.SetFloat("_Metallic", this.floatMetallic);
                            mLB2.SetFloat("_Glossiness", this.floatGlossiness);
                            if (peca.gameObject.name.Contains("_t1_"))
                            {
                                scriptCYVEVIA.MAtexObjSetasFreio2T1 = mLB2;
                            }
                            else
                            {
                                scriptCYVEVIA.MAtexObjSetasFreio2 = mLB2;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }


                //LUZ INTERNAS
                try
                {
                    // Interior light materials have no _t1_ split; each of the three slots takes
                    // the last matching piece anywhere on the bus.
                    if (peca.name.Contains("LI1") || peca.name.Contains("_tex_light_1_"))
                    {
                        try
                        {
                            Material mLI1 = peca.GetComponent<Renderer>().material;
                            mLI1.shader = shaderStandard;
                            mLI1.EnableKeyword(sEmissionShader);
                            mLI1.SetFloat("_Metallic", this.floatMetallic);
                            mLI1.SetFloat("_Glossiness", this.floatGlossiness);
                            scriptCYVEVIA.MAtexObjLuzInterna1 = mLI1;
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
                    if (peca.name.Contains("LI2") || peca.name.Contains("_tex_light_2_"))
                    {
                        try
                        {
                            Material mLI2 = peca.GetComponent<Renderer>().material;
                            mLI2.shader = shaderStandard;
                            mLI2.EnableKeyword(sEmissionShader);
                            mLI2.SetFloat("_Metallic", this.floatMetallic);
                            mLI2.SetFloat("_Glossiness", this.floatGlossiness);
                            scriptCYVEVIA.MAtexObjLuzInterna2 = mLI2;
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
                    if (peca.name.Contains("LI3") || peca.name.Contains("_tex_light_3_"))
                    {
                        try
                        {
                            Material mLI3 = peca.GetComponent<Renderer>().material;
                            mLI3.shader = shaderStandard;
                            mLI3.EnableKeyword(sEmissionShader);
                            mLI3.SetFloat("_Metallic", this.floatMetallic);
                            mLI3.SetFloat("_Glossiness", this.floatGlossiness);
                            scriptCYVEVIA.MAtexObjLuzInterna3 = mLI3;
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }


                //PARADA SOLICITADA
                try
                {
                    // The stop-request lamp uses the _t1_ split like the exterior lights.
                    if (peca.name.Contains("LSR") || peca.name.Contains("_tex_stop_request_"))
                    {
                        try
                        {
                            Material mLSR = peca.GetComponent<Renderer>().material;
                            mLSR.shader = shaderStandard;
                            mLSR.EnableKeyword(sEmissionShader);
                            mLSR.SetFloat("_Metallic", this.floatMetallic);
                            mLSR.SetFloat("_Glossiness", this.floatGlossiness);
                            if (peca.gameObject.name.Contains("_t1_"))
                            {
                                scriptCYVEVIA.MAtexObjParadaSolicitadaT1 = mLSR;
                            }
                            else
                            {
                                scriptCYVEVIA.MAtexObjParadaSolicitada = mLSR;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }


                //LETREIROS E PLACAS
                //LETREIROS TIPO DIGITAL (fios de LED)
                try
                {
                    // Each display match replaces the array with that single renderer and turns
                    // the display kind on, so with two front display meshes only the last one
                    // scanned is used.
                    if (peca.name.Contains("TDE1") || peca.name.Contains("_display_front_"))
                    {
                        try
                        {
                            Renderer[] mLetreiro1 = { peca.GetComponent<Renderer>() };
                            scriptTrocaItinerario.meshsLetreiros = mLetreiro1;
                            scriptTrocaItinerario.usarLetreiroDigital = true;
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
                    if (peca.name.Contains("TDE2") || peca.name.Contains("_display_back_"))
                    {
                        try
                        {
                            Renderer[] mLetreiro2 = { peca.GetComponent<Renderer>() };
                            scriptTrocaItinerario.meshsCapelinhasDigitais = mLetreiro2;
                            scriptTrocaItinerario.usarCapelinhaDigital = true;
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }


                //LETREIROS TIPO LONA
                //LINHA
                try
                {
                    // Roller-sign route and destination parts are separate slots, each turned on
                    // by its own tag.
                    if (peca.name.Contains("TDL1") || peca.name.Contains("_old_display_route_"))
                    {
                        try
                        {
                            Renderer[] mLetreiroLonaSoLinha = { peca.GetComponent<Renderer>() };
                            scriptTrocaItinerario.meshsLetreirosLonaSoLinha = mLetreiroLonaSoLinha;
                            scriptTrocaItinerario.usarLetreiroLonaSoLinha = true;
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }


                //DESTINO
                //TDL2
                try
                {
                    if (peca.name.Contains("TDL2") || (peca.name.Contains("_old_display_destination_")))
                    {
                        try
                        {
                            Renderer[] mLetreiroLonaSoDestino = { peca.GetComponent<Renderer>() };
                            scriptTrocaItinerario.meshsLetreirosLonaSoDestinos = mLetreiroLonaSoDestino;
                            scriptTrocaItinerario.usarLetreiroLonaSoDestino = true;
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }


                //CAPELINHAS TIPO PLACA DE PVC
                // TDPVC1
                try
                {
                    // The small route plate uses the PVC slot; TDPVC matches any name containing
                    // it.
                    if (peca.name.Contains("TDPVC") || peca.name.Contains("_plate_route_small_"))
                    {
                        try
                        {
                            Renderer[] mLetreiroPVC_1 = { peca.GetComponent<Renderer>() };
                            scriptTrocaItinerario.meshsCapelinhasPVC = mLetreiroPVC_1;
                            scriptTrocaItinerario.usarCapelinhaPVC = true;
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }


                //armazena as portas  --------------------
                //RIGHT DOORS*****************************************************
                //AS PORTAS SERAO CARREGADAS VIA SEU PROPRIO CS
                try
                {
                    // Door leaves are only collected here; CriaEConfiguraPorta reparents them
                    // after the scan. Names are substring matches, so a piece goes into every list
                    // whose code its name contains.
                    if (peca.name.Contains("1R1") || peca.name.Contains("_rdoor_1x1_"))
                    {
                        listaPortas1R1.Add(peca.transform);
                    }
                }
                catch
                {
                }


                try
                {
                    if (peca.name.Contains("1R2") || peca.name.Contains("_rdoor_1x2_"))
                    {
                        listaPortas1R2.Add(peca.transform);
                    }
                }
                catch
                {
                }


                try
                {
                    if (peca.name.Contains("2R1") || peca.name.Contains("_rdoor_2x1_"))
                    {
                        listaPortas2R1.Add(peca.transform);
                    }
                }
                catch
                {
                }


                try
                {
                    if (peca.name.Contains("2R2") || peca.name.Contains("_rdoor_2x2_"))
                    {
                        listaPortas2R2.Add(peca.transform);
                    }
                }
                catch
                {
                }


                try
                {
                    if (peca.name.Contains("3R1") || peca.name.Contains("_rdoor_3x1_"))
                    {
                        listaPortas3R1.Add(peca.transform);
                    }
                }
                catch
                {
                }


                try
                {
                    if (peca.name.Contains("3R2") || peca.name.Contains("_rdoor_3x2_"))
                    {
                        listaPortas3R2.Add(peca.transform);
                    }
                }
                catch
                {
                }


                //AS RESPECTIVAS DO LADO ESQUERDO
                try
                {
                    if (peca.name.Contains("1L1") || peca.name.Contains("_ldoor_1x1_"))
                    {
                        listaPortas1L1.Add(peca.transform);
                    }
                }
                catch
                {
                }


                try
                {
                    if (peca.name.Contains("1L2") || peca.name.Contains("_ldoor_1x2_"))
                    {
                        listaPortas1L2.Add(peca.transform);
                    }
                }
                catch
                {
                }


                try
                {
                    if (peca.name.Contains("2L1") || peca.name.Contains("_ldoor_2x1_"))
                    {
                        listaPortas2L1.Add(peca.transform);
                    }
                }
                catch
                {
                }


                try
                {
                    if (peca.name.Contains("2L2") || peca.name.Contains("_ldoor_2x2_"))
                    {
                        listaPortas2L2.Add(peca.transform);
                    }
                }
                catch
                {
                }


                try
                {
                    if (peca.name.Contains("3L1") || peca.name.Contains("_ldoor_3x1_"))
                    {
                        listaPortas3L1.Add(peca.transform);
                    }
                }
                catch
                {
                }


                try
                {
                    if (peca.name.Contains("3L2") || peca.name.Contains("_ldoor_3x2_"))
                    {
                        listaPortas3L2.Add(peca.transform);
                    }
                }
                catch
                {
                }
            }

            // The arrays are replaced only when the scan found markers, so a model without seat
            // tags keeps the passenger script's own arrays.
            if (lugaresSentados.Count > 0)
            {
                scriptCYVEVIAPortaPeds.pedsSentados = lugaresSentados.ToArray();
            }

            if (firstPedsToDisable.Count > 0)
            {
                scriptCYVEVIAPortaPeds.pedsEmPe = firstPedsToDisable.ToArray();
            }
        }


        //ARMAZENANDO PORTAS DENTRO DO SCRIPT DE PERSONAGEM

        List<CYVEVIACadaPortaBus> achaMinhasPortasDentro = new List<CYVEVIACadaPortaBus>();
        // Right and left doors are gathered in separate lists, in door-number order.
        List<CYVEVIACadaPortaBus> achaMinhasPortasDentroLeft = new List<CYVEVIACadaPortaBus>();

        // Returns null when the door file is missing. If setup throws after the door component was
        // added, that partly set-up door is still returned and kept.
        CYVEVIACadaPortaBus scriptCYVEVIAPortaD1 = CriaEConfiguraPorta(ref ini, filerightdoor1, "rightdoor1", CYVEVIACadaPortaBus.idPorta.R1);

        if (scriptCYVEVIAPortaD1 != null)
        {
            achaMinhasPortasDentro.Add(scriptCYVEVIAPortaD1);
            scriptCYVEVIAPortaD1.scriptCyveviaControlesBus = scriptCYVEVIA;
        }

        CYVEVIACadaPortaBus scriptCYVEVIAPortaD2 = CriaEConfiguraPorta(ref ini, filerightdoor2, "rightdoor2", CYVEVIACadaPortaBus.idPorta.R2);

        if (scriptCYVEVIAPortaD2 != null)
        {
            achaMinhasPortasDentro.Add(scriptCYVEVIAPortaD2);
            scriptCYVEVIAPortaD2.scriptCyveviaControlesBus = scriptCYVEVIA;
        }

        CYVEVIACadaPortaBus scriptCYVEVIAPortaD3 = CriaEConfiguraPorta(ref ini, filerightdoor3, "rightdoor3", CYVEVIACadaPortaBus.idPorta.R3);

        if (scriptCYVEVIAPortaD3 != null)
        {
            achaMinhasPortasDentro.Add(scriptCYVEVIAPortaD3);
            scriptCYVEVIAPortaD3.scriptCyveviaControlesBus = scriptCYVEVIA;
        }

        CYVEVIACadaPortaBus scriptCYVEVIAPortaE1 = CriaEConfiguraPorta(ref ini, fileleftdoor1, "leftdoor1", CYVEVIACadaPortaBus.idPorta.L1);

        if (scriptCYVEVIAPortaE1 != null)
        {
            achaMinhasPortasDentroLeft.Add(scriptCYVEVIAPortaE1);
            scriptCYVEVIAPortaE1.scriptCyveviaControlesBus = scriptCYVEVIA;
        }

        CYVEVIACadaPortaBus scriptCYVEVIAPortaE2 = CriaEConfiguraPorta(ref ini, fileleftdoor2, "leftdoor2", CYVEVIACadaPortaBus.idPorta.L2);

        if (scriptCYVEVIAPortaE2 != null)
        {
            achaMinhasPortasDentroLeft.Add(scriptCYVEVIAPortaE2);
            scriptCYVEVIAPortaE2.scriptCyveviaControlesBus = scriptCYVEVIA;
        }

        CYVEVIACadaPortaBus scriptCYVEVIAPortaE3 = CriaEConfiguraPorta(ref ini, fileleftdoor3, "leftdoor3", CYVEVIACadaPortaBus.idPorta.L3);

        if (scriptCYVEVIAPortaE3 != null)
        {
            achaMinhasPortasDentroLeft.Add(scriptCYVEVIAPortaE3);
            scriptCYVEVIAPortaE3.scriptCyveviaControlesBus = scriptCYVEVIA;
        }

        // The counts given to the controls script are the numbers of doors actually created on
        // each side.
        scriptCYVEVIAPortaPeds.PortasDireitas = achaMinhasPortasDentro.ToArray();
        scriptCYVEVIAPortaPeds.PortasEsquerdas = achaMinhasPortasDentroLeft.ToArray();
        scriptCYVEVIA.qtdePortasDireitas = achaMinhasPortasDentro.Count;
        scriptCYVEVIA.qtdePortasEsquerdas = achaMinhasPortasDentroLeft.Count;

        //carrega sentados de um file de seat default - OPCIONAL
        try
        {
            // When seats1 exists, sittingN and standingN sections define the seats instead, each
            // list stopping at its first missing number. Both arrays are replaced even when empty.
            if (File.Exists(fileseats1))
            {
                ini.Open(fileseats1);
                List<Transform> gambiarraDaLista1Sitting = new List<Transform>();
                List<Transform> gambiarraDaLista1Standing = new List<Transform>();

                GameObject psentados1 = new GameObject("lugaresSentados");
                psentados1.transform.SetParent(this.baseDoBus1.transform);

                GameObject pempe1 = new GameObject("lugaresEmPe");

                pempe1.transform.SetParent(this.baseDoBus1.transform);

                bool sairLugares = false;
                int iLugar = 0;

                string keyLugar;

                while (!sairLugares)
                {
                    iLugar = iLugar + 1;
                    keyLugar = "sitting" + iLugar.ToString();

                    try
                    {
                        if (ini.IsSectionExists(keyLugar))
                        {
                            GameObject outroP = new GameObject(keyLugar);

                            lugarNoBusao tLugar1 = outroP.AddComponent<lugarNoBusao>();
                            // Parented to the bus first so position and rotation are read in bus
                            // space; moving it into its group keeps that world pose.
                            outroP.transform.SetParent(this.baseDoBus1.transform);
                            outroP.transform.localPosition = LePosicaoVector3(ref ini, keyLugar);
                            outroP.transform.localEulerAngles = LeRotacaoVector3(ref ini, keyLugar);
                            outroP.transform.SetParent(psentados1.transform);

                            gambiarraDaLista1Sitting.Add(outroP.transform);

                            tLugar1.ehSentado = true;

                            // isBeforeTurniket true marks the place as before the turnstile; it
                            // defaults to false.
                            if (ini.ReadValue(keyLugar, "isBeforeTurniket", false))
                            {
                                tLugar1.ehAntesDaCatraca = true;
                            }
                        }
                        else
                        {
                            sairLugares = true;
                        }
                    }
                    catch
                    {

                    }
                }



                bool sairLugaresStanding = false;
                iLugar = 0;

                while (!sairLugaresStanding)
                {
                    iLugar = iLugar + 1;
                    keyLugar = "standing" + iLugar.ToString();

                    try
                    {
                        if (ini.IsSectionExists(keyLugar))
                        {
                            GameObject outroP = new GameObject(keyLugar);

                            lugarNoBusao tLugar1 = outroP.AddComponent<lugarNoBusao>();
                            outroP.transform.SetParent(this.baseDoBus1.transform);
                            outroP.transform.localPosition = LePosicaoVector3(ref ini, keyLugar);
                            outroP.transform.localEulerAngles = LeRotacaoVector3(ref ini, keyLugar);
                            outroP.transform.SetParent(pempe1.transform);

                            gambiarraDaLista1Standing.Add(outroP.transform);

                            tLugar1.ehSentado = false;

                            if (ini.ReadValue(keyLugar, "isBeforeTurniket", false))
                            {
                                tLugar1.ehAntesDaCatraca = true;
                            }
                        }
                        else
                        {
                            sairLugaresStanding = true;
                        }
                    }
                    catch
                    {

                    }

                }

                scriptCYVEVIAPortaPeds.pedsSentados = gambiarraDaLista1Sitting.ToArray();
                scriptCYVEVIAPortaPeds.pedsEmPe = gambiarraDaLista1Standing.ToArray();



                ini.Close();
            }
        }
        catch
        {
        }

        this.busPronto = this.baseDoBus1;

        if (File.Exists(filemodScriptMain1))
        {
            try
            {
                // The mod script path goes to the template's carregaModScript; if that fails, the
                // error is logged and the bus is still returned.
                this.busPronto.GetComponent<carregaModScript>().scriptMain1 = filemodScriptMain1;
            }
            catch
            {
                Debug.LogError("Falhou o carregamento do script do mod: " + filemodScriptMain1);
            }
        }

        return this.busPronto;

    }


    /// <summary>
    /// Builds one door from its own INI file, through the caller's shared parser, which it closes
    /// afterwards. It creates a container at the section position, adds a door component with a
    /// 90-degree pivot animation, hangs the leaf pieces collected by the name scan under two
    /// pivots, and then sets up passenger paths either from tagged model pieces or from numbered
    /// INI sections.
    /// </summary>
    CYVEVIACadaPortaBus CriaEConfiguraPorta(ref INIParser i, string arquivoIniDaPorta, string secaoDaPorta, CYVEVIACadaPortaBus.idPorta idDaPorta)
    {

        CYVEVIACadaPortaBus scrCtrlDaPorta = null;

        try
        {
            if (File.Exists(arquivoIniDaPorta))
            {
                Debug.Log("Vai configurar porta: " + secaoDaPorta + " - Arquivo: " + arquivoIniDaPorta);
                i.Open(arquivoIniDaPorta);

                GameObject meuContainer = new GameObject(secaoDaPorta);

                // articulated_part picks the section root; 1 and any unknown value keep the front
                // body.
                int articulatedPartGo = i.ReadValue(secaoDaPorta, "articulated_part", 1);
                Transform parentPorta = this.baseDoBus1.transform;
                switch (articulatedPartGo)
                {
                    case 1:
                        parentPorta = this.baseDoBus1.transform;
                        break;
                    case 2:
                        parentPorta = this.scriptSetupMods.rootT1Tech;
                        break;
                    case 3:
                        parentPorta = this.scriptSetupMods.rootT2Tech;
                        break;
                }

                meuContainer.transform.SetParent(parentPorta);

                meuContainer.transform.localPosition = LePosicaoVector3(ref i, secaoDaPorta);


                CYVEVIACadaPortaBus meuScriptPorta = meuContainer.AddComponent<CYVEVIACadaPortaBus>();

                scrCtrlDaPorta = meuScriptPorta;

                meuScriptPorta.tipoPorta = idDaPorta;
                // A door is an entrance unless isEntrance is false and an exit only when isExit is
                // true.
                meuScriptPorta.ehEntrada = i.ReadValue(secaoDaPorta, "isEntrance", true);
                meuScriptPorta.ehSaida = i.ReadValue(secaoDaPorta, "isExit", false);

                meuScriptPorta.tipoAnim = CYVEVIACadaPortaBus.tipoAnimacaoPorta.pivot90graus;
                // Leaf rotation angles default to 0, so without anim_rotate keys the leaves do not
                // turn; each leaf's opening time defaults to 0.8.
                meuScriptPorta.grausGirarFolha1 = (float)i.ReadValue(secaoDaPorta, "anim_rotate_1", 0.0);
                meuScriptPorta.grausGirarFolha2 = (float)i.ReadValue(secaoDaPorta, "anim_rotate_2", 0.0);
                meuScriptPorta.tempoAberturaF1 = (float)i.ReadValue(secaoDaPorta, "anim_time_1", 0.8f);
                meuScriptPorta.tempoAberturaF2 = (float)i.ReadValue(secaoDaPorta, "anim_time_2", 0.8f);

                meuScriptPorta.veioDoBlender = false;
                meuScriptPorta.veioDoMod000 = true;

                // folha 1 e folha 2

                switch (idDaPorta)
                {
                    // Each door case creates two pivots at anim1_door1 and anim1_door2 and
                    // reparents that door's pieces under them; SetParent keeps world pose, so the
                    // leaves stay in place and later swing about the pivot.
                    case CYVEVIACadaPortaBus.idPorta.R1:
                        //porta 1x1
                        GameObject ppDr1x1 = new GameObject("pt1x1");
                        ppDr1x1.transform.SetParent(parentPorta);
                        ppDr1x1.transform.localPosition = LePosicaoVector3(ref i, "anim1_door1");

                        List<Transform> folhasPortaR1x1 = new List<Transform>();
                        folhasPortaR1x1.Add(ppDr1x1.transform);

                        foreach (Transform te in listaPortas1R1)
                        {
                            te.SetParent(ppDr1x1.transform);
                        }

                        meuScriptPorta.objPortaFolha1 = folhasPortaR1x1.ToArray();

                        //porta 1x2
                        GameObject ppDr1x2 = new GameObject("pt1x2");
                        ppDr1x2.transform.SetParent(parentPorta);
                        ppDr1x2.transform.localPosition = LePosicaoVector3(ref i, "anim1_door2");

                        List<Transform> folhasPortaR1x2 = new List<Transform>();
                        folhasPortaR1x2.Add(ppDr1x2.transform);

                        foreach (Transform te in listaPortas1R2)
                        {
                            te.SetParent(ppDr1x2.transform);
                        }

                        meuScriptPorta.objPortaFolha2 = folhasPortaR1x2.ToArray();


                        break;
                    case CYVEVIACadaPortaBus.idPorta.R2:
                        //porta 2x1
                        GameObject ppDr2x1 = new GameObject("pt2x1");
                        ppDr2x1.transform.SetParent(parentPorta);
                        ppDr2x1.transform.localPosition = LePosicaoVector3(ref i, "anim1_door1");

                        List<Transform> folhasPortaR2x1 = new List<Transform>();
                        folhasPortaR2x1.Add(ppDr2x1.transform);

                        foreach (Transform te in listaPortas2R1)
                        {
                            te.SetParent(ppDr2x1.transform);
                        }

                        meuScriptPorta.objPortaFolha1 = folhasPortaR2x1.ToArray();

                        //porta 2x2
                        GameObject ppDr2x2 = new GameObject("pt2x2");
                        ppDr2x2.transform.SetParent(parentPorta);
                        ppDr2x2.transform.localPosition = LePosicaoVector3(ref i, "anim1_door2");

                        List<Transform> folhasPortaR2x2 = new List<Transform>();
                        folhasPortaR2x2.Add(ppDr2x2.transform);

                        foreach (Transform te in listaPortas2R2)
                        {
                            te.SetParent(ppDr2x2.transform);
                        }

                        meuScriptPorta.objPortaFolha2 = folhasPortaR2x2.ToArray();

                        break;
                    case CYVEVIACadaPortaBus.idPorta.R3:
                        //porta 3x1

                        GameObject ppDr3x1 = new GameObject("pt3x1");
                        ppDr3x1.transform.SetParent(parentPorta);
                        ppDr3x1.transform.localPosition = LePosicaoVector3(ref i, "anim1_door1");

                        List<Transform> folhasPortaR3x1 = new List<Transform>();
                        folhasPortaR3x1.Add(ppDr3x1.transform);

                        foreach (Transform te in listaPortas3R1)
                        {
                            te.SetParent(ppDr3x1.transform);
                        }

                        meuScriptPorta.objPortaFolha1 = folhasPortaR3x1.ToArray();

                        //porta 3x2
                        GameObject ppDr3x2 = new GameObject("pt3x2");
                        ppDr3x2.transform.SetParent(parentPorta);
                        ppDr3x2.transform.localPosition = LePosicaoVector3(ref i, "anim1_door2");

                        List<Transform> folhasPortaR3x2 = new List<Transform>();
                        folhasPortaR3x2.Add(ppDr3x2.transform);

                        foreach (Transform te in listaPortas3R2)
                        {
                            te.SetParent(ppDr3x2.transform);
                        }

                        meuScriptPorta.objPortaFolha2 = folhasPortaR3x2.ToArray();

                        break;
                    // R4 and L4 get no leaf pivots.
                    case CYVEVIACadaPortaBus.idPorta.R4:
                        break;
                    case CYVEVIACadaPortaBus.idPorta.L1:
                        //porta 1x1
                        GameObject ppDL1x1 = new GameObject("ptL1x1");
                        ppDL1x1.transform.SetParent(parentPorta);
                        ppDL1x1.transform.localPosition = LePosicaoVector3(ref i, "anim1_door1");

                        List<Transform> folhasPortaL1x1 = new List<Transform>();
                        folhasPortaL1x1.Add(ppDL1x1.transform);

                        foreach (Transform te in listaPortas1L1)
                        {
                            te.SetParent(ppDL1x1.transform);
                        }

                        meuScriptPorta.objPortaFolha1 = folhasPortaL1x1.ToArray();

                        //porta 1x2
                        GameObject ppDL1x2 = new GameObject("ptL1x2");
                        ppDL1x2.transform.SetParent(parentPorta);
                        ppDL1x2.transform.localPosition = LePosicaoVector3(ref i, "anim1_door2");

                        List<Transform> folhasPortaL1x2 = new List<Transform>();
                        folhasPortaL1x2.Add(ppDL1x2.transform);

                        foreach (Transform te in listaPortas1L2)
                        {
                            te.SetParent(ppDL1x2.transform);
                        }

                        meuScriptPorta.objPortaFolha2 = folhasPortaL1x2.ToArray();

                        break;
                    case CYVEVIACadaPortaBus.idPorta.L2:
                        //porta 2x1
                        GameObject ppDL2x1 = new GameObject("ptL2x1");
                        ppDL2x1.transform.SetParent(parentPorta);
                        ppDL2x1.transform.localPosition = LePosicaoVector3(ref i, "anim1_door1");

                        List<Transform> folhasPortaL2x1 = new List<Transform>();
                        folhasPortaL2x1.Add(ppDL2x1.transform);

                        foreach (Transform te in listaPortas2L1)
                        {
                            te.SetParent(ppDL2x1.transform);
                        }

                        meuScriptPorta.objPortaFolha1 = folhasPortaL2x1.ToArray();

                        //porta 2x2
                        GameObject ppDL2x2 = new GameObject("ptL2x2");
                        ppDL2x2.transform.SetParent(parentPorta);
                        ppDL2x2.transform.localPosition = LePosicaoVector3(ref i, "anim1_door2");

                        List<Transform> folhasPortaL2x2 = new List<Transform>();
                        folhasPortaL2x2.Add(ppDL2x2.transform);

                        foreach (Transform te in listaPortas2L2)
                        {
                            te.SetParent(ppDL2x2.transform);
                        }

                        meuScriptPorta.objPortaFolha2 = folhasPortaL2x2.ToArray();

                        break;
                    case CYVEVIACadaPortaBus.idPorta.L3:
                        //porta 3x1

                        GameObject ppDL3x1 = new GameObject("ptL3x1");
                        ppDL3x1.transform.SetParent(parentPorta);
                        ppDL3x1.transform.localPosition = LePosicaoVector3(ref i, "anim1_door1");

                        List<Transform> folhasPortaL3x1 = new List<Transform>();
                        folhasPortaL3x1.Add(ppDL3x1.transform);

                        foreach (Transform te in listaPortas3L1)
                        {
                            te.SetParent(ppDL3x1.transform);
                        }

                        meuScriptPorta.objPortaFolha1 = folhasPortaL3x1.ToArray();

                        //porta 3x2
                        GameObject ppDL3x2 = new GameObject("ptL3x2");
                        ppDL3x2.transform.SetParent(parentPorta);
                        ppDL3x2.transform.localPosition = LePosicaoVector3(ref i, "anim1_door2");

                        List<Transform> folhasPortaL3x2 = new List<Transform>();
                        folhasPortaL3x2.Add(ppDL3x2.transform);

                        foreach (Transform te in listaPortas3L2)
                        {
                            te.SetParent(ppDL3x2.transform);
                        }

                        meuScriptPorta.objPortaFolha2 = folhasPortaL3x2.ToArray();

                        break;
                    case CYVEVIACadaPortaBus.idPorta.L4:
                        break;
                }

                //PEGA SE TEM PATHS NO MODEL SOLTO OU VAI ESPECIFICAR
                bool pegaPathsDoModelo = i.ReadValue(secaoDaPorta, "getPathsFromModel", 1) == 1;

                int qtdeDePathsMaximaConferir = i.ReadValue(secaoDaPorta, "maxPathsToCheck", 100);

                if (pegaPathsDoModelo)
                {
                    // Four path groups are built: a, b, z and y.
                    ConfiguraPathsBusViaModel(ref i, "a", ref meuScriptPorta, qtdeDePathsMaximaConferir);
                    ConfiguraPathsBusViaModel(ref i, "b", ref meuScriptPorta, qtdeDePathsMaximaConferir);
                    ConfiguraPathsBusViaModel(ref i, "z", ref meuScriptPorta, qtdeDePathsMaximaConferir);
                    ConfiguraPathsBusViaModel(ref i, "y", ref meuScriptPorta, qtdeDePathsMaximaConferir);
                }
                else
                {
                    //carrega paths de entrada frente
                    GameObject externoPb = new GameObject("pInBeforePay");
                    externoPb.transform.SetParent(meuContainer.transform);

                    //carrega paths de entrada depois
                    GameObject externoPap = new GameObject("pInAfterPay");
                    externoPap.transform.SetParent(meuContainer.transform);

                    //carrega paths de saida frente
                    GameObject externoPsf = new GameObject("pOutFromFront");
                    externoPsf.transform.SetParent(meuContainer.transform);

                    //carrega paths de saida depois
                    GameObject externoPsb = new GameObject("pOutFromBack");
                    externoPsb.transform.SetParent(meuContainer.transform);

                    ConfiguraPathBus(ref i, "pib", externoPb.transform, ref meuScriptPorta);
                    ConfiguraPathBus(ref i, "pia", externoPap.transform, ref meuScriptPorta);
                    ConfiguraPathBus(ref i, "pef", externoPsf.transform, ref meuScriptPorta);
                    ConfiguraPathBus(ref i, "peb", externoPsb.transform, ref meuScriptPorta);
                }

                i.Close();
            }


        }
        catch
        {
            Debug.LogError("Falhou ao criar a porta " + secaoDaPorta);
        }

        return scrCtrlDaPorta;

    }

    /// <summary>
    /// Creates a PathBus for each of sec1, sec2 and so on until the first missing section, under
    /// objTipoDePath in number order.
    /// </summary>
    void ConfiguraPathBus(ref INIParser ine, string sec, Transform objTipoDePath, ref CYVEVIACadaPortaBus scriptPortaRefAqui)
    {
        bool sair = false;
        int cont = 0;

        while (!sair)
        {
            cont = cont + 1;

            string secComNoPath = sec + cont.ToString();

            try
            {
                if (ine.IsSectionExists(secComNoPath))
                {
                    GameObject aPath = new GameObject(secComNoPath);

                    PathBus p_1 = aPath.AddComponent<PathBus>();

                    // Parented to the bus first so the INI position is bus-relative; moving it
                    // into the group keeps that world position.
                    aPath.transform.SetParent(this.baseDoBus1.transform);
                    aPath.transform.localPosition = LePosicaoVector3(ref ine, secComNoPath);
                    aPath.transform.SetParent(objTipoDePath);

                    p_1.teleportaProProximo = ine.ReadValue(secComNoPath, "teleport", false);
                    p_1.releaseParent = ine.ReadValue(secComNoPath, "release", false);

                    // wait_open_door makes the walker wait for this door's state.
                    if (ine.ReadValue(secComNoPath, "wait_open_door", false))
                    {
                        p_1.esperaNaPortaDeSaida = true;
                        p_1.scriptDaPortaDeSaida = scriptPortaRefAqui;
                    }

                    // ped_place tags the point PathsSaidaBus and gives it a 0.1 radius trigger
                    // sphere.
                    if (ine.ReadValue(secComNoPath, "ped_place", false))
                    {
                        aPath.tag = "PathsSaidaBus";

                        SphereCollider sC = aPath.AddComponent<SphereCollider>();
                        sC.radius = 0.1f;
                        sC.isTrigger = true;
                    }

                    p_1.ehSaidaEsquerda = ine.ReadValue(secComNoPath, "left_exit", false);

                }
                else
                {
                    sair = true;
                }
            }
            catch
            {

            }
        }
    }

    /// <summary>
    /// Turns model pieces named with this door's side, number and group letter into PathBus points
    /// under a paths_ group that is a child of the door. The door type gives the prefix, e.g. R1
    /// with group a gives _r1a, and the point number follows.
    /// </summary>
    void ConfiguraPathsBusViaModel(ref INIParser ine, string tipoGrupoPath, ref CYVEVIACadaPortaBus scriptPortaRefAqui, int maxPathsToCheck)
    {
        string lado = null;
        bool ladoEsquerdo = false;

        switch (scriptPortaRefAqui.tipoPorta)
        {
            case CYVEVIACadaPortaBus.idPorta.L1:
                lado = "_l1";
                ladoEsquerdo = true;
                break;
            case CYVEVIACadaPortaBus.idPorta.L2:
                lado = "_l2";
                ladoEsquerdo = true;
                break;
            case CYVEVIACadaPortaBus.idPorta.L3:
                lado = "_l3";
                ladoEsquerdo = true;
                break;
            case CYVEVIACadaPortaBus.idPorta.L4:
                lado = "_l4";
                ladoEsquerdo = true;
                break;
            case CYVEVIACadaPortaBus.idPorta.R1:
                lado = "_r1";
                break;
            case CYVEVIACadaPortaBus.idPorta.R2:
                lado = "_r2";
                break;
            case CYVEVIACadaPortaBus.idPorta.R3:
                lado = "_r3";
                break;
            case CYVEVIACadaPortaBus.idPorta.R4:
                lado = "_r4";
                break;
        }

        GameObject externoPb = new GameObject("paths_" + tipoGrupoPath);
        externoPb.transform.SetParent(scriptPortaRefAqui.transform);

        List<Transform> lp = new List<Transform>();
        // Only pieces starting with this prefix are kept for the numbered pass.
        String prefixToCatch = lado + tipoGrupoPath;

        foreach (Transform a in this.baseDoBus1.GetComponentsInChildren<Transform>())
        {
            if (a.name.StartsWith(prefixToCatch))
            {
                lp.Add(a);
            }
        }

        try
        {
            int i = 0;

            // i is incremented before use, so numbers 1 to maxPathsToCheck + 1 are checked; with
            // 100 that is 1 to 101.
            while (i <= maxPathsToCheck)
            {
                try
                {
                    i++;

                    // The trailing underscore keeps _r1a1_ from also matching _r1a10_.
                    String prefix = prefixToCatch + i.ToString() + "_";

                    foreach (Transform e in lp)
                    {
                        if (e.name.StartsWith(prefix))
                        {
                            PathBus p_1 = e.gameObject.AddComponent<PathBus>();

                            // Points join the group in number order, so child order follows the
                            // numbers; the mesh is hidden and the point moved to its bounds
                            // centre.
                            e.SetParent(externoPb.transform);
                            e.GetComponent<MeshRenderer>().enabled = false;
                            e.localPosition = e.GetComponent<MeshFilter>().sharedMesh.bounds.center;
                            // The _teleport_ and _release_ name tags set the matching PathBus
                            // options.
                            p_1.teleportaProProximo = e.name.Contains("_teleport_");
                            p_1.releaseParent = e.name.Contains("_release_");

                            // _waitdoor_ makes the walker wait for this door.
                            if (e.name.Contains("_waitdoor_"))
                            {
                                p_1.esperaNaPortaDeSaida = true;
                                p_1.scriptDaPortaDeSaida = scriptPortaRefAqui;
                            }

                            // _pp_ tags the point PathsSaidaBus and gives it a 0.1 radius trigger
                            // sphere at its origin.
                            if (e.name.Contains("_pp_"))
                            {
                                e.gameObject.tag = "PathsSaidaBus";
                                SphereCollider sC = e.gameObject.AddComponent<SphereCollider>();
                                sC.radius = 0.1f;
                                sC.isTrigger = true;
                                sC.center = Vector3.zero;
                            }

                            // The exit side comes from the door type; L doors mark every point as
                            // a left exit.
                            p_1.ehSaidaEsquerda = ladoEsquerdo;
                        }
                    }

                }
                catch
                {

                }
            }
        }
        catch
        {

        }

    }
}
