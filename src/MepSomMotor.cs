/*
 * Drives one looping engine-sound layer of a bus from the values of a CyveviaSomMotorManager,
 * taken from the inspector or else from the parent object. Start may remove the layer: an optional
 * turbo layer is removed when the useTurboAudio option is off, and any layer is removed when no
 * manager is found. Otherwise CreateOn adds and starts the AudioSource. Each frame Update silences
 * and stops the source while the engine is off or the active camera does not match typeCam.
 * Otherwise it sets volume and pitch in one of three modes: idle follows the rpm curves,
 * transmission lerps by speed ratio, and the rest follow the rpm curves with extra gating.
 */
using UnityEngine;

public class MepSomMotor : MonoBehaviour {
	public enum whenToPlay {allCams, driverCam, passengerCam, externalCam, internalCam};
    public CyveviaSomMotorManager somMng;

	public whenToPlay typeCam;
	
	public AudioClip onClip;

	public bool useLowPassFilterOn;

	public float lowPassFilterCutoffOn = 6000f;

    public AnimationCurve volCurve, pitchCurve;  

	public float onPitchMultiplier = 1f;

	public float volMultiplier = 1f;

	public float onMinDist = 1, onMaxDist = 100;

	[Range(0,1)] public float dopplerAmount = 0.8f;

	AudioSource asOn;   

	public bool isIdle, isRetarder, isTransmission, isOptionalTurbo;

	[Range(0,3)] public float transmissionMinPitch = 0.2f;
	[Range(0,3)] public float transmissionMaxPitch = 1.1f;
	[Range(0,1)] public float transmissionMinVolume = 0.1f;
	[Range(0,1)] public float transmissionMaxVolume = 0.2f;	

	public bool playOnlyWhenAccelerating;

	public bool playOnlyOnSelectedGears;
	public int minGearToPlay = 1;
	public int maxGearToPlay = 3;

    void Start ()
	{
		if (isOptionalTurbo)
		{
			bool usarSomDoTurbo = CyveviaPrefs.GetInt("useTurboAudio", 0) == 1;
			if (!usarSomDoTurbo)
			{
				Destroy(gameObject);
				return;
			}
		}

        try
        {
            if(somMng == null)
            {
                // transform.parent is null on a root object; the exception is swallowed and the
                // null check below removes the layer.
                somMng = transform.parent.GetComponent<CyveviaSomMotorManager>();
            }    
        }
        catch
        {            
        }

        if(somMng == null)
        {
            Debug.LogError("Nao achou o manager do som do bus no objeto " + gameObject.name);
            Destroy(gameObject);
            return;
        }

        CreateOn();
    }

    bool AceitaPlayOnly()
    {
        bool retorno = false;

        // Interior and panel cameras match driverCam or internalCam, the saloon camera matches
        // passengerCam or internalCam, and the three external cameras match externalCam; any other
        // camera type lets every layer play.
        switch(MouseOrbitCSHARP.MEP_SelCamera)
        {
            case MouseOrbitCSHARP.TipoCamera.camInterna:
                if (typeCam == whenToPlay.driverCam || typeCam == whenToPlay.internalCam) retorno = true;
            break;
            case MouseOrbitCSHARP.TipoCamera.camSalao:
                if (typeCam == whenToPlay.passengerCam || typeCam == whenToPlay.internalCam) retorno = true;
            break;
            case MouseOrbitCSHARP.TipoCamera.camExternaGiro:
                if (typeCam == whenToPlay.externalCam) retorno = true;
            break;
            case MouseOrbitCSHARP.TipoCamera.camExternaLivre:
                if (typeCam == whenToPlay.externalCam) retorno = true;
            break;
            case MouseOrbitCSHARP.TipoCamera.camExternaMouseLivre:
                if (typeCam == whenToPlay.externalCam) retorno = true;
            break;
            case MouseOrbitCSHARP.TipoCamera.camBotoesPainel:
                if (typeCam == whenToPlay.driverCam || typeCam == whenToPlay.internalCam) retorno = true;
            break;
            default:
                retorno = true;
            break;
        }

        return retorno;
    }


	void CreateOn()
	{
		// With no onClip, asOn is never created, and Update then does nothing.
		if(onClip != null)
		{
			asOn = gameObject.AddComponent<AudioSource>();	
			// dopplerAmount goes into spatialBlend, where 0 is fully 2D and 1 fully 3D.
			asOn.spatialBlend = dopplerAmount;		
			if(isIdle)
			{            
				asOn.volume = volCurve.Evaluate(somMng.rpmRatio) * somMng.masterVolume * volMultiplier;
			}
			else 
			{            
				// Starting volume only, since Update recomputes volume and pitch every frame;
				// non-idle layers also scale by gasPedalValue here.
				asOn.volume = volCurve.Evaluate(somMng.rpmRatio) * somMng.masterVolume * somMng.gasPedalValue * volMultiplier;
            }                        
			asOn.pitch = pitchCurve.Evaluate(somMng.rpmRatio);			
			asOn.minDistance = onMinDist;
			asOn.maxDistance = onMaxDist;
			asOn.clip = onClip;
			asOn.loop = true;
			if(useLowPassFilterOn)
			{
				AudioLowPassFilter lpFilter = gameObject.AddComponent<AudioLowPassFilter>();
				lpFilter.cutoffFrequency = lowPassFilterCutoffOn;
				lpFilter.lowpassResonanceQ = 1f;
			}
			asOn.Play();
		}
	}


	void Update ()
    {
        // No AudioSource: no clip, or the layer removed itself in Start.
        if (asOn == null) return;
        bool tahLigado = somMng.isEngineOn; //motor ligado
        // allCams skips the camera check, so such a layer plays in any view while the engine is
        // on.
        if (tahLigado && typeCam != whenToPlay.allCams) tahLigado = AceitaPlayOnly();

        if (!tahLigado)
		{         
			// Volume and pitch are reset while off, and the Play below restarts the loop once the
			// layer is allowed again.
			asOn.volume = 0f;
			asOn.pitch = 1f;
            if (asOn.isPlaying) asOn.Stop();
            return;
		}
        else
        {
            if (!asOn.isPlaying) asOn.Play();
        }

        if (isIdle)
		{
            asOn.volume = volCurve.Evaluate(somMng.rpmRatio) * somMng.masterVolume * volMultiplier;
            asOn.pitch = pitchCurve.Evaluate(somMng.rpmRatio) * onPitchMultiplier;
        }
		else if (isTransmission)
		{                   
            ProcessContinuousAudio(asOn, somMng.speedRatio, transmissionMinPitch, transmissionMaxPitch, transmissionMinVolume, transmissionMaxVolume);
        }
		else
        {
            float volCalcPreMultiplier = volCurve.Evaluate(somMng.rpmRatio);
            // A retarder layer sounds only while the manager reports losing speed.
            if (isRetarder && !somMng.tahPerdendoVelocidade) volCalcPreMultiplier = 0;

            // Gear bounds are inclusive: with 1 and 3, gears 1, 2 and 3 play while gear 0 or 4 is
            // silent.
            if (playOnlyOnSelectedGears && (somMng.engineCurrentGear < minGearToPlay || somMng.engineCurrentGear > maxGearToPlay))
			{
                volCalcPreMultiplier = 0;
            }

            if (playOnlyWhenAccelerating)
            {
                if(somMng.gasPedalPressing)
                {
                    // Example: volCurve 0.8 with gasPedalValueToSet 0.5 gives 0.8 × 1.5 = 1.2,
                    // which the clamp below brings to 1 when volMultiplier and masterVolume are 1.
                    volCalcPreMultiplier *= 1f + somMng.gasPedalValueToSet;
                }
                else
                {
                    volCalcPreMultiplier = 0;
                }
            }

            volCalcPreMultiplier = Mathf.Clamp01(volCalcPreMultiplier * volMultiplier * somMng.masterVolume);

            asOn.volume = volCalcPreMultiplier;
			asOn.pitch = pitchCurve.Evaluate(somMng.rpmRatio) * onPitchMultiplier;		
		}
	}
    	
	void ProcessContinuousAudio(AudioSource audio, float ratio, float minPitch, float maxPitch, float minVolume, float maxVolume)
	{
		if (audio == null)
			return;

		// Mathf.Lerp clamps ratio to 0..1; with the default bounds and ratio 0.5, pitch is 0.65
		// and volume is 0.15 times masterVolume and volMultiplier, unclamped.
		audio.pitch = Mathf.Lerp(minPitch, maxPitch, ratio);
        audio.volume = Mathf.Lerp(minVolume, maxVolume, ratio) * somMng.masterVolume * volMultiplier;

		if (!audio.isPlaying)
			audio.Play();

		audio.loop = true;
	}
}
