using UnityEngine;

public class SchornsteinRauch : MonoBehaviour {
	
	void Awake () {
		// Range(0, 8) gives 0 to 7, so one object in four is destroyed.
		if (Random.Range(0, 8) < 2) {
			Destroy(gameObject);
		}
	}
}
