/*
 * Moves an animated walker toward a waypoint each physics step and feeds its speed to the
 * Animator's "Speed" parameter. Three forward rays of 30 units look for blockers: one from
 * posicaoDosRaycast and two offset 1.3 units to each side. The centre ray reacts to "AIBus",
 * "Player" or "CYVEVIAForceAIStop" within 3 units; the side rays react to "Player" within 7 units.
 * When blocked it slows by the inertia factor; otherwise it turns toward the waypoint and speeds
 * up to speedLimit.
 */
using UnityEngine;
using System.Collections;

public class CYVEVIATraffic_PedWalk : MonoBehaviour {

	private Animator anim;

	
	#region  variables
	private float currentSpeed = 0.0f;
	private float functionState = 0.0f;
	
	#endregion
	public Transform waypoint;

	private bool temAlguemNaFrente = false; 

	public Transform[] Wheels;

	#region public variables
	public float accel = 0.8f;
	public float inertia = 0.9f;
	public float speedLimit = 10.0f;
	public float minSpeed = 1.0f;
	private float stopTime = 1.0f;
	public float rotationDamping = 6.0f;
	#endregion	
	
	void Start(){
		// FixedUpdate reads anim, so this must run before the first physics step.
		anim = GetComponent<Animator>();
	}



	[SerializeField] public Transform posicaoDosRaycast;

	void Awake(){
		functionState = 0;
	}
	void OnDestroy(){
	}

	void FixedUpdate(){

		anim.SetFloat ("Speed",currentSpeed);

		//Raycast pro carro na frente
		RaycastHit carroNaFrente;
		RaycastHit raycastHitDir;
		RaycastHit raycastHitEsq;

		// 999 stands for no relevant hit, beyond the 30-unit ray length.
		float distDaFrente = 999;
		float distDir = 999;
		float distEsq = 999;

		Vector3 position = posicaoDosRaycast.TransformPoint(0,0,0);
		Vector3 positionDir = posicaoDosRaycast.TransformPoint(-1.3f,0,0);
		Vector3 positionEsq = posicaoDosRaycast.TransformPoint(1.3f,0,0);

		Vector3 forward = posicaoDosRaycast.TransformDirection(Vector3.forward) * 30;

		if(Physics.Raycast(position, forward, out carroNaFrente, 30 )){
			if(carroNaFrente.collider.gameObject.CompareTag ("AIBus") || carroNaFrente.collider.gameObject.CompareTag ("Player") || carroNaFrente.collider.gameObject.CompareTag ("CYVEVIAForceAIStop")){ 
				distDaFrente = carroNaFrente.distance;
			}
		}

		bool alguemTemNaFrente = false;

		if (Physics.Raycast (positionDir, forward, out raycastHitDir, 30)) {
			if (raycastHitDir.collider.gameObject.CompareTag ("Player")) {
				distDir = raycastHitDir.distance;
				if (distDir < 7*1) {
					alguemTemNaFrente = true;
					functionState = 1.0f;
					Slow ();
				}
			}
		}


		if (Physics.Raycast (positionEsq, forward, out raycastHitEsq, 30)) {
			if (raycastHitEsq.collider.gameObject.CompareTag ("Player")) {
				distEsq = raycastHitEsq.distance;
				if (distEsq < 7*1) {
					alguemTemNaFrente = true;
					functionState = 1.0f;
					Slow ();
				}
			}
		}

		if (distDaFrente < 3*1 || alguemTemNaFrente) {
			functionState = 1.0f;
			// Runs at once up to the first yield: speed times inertia, e.g. 10 × 0.9 = 9, then a
			// move at that speed.
			StartCoroutine (Slow());
		} else {
			functionState = 0.0f;
			Accell();
		}


	}
	
	void Accell(){
		
		if(waypoint){
			Quaternion targetRotation = Quaternion.LookRotation(waypoint.position - transform.position);
			
			// With a 0.02 s step and rotationDamping 6, each step covers 0.12 of the remaining
			// turn.
			transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, (Time.fixedDeltaTime * rotationDamping));
		}
		
		// Adds accel squared per step, 0.64 for 0.8, so going from 0 to 10 takes 16 steps. The cap
		// comes after the move, so the crossing step moves once at 10.24.
		currentSpeed = currentSpeed + ( accel * accel );
		
		transform.Translate(0,0, Time.fixedDeltaTime * currentSpeed);
		
		if(currentSpeed >= speedLimit){
			currentSpeed = speedLimit;
		}
	}
	
	
	IEnumerator Slow(){
		
		currentSpeed = currentSpeed * inertia;
		
		transform.Translate(0,0, Time.fixedDeltaTime * currentSpeed);
		
		// At or below minSpeed the walker stops fully.
		if ( currentSpeed <=  minSpeed){
			currentSpeed = 0;
			functionState = 0.0f;
			yield return new WaitForSeconds (stopTime);
		}
		functionState = 0.0f;
		yield return new WaitForSeconds (0);
	}
	IEnumerator AnimaRodas(){
		
		if (Wheels.Length > 0) {
			foreach (Transform t in Wheels) {
				// Spins each wheel about its local x by currentSpeed × 10 × fixedDeltaTime
				// degrees.
				t.Rotate(currentSpeed * 10 * Time.fixedDeltaTime,0,0);
			}
		}
		
		yield return new WaitForSeconds (0);
	}
}
