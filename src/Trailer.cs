/*
 * Keeps a wheeled trailer's rigid body and wheel visuals in step. Start sets the mass and centre
 * of mass, and each physics step copies every wheel collider's pose onto the mesh at the same
 * index.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Trailer : MonoBehaviour {
	public Transform[] RodasMesh;
	public WheelCollider[] RodasCOLISOR;
	public Transform CentroDaGravidade;
	private Rigidbody TrailerRigido;
	public float PesoTrailer = 3000f;

	void Start(){
		// localPosition matches the rigid body's local space only when CentroDaGravidade is a
		// direct child of this object.
		GetComponent<Rigidbody>().centerOfMass = CentroDaGravidade.localPosition;
		GetComponent<Rigidbody>().mass = PesoTrailer;
	}

	void FixedUpdate () {
		// RodasMesh needs at least as many entries as RodasCOLISOR, paired by index.
		for (int i=0; i < RodasCOLISOR.Length; i++)
		{
			Vector3 wheelPosition; 
			Quaternion wheelRotation; 
			RodasCOLISOR[i].GetWorldPose(out wheelPosition, out wheelRotation); 
			RodasMesh[i].position = wheelPosition;
			RodasMesh[i].rotation = wheelRotation;
		}	
	}
}
