using UnityEngine;

/// <summary>
/// Engine sound manager: the engine state that every MepSomMotor layer beneath it reads.
/// </summary>
public class CyveviaSomMotorManager : MonoBehaviour
{
	public float maxRPMLimit;
	public float rpmRatio;
	public float speedRatio;
	public float masterVolume = 1f;
	public float gasPedalValue;
	public float gasPedalValueToSet;
	public bool gasPedalPressing;
	public bool isEngineOn;
	public bool tahPerdendoVelocidade;
	public int engineCurrentGear;
}
