/*
 * Spins the object about local Z at speed degrees per second, with the angle wrapped into 0–360.
 */
using UnityEngine;

public class Windrad : MonoBehaviour {
	
	public float speed = 80;
	
	void Start() {
		angle = 0;
	}

	void Update() {
		// Speed 80 turns once per 4.5 s.
		angle = (angle + Time.deltaTime * speed) % 360;
		transform.localEulerAngles = new Vector3(0, 0, angle);
	}
	
	private float angle;
}
