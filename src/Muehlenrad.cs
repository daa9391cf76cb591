/*
 * Spins the object about its local Z axis at 50 degrees per second.
 */
using UnityEngine;

public class Muehlenrad : MonoBehaviour {
	
	void Start () {
		zrot = 0;
	}
	
	void Update () {
		zrot += (Time.deltaTime * 50);
		transform.localEulerAngles = new Vector3(0, 0, zrot);
	}
	
	private float zrot;
}
