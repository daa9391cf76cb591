using UnityEngine;

public class CyveviaVPAeroSurface : MonoBehaviour {

	public Rigidbody rb;
	
	// Configuration
	public float dragCoefficient = 1.0f;
	public float downforceCoefficient = 1.0f;
	public bool showDebugLabel = false;

    // Apply the drag and downforce forces to the car
    void FixedUpdate()
    {
		// Drag = -dragCoefficient * velocity^2
		Vector3 dragForce = -dragCoefficient * rb.velocity * rb.velocity.magnitude;

		// Downforce = -downforceCoefficient * velocity^2
		// NOTE: Downforce is always aligned to the surface's up vector
		Vector3 downforce = -downforceCoefficient * rb.velocity.sqrMagnitude * transform.up;

		// Add drag and downforce to car
		rb.AddForceAtPosition(dragForce, transform.position);
		rb.AddForceAtPosition(downforce, transform.position);
    }
}
