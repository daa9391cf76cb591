/*
 * In Awake, sets invertedRotation on every listed wheel collider to the invertRotation value.
 */
using UnityEngine;

public class CyveviaVPPInvertWheelRotation : MonoBehaviour
{
    public VPWheelCollider[] wheelColliders;
    public bool invertRotation = true;

    void Awake()
    {
        foreach (VPWheelCollider wheelCollider in wheelColliders)
        {
            wheelCollider.invertedRotation = invertRotation;
        }
    }
}
