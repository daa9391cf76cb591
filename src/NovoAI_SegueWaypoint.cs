/*
 * Moves one traffic car along a linked chain of waypoints. It slides the transform at a scalar
 * speed or, when the traffic controller enables realistic movement, drives a non-kinematic
 * Rigidbody on four WheelColliders. FixedUpdate casts rays ahead and writes mustStop,
 * mustSlowDown, the brake-light flag and sometimes the speed profile of the car ahead. Update
 * turns those flags into Slow, SlowDown or Accell, steers, animates wheels, lights and sound near
 * the camera, and ends with MakeMovement. A missing waypoint, a waypoint with no successor or too
 * much distance from the camera sends the car to MEPAI_Traffic_System_Controller.RemoveCar.
 */
using UnityEngine;
using System;

public class NovoAI_SegueWaypoint : MonoBehaviour
{
    #region "VARIÁVEIS"
    [Header("Generic variables")]
    bool aiUsesPhysics = false;
    private bool isBreaking;
    /// <summary>
    /// Set when the forward ray sees a force-stop marker, or player blinker lights this driver
    /// yields to. It turns off the slow-down zone, so the car keeps its speed until it is inside
    /// the stop gap.
    /// </summary>
    private bool hasTrafficLightAhead = false;
    /// <summary>
    /// Once true, Update makes no more speed or steering decisions, and touching another "AIBus"
    /// passes the crash on to it.
    /// </summary>
    public bool hasCrashed = false;
    /// <summary>
    /// Set only by MakeTheCollision. It lets OnTriggerStay tell an overlap after a crash from an
    /// overlap that has no crash behind it.
    /// </summary>
    public bool crashAlreadyConfigured = false;
    /// <summary>
    /// Rolled on every enable; when false, the forward ray ignores objects tagged
    /// PlayerBlinkerLights.
    /// </summary>
    bool darPreferencia = false;
    /// <summary>
    /// True while the car is within 100 units of the camera; it gates lights and sound.
    /// </summary>
    bool animarLuzesAIs;
    float distanciaDoPlayer;
    /// <summary>
    /// Raised after a waypoint switch so that Update copies the new waypoint's blinker flags once
    /// and then clears it.
    /// </summary>
    public bool checaNovosParametrosWaypointAgora;
    /// <summary>
    /// Blink clock: blinkers are off from 0 to 0.5 seconds, on after that, and the clock restarts
    /// once it passes 1 second.
    /// </summary>
    float temporizadorSetas;
    // Defaults
    float distanceFromCarAhead = 3f;
    float distanceFromCarAheadDefault = 3f;
    /// <summary>
    /// Larger stop gap used only when the centre ray hits an object tagged Player or Player2.
    /// </summary>
    float distanceFromCarAheadPlayer = 7f;
    float distanceFromCarAheadPlayerDefault = 7f;

    [Header("PHYSICS AI")]
    public Vector3 PHYcenterOfMass;
    public float PHYmaxSteer = 50f;
    public float PHYmaxTorque = 100f;
    public float PHYtopSpeed = 150f;
    public float PHYdecelerationSpeed = 10f;
    public float PHYcurrentSpeed;
    int PHYflag = 0;
    public WheelCollider PHYwheelFL;
    public WheelCollider PHYwheelFR;
    public WheelCollider PHYwheelRL;
    public WheelCollider PHYwheelRR;
    private float distanciaAnterior;
    private float distanciaNova;

    /// <summary>
    /// Units per second handed to MoveTowards in MakeMovement. It also spins the wheels when
    /// physics is off and picks the idle or driving sound clip.
    /// </summary>
    public float currentSpeed;
    [Header("NON-PHYSICS AI")]
    public float accel = 0.5f;
    /// <summary>
    /// Slow multiplies the speed by this each frame, so with 0.9 a speed of 10 becomes 9.
    /// </summary>
    public float inertia = 0.9f;
    public float speedLimit = 10f;
    /// <summary>
    /// Floor of the speed: Slow snaps to 0 below it and SlowDown clamps up to it. It is also the
    /// idle-sound threshold and the speed above which the leader's profile is copied.
    /// </summary>
    public float minSpeed = 1f;
    private float stopTime = 1f;
    public float rotationDamping = 6f;
    /// <summary>
    /// Current target; if it becomes null, Update removes the car before MakeMovement runs.
    /// </summary>
    public Transform waypoint;
    /// <summary>
    /// WaiPointCYVEVIA of the last waypoint reached, null after OnEnable. ResetaSpeed reads its
    /// speed multiplier.
    /// </summary>
    WaiPointCYVEVIA scriptDoWaypoint;
    bool aplicaAltPoint;
    float distanciaDoWaypointAtual;
    /// <summary>
    /// Latch so that the branch within 2 units picks a successor once per arrival; it is cleared
    /// whenever the car is farther than 2 units.
    /// </summary>
    bool jahCalculouNextWaypoint;
    bool temAlguemNaFrente;
    /// <summary>
    /// In physics mode, indices 0 to 3 must match FL, FR, RL, RR; any missing index stops the wheel
    /// animation for that frame.
    /// </summary>
    public Transform[] Wheels;
    private float topSpeed = 120f;
    float pitch;
    /// <summary>
    /// Origin and forward axis of every sensor ray; it is also handed to the front collider.
    /// </summary>
    public Transform posicaoDosRaycast;
    AudioSource componenteAudio;
    public AudioClip somParado;
    public AudioClip somAndando;
    bool usarSom = true;
    Rigidbody corpoRigido;
    RaycastHit hit; 
    RaycastHit hitL;
    RaycastHit hitR; 
    /// <summary>
    /// Distance of the last relevant centre-ray hit. 1000 means the ray hit something untracked,
    /// which clears every threshold.
    /// </summary>
    float distanciaDoCarroDaFrente;
    float distanciaDoCarroEsquerda;
    float distanciaDoCarroDireita;
    Vector3 thePositionC;
    Vector3 thePositionL;
    Vector3 thePositionR;
    Vector3 forwardRay;
    /// <summary>
    /// Written by FixedUpdate and read by Update; when both flags are set, mustStop takes
    /// precedence over mustSlowDown.
    /// </summary>
    public bool mustStop;
    public bool mustSlowDown;
    bool jaPediuPraMatar;
    bool killedBecauseItWasOverlapping = false;

    Quaternion rotation;
    /// <summary>
    /// Per-car values after randomization; ResetaSpeed restores them.
    /// </summary>
    float minSpeedDefault;
    float accelDefault;
    float inertiaDefault;
    float speedLimitDefault;
    /// <summary>
    /// Car ahead whose minSpeed, accel, inertia and speedLimit were last copied onto this one.
    /// </summary>
    NovoAI_SegueWaypoint scriptCarroDaFrente;


    [Header("LUZES DO CARRO")]
    public bool ativaLuzFreio = false;
    public bool ativaLuzSetaD = false;
    public bool ativaLuzSetaE = false;
    /// <summary>
    /// Blinker state for this moment of the blink cycle, derived from ativaLuzSetaD and
    /// ativaLuzSetaE.
    /// </summary>
    public bool ativaLuzSetaD_blink = false;
    public bool ativaLuzSetaE_blink = false;
    public GameObject objLuzFreio;
    public GameObject objLuzFarol;
    public GameObject objLuzSetaD;
    public GameObject objLuzSetaE;
    /// <summary>
    /// When its temQuePararImediatamente is set, the car zeroes its speed, freezes its heading and
    /// raises both stop flags.
    /// </summary>
    MEPAI_CarFrontalCollider scriptColisorFrontal;
    GameObject objColisorFrontal;
    /// <summary>
    /// Taken from each waypoint reached; Update shows or hides the front collider object to match.
    /// </summary>
    bool doExtraCheckAtFront;
    #endregion

    /// <summary>
    /// Pushes the crash onto the other car. A collider tagged "AIBus" without this component makes
    /// GetComponent return null, and the empty catch ignores the resulting exception.
    /// </summary>
    void HandleAICarCollision(Collider other)
    {
        try
        {
            // Tratando colisão entre carros da IAs
            // Isto da um ar mais dramático a batida e evita travamento indesejado
            NovoAI_SegueWaypoint otherAI = other.GetComponent<NovoAI_SegueWaypoint>();
            // Safe to repeat: MakeTheCollision does nothing on a car that has already crashed, so
            // a chain of touching cars stops spreading.
            otherAI.MakeTheCollision();
        }
        catch { }
    }

    /// <summary>
    /// Only a car that has already crashed spreads the crash when it touches another AI.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (hasCrashed) // A primeira IA que colidiu encostando em outra IA já assume
        {
            if (other.CompareTag("AIBus"))
            {
                HandleAICarCollision(other);
            }
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        if (hasCrashed)
        {
            if (other.collider.CompareTag("AIBus"))
            {
                HandleAICarCollision(other.collider);
            }
        }
    }

    // CASO A IA ENCOSTE EM OUTRO CARRO ANTES DE EXPLODIR, ANIQUILA A IA
    private void OnTriggerStay(Collider other)
    {
        // Runs every physics step while overlapping. After a crash it keeps spreading the crash;
        // otherwise the overlap counts as a bad placement and the car is removed.
        if (other.CompareTag("AIBus"))
        {
            if(crashAlreadyConfigured)
            {
                HandleAICarCollision(other);
            }
            else
            {
                killedBecauseItWasOverlapping = true;
                MEPAI_Traffic_System_Controller.RemoveCar(gameObject);
            }
        }
    }
    /// <summary>
    /// Turns on physics regardless of aiUsesPhysics, so the body and wheels react to the impact,
    /// while Update stops choosing speeds.
    /// </summary>
    public void MakeTheCollision()
    {
        if(!hasCrashed)
        {
            hasCrashed = true;
            crashAlreadyConfigured = true;
            UpdateCollidersAndWheelColliders(true);
        }
    }

    /// <summary>
    /// Runs once per object, before any OnEnable, so the randomized profile persists across enable
    /// cycles.
    /// </summary>
    void Awake()
	{
        UpdateDriverBehavior();
        usarSom = CyveviaPrefs.GetInt("somCarros", 1) == 1;
        // Garante que o som do carro será desabilitado caso a opção seja de desativar
        try
        {
            componenteAudio = GetComponent<AudioSource>();
            if (!usarSom)
            {
                Destroy(componenteAudio);
            }
        }
        catch
        { }
        // PArametros físicos
        try
        {
            // A missing Rigidbody throws here and is ignored; UpdateCollidersAndWheelColliders
            // then fails the same way.
            corpoRigido = GetComponent<Rigidbody>();
            corpoRigido.centerOfMass = new Vector3(0, -1f, 0);
        }
        catch { }

        // Criando colidor frontal extra
        objColisorFrontal = new GameObject();
        // The sphere is created at runtime as a 2-unit trigger tagged "AIColFront". Its component
        // receives this car's transform and ray origin.
        objColisorFrontal.tag = "AIColFront";
        SphereCollider scriptSphere = objColisorFrontal.AddComponent<SphereCollider>();
        scriptSphere.radius = 2f;
        scriptSphere.isTrigger = true;
        scriptColisorFrontal = objColisorFrontal.AddComponent<MEPAI_CarFrontalCollider>();
        scriptColisorFrontal.meuAI = transform;
        scriptColisorFrontal.minhaPosicao = posicaoDosRaycast;
    }

    /// <summary>
    /// Clears crash, stop and waypoint-latch state so that a car enabled again starts with no
    /// leftover flags.
    /// </summary>
    void OnEnable()
	{
        //RESET VARIAVEIS
        hasCrashed = false;
        crashAlreadyConfigured = false;
        killedBecauseItWasOverlapping = false;
        mustSlowDown = false;
        mustStop = false;
        jaPediuPraMatar = false;

        scriptDoWaypoint = null;
        doExtraCheckAtFront = false;
        jahCalculouNextWaypoint = false;
        // The integer Range excludes 100, so 70 of the 100 values (30 to 99) make this driver
        // yield.
        darPreferencia = UnityEngine.Random.Range(0, 100) >= 30 ? true : false;
        // Physics mode is read again on each enable, so a controller change applies to cars
        // enabled after it.
        aiUsesPhysics = MEPAI_Traffic_System_Controller.useRealisticMovement;
        UpdateCollidersAndWheelColliders(aiUsesPhysics);
        return;
    }

    /// <summary>
    /// Physics is switched off first, so the Rigidbody is kinematic when the transform is moved to
    /// the origin.
    /// </summary>
    void OnDisable()
    {
        UpdateCollidersAndWheelColliders(false);
        transform.rotation = Quaternion.identity;
        transform.position = Vector3.zero;
        transform.localPosition = Vector3.zero;
        // When sound is disabled the AudioSource was destroyed in Awake, so it is touched only
        // when usarSom is true.
        if (usarSom)
        {
            componenteAudio.Stop();
            componenteAudio.enabled = false;
        }
    }

    void UpdateCollidersAndWheelColliders(bool willUsePhysics)
    {
        // With physics the body and the wheel colliders move the car; without, the transform does.
        try
        {
            corpoRigido.isKinematic = !willUsePhysics;
            PHYwheelFL.enabled = willUsePhysics;
            PHYwheelFR.enabled = willUsePhysics;
            PHYwheelRL.enabled = willUsePhysics;
            PHYwheelRR.enabled = willUsePhysics;
        }
        catch { }
    }

    /// <summary>
    /// A draw above the inspector accel picks the bolder profile. With accel 0.5 the range is 0.45
    /// to 0.525, so about one car in three gets it. Its inertia falls between 0.765 and 0.855 for
    /// an inspector value of 0.9, so it brakes harder, and its speed limit and gaps can be up to
    /// 30% larger.
    /// </summary>
    void UpdateDriverBehavior()
    {
        // Try to randomize some variables to diversify traffic AIs
        try
        {
            float accelCached = accel;
            accel = UnityEngine.Random.Range(accel * 0.9f, accel * 1.05f);
            if (accel > accelCached)
            {
                // This car is a new driver, let's give them the spirit in them.
                inertia = UnityEngine.Random.Range(inertia * 0.85f, inertia * 0.95f) * (1f / MEPAI_Traffic_System_Controller.speedBoost);
                // speedBoost scales speedLimit up and inertia down by the same factor; a boost of
                // 1 leaves only the random spread.
                speedLimit = UnityEngine.Random.Range(speedLimit * 1f, speedLimit * 1.3f) * MEPAI_Traffic_System_Controller.speedBoost;
                distanceFromCarAhead = UnityEngine.Random.Range(distanceFromCarAhead * 0.9f, distanceFromCarAhead * 1.3f);
                distanceFromCarAheadPlayer = UnityEngine.Random.Range(distanceFromCarAheadPlayer * 0.9f, distanceFromCarAheadPlayer * 1.3f);
            }
            else
            {
                // This car will be a veteran driver, probably waaay slower.
                inertia = UnityEngine.Random.Range(inertia * 0.9f, inertia * 1f) * (1f / MEPAI_Traffic_System_Controller.speedBoost);
                speedLimit = UnityEngine.Random.Range(speedLimit * 0.9f, speedLimit * 1.05f) * MEPAI_Traffic_System_Controller.speedBoost;
                distanceFromCarAhead = UnityEngine.Random.Range(distanceFromCarAhead * 0.9f, distanceFromCarAhead * 1.1f);
                distanceFromCarAheadPlayer = UnityEngine.Random.Range(distanceFromCarAheadPlayer * 0.9f, distanceFromCarAheadPlayer * 1.1f);
            }
        }
        catch
        { }
        // The defaults are captured after randomization. ResetaSpeed therefore returns each car to
        // its own randomized values, gaps included, not to the inspector values.
        distanceFromCarAheadDefault = distanceFromCarAhead;
        distanceFromCarAheadPlayerDefault = distanceFromCarAheadPlayer;
        minSpeedDefault = minSpeed;
        accelDefault = accel;
        inertiaDefault = inertia;
        speedLimitDefault = speedLimit;
    }

    /// <summary>
    /// Order per frame: follow or advance the waypoint, read blinkers, animate or remove by camera
    /// distance, choose speed, sync the front collider, run lights and sound, then move.
    /// </summary>
    void Update()
    {
        if (waypoint != null)
        {
            // Runs before the speed logic, so a car within 2 units already faces and targets its
            // next waypoint this frame.
            AssumeNovoWaypoint();

            if (checaNovosParametrosWaypointAgora)
            {
                WaiPointCYVEVIA scriptWaypoint = waypoint.GetComponent<WaiPointCYVEVIA>();
                ativaLuzSetaD = scriptWaypoint.rightBlinker;
                ativaLuzSetaE = scriptWaypoint.leftBlinker;
                checaNovosParametrosWaypointAgora = false;
            }

            // Camera distance drives three bands: 100 units for lights and sound, the animation
            // distance for wheels, and the spawn distance for removal.
            distanciaDoPlayer = Vector3.Distance(transform.position, MEPCONTROL.transformCamera.position);
            animarLuzesAIs = distanciaDoPlayer <= 100f ? true : false;
            // Verifica se este AI está próximo para animar as rodas
            if (distanciaDoPlayer <= MEPAI_Traffic_System_Controller.distanciaMaximaPraAnimarAI)
            {
                try
                {
                    if (aiUsesPhysics)
                    {
                        // rpm / 60 * 360 gives degrees per second; 60 rpm turns the mesh 360
                        // degrees each second.
                        Wheels[0].Rotate((PHYwheelFL.rpm / 60) * 360 * Time.deltaTime, 0, 0);
                        Wheels[1].Rotate((PHYwheelFR.rpm / 60) * 360 * Time.deltaTime, 0, 0);
                        Wheels[2].Rotate((PHYwheelRL.rpm / 60) * 360 * Time.deltaTime, 0, 0);
                        Wheels[3].Rotate((PHYwheelRR.rpm / 60) * 360 * Time.deltaTime, 0, 0);

                        // Only the height is taken from the wheel collider's transform; x and z
                        // stay those of the wheel mesh.
                        Wheels[0].position = new Vector3(Wheels[0].position.x, PHYwheelFL.transform.position.y, Wheels[0].position.z);
                        Wheels[1].position = new Vector3(Wheels[1].position.x, PHYwheelFR.transform.position.y, Wheels[1].position.z);
                        Wheels[2].position = new Vector3(Wheels[2].position.x, PHYwheelRL.transform.position.y, Wheels[2].position.z);
                        Wheels[3].position = new Vector3(Wheels[3].position.x, PHYwheelRR.transform.position.y, Wheels[3].position.z);
                    }
                    else
                    {
                        if (Wheels.Length > 0)
                        {
                            for (int i = 0; i < Wheels.Length; i++)
                            {
                                // In transform mode the spin is currentSpeed * 100 degrees per
                                // second, so a speed of 10 turns 1000 degrees per second.
                                Wheels[i].Rotate((currentSpeed * 100) * Time.deltaTime, 0, 0);
                            }
                        }
                    }
                }
                catch { }
            }
            else if (distanciaDoPlayer > MEPAI_Traffic_System_Controller.maxDistanciaDoPlayerPraSpawn)
            {
                // Checked only when the car is outside the wheel-animation distance.
                MEPAI_Traffic_System_Controller.RemoveCar(gameObject);
            }
            if (!hasCrashed)
            {
                // The physics path ignores mustSlowDown; it only brakes through PHYSensors when
                // mustStop is set.
                if (aiUsesPhysics)
                {
                    PHYGetSteer();
                    PHYMove();
                    // Must follow PHYMove: when mustStop is set it overwrites the torque PHYMove
                    // just applied with braking.
                    PHYSensors();
                }
                else if (mustStop)
                {
                    Slow();
                }
                else if (mustSlowDown)
                {
                    SlowDown();
                }
                else
                {
                    Accell();
                }
            }
        }
        else
        {
            // Removal and return skip MakeMovement, which needs a waypoint.
            MEPAI_Traffic_System_Controller.RemoveCar(gameObject);
            return;
        }

        // Verificar atualizações do colisor extra com a frente
        try
        {
            // Only changes the active state when it differs, so the object is not toggled every
            // frame.
            if (objColisorFrontal.activeInHierarchy && !doExtraCheckAtFront)
            {
                objColisorFrontal.SetActive(false);
            }
            else if (!objColisorFrontal.activeInHierarchy && doExtraCheckAtFront)
            {
                objColisorFrontal.SetActive(true);
            }
        }
        catch { }

        ///////////////////////////
        ///ANIMADOR DE SOM E LUZ///
        if (animarLuzesAIs)
        {
            try
            {
                // Headlights are on at night or in rain, as reported by MEPCONTROL.
                objLuzFarol.SetActive(MEPCONTROL.EhNoite || MEPCONTROL.TahChovendo ? true : false);
            }
            catch { }
            try
            {
                objLuzFreio.SetActive(ativaLuzFreio);
            }
            catch { }
            // Example: at 0.7 seconds both blinkers copy their flags; at 1.02 seconds the clock
            // restarts and they go dark for the next half second.
            temporizadorSetas += Time.deltaTime;
            if (temporizadorSetas > 0.5f)
            {
                ativaLuzSetaD_blink = ativaLuzSetaD;
                ativaLuzSetaE_blink = ativaLuzSetaE;
                if(temporizadorSetas > 1f)
                {
                    temporizadorSetas = 0;
                }
            }
            else
            {
                ativaLuzSetaD_blink = false;
                ativaLuzSetaE_blink = false;
            }
            try
            {
                objLuzSetaD.SetActive(ativaLuzSetaD_blink);
            }
            catch { }
            try
            {
                objLuzSetaE.SetActive(ativaLuzSetaE_blink);
            }
            catch { }
            if (usarSom)
            {
                try
                {
                    componenteAudio.enabled = true;
                    // The clip follows speed every frame; Play is called only when nothing is
                    // playing.
                    if(MEPCONTROL.audioTrafegoAlto)
                    {
                        componenteAudio.volume = 0.8f;
                    }
                    else
                    {
                        componenteAudio.volume = 0.5f;
                    }
                    if (currentSpeed < minSpeed)
                    {
                        componenteAudio.clip = somParado;
                    }
                    else
                    {

                        componenteAudio.clip = somAndando;
                    }
                    if (!componenteAudio.isPlaying)
                    {
                        componenteAudio.Play();
                    }
                }
                catch { }
            }
        }
        else
        {
            try
            {
                // Past 100 units every light is forced off and the sound stopped, whatever the
                // flags say.
                objLuzFarol.SetActive(false);
            }
            catch { }
            try
            {
                objLuzFreio.SetActive(false);
            }
            catch { }
            try
            {
                objLuzSetaD.SetActive(false);
            }
            catch { }
            try
            {
                objLuzSetaE.SetActive(false);
            }
            catch { }
            if (usarSom)
            {
                componenteAudio.Stop();
                componenteAudio.enabled = false;
            }
        }
        //FIM: ANIMADOR DE SOM E LUZ//
		MakeMovement ();
	}

	
    private void FixedUpdate()
    {
        // Local flag: true only when the centre ray hits the player, which switches the stop gap
        // to the player value.
        bool temAlguemNaFrente = false;
        thePositionC = posicaoDosRaycast.transform.TransformPoint(0, 0, 0);
        // The vector length does not limit the ray; the 100 passed to Physics.Raycast is the
        // range.
        forwardRay = posicaoDosRaycast.transform.TransformDirection(Vector3.forward) * 30;
        if (MEPAI_Traffic_System_Controller.MEPAI_MelhorDetecaoDoPlayer)
        {
            // The side rays start 1.3 units left and right of the ray origin and point in the same
            // forward direction.
            thePositionL = posicaoDosRaycast.transform.TransformPoint(-1.3f, 0, 0);
            thePositionR = posicaoDosRaycast.transform.TransformPoint(+1.3f, 0, 0);
            // Raycast de esquerda
            if (Physics.Raycast(thePositionL, forwardRay, out hitL, 100))
            {
                bool checkThisHit = hitL.collider.gameObject.CompareTag("Player") || hitL.collider.gameObject.CompareTag("Player2");
                bool checkThisHitAI = hitL.collider.gameObject.CompareTag("AIBus");
                // dot > 0.5 means the other AI lies within about 60 degrees of the heading. That
                // car is left to the centre ray; side rays react only to cars at wider angles.
                if(checkThisHitAI) // Ignora hit de AI de frente depois de checar que a AI é a frente e não os lados ou trás.
                {
                    float dot = Vector3.Dot(transform.forward, (hitL.transform.position - transform.position).normalized);
                    if (dot > 0.5f)
                        checkThisHitAI = false;
                }
                // Colide com o player ou colidiu com alguma AI que esteja a um angulo (na frente do traffic)
                if (checkThisHit || checkThisHitAI)
                {
                    distanciaDoCarroEsquerda = hitL.distance;
                    // A hit under 12 units brakes here as well as in Update, so a car close to the
                    // side slows faster.
                    if (distanciaDoCarroEsquerda < 12)
                    {
                        mustStop = true;
                        mustSlowDown = false;
                        if (aiUsesPhysics)
                        {
                            PHYSensors();
                        }
                        else
                        {
                            Slow();
                        }
                    }
                }
                else
                {
                    // 100 marks a side hit that is not tracked.
                    distanciaDoCarroEsquerda = 100f;
                }
            }
            else
            {
                // Later writes win: a miss on the right ray clears a stop set by the left ray, and
                // any centre hit recomputes mustStop. A side stop therefore lasts only when the
                // centre ray misses.
                mustStop = false;
                mustSlowDown = false;
            }

            // Raycast de direita
            if (Physics.Raycast(thePositionR, forwardRay, out hitR, 100))
            {
                bool checkThisHit = hitR.collider.gameObject.CompareTag("Player") || hitR.collider.gameObject.CompareTag("Player2");
                bool checkThisHitAI = hitR.collider.gameObject.CompareTag("AIBus");
                if (checkThisHitAI) // Ignora hit de AI de frente depois de checar que a AI é a frente e não os lados ou trás.
                {
                    float dot = Vector3.Dot(transform.forward, (hitR.transform.position - transform.position).normalized);
                    if (dot > 0.5f)
                        checkThisHitAI = false;
                }
                // Colide com o player ou colidiu com alguma AI que esteja a um angulo (na frente do traffic)
                if (checkThisHit || checkThisHitAI)
                {
                    distanciaDoCarroDireita = hitR.distance;
                    if (distanciaDoCarroDireita < 12)
                    {
                        mustStop = true;
                        mustSlowDown = false;
                        if (aiUsesPhysics)
                        {
                            PHYSensors();
                        }
                        else
                        {
                            Slow();
                        }
                    }
                }
                else
                {
                    distanciaDoCarroDireita = 100f;
                }
            }
            else
            {
                mustStop = false;
                mustSlowDown = false;
            }
        }
        else
        {
            // Without side rays both flags start clear, and only the centre ray can set them.
            mustStop = false;
            mustSlowDown = false;
        }
        // Raycast pra FRENTE:
        if (Physics.Raycast(thePositionC, forwardRay, out hit, 100))
        {
            //FORCE STOP IA FROM AccellSemafaroCarro:
            if (hit.collider.gameObject.CompareTag("CYVEVIAForceAIStop")) // Tags do Player - CYVEVIAForceAIStop para forçar a IA a parar neste ponto antes de andar pra frente
            {
                // A force-stop marker counts as a traffic light: stop inside distanceFromCarAhead,
                // with no slow-down zone before it.
                distanciaDoCarroDaFrente = hit.distance;
                hasTrafficLightAhead = true;
            }
            else if(hit.collider.gameObject.CompareTag("AIBus"))
            {
                // dot > 0 accepts any AI in the front half-space.
                float dot = Vector3.Dot(transform.forward, (hit.transform.position - transform.position).normalized);
                if (dot > 0f)
                {
                    distanciaDoCarroDaFrente = hit.distance;
                    hasTrafficLightAhead = false;
                    // Above minSpeed the follower takes the leader's profile, so it matches its
                    // acceleration and limit; ResetaSpeed restores its own once the ray finds
                    // nothing.
                    if (currentSpeed > minSpeed)
                    {
                        try
                        {
                            scriptCarroDaFrente = hit.collider.gameObject.GetComponent<NovoAI_SegueWaypoint>();
                            if (scriptCarroDaFrente != null)
                            {
                                minSpeed = scriptCarroDaFrente.minSpeed;
                                accel = scriptCarroDaFrente.accel;
                                inertia = scriptCarroDaFrente.inertia;
                                speedLimit = scriptCarroDaFrente.speedLimit;
                            }
                        }
                        catch { ResetaSpeed(); }
                    }
                }
            }
            else if (hit.collider.gameObject.CompareTag("Player") || hit.collider.gameObject.CompareTag("Player2")) // Tags do Player
            {
                distanciaDoCarroDaFrente = hit.distance;
                hasTrafficLightAhead = false;
                temAlguemNaFrente = true;
            }
            else if(hit.collider.gameObject.CompareTag("PlayerBlinkerLights")) // Antes era pra no weaponSystem ser CarPlayerBarrier e CarEnemyBarrier, agora vai ser mais leve, só "PlayerBlinkerLights"
            {
                // A driver that does not yield keeps the previous distance and flags for this hit.
                if(!darPreferencia)
                {
                    // Ignora o raiodo player neste caso
                }
                else
                {
                    // Yielding applies only when the blinker object lies within about 60 degrees
                    // ahead.
                    float dot = Vector3.Dot(transform.forward, (hit.transform.position - transform.position).normalized);
                    if (dot > 0.5f)
                    {
                        distanciaDoCarroDaFrente = hit.distance;
                        hasTrafficLightAhead = true;
                    }
                }
            }
            else
            {
                // 1000 exceeds every gap, so mustStop, mustSlowDown and the brake light all clear.
                distanciaDoCarroDaFrente = 1000f;
                hasTrafficLightAhead = false;
            }
            // Example with default gaps: the player at 6 units stops the car, while an AI at 6
            // units only places it in the slow-down zone.
            if (temAlguemNaFrente)
            {
                mustStop = distanciaDoCarroDaFrente < distanceFromCarAheadPlayer;
            }
            else
            {
                mustStop = distanciaDoCarroDaFrente < distanceFromCarAhead;
            }
            ativaLuzFreio = distanciaDoCarroDaFrente < 10f;
            if (hasTrafficLightAhead)
            {
                mustSlowDown = false;
            }
            else
            {
                // Slow-down zone: with a gap of 3, any tracked hit under 21 units sets
                // mustSlowDown.
                mustSlowDown = distanciaDoCarroDaFrente < (distanceFromCarAhead * 7f);
            }
        }
        else // Se não tiver carro na frente, reseta as configurações de speed
        {
            // Nothing within 100 units: the leader link is dropped and the car's own profile comes
            // back.
            scriptCarroDaFrente = null;
            ResetaSpeed();
        }
        // Applied last, so the front collider overrides every ray result.
        if(scriptColisorFrontal.temQuePararImediatamente)
        {
            mustStop = true;
            mustSlowDown = true;
        }
    }

    /// <summary>
    /// Restores gaps and profile. The gaps are assigned first, so before the first waypoint is
    /// reached, with scriptDoWaypoint still null, only they are restored before the exception ends
    /// the try block.
    /// </summary>
    void ResetaSpeed()
    {
        try
        {
            distanceFromCarAheadPlayer = distanceFromCarAheadPlayerDefault;
            distanceFromCarAhead = distanceFromCarAheadDefault;
            // With the multiplier, minSpeed, accel and speedLimit scale but inertia keeps its
            // current value. A multiplier of 0.5 on accel 0.5 gives 0.25, so Accell adds 0.0625
            // per frame.
            if (scriptDoWaypoint.aplicarMultiplicadorVelocidade)
            {
                minSpeed = minSpeedDefault * scriptDoWaypoint.multiplicadorVelocidade;
                accel = accelDefault * scriptDoWaypoint.multiplicadorVelocidade;
                speedLimit = speedLimitDefault * scriptDoWaypoint.multiplicadorVelocidade;
            }
            else
            {
                minSpeed = minSpeedDefault;
                accel = accelDefault;
                inertia = inertiaDefault;
                speedLimit = speedLimitDefault;
            }
        }
        catch { }
    }

    /// <summary>
    /// Within 2 units the car faces the waypoint and picks its successor once. Farther out it turns
    /// smoothly toward it; with rotationDamping 6 at 60 frames per second it covers 10% of the
    /// remaining angle each frame.
    /// </summary>
    void AssumeNovoWaypoint()
    {
        try
        {
            distanciaDoWaypointAtual = Vector3.Distance(transform.position, waypoint.position);
            if (distanciaDoWaypointAtual < 2f)
            {
                // Segue o waypoint mas somente quando estiver a "x" distancia dista do mesmo.
                transform.LookAt(waypoint.position);
                if(!jahCalculouNextWaypoint)
                {
                    jahCalculouNextWaypoint = true;
                    scriptDoWaypoint = waypoint.GetComponent<WaiPointCYVEVIA>();

                    if (scriptDoWaypoint.nextWayPoint)
                    {
                        doExtraCheckAtFront = scriptDoWaypoint.doExtraCheckAtFront;
                        aplicaAltPoint = false;
                        if (scriptDoWaypoint.altWayPoint)
                        {
                            // Range(0f, 15f) exceeds 10 about one time in three, so the alternate
                            // branch is taken in roughly a third of arrivals.
                            aplicaAltPoint = 10f < UnityEngine.Random.Range(0f, 15f);
                        }
                        if (aplicaAltPoint)
                        {
                            waypoint = scriptDoWaypoint.altWayPoint;
                        }
                        else
                        {
                            waypoint = scriptDoWaypoint.nextWayPoint;
                        }
                        checaNovosParametrosWaypointAgora = true;
                    }
                    else
                    {
                        // A waypoint without a successor ends the route, and the car is removed.
                        MEPAI_Traffic_System_Controller.RemoveCar(transform.gameObject);
                    }
                }
            }
            else
            {
                jahCalculouNextWaypoint = false;
                // While the front collider demands a stop, the heading is frozen.
                if (!scriptColisorFrontal.temQuePararImediatamente)
                {
                    rotation = Quaternion.LookRotation(waypoint.position - transform.position);
                    transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationDamping);
                }
            }
        }
        catch
        { }
    }

    void PHYGetSteer()
    {
        float newSteer = 0;
        try
        {
            // The waypoint is lifted to the car's own height, so slopes do not affect the steering
            // angle.
            Vector3 v3_waypointPosition = new Vector3(waypoint.position.x, transform.position.y, waypoint.position.z);
            Vector3 relative = transform.InverseTransformPoint(v3_waypointPosition);
            // The sideways share of the direction to the waypoint, between -1 and 1, scaled to
            // PHYmaxSteer degrees.
            newSteer = (relative.x / relative.magnitude) * PHYmaxSteer;
        }
        catch { }

        PHYwheelFL.steerAngle = newSteer;
        PHYwheelFR.steerAngle = newSteer;
    }

    void PHYMove()
    {
        try
        {
            // Speed comes from the rear-left wheel only: radius 0.4 at 500 rpm gives 6 * 0.4 * 500
            // * 60 / 1000 = 72, rounded.
            PHYcurrentSpeed = 6f * PHYwheelRL.radius * PHYwheelRL.rpm * 60 / 1000;
            PHYcurrentSpeed = Mathf.Round(PHYcurrentSpeed);
            // At or below PHYtopSpeed the rear wheels get full torque and no brake; above it,
            // torque stops and PHYdecelerationSpeed brakes them.
            if (PHYcurrentSpeed <= PHYtopSpeed)
            {
                PHYwheelRL.motorTorque = PHYmaxTorque;
                PHYwheelRR.motorTorque = PHYmaxTorque;
                PHYwheelRL.brakeTorque = 0;
                PHYwheelRR.brakeTorque = 0;
            }
            else
            {
                PHYwheelRL.motorTorque = 0;
                PHYwheelRR.motorTorque = 0;
                PHYwheelRL.brakeTorque = PHYdecelerationSpeed;
                PHYwheelRR.brakeTorque = PHYdecelerationSpeed;
            }
        }
        catch { }
    }

    /// <summary>
    /// Does nothing unless mustStop is set; then it cuts rear torque and applies the brake.
    /// </summary>
    void PHYSensors()
    {
        try
        {
            if (mustStop)
            {
                PHYwheelRL.motorTorque = 0;
                PHYwheelRR.motorTorque = 0;
                PHYwheelRL.brakeTorque = PHYdecelerationSpeed;
                PHYwheelRR.brakeTorque = PHYdecelerationSpeed;
            }
        }
        catch { }
    }

    /// <summary>
    /// The increase is per frame, not per second. From 0 with accel 0.5 and speedLimit 10, the
    /// limit is reached on the 40th call.
    /// </summary>
    void Accell()
	{
        currentSpeed = currentSpeed + (accel * accel);
		if (currentSpeed >= speedLimit)
		{
			currentSpeed = speedLimit;
		} 
	}

	/// <summary>
	/// Example with inertia 0.9, minSpeed 1, starting at 10: the 21st call leaves about 1.09, and
	/// the 22nd drops to about 0.98 and snaps to 0.
	/// </summary>
	void Slow()
	{
		currentSpeed = currentSpeed * inertia;

		if (currentSpeed <= minSpeed)
		{
			currentSpeed = 0;
		} 
	}

    /// <summary>
    /// Each call adds accel squared and keeps 98%, so repeated calls drift toward 49 times accel
    /// squared from either side; the only clamp is the minSpeed floor. From 20 with accel 0.5 one
    /// call gives 19.845.
    /// </summary>
    void SlowDown()
    {
        currentSpeed = (currentSpeed + (accel * accel)) * 0.98f;

        if (currentSpeed < minSpeed)
        {
            currentSpeed = minSpeed;
        }
    }

    void MakeRotation()
    {
    }

    /// <summary>
    /// Same successor choice as AssumeNovoWaypoint, but it also turns the car to face the new
    /// target at once. MakeMovement calls it when the car is effectively on the waypoint.
    /// </summary>
    void PegaProximoWaypointAgoraPorra()
    {
        try
        {
            jahCalculouNextWaypoint = true;
            scriptDoWaypoint = waypoint.GetComponent<WaiPointCYVEVIA>();
            if (scriptDoWaypoint.nextWayPoint)
            {
                doExtraCheckAtFront = scriptDoWaypoint.doExtraCheckAtFront;
                aplicaAltPoint = false;
                if (scriptDoWaypoint.altWayPoint)
                {
                    aplicaAltPoint = 10f < UnityEngine.Random.Range(0f, 15f);
                }
                if (aplicaAltPoint)
                {
                    waypoint = scriptDoWaypoint.altWayPoint;
                }
                else
                {
                    waypoint = scriptDoWaypoint.nextWayPoint;
                }
                checaNovosParametrosWaypointAgora = true;
                // olha pro proximo waypoint
                transform.LookAt(waypoint.position);

            }
            else
            {
                MEPAI_Traffic_System_Controller.RemoveCar(transform.gameObject);
            }
        }
        catch { }
    }

    //~~~ move pro y do eu proximo waypoint
    void MakeMovement()
	{
        // MoveTowards never overshoots, so the car eventually lands within 0.05 units and this
        // branch advances the route.
        if (Vector3.Distance(transform.position, waypoint.position) <= 0.05f) 
        {
            PegaProximoWaypointAgoraPorra();
        }
        // Caso não tenha ultrapassado o waypoint, verifica se a frente do carro está livre ou não
        else
        {
            // The front collider sets speed to zero, so a car released from it starts again from
            // rest.
            if (scriptColisorFrontal.temQuePararImediatamente)
            {
                currentSpeed = 0;
            }
            else
            {
                // Runs in both movement modes. The step is speed times frame time: speed 10 at
                // 0.02 seconds moves 0.2 units.
                transform.position = Vector3.MoveTowards(transform.position, waypoint.position, Time.deltaTime * currentSpeed);
            }
        }
    }
}
