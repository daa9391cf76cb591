using UnityEngine;

public class Windrad : MonoBehaviour {
	
	public float speed = 80;
	
	void Start() {
		angle = 0;
	}

	void Update() {
		// % applies to the step alone; speed 80 turns once per 4.5 s.
		angle += Time.deltaTime * speed % 360;
		transform.localEulerAngles = new Vector3(0, 0, angle);
	}
	
	private float angle;
}
